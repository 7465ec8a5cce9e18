// Stands in for DevExpress: a captioned group of gallery items.
namespace DevExpress.XtraBars.Ribbon
{
    public class GalleryItemGroup
    {
        public GalleryItemGroup()
        {
            Items = new GalleryItemCollection(this);
            Visible = true;
        }

        public string Caption { get; set; }

        public object Tag { get; set; }

        public bool Visible { get; set; }

        public GalleryItemCollection Items { get; private set; }

        /// <summary>The gallery that holds the group.</summary>
        public BaseGallery Gallery { get; internal set; }
    }
}
