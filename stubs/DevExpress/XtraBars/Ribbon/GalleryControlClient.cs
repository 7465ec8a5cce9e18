// Stands in for DevExpress: the area of a GalleryControl that shows its items.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class GalleryControlClient : FlowLayoutPanel
    {
        public GalleryControlClient()
        {
            AutoScroll = true;
        }

        internal void Show(BaseGallery gallery)
        {
            gallery.Fill(this);
        }
    }
}
