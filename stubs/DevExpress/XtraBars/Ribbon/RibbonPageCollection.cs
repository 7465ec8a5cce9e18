// Stands in for DevExpress: the pages of a ribbon page category.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageCollection : Collection<RibbonPage>
    {
        private readonly RibbonPageCategory m_category;

        internal RibbonPageCollection(RibbonPageCategory category)
        {
            m_category = category;
        }

        public void AddRange(IEnumerable<RibbonPage> pages)
        {
            foreach (var p in pages) Add(p);
        }

        public RibbonPage this[string text]
        {
            get
            {
                foreach (var p in this)
                    if (p.Text == text) return p;
                return null;
            }
        }

        protected override void InsertItem(int index, RibbonPage item)
        {
            base.InsertItem(index, item);
            item.Category = m_category;
            m_category.Ribbon?.LayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Category = null;
            base.RemoveItem(index);
            m_category.Ribbon?.LayoutChanged();
        }

        protected override void ClearItems()
        {
            foreach (var p in this) p.Category = null;
            base.ClearItems();
            m_category.Ribbon?.LayoutChanged();
        }
    }
}
