// Stands in for DevExpress: when a recent document shows its pin.
namespace DevExpress.XtraBars.Ribbon
{
    public enum RecentPinButtonVisibility
    {
        Default,
        Always,
        Hovered,
        Never
    }
}
