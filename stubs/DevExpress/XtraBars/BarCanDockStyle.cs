// Stands in for DevExpress: where a bar may dock.
namespace DevExpress.XtraBars
{
    public enum BarCanDockStyle
    {
        All,
        Top,
        Bottom,
        Left,
        Right,
        Floating
    }
}
