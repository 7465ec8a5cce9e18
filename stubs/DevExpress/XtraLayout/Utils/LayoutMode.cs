// Stands in for DevExpress: how a layout group places its items.
namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutMode
    {
        Regular,
        Flow,
        Table
    }
}
