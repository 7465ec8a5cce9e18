// Stand-in for the Syncfusion Windows Forms grid: GridCellTypeName (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// The names of the cell models every grid has.
    /// </summary>
    public static class GridCellTypeName
    {
        public const string TextBox = "TextBox";
        public const string OriginalTextBox = "OriginalTextBox";
        public const string ComboBox = "ComboBox";
        public const string CheckBox = "CheckBox";
        public const string Header = "Header";
        public const string Static = "Static";
        public const string MaskEdit = "MaskEdit";
        public const string MonthCalendar = "MonthCalendar";
    }
}
