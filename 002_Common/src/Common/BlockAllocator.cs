/*
 * Keeps a queue of free arrays of one fixed length and hands them out on request, creating a new
 * array only when the queue is empty. Free takes an array back if it has that length. The pool
 * shrinks in two ways. TrimExcess, or a custom sweeper, cuts the queue to the starting block count
 * at once. Tick, called with elapsed time, releases a share of the blocks that stayed unused for a
 * whole period. Byte counts go to the shared MemoryHelper totals, and per-pool counts go to a
 * statistics object.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 简单的固定块大小且大小自动伸缩的内存池
    /// </summary>
    /// <typeparam name="T">内存池元素要求是struct</typeparam>
	public class BlockAllocator<T> where T : struct
	{
        public delegate void SweepAction();

        /// <summary>
        /// Marshal.SizeOf gives the unmanaged size, e.g. 12 for Vector3; it is used only for the
        /// byte totals.
        /// </summary>
        public static readonly int ElementSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(T));

        private const int DefaultMaxBlockNum = 2;       //最小内存块块数，在默认情况下，首次启动创建的内存块数量

        /// <summary>
        /// Creates maxBlock arrays up front, or 2 when maxBlock is zero or negative; that count is
        /// also the TrimExcess target, and Tick shrinks only while more than that many are free.
        /// </summary>
        public BlockAllocator(int blockSize, int maxBlock)
        {
            m_blockSize = blockSize;
            if (maxBlock <= 0)
            {
                maxBlock = BlockAllocator<T>.DefaultMaxBlockNum;
            }
            m_freeBlocks = new Common.Collections.Generic.Queue<T[]>(maxBlock);
            m_maxBlockNum = maxBlock;

            for (int i = 0; i < maxBlock; ++i)
            {
                m_freeBlocks.Enqueue(new T[blockSize]);
                ++m_statistics.TotalCreate;
            }
            MemoryHelper.TotalAllocated += maxBlock * blockSize * BlockAllocator<T>.ElementSize;

            // The period and percent come from the global SimplePoolSetting at construction, but
            // the minimum count is this pool's own maxBlock; later changes to the global settings
            // do not reach this pool.
            Setting(SimplePoolSetting.dequeuePeriod, SimplePoolSetting.dequeuePercent, maxBlock);

            string typeName = typeof(T).ToString();
            string[] splitedTypeName = typeName.Split(new char[] { '.' });
            // The statistics name is the last dot-separated part of the type name, so
            // "UnityEngine.Vector3" gives "Vector3".
            m_statistics.PoolName = splitedTypeName[splitedTypeName.Length - 1];
            // Assigns the method without calling it, so the statistics read the current size
            // whenever they ask.
            m_statistics.SpareSize = this.GetTotalSize;
            m_statistics.BlockCount = blockSize;

            if (m_statistics.SpareMax < m_freeBlocks.Count)
            {
                m_statistics.SpareMax = m_freeBlocks.Count;
            }
        }
        /// <summary>
        /// 手动注入清理轮询
        /// </summary>
        public SweepAction sweeper { get; set; }
        /// <summary>
        /// Replaces the shrink settings; minLeftCount is the free count at or below which Tick
        /// releases nothing.
        /// </summary>
        public void Setting(float dequeuePeriod = 60.0f, float dequeuePercent = 0.1f, int minLeftCount = 10)
        {
            m_dequeuePeriod = dequeuePeriod;
            m_dequeuePercent = dequeuePercent;
            m_poolMinCount = minLeftCount;
        }
        /// <summary>
        /// Drops every free block above m_maxBlockNum at once and then releases the queue's spare
        /// capacity; the MemoryHelper totals are not changed here.
        /// </summary>
        public void TrimExcess()
        {
            if (m_freeBlocks.Count > m_maxBlockNum)
            {
                int excessCount = m_freeBlocks.Count - m_maxBlockNum;
                for (int i = 0; i < excessCount; ++i)
                {
                    m_freeBlocks.DequeueEnd();
                    ++m_statistics.TotalDestory;
                }
                if (m_freeBlocks.Count < m_minLeftCountInPeriod)
                {
                    m_minLeftCountInPeriod = m_freeBlocks.Count;
                }
                m_freeBlocks.TrimExcess();
            }

        }

        public void Sweep()
        {
            if (sweeper == null)
            {
                TrimExcess();
            }
            else
            {
                sweeper();
            }
        }
        /// <summary>
        /// Clear forgets the free blocks but keeps the queue's capacity, while DeepClear also trims
        /// it; neither touches the statistics or MemoryHelper.
        /// </summary>
        public void Clear()
        {
            m_freeBlocks.Clear();
        }
        public void DeepClear()
        {
            m_freeBlocks.Clear();
            m_freeBlocks.TrimExcess();
        }
        /// <summary>
        /// 分配一个内存块，块内元素数为blockSize
        /// </summary>
        public T[] Allocate()
        {
            // An empty queue gets one new array, which is taken straight back out, so the result
            // is never null. A reused block counts toward TotalSaved instead of TotalAllocated.
            // Arrays come back holding whatever data they had when freed.
            if (m_freeBlocks.Count == 0)
            {
                m_freeBlocks.Enqueue(new T[m_blockSize]);
                MemoryHelper.TotalAllocated += m_blockSize * BlockAllocator<T>.ElementSize;
                ++m_statistics.TotalCreate;
            }
            else
            {
                MemoryHelper.TotalSaved += m_blockSize * BlockAllocator<T>.ElementSize;
            }

            T[] result = m_freeBlocks.DequeueEnd();
            // Records the lowest free count of the current period, which Tick treats as the number
            // of blocks nobody needed.
            if (m_freeBlocks.Count < m_minLeftCountInPeriod)
            {
                m_minLeftCountInPeriod = m_freeBlocks.Count;
            }
            ++m_statistics.TotalUsed;

            return result;
        }
        /// <summary>
        /// 归还一个内存块，仅接受长度等于blockSize的块
        /// </summary>
        public bool Free(T[] p)
        {
            // Arrays of any other length are refused and not kept; accepted arrays are not
            // cleared.
            if (p.Length == m_blockSize)
            {
                m_freeBlocks.Enqueue(p);
                if (m_statistics.SpareMax < m_freeBlocks.Count)
                {
                    m_statistics.SpareMax = m_freeBlocks.Count;
                }
                return true;
            }

            return false;
        }
        public int GetTotalSize()
        {
            // Counts free blocks only, plus one reference per queue slot; e.g. 4 blocks of 256
            // Vector3 on a 64-bit runtime give 4*256*12 + 4*8 = 12320 bytes.
            return m_freeBlocks.Count * m_blockSize * ElementSize + m_freeBlocks.Count * IntPtr.Size;
        }
        public int freeCount
        {
            get
            {
                return m_freeBlocks.Count;
            }
        }
        public int maxBlockNum
        {
            get
            {
                return m_maxBlockNum;
            }
        }

        public SimplePoolStatisticsData GetStatisticsData()
        {
            m_statistics.SpareCurrent = m_freeBlocks.Count;
            // Average free count per Tick call, taken from the running sum and call count that
            // Tick keeps.
            m_statistics.SpareAverage = m_statistics.FrameCount > 0 ? (int)((float)m_statistics.AdditiveSpare / (float)m_statistics.FrameCount) : 0;
            
            return m_statistics;
        }

        private void PeriodReset()
        {
            m_minLeftCountInPeriod = int.MaxValue;
            m_period = m_dequeuePeriod;
        }
        /// <summary>
        /// The first call finds m_period and the period minimum both at zero, so it releases
        /// nothing and only starts the first period.
        /// </summary>
        public void Tick(float dtTime)
        {
            if (m_period > 0)
            {
                m_period -= dtTime;
            }

            if (m_period <= 0)
            {
                if (m_freeBlocks.Count > m_poolMinCount)
                {
                    // With 20 free blocks and 0.1, this gives 2; if the lowest free count during
                    // the period was 1, only 1 block is released, since only that many stayed
                    // unused the whole time.
                    int numberToDequeue = UnityEngine.Mathf.RoundToInt(m_dequeuePercent * m_freeBlocks.Count);
                    if (numberToDequeue == 0)
                    {
                        numberToDequeue = 1;
                    }
                    int dequeueSize = m_minLeftCountInPeriod <= numberToDequeue ? m_minLeftCountInPeriod : numberToDequeue;  //计算出当前周期内的最小空闲数和当前准备出队数之间的最小值

                    if (dequeueSize > 0 && m_freeBlocks.Count >= dequeueSize)
                    {
                        for (int i = 0; i < dequeueSize; ++i)
                        {
                            // Releases through Dequeue, while Allocate takes through DequeueEnd.
                            m_freeBlocks.Dequeue();
                        }
                        m_statistics.TotalDestory += dequeueSize;
                        // TotalSaved drops by the released bytes, since those blocks can no longer
                        // be reused.
                        MemoryHelper.TotalSaved -= dequeueSize * m_blockSize * BlockAllocator<T>.ElementSize;
                    }
                }

                // Runs even when nothing was released, so each period's minimum starts fresh.
                PeriodReset();
            }

            m_statistics.AdditiveSpare += (ulong)m_freeBlocks.Count;
            m_statistics.Time += dtTime;
            ++m_statistics.FrameCount;
        }
        private float m_dequeuePeriod = 60.0f;      //这个变量的运用从某种程度上可以超前分配出一定数量可以应对内存需求
        private float m_dequeuePercent = 0.1f;      //遍对空闲栈的残留确定一个出队比例，为了防止一次性脱出太多空闲内存，要进行分批出队脱出
        private int m_poolMinCount = 10;                //控制栈总量的最小值
        private int m_minLeftCountInPeriod;             //周期间的最小剩余空闲个数
        private float m_period;
        private int m_blockSize;                                //每块元素数
        private int m_maxBlockNum;                          //最大块数
        private Collections.Generic.Queue<T[]> m_freeBlocks;
        private SimplePoolStatisticsData m_statistics = new SimplePoolStatisticsData();
     
    }   
}
