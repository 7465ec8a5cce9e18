// Stands in for DevExpress: the items of a gallery group.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars.Ribbon
{
    public class GalleryItemCollection : Collection<GalleryItem>
    {
        private readonly GalleryItemGroup m_group;

        internal GalleryItemCollection(GalleryItemGroup group)
        {
            m_group = group;
        }

        public void AddRange(IEnumerable<GalleryItem> items)
        {
            foreach (var item in items) Add(item);
        }

        protected override void InsertItem(int index, GalleryItem item)
        {
            base.InsertItem(index, item);
            item.GalleryGroup = m_group;
            m_group.Gallery?.Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            m_group.Gallery?.Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            m_group.Gallery?.Changed();
        }
    }
}
