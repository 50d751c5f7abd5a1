/*
 * Holds one received message (ID, payload length, byte buffer) and recycles these objects in two
 * ways: through SimplePool<MessageData> via Allocate, Free and ResetPool, and through CacheBuffer,
 * a per-ID list that Handled refills and Create draws from. Create rounds new buffers up to a
 * power of two, so a recycled object often fits a later, slightly larger message with the same ID.
 * Update, called periodically, ages cached objects out.
 */
using System.Collections.Generic;
using Common;

namespace Selrifen.NetWorker
{
	/// <summary>
	/// data，包含整个协议ID（4字节）包体Length（4字节）
	/// </summary>
	public class MessageData
	{
		/// <summary>
		/// 用于存储已经被处理完的消息包
		/// </summary>
		public static Dictionary<uint, List<MessageData>> CacheBuffer = new Dictionary<uint, List<MessageData>>();
		
		/// <summary>
		/// 进行数据类型的预定义
		/// </summary>
		public const int HeaderBufferSize = 8;
		public const int MaxMsgDataSize = 256 * 1024;

		public uint ID = 0;
		/// <summary>
		/// 实际数据的长度
		/// </summary>
		public uint DataSize = 0;
		/// <summary>
		/// 已经接受完成的消息包
		/// </summary>
		public byte[] Data = null;

		/// <summary>
		/// The CtorFunc hook clears ID, Data and DataSize, DtorFunc does nothing, and
		/// CreateInstance builds a plain MessageData.
		/// </summary>
		static MessageData()
		{
			CacheBuffer = new Dictionary<uint, List<MessageData>>();


			SimplePool<MessageData>.CtorFunc = delegate(MessageData m)
			{
				m.ID = 0;
				m.Data = null;
				m.DataSize = 0;
			};
			SimplePool<MessageData>.DtorFunc = delegate(MessageData m)
			{
			};
			SimplePool<MessageData>.CreateInstance = delegate
			{
				return new MessageData();
			};
		}

		/// <summary>
		/// 执行完毕，放入缓存中
		/// </summary>
		public void Handled()
		{
			// Both branches put this object at index 0, which is where Create takes from, so the
			// most recently handled object is reused first. Its LeftHP restarts at ActiveSycle
			// (10), which Update counts down.
			lock (CacheBuffer)
			{
				if (CacheBuffer.ContainsKey(this.ID) == false)
				{
					List<MessageData> list = new List<MessageData>();
					list.Add(this);
					CacheBuffer.Add(this.ID, list);
				}
				else
				{
					if (CacheBuffer[this.ID].Count > 0)
					{
						CacheBuffer[this.ID].Insert(0, this);
					}
					else
					{
						CacheBuffer[this.ID].Add(this);
					}
				}
				LeftHP = ActiveSycle;
			}
		}
		public override string ToString()
		{
			return string.Format("ID={0} DataSize={1} DataLen={2}", ID, DataSize, Data.Length);
		}

		public static void ResetPool()
		{
			SimplePool<MessageData>.SharedInstance.Sweep();
		}

		public static MessageData Allocate()
		{
			return SimplePool<MessageData>.SharedInstance.Allocate();
		}
		public static void Free(ref MessageData m)
		{
			SimplePool<MessageData>.SharedInstance.Free(ref m);
			m = null;
		}

		/// <summary>
		/// 构造一个消息放入缓存区
		/// </summary>
		/// <param name="DataSize"></param>
		/// <param name="ID"></param>
		/// <returns></returns>
		public static MessageData Create(uint DataSize, uint ID)
		{
			MessageData res = null;

			//读取的时候是不需要读取最前面的数据类型的 所以要减去。。
			DataSize -= 4;
			uint Max2xSize = CalcTo2x(DataSize);
			lock (CacheBuffer)
			{
				if (CacheBuffer.ContainsKey(ID) && CacheBuffer[ID].Count > 0)
				{
					res = CacheBuffer[ID][0];
					res.ID = ID;
					res.DataSize = DataSize;
					CacheBuffer[ID].RemoveAt(0);

					// A cached buffer is kept and zeroed only if it can hold the new payload;
					// otherwise it is replaced by a fresh power-of-two buffer.
					if (DataSize > res.Data.Length)
					{
						res.Data = new byte[Max2xSize];
					}
					else
					{
						ResetBuffer(ref res.Data);
					}
				}
				else
				{
					res = new MessageData();
					res.DataSize = DataSize;
					res.ID = ID;
					res.Data = new byte[Max2xSize];
				}
			}
			return res;
		}

		/// <summary>
		/// Doubles once per shift until the value reaches 0. For example, 5 (binary 101) shifts
		/// twice and gives 8, an exact power such as 8 gives 16, 1 gives 2, and 0 gives 0.
		/// </summary>
		public static uint CalcTo2x(uint source)
		{
			uint Summary2 = 2;

			if (source == 0)
				Summary2 = 0;

			while ((source = source >> 1) > 0)
			{
				Summary2 = Summary2 * 2;
			}
			return Summary2;
		}

		public static void ResetBuffer(ref byte[] buffer)
		{
			for (int i = 0; i < buffer.Length; i++)
				buffer[i] = 0;
		}

		/// <summary>  
		/// 注意:1.高位在高字节  * 采用Big-Endian方式存储数据     
		/// </summary>  
		/// <param name="value"></param>  
		/// <returns></returns>  
		public static byte[] convertToBigInt(uint value)
		{
			// Example: 0x01020304 becomes {0x01, 0x02, 0x03, 0x04}.
			byte[] buffer = new byte[4];

			buffer[0] = (byte)(value >> 24);
			buffer[1] = (byte)(value >> 16);
			buffer[2] = (byte)(value >> 8);
			buffer[3] = (byte)value;
			return buffer;
		}



		public const float ActiveSycle = 10;
		public float LeftHP = 0;

		private static float lastUpdateTime = 0;
		/// <summary>
		/// A sweep runs only when the cache is non-empty and more than 5 seconds have accumulated;
		/// it subtracts the whole accumulated time from each entry. With LeftHP 10, one 5.1-second
		/// sweep leaves 4.9, the next goes below 0, and the sweep after that removes the entry.
		/// </summary>
		public static void Update(float deltaTime)
		{
			lastUpdateTime += deltaTime;
			if (CacheBuffer.Count > 0 && lastUpdateTime > 5)
			{
				lock (CacheBuffer)
				{
					foreach (List<MessageData> ms in CacheBuffer.Values)
					{
						// Walks backwards so that RemoveAt does not shift entries that have not
						// been visited yet.
						for (int i = ms.Count - 1; ms.Count > 0 && i >= 0; --i)
						{
							if (ms[i] == null)
							{
								ms.RemoveAt(i);
								continue;
							}

							if (ms[i].LeftHP <= 0)
							{
								ms.RemoveAt(i);
							}
							else
							{
								ms[i].LeftHP -= lastUpdateTime;
							}
						}
					}
				}
				lastUpdateTime = 0;
			}
		}
	}
}
