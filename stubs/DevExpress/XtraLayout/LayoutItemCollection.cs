// Stands in for DevExpress: part of LayoutControlGroup.
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public class LayoutItemCollection : System.Collections.ObjectModel.Collection<BaseLayoutItem>
    {
        private readonly LayoutControlGroup m_group;

        internal LayoutItemCollection(LayoutControlGroup group)
        {
            m_group = group;
        }

        public void AddRange(IEnumerable<BaseLayoutItem> items)
        {
            foreach (var i in items) Add(i);
        }

        protected override void InsertItem(int index, BaseLayoutItem item)
        {
            base.InsertItem(index, item);
            item.Parent = m_group;
            m_group.ItemsChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            m_group.ItemsChanged();
        }
    }
}
