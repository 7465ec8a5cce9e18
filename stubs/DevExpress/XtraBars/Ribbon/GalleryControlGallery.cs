// Stands in for DevExpress: the gallery of a GalleryControl.
namespace DevExpress.XtraBars.Ribbon
{
    public class GalleryControlGallery : BaseGallery
    {
    }
}
