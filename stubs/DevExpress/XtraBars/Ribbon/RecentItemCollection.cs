// Stands in for DevExpress: the items of a recent stack panel.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars.Ribbon
{
    public class RecentItemCollection : Collection<RecentItemBase>
    {
        private readonly RecentStackPanel m_panel;

        internal RecentItemCollection(RecentStackPanel panel)
        {
            m_panel = panel;
        }

        public void AddRange(IEnumerable<RecentItemBase> items)
        {
            foreach (var i in items) Add(i);
        }

        protected override void InsertItem(int index, RecentItemBase item)
        {
            base.InsertItem(index, item);
            item.OwnerPanel = m_panel;
            m_panel.Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].OwnerPanel = null;
            base.RemoveItem(index);
            m_panel.Changed();
        }

        protected override void ClearItems()
        {
            foreach (var i in this) i.OwnerPanel = null;
            base.ClearItems();
            m_panel.Changed();
        }
    }
}
