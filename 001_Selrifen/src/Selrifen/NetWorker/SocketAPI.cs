/*
 * Static helpers over System.Net.Sockets that turn socket errors into return values: Connect
 * reports failure as an exception string, Recv returns uint.MaxValue, and Close logs the error and
 * carries on. Errors go to SocketLog, which keeps only the latest message. Send lets exceptions
 * pass through to the caller.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Selrifen.NetWorker
{
	public class SocketAPI
	{
		public SocketAPI() { }
		
		/// <summary>
		/// 获取某个socket上总接受到的消息长度
		/// </summary>
		/// <param name="client"></param>
		/// <returns></returns>
		public static uint available(Socket client)
		{
			if (client == null)
				return 0;

			return (uint)client.Available;
		}

		/// <summary>
		/// 关闭网络
		/// </summary>
		/// <param name="ClientSocket"></param>
		public static void Close( Socket ClientSocket )
		{
			try
			{
				// Shutdown runs only on a connected socket, and Close is still attempted if
				// Shutdown threw, so the socket gets closed either way.
				if (ClientSocket.Connected == true)
					ClientSocket.Shutdown(SocketShutdown.Both);
			}
			catch (SocketException se)
			{
				SocketLog.ErrorLog(se.ToString());
			}

			try
			{
				ClientSocket.Close();
			}
			catch (SocketException se1)
			{
				SocketLog.ErrorLog(se1.ToString());
			}
		}

		/// <summary>
		/// 客户端连接服务器
		/// </summary>
		/// <param name="ServerIP">服务器ip地址</param>
		/// <param name="nPort">服务器端口</param>
		/// <param name="socket">异步连接Socket</param>
		public static string Connect(string ServerIP, int nPort, AsyncCallback callback, ref Socket socket)
		{
			string ret = string.Empty;
			try
			{
				// The ref socket is assigned before the address is parsed, so the caller receives
				// a new, unconnected socket even when parsing or BeginConnect fails. The socket is
				// passed as the async state, which lets the callback read it back from AsyncState.
				socket = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
				IPEndPoint point = new IPEndPoint(IPAddress.Parse(ServerIP), nPort);
				System.Net.EndPoint endPoint = (EndPoint)point;
				socket.BeginConnect(endPoint, callback, socket);
			}
			catch (SocketException se)
			{
				ret = se.ToString();
				SocketLog.ErrorLog(se.ToString(), se.ErrorCode);
			}
			catch (System.ArgumentOutOfRangeException ae)
			{
				ret = ae.ToString();
				SocketLog.ErrorLog(ret);
			}
			catch (System.ArgumentNullException ne)
			{
				ret = ne.ToString();
				SocketLog.ErrorLog(ret);
			}
			catch (System.ObjectDisposedException oe)
			{
				ret = oe.ToString();
				SocketLog.ErrorLog(ret);
			}
			catch (System.InvalidOperationException ioe)
			{
				ret = ioe.ToString();
				SocketLog.ErrorLog(ret);
			}
			catch (System.Security.SecurityException se2)
			{
				ret = se2.ToString();
				SocketLog.ErrorLog(ret);
			}
			catch (Exception e)
			{
				ret = e.ToString();
				SocketLog.ErrorLog(ret);
			}
			// An empty string means the connect was started, not that it succeeded; the outcome
			// arrives only through the callback.
			return ret;
		}


		/// <summary>
		/// 从已连接的Socket接收数据
		/// </summary>
		/// <param name="client">一个 Socket 来接收数据</param>
		/// <param name="buff">接收数据的字节数组</param>
		/// <param name="nLen">要接收的字节数</param>
		/// <param name="flags">指定套接字SocketFlags的位数</param>
		/// <returns>如果连接打开长度大于0，无可用数据可读取或者接收到数据的长度。返回uint最大值表示错误。</returns>
		public static uint Recv(Socket client, byte[] buff, uint nLen, uint flags = 0)
		{
			try
			{
				// On a blocking socket Receive waits for data, and a result of 0 means the peer
				// closed. Only a SocketException maps to uint.MaxValue; other exceptions
				// propagate.
				return (uint)client.Receive(buff, (int)nLen, (SocketFlags)flags);
			}
			catch (SocketException se)
			{
				SocketLog.ErrorLog(se.ToString(), se.ErrorCode);
			}
			return uint.MaxValue;
		}
		/// <summary>
		/// 从已连接的Socket接收数据
		/// </summary>
		/// <param name="client">一个 Socket 来接收数据</param>
		/// <param name="buff">接收数据的字节数组</param>
		/// <param name="offset">接收缓冲区中数据存储位置</param>
		/// <param name="nLen">要接收的字节数</param>
		/// <param name="flags">指定套接字SocketFlags的位数</param>
		/// <returns>如果连接打开长度大于0，无可用数据可读取或者接收到数据的长度。返回uint最大值表示错误。</returns>
		public static uint Recv(Socket client, byte[] buff, int offset, uint nLen, uint flags = 0)
		{
			try
			{
				// Works like the overload above but stores data starting at offset; offset plus
				// nLen must fit in buff, or Receive throws an exception that is not caught here.
				return (uint)client.Receive(buff, offset, (int)nLen, (SocketFlags)flags);
			}
			catch (SocketException se)
			{
				SocketLog.ErrorLog(se.ToString(), se.ErrorCode);
			}
			return uint.MaxValue;
		}

		/// <summary>
		/// 发送数据到远程服务器(send())
		/// </summary>
		/// <param name="buff">数据</param>
		/// <param name="nLen">要发送的byte数组字节数(长度)</param>
		/// <param name="flags">指定套接字SocketFlags的位数</param>
		/// <returns></returns>
		public static uint Send(Socket client, byte[] buff, uint nLen, SocketFlags flags = 0)
		{
			return (uint)client.Send(buff, (int)nLen, flags);
		}
	}
}
