// Stand-in for the Syncfusion Windows Forms grid: GridClickedOnDisabledCellBehavior (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridClickedOnDisabledCellBehavior
    {
        Default,
        NoChangeInSelection,
        AllowSelectionAndKeyboardMovement,
        ClearSelection
    }
}
