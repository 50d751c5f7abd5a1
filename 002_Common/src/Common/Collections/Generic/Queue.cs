using System.Collections.Generic;

namespace Common.Collections.Generic
{
    /// <summary>
    /// Queue that can also take from its tail.
    /// </summary>
    public class Queue<T>
    {
        private readonly List<T> m_items;

        public Queue(int capacity)
        {
            m_items = new List<T>(capacity);
        }

        public int Count
        {
            get { return m_items.Count; }
        }

        public void Enqueue(T item)
        {
            m_items.Add(item);
        }

        public T Dequeue()
        {
            T item = m_items[0];
            m_items.RemoveAt(0);
            return item;
        }

        public T DequeueEnd()
        {
            T item = m_items[m_items.Count - 1];
            m_items.RemoveAt(m_items.Count - 1);
            return item;
        }

        public void Clear()
        {
            m_items.Clear();
        }

        public void TrimExcess()
        {
            m_items.TrimExcess();
        }
    }
}
