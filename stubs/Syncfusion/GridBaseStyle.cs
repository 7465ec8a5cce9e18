// Stand-in for the Syncfusion Windows Forms grid: GridBaseStyle (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// A named style that cells take by <see cref="GridStyleInfo.BaseStyle"/> or by where they stand
    /// ("Standard" for every cell, "Header", "Row Header", "Column Header" for the headers).
    /// </summary>
    public class GridBaseStyle
    {
        public GridBaseStyle()
        {
            StyleInfo = new GridStyleInfo();
        }

        public GridBaseStyle(string name, GridStyleInfo styleInfo)
        {
            Name = name;
            StyleInfo = styleInfo;
        }

        public string Name { get; set; }

        public GridStyleInfo StyleInfo { get; private set; }
    }
}
