// Stands in for DevExpress: how many rows a ribbon group's button groups take.
namespace DevExpress.XtraBars
{
    public enum ButtonGroupsLayout
    {
        Default,
        TwoRows,
        ThreeRows,
        Auto
    }
}
