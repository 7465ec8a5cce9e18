// Stands in for DevExpress: the groups of a ribbon page.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageGroupCollection : Collection<RibbonPageGroup>
    {
        private readonly RibbonPage m_page;

        internal RibbonPageGroupCollection(RibbonPage page)
        {
            m_page = page;
        }

        public void AddRange(IEnumerable<RibbonPageGroup> groups)
        {
            foreach (var g in groups) Add(g);
        }

        protected override void InsertItem(int index, RibbonPageGroup item)
        {
            base.InsertItem(index, item);
            item.Page = m_page;
            m_page.Ribbon?.LayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Page = null;
            base.RemoveItem(index);
            m_page.Ribbon?.LayoutChanged();
        }

        protected override void ClearItems()
        {
            foreach (var g in this) g.Page = null;
            base.ClearItems();
            m_page.Ribbon?.LayoutChanged();
        }
    }
}
