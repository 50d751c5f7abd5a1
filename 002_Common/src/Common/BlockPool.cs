using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Shared array pools of one element type, one BlockAllocator per array length; registers with
    /// SimplePoolSweeper when first used.
    /// </summary>
    public class BlockPool<T> : DORDAVIO.Singleton<BlockPool<T>> where T : struct
    {
        private Dictionary<int, BlockAllocator<T>> m_allocators = new Dictionary<int, BlockAllocator<T>>();

        public BlockPool()
        {
            SimplePoolSweeper.Register(Sweep, GetTotalSize, Tick);
        }

        public T[] Allocate(int blockSize)
        {
            BlockAllocator<T> allocator;
            if (!m_allocators.TryGetValue(blockSize, out allocator))
            {
                allocator = new BlockAllocator<T>(blockSize, 0);
                m_allocators.Add(blockSize, allocator);
                SimplePoolStatistics.Register(allocator.GetStatisticsData);
            }
            return allocator.Allocate();
        }

        public bool Free(T[] block)
        {
            BlockAllocator<T> allocator;
            return m_allocators.TryGetValue(block.Length, out allocator) && allocator.Free(block);
        }

        public int GetTotalSize()
        {
            int total = 0;
            foreach (BlockAllocator<T> allocator in m_allocators.Values)
            {
                total += allocator.GetTotalSize();
            }
            return total;
        }

        private void Sweep()
        {
            foreach (BlockAllocator<T> allocator in m_allocators.Values)
            {
                allocator.Sweep();
            }
        }

        private void Tick(float dtTime)
        {
            foreach (BlockAllocator<T> allocator in m_allocators.Values)
            {
                allocator.Tick(dtTime);
            }
        }
    }
}
