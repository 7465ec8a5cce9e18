// Stand-in for the Syncfusion Windows Forms grid: GridCellRendererBase (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System.Collections.Generic;
using System.Drawing;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// Draws the cells of one cell model: the text in the inner bounds and the model's buttons.
    /// </summary>
    public abstract class GridCellRendererBase
    {
        private readonly List<GridCellButton> m_Buttons = new List<GridCellButton>();

        protected GridCellRendererBase(GridControlBase grid, GridCellModelBase cellModel)
        {
            Grid = grid;
            Model = cellModel;
        }

        public GridControlBase Grid { get; private set; }

        public GridCellModelBase Model { get; private set; }

        public IList<GridCellButton> Buttons { get { return m_Buttons; } }

        public void AddButton(GridCellButton button)
        {
            m_Buttons.Add(button);
        }

        /// <summary>
        /// Lets the renderer change the style a cell is drawn with.
        /// </summary>
        public virtual void OnPrepareViewStyleInfo(GridPrepareViewStyleInfoEventArgs e)
        {
        }

        /// <summary>
        /// Places the buttons (at the right, one <see cref="GridCellModelBase.ButtonBarSize"/> each) and
        /// returns what is left for the text.
        /// </summary>
        protected virtual Rectangle OnLayout(int rowIndex, int colIndex, GridStyleInfo style, Rectangle innerBounds, Rectangle[] buttonsBounds)
        {
            Size size = Model.ButtonBarSize;
            for (int i = buttonsBounds.Length - 1; i >= 0; i--)
            {
                innerBounds.Width -= size.Width;
                buttonsBounds[i] = GridUtil.CenterInRect(new Rectangle(innerBounds.Right, innerBounds.Top, size.Width, innerBounds.Height), size);
            }
            return innerBounds;
        }

        /// <summary>
        /// Lays the cell out; gives the text bounds and each button's bounds.
        /// </summary>
        internal Rectangle Layout(int rowIndex, int colIndex, GridStyleInfo style, Rectangle innerBounds, out Rectangle[] buttonsBounds)
        {
            buttonsBounds = new Rectangle[m_Buttons.Count];
            if (m_Buttons.Count == 0 || !Grid.ShowsButtons(rowIndex, colIndex, style))
                return innerBounds;
            return OnLayout(rowIndex, colIndex, style, innerBounds, buttonsBounds);
        }

        /// <summary>
        /// Draws the cell's text and buttons in <paramref name="bounds"/>.
        /// </summary>
        public virtual void Draw(Graphics g, Rectangle bounds, int rowIndex, int colIndex, GridStyleInfo style)
        {
            Rectangle[] buttonsBounds;
            Rectangle textBounds = Layout(rowIndex, colIndex, style, bounds, out buttonsBounds);
            Grid.DrawCellText(g, textBounds, rowIndex, colIndex, style);
            if (buttonsBounds.Length == 0 || !Grid.ShowsButtons(rowIndex, colIndex, style))
                return;
            for (int i = 0; i < m_Buttons.Count; i++)
            {
                m_Buttons[i].Bounds = buttonsBounds[i];
                m_Buttons[i].Draw(g, rowIndex, colIndex, rowIndex == Grid.CurrentCell.RowIndex && colIndex == Grid.CurrentCell.ColIndex, style);
            }
        }
    }
}
