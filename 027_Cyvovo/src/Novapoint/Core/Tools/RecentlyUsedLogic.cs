using System.Collections;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Tools
{
    /// <summary>
    /// A most-recently-used list: an added item moves to the front, and the list keeps at most
    /// its given number of items, dropping the oldest.
    /// </summary>
    public class RecentlyUsedLogic<T> : ICollection<T>
    {
        private readonly List<T> m_Items = new List<T>();
        private readonly int m_MaxCount;

        public RecentlyUsedLogic(int maxCount) : this(new T[0], maxCount)
        {
        }

        /// <summary>
        /// Starts with the given items, most recent first, cut to maxCount.
        /// </summary>
        public RecentlyUsedLogic(IEnumerable<T> items, int maxCount)
        {
            m_MaxCount = maxCount;
            foreach (T item in items)
            {
                if (m_Items.Count < m_MaxCount && !m_Items.Contains(item))
                    m_Items.Add(item);
            }
        }

        /// <summary>
        /// Puts the item first; an item already in the list moves there instead of being added twice.
        /// </summary>
        public void Add(T item)
        {
            m_Items.Remove(item);
            m_Items.Insert(0, item);
            if (m_Items.Count > m_MaxCount)
                m_Items.RemoveRange(m_MaxCount, m_Items.Count - m_MaxCount);
        }

        public T[] ToArray()
        {
            return m_Items.ToArray();
        }

        public int Count => m_Items.Count;

        public bool IsReadOnly => false;

        public void Clear()
        {
            m_Items.Clear();
        }

        public bool Contains(T item)
        {
            return m_Items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            m_Items.CopyTo(array, arrayIndex);
        }

        public bool Remove(T item)
        {
            return m_Items.Remove(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
