// Stands in for DevExpress: where a bar is docked.
namespace DevExpress.XtraBars
{
    public enum BarDockStyle
    {
        None,
        Top,
        Bottom,
        Left,
        Right
    }
}
