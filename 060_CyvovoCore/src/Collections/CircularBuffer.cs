using System.Collections.Generic;

namespace Cyvovo.Core.Collections
{
    /// <summary>
    /// A queue of fixed capacity: once it is full, each new entry pushes out the oldest. The Safe
    /// members lock the buffer, so it can be filled and read from different threads.
    /// </summary>
    /// <typeparam name="T">The type of the entries.</typeparam>
    public class CircularBuffer<T>
    {
        private readonly Queue<T> m_Items;
        private readonly int m_Capacity;

        /// <summary>Initializes a new instance of the <see cref="CircularBuffer{T}"/> class.</summary>
        /// <param name="capacity">The most entries the buffer holds.</param>
        public CircularBuffer(int capacity)
        {
            m_Capacity = capacity;
            m_Items = new Queue<T>(capacity);
        }

        /// <summary>Gets whether the buffer holds no entries.</summary>
        public bool IsEmpty
        {
            get
            {
                lock (m_Items)
                    return m_Items.Count == 0;
            }
        }

        /// <summary>Adds an entry, dropping the oldest when the buffer is full.</summary>
        /// <param name="item">The entry.</param>
        public void SafeEnqueue(T item)
        {
            lock (m_Items)
            {
                while (m_Items.Count >= m_Capacity && m_Items.Count > 0)
                    m_Items.Dequeue();
                m_Items.Enqueue(item);
            }
        }

        /// <summary>Gets a copy of the entries, the oldest first.</summary>
        public List<T> SafeGetList()
        {
            lock (m_Items)
                return new List<T>(m_Items);
        }
    }
}
