// Small stand-in for Lidgren.Network, written for this game (Diplomatie).
// It does real UDP on this machine (127.0.0.1 only) and has only the members the game calls.

namespace Lidgren.Network
{
	/// <summary>Kind of a message returned by ReadMessage.</summary>
	public enum NetIncomingMessageType
	{
		Error,
		StatusChanged,
		Data,
		DiscoveryRequest,
		DiscoveryResponse,
		ErrorMessage,
		WarningMessage,
		VerboseDebugMessage,
		DebugMessage,
		ConnectionApproval
	}

	/// <summary>Connection state; a StatusChanged message starts with one of these as a byte.</summary>
	public enum NetConnectionStatus : byte
	{
		None,
		ReceivedInitiation,
		RespondedAwaitingApproval,
		Connected,
		Disconnected
	}

	/// <summary>Only ReliableOrdered is used; every message goes as one loopback datagram.</summary>
	public enum NetDeliveryMethod
	{
		ReliableOrdered
	}

	/// <summary>First byte of every datagram on the wire.</summary>
	internal enum PacketKind : byte
	{
		DiscoveryRequest = 1,
		DiscoveryResponse,
		Connect,
		Approve,
		Deny,
		Data,
		Disconnect
	}
}
