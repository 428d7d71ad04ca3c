// Small stand-in for Lidgren.Network, written for this game (Diplomatie).
// It does real UDP on this machine (127.0.0.1 only) and has only the members the game calls.

using System.Net;

namespace Lidgren.Network
{
	/// <summary>
	/// One remote peer. RemoteEndPoint is the IPEndPoint handed out as SenderEndPoint for every
	/// message from this peer.
	/// </summary>
	public class NetConnection
	{
		private readonly NetPeer _peer;

		internal NetConnection(NetPeer peer, IPEndPoint remote)
		{
			_peer = peer;
			RemoteEndPoint = remote;
			Status = NetConnectionStatus.None;
		}

		internal IPEndPoint RemoteEndPoint { get; }

		internal NetConnectionStatus Status { get; set; }

		/// <summary>Server side: accept the peer; both sides get StatusChanged Connected.</summary>
		public void Approve()
		{
			if (Status != NetConnectionStatus.RespondedAwaitingApproval)
			{
				return;
			}
			Status = NetConnectionStatus.Connected;
			_peer.SendPacket(new byte[] { (byte)PacketKind.Approve }, RemoteEndPoint);
			_peer.Enqueue(NetIncomingMessage.Status(NetConnectionStatus.Connected, "", this));
		}

		/// <summary>Server side: refuse the peer; it gets StatusChanged Disconnected.</summary>
		public void Deny()
		{
			if (Status != NetConnectionStatus.RespondedAwaitingApproval)
			{
				return;
			}
			Status = NetConnectionStatus.Disconnected;
			_peer.SendPacket(new byte[] { (byte)PacketKind.Deny }, RemoteEndPoint);
			_peer.RemoveConnection(this);
		}
	}
}
