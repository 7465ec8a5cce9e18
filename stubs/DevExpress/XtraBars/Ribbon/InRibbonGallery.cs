// Stands in for DevExpress: the gallery of a RibbonGalleryBarItem.
namespace DevExpress.XtraBars.Ribbon
{
    public class InRibbonGallery : BaseGallery
    {
    }
}
