// Stands in for DevExpress: how a bar button behaves.
namespace DevExpress.XtraBars
{
    public enum BarButtonStyle
    {
        Default,
        DropDown,
        Check,
        CheckDropDown
    }
}
