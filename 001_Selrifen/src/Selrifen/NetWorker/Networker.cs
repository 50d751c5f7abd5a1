/*
 * Singleton that owns one SocketClient and frames outgoing messages for it. It pulls handlers
 * queued by the client and runs them either on a background thread or from FixedUpdate. Initialize
 * must run before Connect, SendMessage or FixedUpdate do anything useful, because it creates the
 * socket client and the shared serialization buffers. Both send paths hold lockSendCounter while
 * they read and bump a static send counter that feeds the frame headers. Connect resets that
 * counter after each successful connection.
 */
#region Header   
using System;
using System.IO;
using System.Diagnostics;

using System.Net.Sockets;
using System.Threading;


using ProtoBuf;
#endregion
namespace Selrifen.NetWorker
{
	public class Networker
	{
		public static Networker Instance
		{
			get { return SharedInstance; }
		}
		public Callback<float> OnUpdateFunc;
		public static Networker SharedInstance
		{
			get
			{
				if (_sharedInstance == null)
				{
					_sharedInstance = new Networker();
				}
				return _sharedInstance;
			}
		}

		#region Network communication method

		public string IP = "192.168.1.10";
		public int Port = 44801;

		private int MAX_BUFFER_LENGTH = 268435455;

		private Callback<int> _onDisconnnect;

		/// <summary>
		/// Setting this only reaches the socket client if Initialize has already created it. The
		/// forwarding lambda reads the field at call time, so later reassignments still take effect
		/// once wired.
		/// </summary>
		public Callback<int> OnSocketDisconnect
		{
			get { return _onDisconnnect; }
			set
			{
				_onDisconnnect = value;
				if (_sockeClient != null)
				{
					_sockeClient.OnSocketDisconnect = (x) => 
					{
						if (_onDisconnnect != null)
						{
							_onDisconnnect(x);
						}
					};
				}
			}
		}
		// 是否已经与服务器连接
		public bool IsConnected
		{
			get { return _sockeClient != null && _sockeClient.IsConnected; }
		} // 链接服务器
		public void Connect (Callback<bool> requestCallback = null)
		{
			_msgLoopSkipCount = 0;
			if (_sockeClient != null)
			{
				_sockeClient.Connect ((result) =>
					{
						if (result)
						{
							// A fresh connection restarts the send counter at 0 before receiving
							// is turned on.
							ReInitSocketCounter ();
							_sockeClient.EnableReceive (true);
						}
						else
						{
							_sockeClient.EnableReceive (false);
						}

						if (requestCallback != null)
						{
							requestCallback (result);
						}
					}, IP, Port);
			}
		}
		// 关闭连接
		public void Disconnect (bool notify = true)
		{
			if (_sockeClient != null)
			{
				_sockeClient.Close(notify);
			}
		}
		public void Initialize ()
		{
			_msgLoopSkipCount = 0;

			_serializeBuffer = new byte[ BYTE_BUFFER_SIZE ];
			_serializeStream = new MemoryStream( _serializeBuffer );
			_binaryWriter = new FastBinaryWriter(_serializeStream);

			_sockeClient = new SocketClient ();
			_sockeClient.Initialize ();
			_enableThread = false;
			_sockeClient.SetThreadHandelMsgID (100101);
		}
		public void Uninitialize ()
		{
			if (_sockeClient != null)
			{
				_sockeClient.Uninitialize ();
			}
			StopThread ();

			if (_serializeMsgStream != null)
			{
				_serializeMsgStream.Dispose ();
				_serializeMsgStream = null;
			}
		}
		public void SkipMessageLoop (int count = 1)
		{
			_msgLoopSkipCount += count;
		}
		public int GetSkipCount ()
		{
			return _msgLoopSkipCount;
		}

