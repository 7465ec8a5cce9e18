// Stand-in for the Syncfusion Windows Forms grid: GridSortColumnHeaderCellRenderer (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System.ComponentModel;
using System.Drawing;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// Draws a column header with a triangle for the sort direction in its style's Tag.
    /// </summary>
    public class GridSortColumnHeaderCellRenderer : GridCellRendererBase
    {
        public GridSortColumnHeaderCellRenderer(GridControlBase grid, GridSortColumnHeaderCellModel cellModel)
            : base(grid, cellModel)
        {
        }

        public override void Draw(Graphics g, Rectangle bounds, int rowIndex, int colIndex, GridStyleInfo style)
        {
            if (!(style.Tag is ListSortDirection))
            {
                base.Draw(g, bounds, rowIndex, colIndex, style);
                return;
            }
            Rectangle glyph = GridUtil.CenterInRect(new Rectangle(bounds.Right - 14, bounds.Top, 14, bounds.Height), new Size(8, 5));
            Point[] triangle = (ListSortDirection)style.Tag == ListSortDirection.Ascending
                ? new[] { new Point(glyph.Left, glyph.Bottom), new Point(glyph.Right, glyph.Bottom), new Point(glyph.Left + glyph.Width / 2, glyph.Top) }
                : new[] { new Point(glyph.Left, glyph.Top), new Point(glyph.Right, glyph.Top), new Point(glyph.Left + glyph.Width / 2, glyph.Bottom) };
            g.FillPolygon(SystemBrushes.ControlDark, triangle);
            base.Draw(g, new Rectangle(bounds.Left, bounds.Top, bounds.Width - 14, bounds.Height), rowIndex, colIndex, style);
        }
    }
}
