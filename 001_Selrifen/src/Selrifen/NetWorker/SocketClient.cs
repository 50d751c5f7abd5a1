/*
 * Wraps one client connection: Connect closes any previous session, then builds a SocketInstance
 * and a SocketInputStream whose background thread decodes incoming frames into handler queues
 * ordered by priority. Callers drain those queues with the Pop methods, queue outgoing byte arrays
 * with PostMessage, and push them out with ReflushSendQueue. Send failures are reported through
 * OnSocketDisconnect and GetSocketErrorCode. Close or Uninitialize tears down both objects and
 * empties the send queue.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace Selrifen.NetWorker
{
	////////////////////////////////////////////////////////////////////////////////
	public class SocketClient
	{
		public enum NetworkState : int
		{
			NetworkInit = 0,
			NetworkConnecting = 1,
			NetworkConnectTimeOut = 2,
			NetworkConnected = 3,
			NetworkErr = 4,
			NetworkClose = 5,
		};

		//** public members *** //
		public event Callback<float> OnUpdateFunc;
		public Callback<int> OnSocketDisconnect;

		//** 属性 *** //
		public string IP { get { return _ip; } set { _ip = value; } }
		public int Port { get { return _port; } set { _port = value; } }
		public bool IsConnected { get { return _socketInstance != null ? _socketInstance.IsConnected : false; } }
		public bool IsShutDown { get { return _socketInstance == null || !(_socketInstance.IsCanReceive() && _socketInstance.IsCanReceive()); } }

		//** 接口 *** //
		public MessagePool GetMessagPool() { return _socketInputStream.msgPool; }

		/// <summary>
		/// 获取一条消息体
		/// </summary>
		/// <returns></returns>
		public Handler PopNormalMessageBuffer()
		{
			// High-priority handlers are always returned ahead of normal ones, so a steady
			// high-priority stream can keep normal messages waiting.
			Handler h = PopHighPriorityMsgBuffer();
			if (h == null)
			{
				h = _socketInputStream.PopNormalMessageBuffer();
			}
			return h;
		}


		public Handler PopHighPriorityMsgBuffer()
		{
			return _socketInputStream.PopHighPriorityMsgBuffer();
		}

		public int ReceiveNormalMsgBufferCount()
		{
			return _socketInputStream.ReceiveNormalMsgBufferCount();
		}

		/// <summary>
		/// 线程处理的消息 比如log的输出 ， 减去日志对主线程的占用
		/// </summary>
		/// <returns></returns>
		public Handler PopMessageBufferHandelInThread()
		{
			return _socketInputStream.PopInThreadMessageBuffer();
		}

		public void PostMessage(byte[] msg)
		{
			// This only enqueues under the lock; nothing is sent until ReflushSendQueue drains the
			// queue.
			lock (this._writeMsgQueue)
			{
				_writeMsgQueue.Enqueue(msg);
			}
		}

		public void Initialize()
		{
			// This replaces the send queue, so anything posted before Initialize is discarded.
			_writeMsgQueue = new Queue<byte[]>();
			_state = NetworkState.NetworkInit;
		}

		public void Uninitialize()
		{
			Close(false);
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		///  --  关闭与服务端的连接
		/// </summary>
		public void Close(bool notify = true)
		{
			if (_socketInstance != null)
			{
				_socketInstance.close();
				this._socketInstance = null;
			}

			// The queue is cleared even when no socket exists, so pending outgoing messages are
			// dropped instead of being sent on the next connection.
			lock (this._writeMsgQueue)
			{
				_writeMsgQueue.Clear();
			}

			if (_socketInputStream != null)
			{
				_socketInputStream.CleanUp();
			}
		}
		
		/// <summary>
		/// -- 发起socket 连接任务
		/// </summary>
		/// <param name="ip">  ip 地址 </param>
		/// <param name="port"> 端口号 </param>
		/// <returns>连接任务是否成功发起</returns>		
		public bool Connect(Callback<bool> requestCallback = null,string ip = "127.0.0.1", int port = 8080)
		{
			// The callback takes the Socket from AsyncState and reports its Connected flag, which
			// is false when the attempt failed.
			bool ret = ConnectEx((_obj) =>
			{
				Socket s = (Socket)_obj.AsyncState;
				if (requestCallback != null)
				{
					requestCallback(s.Connected);
				}
			}, ip, port);
			return ret;
		}
		
		private bool ConnectEx(AsyncCallback callBack ,string aIp = "127.0.0.1", int aPort = 8080)
		{
			bool bRet = false;
			// Closing first leaves _socketInstance null, which makes IsShutDown true, so the new
			// connection is always built.
			Close(true);
			if (IsShutDown)
			{
				_ip = aIp;
				_port = aPort;
				
				string exception = string.Empty;
				try
				{
					_socketInstance = new SocketInstance();
					// The input stream starts its receive thread at once but reads nothing until
					// EnableReceive(true); its buffer is MaxMsgDataSize (256 KiB).
					_socketInputStream = new SocketInputStream(_socketInstance, MessageData.MaxMsgDataSize);
					exception = _socketInstance.connect(_ip, _port,callBack);
					// A non-empty string from connect counts as failure.
					if (exception != string.Empty)
						return false;

					bRet = true;
				}
				catch (Exception e)
				{
					System.Console.WriteLine(e.ToString());
				}
			}
			return bRet;
		}
		
		/// <summary>
		/// -- 强制刷新发送队列
		/// </summary>
		public void ReflushSendQueue()
		{
			if (_socketInstance != null)
			{
				HandleMsgSendQueue(0.0f);
			}
		}
		
		/// <summary>
		/// 获取最后socket错误码
		/// </summary>
		/// <returns></returns>
		public int GetSocketErrorCode()
		{
			return _errorCode;
		}

		public void EnableReceive(bool enable)
		{
			_socketInputStream.EnableReceive(enable);
		}

		//** private  成员  *** // 
		private SocketClient.NetworkState _state;
		private Queue<byte[]> _writeMsgQueue = new Queue<byte[]>();
		private const string DefaultIP = "127.0.0.1";
		private const int DefaultPort = 8080;
		private string _ip = DefaultIP;
		private int _port = DefaultPort;
		private const int ConnectTimeout = 10;
		private const float KMsgTimeOut = 2000000.0f;	// 消息超时时间 秒
		private const int MaxPkgPerFrame = 30;
		private const int MaxBufferSize = 20 * 1024;    // 最大同步连接队列	
		private SocketInputStream _socketInputStream = null;
		private SocketInstance _socketInstance = null;
		private int _errorCode = 0;


		private void HandleMsgSendQueue(float deltaTime)
		{

			// The count is checked again inside the lock because PostMessage or Close on another
			// thread can change the queue between the two checks.
			while (_writeMsgQueue.Count > 0)
			{
				byte[] wMsg = null;
				lock (this._writeMsgQueue)
				{
					if (_writeMsgQueue.Count > 0)
					{
						wMsg = _writeMsgQueue.Dequeue();
					}
				}
				if (wMsg != null)
				{
					int msglength = wMsg.Length;
					uint result = 0;
					_errorCode = 0;

					try
					{
						result = _socketInstance.Send(wMsg, (int)msglength, SocketFlags.None);

						// A result of 0 or uint.MaxValue counts as a dropped connection; the
						// message already dequeued is not requeued, and the rest stay queued.
						if (result == 0 || result == System.UInt32.MaxValue)
						{
							OnSocketDisconnect(0);
							break;
						}

					}
					catch (SocketException w_ex)
					{
						// _errorCode is reset to 0 before each send, so GetSocketErrorCode
						// reflects the last attempt.
						OnSocketDisconnect(w_ex.ErrorCode);
						_errorCode = w_ex.ErrorCode;
						break;
					}
					catch (Exception)
					{
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Both ID lists are static on SocketInputStream, so they apply to every client and survive
		/// reconnects.
		/// </summary>
		public void SetThreadHandelMsgID(int id)
		{
			SocketInputStream.SetThreadHandelMsgID(id);
		}

		public void SetHighPriorityHandleMsgID(int id)
		{
			SocketInputStream.SetHighPriorityMsgID(id);
		}

	}
}
