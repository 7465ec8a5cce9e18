// Stands in for DevExpress: the gallery of a GalleryDropDown.
namespace DevExpress.XtraBars.Ribbon
{
    public class InDropDownGallery : BaseGallery
    {
    }
}
