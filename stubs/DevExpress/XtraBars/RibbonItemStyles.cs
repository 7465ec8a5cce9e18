// Stands in for DevExpress: how an item shows in a ribbon group.
namespace DevExpress.XtraBars
{
    public enum RibbonItemStyles
    {
        Default,
        Large,
        SmallWithText,
        SmallWithoutText,
        All
    }
}
