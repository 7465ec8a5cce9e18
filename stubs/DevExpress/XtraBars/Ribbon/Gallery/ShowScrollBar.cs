// Stands in for DevExpress: when a gallery shows its scroll bar.
namespace DevExpress.XtraBars.Ribbon.Gallery
{
    public enum ShowScrollBar
    {
        Auto,
        Show,
        Hide
    }
}
