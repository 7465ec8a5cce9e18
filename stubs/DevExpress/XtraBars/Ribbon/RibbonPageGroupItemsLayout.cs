// Stands in for DevExpress: in how many rows a ribbon group lays out its small items.
namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonPageGroupItemsLayout
    {
        Default,
        OneRow,
        TwoRows,
        ThreeRows
    }
}
