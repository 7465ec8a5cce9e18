// Stands in for DevExpress: the items of a backstage view, in order.
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewItemCollection : Collection<BackstageViewItemBase>
    {
        private readonly BackstageViewControl m_backstage;

        internal BackstageViewItemCollection(BackstageViewControl backstage)
        {
            m_backstage = backstage;
        }

        protected override void InsertItem(int index, BackstageViewItemBase item)
        {
            base.InsertItem(index, item);
            item.Backstage = m_backstage;
            m_backstage.ItemsChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Backstage = null;
            base.RemoveItem(index);
            m_backstage.ItemsChanged();
        }
    }
}
