// Stands in for DevExpress: whether a ribbon group is shown expanded.
namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonPageGroupState
    {
        Auto,
        Expanded,
        Collapsed
    }
}
