// Stands in for DevExpress: the items a BarManager owns.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars
{
    public class BarManagerItemCollection : Collection<BarItem>
    {
        private readonly BarManager m_manager;

        internal BarManagerItemCollection(BarManager manager)
        {
            m_manager = manager;
        }

        public void AddRange(IEnumerable<BarItem> items)
        {
            foreach (var item in items) Add(item);
        }

        protected override void InsertItem(int index, BarItem item)
        {
            base.InsertItem(index, item);
            item.Manager = m_manager;
        }
    }
}
