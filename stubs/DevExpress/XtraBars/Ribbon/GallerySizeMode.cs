// Stands in for DevExpress: which way a gallery grows to fit its items.
namespace DevExpress.XtraBars.Ribbon
{
    public enum GallerySizeMode
    {
        None,
        Vertical,
        Both
    }
}
