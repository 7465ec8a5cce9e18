// Stands in for DevExpress: when a layout item is shown.
namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility
    {
        Always,
        Never,
        OnlyInCustomization,
        OnlyInRuntime
    }
}
