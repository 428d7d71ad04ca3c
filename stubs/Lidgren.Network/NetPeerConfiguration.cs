// Small stand-in for Lidgren.Network, written for this game (Diplomatie).
// It does real UDP on this machine (127.0.0.1 only) and has only the members the game calls.

using System.Collections.Generic;

namespace Lidgren.Network
{
	/// <summary>Settings for a NetServer or NetClient.</summary>
	public class NetPeerConfiguration
	{
		private readonly HashSet<NetIncomingMessageType> _enabled = new HashSet<NetIncomingMessageType>();

		public NetPeerConfiguration(string appIdentifier)
		{
			AppIdentifier = appIdentifier;
		}

		public string AppIdentifier { get; }

		/// <summary>Local UDP port; 0 means any free port.</summary>
		public int Port { get; set; }

		/// <summary>Only recorded: every message type this stand-in produces is always delivered.</summary>
		public void EnableMessageType(NetIncomingMessageType type)
		{
			_enabled.Add(type);
		}
	}
}
