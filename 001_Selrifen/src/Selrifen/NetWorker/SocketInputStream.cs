/*
 * Reads a TCP byte stream on a background thread and turns it into Handler objects for the game
 * loop. threadFunc calls receive about every millisecond while receiving is enabled. receive
 * appends the available bytes to buffer, and ReceiveCallBack splits them into length-prefixed
 * frames and passes each complete frame to pushMsg. pushMsg reads the protocol number,
 * decompresses when flagged, fills a Message from msgPool, and queues its Handler into one of
 * three queues chosen by the static ID lists. CleanUp stops the loop and releases the socket and
 * buffers.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Selrifen.NetWorker
{
	public class SocketInputStream
	{
		/// <summary>
		/// 数据缓存清理
		/// </summary>
		public void CleanUp()
		{
			// Clearing both flags stops threadFunc from calling receive and lets it exit after its
			// current pass.
			_enableReceive = false;
			_runThread = false;
			if (_pSocket != null)
			{
				_pSocket.close();
			}
			_revLength = 0;
			//清理msg状态
			clearDataList();
			ClearBufferTemp();
			//清理压缩资源
			if(null != _zipOutMS)
			{
				_zipOutMS.Dispose();
				_zipOutMS = null;
			}
			if (null != _zipInputMS)
			{
				_zipInputMS.Dispose();
				_zipInputMS = null;
			}
		}

		/// <summary>
		/// 从BufferQueue队列中取出第一个(FIFO)
		/// </summary>
		/// <returns></returns>
		public Handler PopNormalMessageBuffer()
		{
			Handler data = null;
			if (this.msgDataNormalList.Count > 0)
			{
				data = msgDataNormalList.Dequeue();
			}
			return data;
		}

		/// <summary>
		/// 指定线程处理
		/// </summary>
		/// <returns></returns>
		public Handler PopInThreadMessageBuffer()
		{
			Handler data = null;
			if (this.msgDataHandleInThreadList.Count > 0)
			{
				data = msgDataHandleInThreadList.Dequeue();
			}
			return data;
		}
		
		public Handler PopHighPriorityMsgBuffer()
		{
			Handler data = null;
			if (this.msgDataHighPriorityList.Count > 0)
			{
				data = msgDataHighPriorityList.Dequeue();
			}
			return data;
		}

		public int ReceiveNormalMsgBufferCount()
		{
			return msgDataNormalList.Count;
		}
		private static List<int> _msgIDHighPriorityHandelList = new List<int>();
		/// <summary>
		/// 指定的协议id 优先处理
		/// </summary>
		/// <param name="id"></param>
		public static void SetHighPriorityMsgID(int id)
		{
			// Duplicate IDs are ignored; the list is static, so registering an ID affects every
			// stream.
			if(_msgIDHighPriorityHandelList.Contains(id) == false)
			{
				_msgIDHighPriorityHandelList.Add(id);
			}
		}

		private static List<int> _msgIDThreadHandelList = new List<int>();
		/// <summary>
		/// 指定的协议id 处理在另外一个线程进行处理 继续引入线程复杂度
		/// </summary>
		/// <param name="id"></param>
		public static void SetThreadHandelMsgID(int id)
		{
			if (_msgIDThreadHandelList.Contains(id))
				return;

			_msgIDThreadHandelList.Add(id);
		}
		/// <summary>
		/// 设置是否接收数据
		/// </summary>
		/// <param name="enable">是否启用接收</param>
		public void EnableReceive(bool enable)
		{
			this._enableReceive = enable;
		}
		
		public void clearDataList()
		{
			msgDataNormalList.Clear();
			msgDataHandleInThreadList.Clear();
			msgDataHighPriorityList.Clear();
		}

		private void ClearBufferTemp()
		{
			if (this._bufferReving != null)
			{
				int len = this._bufferReving.Length;
				System.Array.Clear(this._bufferReving, 0, len);
			}
		}

		/// <summary>
		/// 线程运行方式
		/// </summary>
		private void threadFunc()
		{
			// Sleep(1) between passes keeps the loop from spinning when no data is pending.
			while (_runThread)//循环
			{
				this._recvFlag = true;
				{
					if (this._enableReceive)
					{
						receive();
					}
				}
				this._recvFlag = false;

				System.Threading.Thread.Sleep(1);
			}
		}

		/// <summary>
		/// 接受消息 为同步通讯
		/// </summary>
		public uint receive()
		{
			uint nBytesReceived = 0;

			// Returns 0 when the socket reports no available bytes. Otherwise the read goes into
			// _bufferReving at _revLength, which is only ever set to 0 here, so each read starts
			// at index 0 and takes up to _bufferLen bytes.
			if (!canReceive())
				return 0;

			///接受消息
			if ((nBytesReceived = this._pSocket.receive(this._bufferReving, (int)this._revLength, (int)(this._bufferLen - this._revLength), 0)) == SOCKET_ERROR)
			{
				// SOCKET_ERROR equals the uint.MaxValue that SocketAPI.Recv returns on failure.
				// Here the disconnect callback receives 1, and receiving stays off until
				// EnableReceive(true).
				if (OnSocketDisconnect != null) OnSocketDisconnect(1);
				_enableReceive = false;
				return 0;
			}
			ReceiveCallBack(nBytesReceived);
			return nBytesReceived;
		}

		private void ReceiveCallBack(uint nRecvSize)
		{
			// New bytes follow any partial frame kept from earlier reads, so a frame split across
			// reads is reassembled.
			buffer.Put(this._bufferReving, 0, (int)nRecvSize);
			while (true)
			{
				buffer.Flip();
				//4表示消息长度字节数，不足则等待后续数据
				if (buffer.Remain() < 4)
				{
					buffer.Compact();
					break;
				}
				//收到的消息包超过最大缓存
				if (buffer.Remain() > MessageData.MaxMsgDataSize)
				{
					// If more than MaxMsgDataSize (256 KiB) of data is unread, none of it is
					// parsed; the whole buffer is discarded, including any complete frames.
					UnityEngine.Debug.LogError(string.Format("消息缓存太大 msglength[{0}]", buffer.Remain()));
					buffer.Clear();
					break;
				}

				/**包传输中1个字节表示 是否压缩 其它 3个 字节表示长度*/
				int msgLen = buffer.GetInt();
				// The top byte is the compression flag and the low 24 bits are the body length.
				// For example, a header of 0x01000010 gives op 1 (compressed) and a 16-byte body;
				// any op other than 1 is treated as uncompressed.
				int op = msgLen >> 24 & 0xff;
				msgLen &= 0xffffff;

				// The 4-byte header has already been consumed, so Remain counts only body bytes
				// here.
				if (buffer.Remain() < msgLen)
				{
					//断包，回退后等待后续数据
					buffer.Rewind();
					buffer.Compact();
					break;
				}

				// Each frame is copied into its own ByteBuffer so pushMsg can parse it apart from
				// the shared receive buffer.
				byte[] dataList = new byte[msgLen];
				buffer.Get(dataList);
				ByteBuffer msgBuff = new ByteBuffer(dataList.Length);
				msgBuff.Put(dataList);
				msgBuff.IsCompressed = op == 1;

				/*解析包结构，进行业务处理*/
				pushMsg((uint)dataList.Length, msgBuff);

				// If bytes remain, the loop runs again to parse the next frame from the same read.
				if (buffer.Remain() == 0)
				{
					buffer.Clear();
					break;
				}
				//粘包，剩余数据前移
				buffer.Compact();
			}
		}
		
		/// <summary>
		/// 将剩余数据移到缓冲区头部
		/// </summary>
		/// <param name="index"></param>
		/// <param name="len"></param>
		private void moveLeftDataToHead( int index, int len )
		{
			System.Buffer.BlockCopy(this._bufferReving, index, this._bufferReving, 0, len);
		}

		//临时变量
		private byte[] _tempDataBufferForZipDes = new byte[8 * 1024];

		//解压缩
		private bool zipDecompress(MessageData msgData)
		{
			try
			{
					doUnzip(ref msgData);
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		//实际解压逻辑
		private void doUnzip(ref MessageData data)
		{
			// Both MemoryStreams are reused across calls: the input is reset to the payload, and
			// the output is emptied before each inflate.
			if (null == _zipInputMS)
			{
				_zipInputMS = new MemoryStream();
			}
			_zipInputMS.SetLength(data.Data.Length);
			_zipInputMS.Position = 0;
			_zipInputMS.Write(data.Data, 0, data.Data.Length);
			_zipInputMS.Position = 0;
			if (null == _zipOutMS)
			{
				_zipOutMS = new MemoryStream();
			}
			_zipOutMS.Position = 0;
			_zipOutMS.SetLength(0);
			var decompressStream = (
				new Ionic.Zlib.ZlibStream(_zipInputMS, Ionic.Zlib.CompressionMode.Decompress));
			{
				int size = 0;
				// Inflates in 8 KiB chunks through _tempDataBufferForZipDes until Read returns 0.
				while ((size
						= decompressStream.Read(
							_tempDataBufferForZipDes, 0, _tempDataBufferForZipDes.Length)) != 0)
				{
					_zipOutMS.Write(_tempDataBufferForZipDes, 0, size);
				}
			}
			
		
			//处理结果
			byte[] outdataList = _zipOutMS.ToArray();

			// The result is copied into the existing Data array when it fits, leaving bytes past
			// the new DataSize unchanged; otherwise Data is replaced.
			if (data.Data != null && data.Data.Length >= outdataList.Length)
			{
				System.Buffer.BlockCopy(outdataList, 0,  data.Data, 0, outdataList.Length);
			}
			else
			{
				data.Data = outdataList;
			}
			data.DataSize = (uint)outdataList.Length;
			_zipInputMS.SetLength(0);
			_zipOutMS.SetLength(0);
		}

		private bool pushMsg(uint nRecvSize, ByteBuffer buff)
		{
			if (buff == null)
				return false;
			buff.Flip();
			// The protocol number is read before decompression, so it sits outside the compressed
			// part of the frame.
			int protoNo = buff.GetInt();
			//获得对应的message 结构 message

			//解析协议
			Message w_msg = this.msgPool.GetMessage(protoNo);
			// A frame with an unknown protocol number, or one without a handler, is dropped
			// without notice.
			if (w_msg == null)
				return false;

			ByteBuffer descBuff = null;
			if (buff.IsCompressed)
			{
				descBuff = ByteBuffer.Decompress(buff);
			}
			else
			{
				descBuff = buff;
			}
			//解析包体
			w_msg.ReadBuff(descBuff);

			Handler w_handler = this.msgPool.GetHandler(protoNo);

			if (w_handler == null)
				return false;

			FLogger.LogFormat("接收消息 ： {0}", protoNo);
			w_handler.message = w_msg;


			//放入相应的处理队列
			if (SocketInputStream._msgIDThreadHandelList.Contains(protoNo))
			{
				// This list is checked before the high-priority list, so an ID registered both
				// ways lands here.
				msgDataHandleInThreadList.Enqueue(w_handler);
			}
			else if(SocketInputStream._msgIDHighPriorityHandelList.Contains(protoNo))
			{
				msgDataHighPriorityList.Enqueue(w_handler);
			}
			else
			{
				msgDataNormalList.Enqueue(w_handler);
			}
			return true;
		}

		private bool canReceive()
		{
			return _pSocket != null && _pSocket.available() != 0;
		}

		private SyncQueue<Handler> msgDataNormalList = new SyncQueue<Handler>();

		private SyncQueue<Handler> msgDataHighPriorityList = new SyncQueue<Handler>();

		private SyncQueue<Handler> msgDataHandleInThreadList = new SyncQueue<Handler>();//在另外一个线程中处理的协议

		private bool _enableReceive = false;	// 为真则可读取Socket缓冲区数据
		private bool _recvFlag = false;
		private uint _bufferLen = 2048;		// 本队列缓冲区大小（单位byte）

		private byte[] _bufferReving;
		private SocketInstance _pSocket;

		public const uint SOCKET_ERROR = System.UInt32.MaxValue;


		public int SocketErrorCode = 0;

		//缓存数据量
		private uint _revLength = 0;

		public Callback<int> OnSocketDisconnect;	// 套接字断开事件

		private System.Threading.Thread _recvThread;
		private bool _runThread = false;

		private MemoryStream _zipInputMS;
		private MemoryStream _zipOutMS;

		ByteBuffer buffer;
		public SocketInputStream(SocketInstance socket, uint BufferLen = 2048 * 128)
		{
			this._pSocket = socket;
			this._bufferLen = BufferLen;
			this._bufferReving = new byte[BufferLen];
			this._enableReceive = false;
			this._recvFlag = false;
			this._revLength = 0;
			// The thread starts at once but calls receive only after EnableReceive(true).
			_recvThread = new Thread(new ThreadStart(threadFunc));
			_recvThread.IsBackground = true;
			_runThread = true;
			_recvThread.Start();

			msgPool = new MessagePool();
			//初始化Buffer
			buffer = new ByteBuffer((int)BufferLen);
		}
		~SocketInputStream()
		{
			// Clearing _runThread ends threadFunc's loop at its next check.
			this._runThread = false;
		}

		public MessagePool msgPool;
	}
}
