// Stand-in for the Syncfusion Windows Forms grid: GridRefreshCurrentCellBehavior (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridRefreshCurrentCellBehavior
    {
        None,
        RefreshCell,
        RefreshRow
    }
}
