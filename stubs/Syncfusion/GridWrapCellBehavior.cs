// Stand-in for the Syncfusion Windows Forms grid: GridWrapCellBehavior (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridWrapCellBehavior
    {
        None,
        WrapRow,
        NextControlInForm
    }
}
