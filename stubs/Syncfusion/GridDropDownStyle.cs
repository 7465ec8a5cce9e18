// Stand-in for the Syncfusion Windows Forms grid: GridDropDownStyle (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridDropDownStyle
    {
        Editable,
        Exclusive,
        AutoComplete
    }
}
