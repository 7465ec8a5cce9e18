// Stand-in for the Syncfusion Windows Forms grid: GridCellModelBase (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// A kind of cell (registered in <see cref="GridModel.CellModels"/> under a cell type name): it
    /// makes the renderer that draws such cells.
    /// </summary>
    [Serializable]
    public abstract class GridCellModelBase
    {
        protected GridCellModelBase(GridModel grid)
        {
            Grid = grid;
            ButtonBarSize = new Size(16, 16);
        }

        protected GridCellModelBase(SerializationInfo info, StreamingContext context)
        {
            ButtonBarSize = new Size(16, 16);
        }

        public GridModel Grid { get; private set; }

        /// <summary>
        /// The size of each button a renderer of this model lays out in a cell.
        /// </summary>
        public Size ButtonBarSize { get; set; }

        public abstract GridCellRendererBase CreateRenderer(GridControlBase control);

        protected virtual Size OnQueryPrefferedClientSize(Graphics g, int rowIndex, int colIndex, GridStyleInfo style, GridQueryBounds queryBounds)
        {
            Font baseFont = Grid != null && Grid.Owner != null ? Grid.Owner.Font : Control.DefaultFont;
            using (Font font = style.Font.GetFont(baseFont))
                return Size.Ceiling(g.MeasureString(style.Text, font));
        }
    }
}
