/*
 * Gathers process-wide pool bookkeeping. MemoryHelper keeps running byte totals that allocators
 * update. SimplePoolSweeper keeps parallel lists of per-pool callbacks for sweeping, size queries
 * and timed shrinking. SimplePoolSetting holds the shrink settings that new allocators copy,
 * optionally loaded from a config file.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Common
{
    #region MemoryHelper

    /// <summary>
    /// 统计内存池的分配与节省情况
    /// </summary>
    public static class MemoryHelper
    {
        public static long TotalAllocated
        {
            get { return _TotalAllocated; }
            set { _TotalAllocated = value; }
        }
        public static long TotalSaved
        {
            get
            {
                return _TotalSaved;
            }
            set
            {
                _TotalSaved = value;
            }
        }
        /// <summary>
        /// Sums the current free-block sizes of every registered pool, not the running totals
        /// above.
        /// </summary>
        public static int GetTotalSize()
        {
            return SimplePoolSweeper.GetTotalSize();
        }
        private static long _TotalAllocated;
        private static long _TotalSaved;
 
    }
    #endregion

    #region SimplePool

    /// <summary>
    /// Pool of reusable objects: CreateInstance makes one, CtorFunc resets it when handed out,
    /// DtorFunc runs when it comes back. Safe to use from several threads.
    /// </summary>
    public class SimplePool<T> where T : class
    {
        public static Action<T> CtorFunc;
        public static Action<T> DtorFunc;
        public static Func<T> CreateInstance;

        private static SimplePool<T> _sharedInstance = new SimplePool<T>();
        public static SimplePool<T> SharedInstance
        {
            get { return _sharedInstance; }
        }

        private Stack<T> m_spare = new Stack<T>();

        public T Allocate()
        {
            T obj = null;
            lock (m_spare)
            {
                if (m_spare.Count > 0)
                {
                    obj = m_spare.Pop();
                }
            }
            if (obj == null)
            {
                obj = CreateInstance();
            }
            if (CtorFunc != null)
            {
                CtorFunc(obj);
            }
            return obj;
        }

        public void Free(ref T obj)
        {
            if (obj == null)
            {
                return;
            }
            if (DtorFunc != null)
            {
                DtorFunc(obj);
            }
            lock (m_spare)
            {
                m_spare.Push(obj);
            }
            obj = null;
        }

        /// <summary>
        /// Keeps at most SimplePoolSetting.poolMinCount spare objects.
        /// </summary>
        public void Sweep()
        {
            lock (m_spare)
            {
                while (m_spare.Count > SimplePoolSetting.poolMinCount)
                {
                    m_spare.Pop();
                }
            }
        }
    }

    public static class SimplePoolSweeper
    {
        /// <summary>
        /// Reading a member of each of these five shared pools forces their static initialization;
        /// the list fields below are set before this body runs, so any registration those pools
        /// make along the way is kept.
        /// </summary>
        static SimplePoolSweeper()
        {
            BlockPool<int>.sharedInstance.GetTotalSize();
            BlockPool<Vector2>.sharedInstance.GetTotalSize();
            BlockPool<Vector3>.sharedInstance.GetTotalSize();
            BlockPool<Vector4>.sharedInstance.GetTotalSize();
            BlockPool<Color32>.sharedInstance.GetTotalSize();
        }
        public static void Sweep()
        {
            for (int i = 0; i < sweepActionList.Count; ++i )
            {
                sweepActionList[i]();
            }
        }
        public static int GetTotalSize()
        {
            int total = 0;
            for (int i = 0; i < getTotalSizeActionList.Count; ++i )
            {
                total += getTotalSizeActionList[i]();
            }
            return total;
        }
        /// <summary>
        /// Counts down one second of elapsed time; when it runs out, every registered pool gets a
        /// fixed 1.0 instead of the real elapsed time, e.g. frames of 0.3 fire on the fourth call,
        /// at -0.2.
        /// </summary>
        public static void Tick(float dtTime)
        {
            if (m_tickTimeInterval > 0)
            {
                m_tickTimeInterval -= dtTime;
            }

            if (m_tickTimeInterval <= 0)
            {
                m_tickTimeInterval = 1.0f;
                // Bounded by the size-query list; Register adds to all three lists together, so
                // they stay the same length.
                for (int i = 0; i < getTotalSizeActionList.Count; ++i)
                {
                    tickActionList[i](m_tickTimeInterval);
                }
            }
        }
        /// <summary>
        /// The three callbacks share one index; nothing is ever removed, so a registered pool stays
        /// in the lists.
        /// </summary>
        public static void Register(Action sweepAction, Func<int> getTotalSizeAction, Action<float> tickAction)
        {
            sweepActionList.Add(sweepAction);
            getTotalSizeActionList.Add(getTotalSizeAction);
            tickActionList.Add(tickAction);
        }
        private static List<Action> sweepActionList = new List<Action>();
        private static List<Func<int>> getTotalSizeActionList = new List<Func<int>>();
        private static List<Action<float>> tickActionList = new List<Action<float>>();
        private static float m_tickTimeInterval = 1.0f;                                   //默认1秒钟更新一次状态
    }

    public static class SimplePoolSetting
    {
        public static float dequeuePeriod
        {
            get { return m_dequeuePeriod; }
        }
        public static float dequeuePercent
        {
            get { return m_dequeuePercent; }
        }
        public static int poolMinCount
        {
            get { return m_poolMinCount; }
        }
        
        /// <summary>
        /// These defaults differ from the field defaults: a call with no arguments sets a 30-second
        /// period, while untouched settings keep 60.
        /// </summary>
        public static void Setting(float dequeuePeriod = 30.0f, float dequeuePercent = 0.1f, int minLeftCount = 10)
        {
            m_dequeuePeriod = dequeuePeriod;
            m_dequeuePercent = dequeuePercent;
            m_poolMinCount = minLeftCount;
        }
        /// <summary>
        /// A null file leaves the settings unchanged; values are assigned one at a time, so if a
        /// later read throws, the earlier ones are already replaced and the error is only logged.
        /// </summary>
        public static void Setting(ConfigFile cf)
        {
            if (cf != null)
            {
                try
                {
                    cf.PushPath("Root.SimplePool");
                    m_dequeuePeriod = cf.GetFloat("DequeuePeriod", false);
                    m_dequeuePercent = cf.GetFloat("DequeuePercent", false);
                    m_poolMinCount = cf.GetInt("PoolMinCount", false);
                }
                catch (Exception e)
                {
                    ULogFile.sharedInstance.LogError(e);
                }
                finally
                {
                    // Pops the pushed path even when a read fails, so the config file's path stack
                    // is left as it was found.
                    cf.PopPath();
                }
            }
        }
        private static float m_dequeuePeriod = 60.0f;       //这个变量的运用从某种程度上可以超前分配出一定数量可以应对内存需求
        private static float m_dequeuePercent = 0.1f;       //遍对空闲栈的残留确定一个出队比例，为了防止一次性脱出太多空闲内存，要进行分批出队脱出
        private static int m_poolMinCount = 10;                 //空闲栈内的最小值，这意味着内存池的所以数据块至少是whatever计划分配的数量
    }
    #endregion
}
