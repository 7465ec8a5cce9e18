// Stands in for Divelements SandRibbon: the tabs of a ribbon.
using System.Collections.ObjectModel;

namespace Divelements.SandRibbon
{
    /// <summary>The tabs of a ribbon, in the order shown.</summary>
    public class RibbonTabCollection : Collection<RibbonTab>
    {
        private readonly Ribbon m_Ribbon;

        internal RibbonTabCollection(Ribbon ribbon)
        {
            m_Ribbon = ribbon;
        }

        protected override void InsertItem(int index, RibbonTab item)
        {
            base.InsertItem(index, item);
            m_Ribbon.TabAdded(item);
        }

        protected override void SetItem(int index, RibbonTab item)
        {
            var old = this[index];
            base.SetItem(index, item);
            m_Ribbon.TabRemoved(old);
            m_Ribbon.TabAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            var old = this[index];
            base.RemoveItem(index);
            m_Ribbon.TabRemoved(old);
        }

        protected override void ClearItems()
        {
            var old = new RibbonTab[Count];
            CopyTo(old, 0);
            base.ClearItems();
            foreach (var tab in old)
                m_Ribbon.TabRemoved(tab);
        }
    }
}