		public void SendMessage (ProtoBuf.IExtensible msg, int msgID)
		{
            UnityEngine.Debug.Log("发送消息ID：" + msgID);
			// Only message id 100201 continues past this check; every other id is logged and
			// dropped.
			if (msgID != 100201){
                UnityEngine.Debug.Log("发送消息ID：" + msgID);
                return;		
			}
			if (_thread != null && !_thread.IsAlive)
			{
			}

			if (!_sockeClient.IsConnected)
			{
			}

			if (msgID > 0)
			{
				try
				{
					int sendCount = 0;
					lock (lockSendCounter)
					{
						sendCount = msgSendCounter;
                        msgSendCounter += 1; 
						MemoryStream stream = _serializeStream;

						stream.SetLength (0);
						stream.Position = 0;

						BinaryWriter writer = _binaryWriter;

						UInt32 tagbyte = 0;
						UInt32 tag = 0;
						UInt32 now = (uint)TimeUtils.GetNow ();
						UInt32 idToken = (uint)msgID;

						byte[] vooBytes = Serialize(msg);
						tagbyte = (uint)vooBytes.Length;
						// Example: send count 0 and a 10-byte payload give tag 0x1E8C0 ^ 26 =
						// 125146, so crypt is 46.
						tag = (uint)((sendCount) ^ 0x1E8C0);
						tag ^= (16U + tagbyte);

						writer.Write (MessageData.convertToBigInt (tagbyte + 16));
						writer.Write (MessageData.convertToBigInt (tag));

						uint crypt = (tag) % 100;

						byte[] nowBytes = (MessageData.convertToBigInt (now));
						byte[] idBytes = (MessageData.convertToBigInt (idToken));

						// The checksum is the sum of the unencrypted bytes as values 0 to 255. It
						// must be taken before xor, which changes these arrays in place.
						int checksum = sumTotal (nowBytes) + sumTotal (idBytes) + sumTotal (vooBytes);
						writer.Write (MessageData.convertToBigInt ((uint)checksum));

						writer.Write (xor (nowBytes, crypt));
						writer.Write (xor (idBytes, crypt));
						writer.Write (xor (vooBytes, crypt));

						// Copies the payload length plus 20 bytes of header from the start of the
						// shared buffer into a new array, so the posted bytes do not share the
						// reused buffer.
						byte[] bytes = new byte[tagbyte + 20];
						Buffer.BlockCopy (_serializeBuffer, 0, bytes, 0, bytes.Length);
						_sockeClient.PostMessage (bytes);
					}
				}
				catch (Exception)
				{
				} // catch
			} // if msgID
		}

		// 发送通信消息
		public void SendMessage (Message msgObj,int msgID)
		{
            UnityEngine.Debug.Log("111发送消息ID：" + msgID);
			if (_thread != null && !_thread.IsAlive)
			{
			}

			if (!_sockeClient.IsConnected)
			{
			}
            try
            {
                int sendCount = 0;
                lock (lockSendCounter)
                {
                    var nb = ObjToBuffer(msgObj);
                    byte[] data = new byte[nb.Remain()];
                    // After ObjToBuffer rewinds, Remain is the full frame length, so exactly the
                    // frame bytes are copied out of the larger backing array.
                    Array.Copy(nb.ToBytes(), data, nb.Remain());
                    _sockeClient.PostMessage(data);
                    sendCount = msgSendCounter;
                    msgSendCounter += 1;
                }
            }
            catch (Exception)
            {
            }
		} // SendMessage

		private ByteBuffer ObjToBuffer<T>(T aSendMsgObj) where T : Bean
		{
			if (aSendMsgObj == null)
			{
				return null;
			}

			ByteBuffer szSendMsg = new ByteBuffer(1024);
			// Reserves 16 bytes for the header so the body can be written first; the fourth int
			// stays 0.
			szSendMsg.PutInt(0);
			szSendMsg.PutInt(0);
			szSendMsg.PutInt(0);
			szSendMsg.PutInt(0);

			// The object must be a Message; the as cast yields null otherwise.
			Message msgObj = (object)aSendMsgObj as Message;
			msgObj.WriteBuff(szSendMsg);

			// Position counts the 16 header bytes plus the body, so this is the body size plus 12.
			int bodyLength = szSendMsg.Position() - 4;
			// This is msgSendCounter XOR bodyLength, and the next line flips bit 512. Example:
			// counter 5 and a 20-byte body give bodyLength 32, then 5 ^ 32 = 37, then 549.
			int token = ~msgSendCounter & bodyLength | msgSendCounter & ~bodyLength;
			token = ~token & 512 | token & -513;

			int msgId = msgObj.GetId();

			// Flip fixes the limit at the end of the body and returns to 0, so the three PutInt
			// calls overwrite the reserved header instead of appending.
			szSendMsg.Flip();

			szSendMsg.PutInt(bodyLength);
			szSendMsg.PutInt(token);
			szSendMsg.PutInt(msgId);

			szSendMsg.Rewind();
			if (szSendMsg.Remain() >= MAX_BUFFER_LENGTH)
			{
				return null;
			}

			return szSendMsg;
		}

		/// <summary>
		/// Changes value in place and returns the same array; only the low 8 bits of arg affect
		/// each byte.
		/// </summary>
		byte[] xor(byte[] value,uint arg){
			for (var i = 0; i < value.Length; i++)
			{
				value[i] = (byte)(value[i] ^ arg);
			}
			return value;
		}

