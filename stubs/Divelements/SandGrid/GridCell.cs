// Stands in for Divelements SandGrid: one cell of a row.
using System.Drawing;

namespace Divelements.SandGrid
{
    /// <summary>
    /// A cell of a row: the value it shows, with an optional image, font and colors.
    /// </summary>
    public class GridCell
    {
        private object m_Value;

        public GridCell()
        {
        }

        public GridCell(object value)
        {
            m_Value = value;
        }

        /// <summary>The value of the cell.</summary>
        public object Value
        {
            get { return m_Value; }
            set { m_Value = value; ParentRow?.RedrawNeeded(); }
        }

        /// <summary>The value as text.</summary>
        public string Text
        {
            get { return m_Value == null ? string.Empty : m_Value.ToString(); }
            set { Value = value; }
        }

        public Image Image { get; set; }

        public Font Font { get; set; }

        public Color BackColor { get; set; } = Color.Empty;

        public Color ForeColor { get; set; } = Color.Empty;

        /// <summary>The row that holds the cell.</summary>
        public GridRow ParentRow { get; internal set; }

        /// <summary>The position of the cell in its row.</summary>
        public int Index
        {
            get { return ParentRow == null ? -1 : ParentRow.Cells.IndexOf(this); }
        }

        /// <summary>Called when the cell is clicked with the left button.</summary>
        protected internal virtual void OnClicked()
        {
        }

        /// <summary>Draws content of its own kind (such as a check box); false leaves the row to draw the value.</summary>
        protected internal virtual bool Draw(Rendering.RenderingContext context, Rectangle bounds, Color foreColor)
        {
            return false;
        }
    }
}
