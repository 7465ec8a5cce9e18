// Stand-in for the Syncfusion Windows Forms grid: GridBorder (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System.Drawing;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// One side of a cell's border.
    /// </summary>
    public class GridBorder
    {
        public GridBorder(GridBorderStyle style)
            : this(style, SystemColors.ControlDark)
        {
        }

        public GridBorder(GridBorderStyle style, Color color)
        {
            Style = style;
            Color = color;
        }

        public GridBorderStyle Style { get; private set; }

        public Color Color { get; private set; }
    }
}
