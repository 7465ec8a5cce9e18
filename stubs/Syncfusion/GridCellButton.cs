// Stand-in for the Syncfusion Windows Forms grid: GridCellButton (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// A button inside a cell; clicking it raises the grid's CellButtonClicked.
    /// </summary>
    public class GridCellButton
    {
        public GridCellButton(GridCellRendererBase control)
        {
            Owner = control;
        }

        public GridCellRendererBase Owner { get; private set; }

        /// <summary>
        /// Where the button stands in the cell being drawn.
        /// </summary>
        public Rectangle Bounds { get; internal set; }

        /// <summary>
        /// Draws the plain button: flat when idle, raised under the mouse, pushed while pressed.
        /// </summary>
        public virtual void Draw(Graphics g, int rowIndex, int colIndex, bool bActive, GridStyleInfo style)
        {
            ButtonState state = IsMouseDown(rowIndex, colIndex) ? ButtonState.Pushed : IsHovering(rowIndex, colIndex) ? ButtonState.Normal : ButtonState.Flat;
            DrawButton(g, Bounds, state, style);
        }

        public bool IsHovering(int rowIndex, int colIndex)
        {
            return Owner.Grid.IsButtonAt(this, rowIndex, colIndex, false);
        }

        public bool IsMouseDown(int rowIndex, int colIndex)
        {
            return Owner.Grid.IsButtonAt(this, rowIndex, colIndex, true);
        }

        protected void DrawButton(Graphics g, Rectangle bounds, ButtonState state, GridStyleInfo style)
        {
            if (bounds.Width > 0 && bounds.Height > 0)
                ControlPaint.DrawButton(g, bounds, state);
        }
    }
}
