// Small stand-in for Lidgren.Network, written for this game (Diplomatie).
// It does real UDP on this machine (127.0.0.1 only) and has only the members the game calls.

using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace Lidgren.Network
{
	/// <summary>A message being written: ints are 4 bytes little-endian, strings an int length then UTF-8.</summary>
	public class NetOutgoingMessage
	{
		internal readonly List<byte> Bytes = new List<byte>();

		internal NetOutgoingMessage()
		{
		}

		public void Write(byte value)
		{
			Bytes.Add(value);
		}

		public void Write(int value)
		{
			Bytes.Add((byte)value);
			Bytes.Add((byte)(value >> 8));
			Bytes.Add((byte)(value >> 16));
			Bytes.Add((byte)(value >> 24));
		}

		public void Write(string value)
		{
			byte[] utf8 = Encoding.UTF8.GetBytes(value ?? "");
			Write(utf8.Length);
			Bytes.AddRange(utf8);
		}

		/// <summary>The datagram: packet kind byte, then the payload.</summary>
		internal byte[] ToPacket(PacketKind kind)
		{
			byte[] packet = new byte[Bytes.Count + 1];
			packet[0] = (byte)kind;
			Bytes.CopyTo(packet, 1);
			return packet;
		}
	}

	/// <summary>A received message. Reading past the end gives 0 or "" instead of throwing.</summary>
	public class NetIncomingMessage
	{
		private readonly byte[] _data;
		private int _readBytes;

		internal NetIncomingMessage(NetIncomingMessageType type, byte[] data, int offset, int count,
			IPEndPoint sender, NetConnection connection)
		{
			MessageType = type;
			_data = new byte[Math.Max(0, count)];
			Array.Copy(data, offset, _data, 0, _data.Length);
			SenderEndPoint = sender;
			SenderConnection = connection;
		}

		/// <summary>A local StatusChanged message: status byte, then the reason string.</summary>
		internal static NetIncomingMessage Status(NetConnectionStatus status, string reason, NetConnection connection)
		{
			NetOutgoingMessage body = new NetOutgoingMessage();
			body.Write((byte)status);
			body.Write(reason);
			byte[] bytes = body.Bytes.ToArray();
			return new NetIncomingMessage(NetIncomingMessageType.StatusChanged, bytes, 0, bytes.Length,
				connection.RemoteEndPoint, connection);
		}

		public NetIncomingMessageType MessageType { get; }

		public IPEndPoint SenderEndPoint { get; }

		public NetConnection SenderConnection { get; }

		/// <summary>Payload length in bits.</summary>
		public int LengthBits
		{
			get { return _data.Length * 8; }
		}

		/// <summary>Read position in bits.</summary>
		public int Position
		{
			get { return _readBytes * 8; }
		}

		/// <summary>True if count more bytes can be read; otherwise moves to the end.</summary>
		private bool Has(int count)
		{
			if (count <= _data.Length - _readBytes)
			{
				return true;
			}
			_readBytes = _data.Length;
			return false;
		}

		public byte ReadByte()
		{
			return Has(1) ? _data[_readBytes++] : (byte)0;
		}

		public int ReadInt32()
		{
			if (!Has(4))
			{
				return 0;
			}
			int value = _data[_readBytes] | (_data[_readBytes + 1] << 8)
				| (_data[_readBytes + 2] << 16) | (_data[_readBytes + 3] << 24);
			_readBytes += 4;
			return value;
		}

		public string ReadString()
		{
			int length = ReadInt32();
			if (length <= 0 || !Has(length))
			{
				return "";
			}
			string value = Encoding.UTF8.GetString(_data, _readBytes, length);
			_readBytes += length;
			return value;
		}
	}
}
