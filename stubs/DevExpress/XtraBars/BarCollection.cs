// Stands in for DevExpress: the bars of a BarManager.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars
{
    public class BarCollection : Collection<Bar>
    {
        private readonly BarManager m_manager;

        internal BarCollection(BarManager manager)
        {
            m_manager = manager;
        }

        public void AddRange(IEnumerable<Bar> bars)
        {
            foreach (var bar in bars) Add(bar);
        }

        protected override void InsertItem(int index, Bar item)
        {
            base.InsertItem(index, item);
            item.Manager = m_manager;
            m_manager.LayoutChanged();
        }
    }
}
