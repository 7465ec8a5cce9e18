// Stands in for DevExpress: the page categories of a ribbon.
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageCategoryCollection : Collection<RibbonPageCategory>
    {
        private readonly RibbonControl m_ribbon;

        internal RibbonPageCategoryCollection(RibbonControl ribbon)
        {
            m_ribbon = ribbon;
        }

        public RibbonPageCategory GetCategoryByName(string name)
        {
            foreach (var c in this)
                if (c.Name == name) return c;
            return null;
        }

        protected override void InsertItem(int index, RibbonPageCategory item)
        {
            base.InsertItem(index, item);
            item.Ribbon = m_ribbon;
            m_ribbon.LayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            m_ribbon.LayoutChanged();
        }
    }
}
