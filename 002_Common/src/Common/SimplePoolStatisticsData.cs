using System;

namespace Common
{
    /// <summary>
    /// Counters of one pool, filled by the pool itself.
    /// </summary>
    public class SimplePoolStatisticsData
    {
        public string PoolName;
        public int TotalCreate;
        public int TotalDestory;
        public int TotalUsed;
        public Func<int> SpareSize;
        public int BlockCount;
        public int SpareMax;
        public int SpareCurrent;
        public int SpareAverage;
        public ulong AdditiveSpare;
        public float Time;
        public int FrameCount;
    }
}