		int sumTotal(byte[] value){
			int val = 0;
			for (var i = 0; i < value.Length; i++)
			{
				val+=value[i];
			}
			return val;
		}
		// 处理发送队列
		public void ReflushSendQueue ()
		{
			_sockeClient.ReflushSendQueue ();
		}

		#endregion

		//竞态条件
		private static object lockSendCounter = new object();
		private static object lockSendBuffer  = new object();
		private static int msgSendCounter = 0;
		private static System.Random random = new System.Random();

		private static int BYTE_BUFFER_SIZE = 102400;


		#region 通信线程相关
		public void StopThread ()
		{
			_enableThread = false;
		}
		public void StartThread ()
		{
			if (_enableThread)
			{
				return;
			}
			// The flag stops repeated calls from starting a second loop; StopThread clears it and
			// the loop exits on its next check.
			_enableThread = true;

			_thread = new Thread (threadFunc);
			_thread.IsBackground = true;
			_thread.Start ();
		}
		private void threadFunc ()
		{
			DateTime now = DateTime.Now;
			int threadId = Thread.CurrentThread.ManagedThreadId;

			while (_enableThread && _sockeClient != null)
			{
				now = DateTime.Now;
				// Each pass sleeps 1 ms, runs at most one thread-dispatched handler, flushes the
				// send queue and reports that pass's elapsed milliseconds to OnUpdateFunc.
				Thread.Sleep (1);

				Handler messagehandler = _sockeClient.PopMessageBufferHandelInThread ();
				if (messagehandler != null)
				{
					try
					{
						messagehandler.Action ();
					}
					catch (Exception e)
					{
						UnityEngine.Debug.LogException (e);
					} // try
				}
				_sockeClient.ReflushSendQueue ();

				if (OnUpdateFunc != null)
				{
					OnUpdateFunc((int)(DateTime.Now - now).TotalMilliseconds);
				}
			}
			now = DateTime.Now;
		}
		public void AddThreadHandleFunc(Callback<float> func){
			OnUpdateFunc = func;
		}
		#endregion

		#region 主线程轮询处理消息
		public void FixedUpdate (float deltaTime)
		{
			if (_sockeClient == null)
			{
				return;
			}

			if (_sockeClient.IsConnected)
			{
				// SkipMessageLoop(n) makes the next n connected calls return here without running
				// any handler.
				if (_msgLoopSkipCount > 0)
				{
					_msgLoopSkipCount--;
					return;
				} // if _msgLoopSkipCount
                // The do-while pops at least once and keeps going until the normal queue is empty;
                // a throwing handler is logged so the rest still run.
                do
                {
                    Handler messagehandler = _sockeClient.PopNormalMessageBuffer();
                    if (messagehandler != null)
                    {
                        try
                        {
                            messagehandler.Action();
                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogException(e);
                        } // try
                    }
                } while (_sockeClient.ReceiveNormalMsgBufferCount() > 0);
            }
		} // FixedUpdate
		#endregion

		private Thread _thread;
		private bool _enableThread;

		const float MaxMsgBlockingTime = 0.1f;
		const int MaxMsgBlockingFrame = 5;
		float _msgBlockingTime;
		int _msgBlockingFrame;

		private SocketClient _sockeClient;


		private int _msgLoopSkipCount;
		float _networkDelayCount;

		// memory
		private byte[] _serializeBuffer;
		private MemoryStream _serializeStream;
		private BinaryWriter _binaryWriter;
		private static MemoryStream _serializeMsgStream = null;

		private static Networker _sharedInstance = null;

		public int GetSocketErrorCode ()
		{
			return _sockeClient.GetSocketErrorCode ();
		}
		public static void ReInitSocketCounter ()
		{
			msgSendCounter = 0;
		}


		/// <summary>
		/// Reuses one static stream truncated to 0 on each call; ToArray returns a copy, so the
		/// result outlives the next call.
		/// </summary>
		public static byte[] Serialize (IExtensible msg)
		{
			if (_serializeMsgStream == null)
			{
				_serializeMsgStream = new MemoryStream ();
			}

			_serializeMsgStream.SetLength (0);
			Serializer.Serialize<IExtensible> (_serializeMsgStream, msg);
			byte[] result = _serializeMsgStream.ToArray ();
			return result;
		}

		public static T Deserialize<T> (byte[] message)
		{
			T result;
			using (MemoryStream ms = new MemoryStream (message))
			{
				result = Serializer.Deserialize<T> (ms);
			}
			return result;
		}
	} // Networker
}
