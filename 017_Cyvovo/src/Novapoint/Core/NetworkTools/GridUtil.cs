/*
 * Widens DataGridView columns proportionally so that together they fill the grid's visible width.
 */
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    static class GridUtil
    {
        public static void ResizeColumnToFillGrid(this DataGridView grid)
        {
            double gridGivenWidth = 0;
            foreach (DataGridViewColumn column in grid.Columns)
            {
                gridGivenWidth += column.Width;
            }
            // Five units are held back besides the row headers. With columns of 100 and 50 in a
            // 400-wide grid with 41-wide headers, actualWidth is 354 and the columns become 236
            // and 118. Columns are never shrunk.
            int actualWidth = grid.Width - grid.RowHeadersWidth - 5;
            if (actualWidth > gridGivenWidth)
            {
                grid.SuspendLayout();
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    column.Width = (int)(actualWidth * column.Width / gridGivenWidth);
                }
                grid.ResumeLayout();
            }
        }
    }
}
