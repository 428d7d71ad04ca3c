// Small stand-in for Lidgren.Network, written for this game (Diplomatie).
// It does real UDP on this machine (127.0.0.1 only) and has only the members the game calls.

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Lidgren.Network
{
	/// <summary>
	/// A UDP socket on 127.0.0.1 with a background receive thread. Each message is one
	/// datagram: a PacketKind byte, then the payload. No retransmission (loopback only).
	/// </summary>
	public class NetPeer
	{
		private readonly ConcurrentQueue<NetIncomingMessage> _incoming = new ConcurrentQueue<NetIncomingMessage>();
		private readonly Dictionary<IPEndPoint, NetConnection> _connections = new Dictionary<IPEndPoint, NetConnection>();
		private Socket _socket;
		private volatile bool _closed;

		public NetPeer(NetPeerConfiguration config)
		{
			Configuration = config;
		}

		public NetPeerConfiguration Configuration { get; }

		/// <summary>Binds 127.0.0.1:Configuration.Port (0 = any) and starts receiving.</summary>
		public void Start()
		{
			if (_socket != null || _closed)
			{
				return;
			}
			Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			socket.ReceiveBufferSize = 1 << 20;
			socket.SendBufferSize = 1 << 20;
			socket.Bind(new IPEndPoint(IPAddress.Loopback, Configuration.Port));
			_socket = socket;
			Thread thread = new Thread(() => ReceiveLoop(socket));
			thread.IsBackground = true;
			thread.Name = "Lidgren.Network receive";
			thread.Start();
		}

		/// <summary>The next received message, or null when there is none.</summary>
		public NetIncomingMessage ReadMessage()
		{
			NetIncomingMessage msg;
			return _incoming.TryDequeue(out msg) ? msg : null;
		}

		public void Recycle(NetIncomingMessage msg)
		{
		}

		public NetOutgoingMessage CreateMessage()
		{
			return new NetOutgoingMessage();
		}

		/// <summary>Tells every peer (they get StatusChanged Disconnected) and closes the socket.</summary>
		public void Shutdown(string bye)
		{
			if (_closed)
			{
				return;
			}
			foreach (NetConnection connection in Connections())
			{
				SendDisconnect(connection, bye);
			}
			_closed = true;
			try
			{
				_socket?.Close();
			}
			catch (Exception)
			{
			}
		}

		internal void SendDisconnect(NetConnection connection, string bye)
		{
			NetOutgoingMessage body = new NetOutgoingMessage();
			body.Write(bye);
			SendPacket(body.ToPacket(PacketKind.Disconnect), connection.RemoteEndPoint);
			connection.Status = NetConnectionStatus.Disconnected;
			RemoveConnection(connection);
		}

		internal void SendToConnected(NetOutgoingMessage msg)
		{
			byte[] packet = msg.ToPacket(PacketKind.Data);
			foreach (NetConnection connection in Connections())
			{
				if (connection.Status == NetConnectionStatus.Connected)
				{
					SendPacket(packet, connection.RemoteEndPoint);
				}
			}
		}

		internal void SendPacket(byte[] packet, IPEndPoint to)
		{
			Socket socket = _socket;
			if (socket == null || _closed)
			{
				return;
			}
			try
			{
				socket.SendTo(packet, to);
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
		}

		internal void Enqueue(NetIncomingMessage msg)
		{
			_incoming.Enqueue(msg);
		}

		internal NetConnection FindConnection(IPEndPoint remote)
		{
			lock (_connections)
			{
				NetConnection connection;
				return _connections.TryGetValue(remote, out connection) ? connection : null;
			}
		}

		internal void AddConnection(NetConnection connection)
		{
			lock (_connections)
			{
				_connections[connection.RemoteEndPoint] = connection;
			}
		}

		internal void RemoveConnection(NetConnection connection)
		{
			lock (_connections)
			{
				NetConnection current;
				if (_connections.TryGetValue(connection.RemoteEndPoint, out current) && current == connection)
				{
					_connections.Remove(connection.RemoteEndPoint);
				}
			}
		}

		internal List<NetConnection> Connections()
		{
			lock (_connections)
			{
				return new List<NetConnection>(_connections.Values);
			}
		}

		private void ReceiveLoop(Socket socket)
		{
			byte[] buffer = new byte[65536];
			while (!_closed)
			{
				try
				{
					if (!socket.Poll(100000, SelectMode.SelectRead))
					{
						continue;
					}
					EndPoint from = new IPEndPoint(IPAddress.Any, 0);
					int length = socket.ReceiveFrom(buffer, ref from);
					if (length > 0 && !_closed)
					{
						HandlePacket((PacketKind)buffer[0], buffer, length, (IPEndPoint)from);
					}
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				catch (SocketException)
				{
					// e.g. a port-unreachable report from an earlier send; keep going
					Thread.Sleep(1);
				}
			}
		}

		/// <summary>Runs on the receive thread. data[0] is the kind, the payload starts at 1.</summary>
		internal virtual void HandlePacket(PacketKind kind, byte[] data, int length, IPEndPoint from)
		{
			NetConnection connection = FindConnection(from);
			if (connection == null)
			{
				return;
			}
			if (kind == PacketKind.Data && connection.Status == NetConnectionStatus.Connected)
			{
				Enqueue(new NetIncomingMessage(NetIncomingMessageType.Data, data, 1, length - 1,
					connection.RemoteEndPoint, connection));
			}
			else if (kind == PacketKind.Disconnect)
			{
				NetIncomingMessage reason = new NetIncomingMessage(NetIncomingMessageType.Data, data, 1, length - 1, from, null);
				connection.Status = NetConnectionStatus.Disconnected;
				RemoveConnection(connection);
				Enqueue(NetIncomingMessage.Status(NetConnectionStatus.Disconnected, reason.ReadString(), connection));
			}
		}
	}

	/// <summary>Listens on Configuration.Port; answers discovery and approves or denies clients.</summary>
	public class NetServer : NetPeer
	{
		public NetServer(NetPeerConfiguration config) : base(config)
		{
		}

		/// <summary>Sends msg to the peer that made the discovery request; it gets a DiscoveryResponse.</summary>
		public void SendDiscoveryResponse(NetOutgoingMessage msg, IPEndPoint recipient)
		{
			SendPacket(msg.ToPacket(PacketKind.DiscoveryResponse), recipient);
		}

		/// <summary>Sends a Data message to every approved peer.</summary>
		public void SendToAll(NetOutgoingMessage msg, NetDeliveryMethod method)
		{
			SendToConnected(msg);
		}

		internal override void HandlePacket(PacketKind kind, byte[] data, int length, IPEndPoint from)
		{
			NetConnection connection = FindConnection(from);
			if (kind == PacketKind.DiscoveryRequest)
			{
				IPEndPoint sender = connection != null ? connection.RemoteEndPoint : from;
				Enqueue(new NetIncomingMessage(NetIncomingMessageType.DiscoveryRequest, data, 1, length - 1, sender, connection));
			}
			else if (kind == PacketKind.Connect)
			{
				if (connection == null)
				{
					connection = new NetConnection(this, from);
					connection.Status = NetConnectionStatus.RespondedAwaitingApproval;
					AddConnection(connection);
					Enqueue(NetIncomingMessage.Status(NetConnectionStatus.RespondedAwaitingApproval, "", connection));
				}
			}
			else
			{
				base.HandlePacket(kind, data, length, from);
			}
		}
	}

	/// <summary>Finds a server by discovery, connects to it and exchanges Data messages with it.</summary>
	public class NetClient : NetPeer
	{
		public NetClient(NetPeerConfiguration config) : base(config)
		{
		}

		/// <summary>Sends a discovery request to 127.0.0.1:port.</summary>
		public void DiscoverLocalPeers(int port)
		{
			SendPacket(new byte[] { (byte)PacketKind.DiscoveryRequest }, new IPEndPoint(IPAddress.Loopback, port));
		}

		/// <summary>Asks the server to connect; ignored while a connection already exists.</summary>
		public void Connect(IPEndPoint server)
		{
			if (server == null || Connections().Count > 0)
			{
				return;
			}
			AddConnection(new NetConnection(this, server));
			SendPacket(new byte[] { (byte)PacketKind.Connect }, server);
		}

		/// <summary>Sends a Data message to the server, once it has approved us.</summary>
		public void SendMessage(NetOutgoingMessage msg, NetDeliveryMethod method)
		{
			SendToConnected(msg);
		}

		/// <summary>Tells the server we leave; the socket stays open until Shutdown.</summary>
		public void Disconnect(string bye)
		{
			foreach (NetConnection connection in Connections())
			{
				SendDisconnect(connection, bye);
			}
		}

		internal override void HandlePacket(PacketKind kind, byte[] data, int length, IPEndPoint from)
		{
			NetConnection connection = FindConnection(from);
			if (kind == PacketKind.DiscoveryResponse)
			{
				IPEndPoint sender = connection != null ? connection.RemoteEndPoint : from;
				Enqueue(new NetIncomingMessage(NetIncomingMessageType.DiscoveryResponse, data, 1, length - 1, sender, connection));
			}
			else if (kind == PacketKind.Approve && connection != null && connection.Status == NetConnectionStatus.None)
			{
				connection.Status = NetConnectionStatus.Connected;
				Enqueue(NetIncomingMessage.Status(NetConnectionStatus.Connected, "", connection));
			}
			else if (kind == PacketKind.Deny && connection != null && connection.Status == NetConnectionStatus.None)
			{
				connection.Status = NetConnectionStatus.Disconnected;
				RemoveConnection(connection);
				Enqueue(NetIncomingMessage.Status(NetConnectionStatus.Disconnected, "denied", connection));
			}
			else
			{
				base.HandlePacket(kind, data, length, from);
			}
		}
	}
}
