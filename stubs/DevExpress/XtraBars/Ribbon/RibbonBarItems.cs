// Stands in for DevExpress: the items of a ribbon (held by its bar manager).
using System.Collections.Generic;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonBarItems
    {
        private readonly BarManager m_manager;

        internal RibbonBarItems(BarManager manager)
        {
            m_manager = manager;
        }

        public int Count
        {
            get { return m_manager.Items.Count; }
        }

        public BarItem this[int index]
        {
            get { return m_manager.Items[index]; }
        }

        public void Add(BarItem item)
        {
            m_manager.Items.Add(item);
        }

        public void AddRange(IEnumerable<BarItem> items)
        {
            m_manager.Items.AddRange(items);
        }

        public bool Contains(BarItem item)
        {
            return m_manager.Items.Contains(item);
        }

        public void Remove(BarItem item)
        {
            m_manager.Items.Remove(item);
        }
    }
}
