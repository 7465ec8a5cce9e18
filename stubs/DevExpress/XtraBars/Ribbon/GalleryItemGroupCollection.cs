// Stands in for DevExpress: the groups of a gallery.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars.Ribbon
{
    public class GalleryItemGroupCollection : Collection<GalleryItemGroup>
    {
        private readonly BaseGallery m_gallery;

        internal GalleryItemGroupCollection(BaseGallery gallery)
        {
            m_gallery = gallery;
        }

        public void AddRange(IEnumerable<GalleryItemGroup> groups)
        {
            foreach (var g in groups) Add(g);
        }

        protected override void InsertItem(int index, GalleryItemGroup item)
        {
            base.InsertItem(index, item);
            item.Gallery = m_gallery;
            m_gallery.Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            m_gallery.Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            m_gallery.Changed();
        }
    }
}
