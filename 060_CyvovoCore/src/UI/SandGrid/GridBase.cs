using System.Drawing;
using System.Windows.Forms;
using Divelements.SandGrid;

namespace Cyvovo.Core.UI.SandGrid
{
    /// <summary>
    /// Base of the program's grids (query results, search results, drop down lists). A row that
    /// edits its cells itself (<see cref="ICustomEditGridRow"/>) is handed the editing of its cells.
    /// </summary>
    public class GridBase : Divelements.SandGrid.SandGrid
    {
        private bool m_ShowSearchIconWatermark;
        private string m_WatermarkText;

        public GridBase()
        {
            ChooseEditor += (sender, e) => (e.Row as ICustomEditGridRow)?.ChooseEditor(this, e);
            BeforeEdit += (sender, e) => (e.Row as ICustomEditGridRow)?.BeforeEdit(this, e);
            AfterEdit += (sender, e) => (e.Row as ICustomEditGridRow)?.AfterEdit(this, e);
        }

        /// <summary>
        /// Whether a faint magnifying glass is drawn in the lower right corner, telling that the
        /// rows shown are the result of a search or filter.
        /// </summary>
        public bool ShowSearchIconWatermark
        {
            get { return m_ShowSearchIconWatermark; }
            set
            {
                if (m_ShowSearchIconWatermark != value)
                {
                    m_ShowSearchIconWatermark = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// A faint text drawn in the middle of the grid while it shows no rows (e.g. what the grid lists).
        /// </summary>
        public string WatermarkText
        {
            get { return m_WatermarkText; }
            set
            {
                m_WatermarkText = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Makes the row the only selected one and the focused one, and scrolls it into view.
        /// </summary>
        public void SelectRow(GridRow row)
        {
            SelectElement(row);
            FocusedElement = row;
            ScrollElementIntoView(row);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!string.IsNullOrEmpty(m_WatermarkText) && Rows.Count == 0)
            {
                TextRenderer.DrawText(e.Graphics, m_WatermarkText, Font, ClientRectangle, SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }
            if (m_ShowSearchIconWatermark)
            {
                const int size = 24;
                var glass = new Rectangle(ClientSize.Width - size - 12, ClientSize.Height - size - 12, size * 2 / 3, size * 2 / 3);
                using (var pen = new Pen(Color.FromArgb(64, SystemColors.GrayText), 3))
                {
                    e.Graphics.DrawEllipse(pen, glass);
                    e.Graphics.DrawLine(pen, glass.Right - 2, glass.Bottom - 2, glass.Right + size / 3, glass.Bottom + size / 3);
                }
            }
        }
    }
}
