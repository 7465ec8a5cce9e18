// Stand-in for the Syncfusion Windows Forms grid: GridEntries (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;
using System.Collections.Generic;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// Settings the designer adds in a batch (<see cref="AddRange"/>), each handed to the grid as it comes.
    /// </summary>
    public class GridEntries<T>
    {
        private readonly Action<T> m_Apply;
        private readonly List<T> m_Items = new List<T>();

        internal GridEntries(Action<T> apply)
        {
            m_Apply = apply;
        }

        internal List<T> Items { get { return m_Items; } }

        public void AddRange(T[] items)
        {
            foreach (T item in items)
            {
                m_Items.Add(item);
                m_Apply(item);
            }
        }
    }
}
