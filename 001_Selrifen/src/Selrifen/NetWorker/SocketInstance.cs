using System;
using System.Net.Sockets;

namespace Selrifen.NetWorker
{
	public class SocketInstance
	{
		private Socket _socket;

		public bool IsConnected { get { return _socket != null && _socket.Connected; } }

		public bool IsCanReceive()
		{
			return IsConnected;
		}

		public string connect(string ip, int port, AsyncCallback callback)
		{
			return SocketAPI.Connect(ip, port, callback, ref _socket);
		}

		public void close()
		{
			if (_socket != null)
			{
				SocketAPI.Close(_socket);
			}
		}

		public uint Send(byte[] buff, int len, SocketFlags flags)
		{
			return SocketAPI.Send(_socket, buff, (uint)len, flags);
		}

		public uint receive(byte[] buff, int offset, int len, int flags)
		{
			try
			{
				return SocketAPI.Recv(_socket, buff, offset, (uint)len, (uint)flags);
			}
			catch (ObjectDisposedException)
			{
				return uint.MaxValue;
			}
		}

		public uint available()
		{
			try
			{
				return SocketAPI.available(_socket);
			}
			catch (ObjectDisposedException)
			{
				return 0;
			}
		}
	}
}
