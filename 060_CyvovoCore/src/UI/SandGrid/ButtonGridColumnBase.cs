using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Divelements.SandGrid;
using Divelements.SandGrid.Rendering;

namespace Cyvovo.Core.UI.SandGrid
{
    /// <summary>
    /// A column whose cells hold a row of buttons (<see cref="GridRowButton"/>) in place of a value,
    /// placed after each other as the column aligns its cells, <see cref="Padding"/> apart.
    /// </summary>
    public class ButtonGridColumnBase : GridColumn
    {
        private readonly List<GridRowButton> m_Buttons;

        public ButtonGridColumnBase(IEnumerable<GridRowButton> buttons)
        {
            m_Buttons = buttons.ToList();
        }

        /// <summary>The buttons in the order they are shown.</summary>
        public IList<GridRowButton> Buttons
        {
            get { return m_Buttons; }
        }

        /// <summary>The space between the buttons and between them and the cell's edge.</summary>
        public int Padding { get; set; }

        /// <summary>Whether a row shows its buttons; every row does.</summary>
        protected virtual bool ShowButtons(GridRow row)
        {
            return true;
        }

        /// <summary>The bounds of each button in a cell.</summary>
        protected IEnumerable<KeyValuePair<GridRowButton, Rectangle>> LayoutButtons(Rectangle cell)
        {
            var width = m_Buttons.Sum(b => b.Size.Width) + Padding * (m_Buttons.Count - 1);
            var x = CellHorizontalAlignment == StringAlignment.Far ? cell.Right - Padding - width
                : CellHorizontalAlignment == StringAlignment.Center ? cell.X + (cell.Width - width) / 2
                : cell.X + Padding;
            foreach (var button in m_Buttons)
            {
                yield return new KeyValuePair<GridRowButton, Rectangle>(button,
                    new Rectangle(x, cell.Y + (cell.Height - button.Size.Height) / 2, button.Size.Width, button.Size.Height));
                x += button.Size.Width + Padding;
            }
        }

        private GridRowButton ButtonAt(GridRow row, Rectangle cell, Point location)
        {
            if (!ShowButtons(row))
                return null;
            return LayoutButtons(cell).Where(p => p.Value.Contains(location)).Select(p => p.Key).FirstOrDefault();
        }

        protected override bool DrawCell(RenderingContext context, GridRow row, Rectangle bounds)
        {
            if (!ShowButtons(row))
                return true;
            var grid = row.Grid?.SandGrid;
            var mouse = grid == null ? Point.Empty : grid.PointToGrid(grid.PointToClient(Control.MousePosition));
            foreach (var pair in LayoutButtons(bounds))
            {
                var button = pair.Key;
                var hot = grid != null && pair.Value.Contains(mouse);
                var image = hot && (Control.MouseButtons & MouseButtons.Left) != 0 ? button.PressedImage ?? button.HotImage
                    : hot ? button.HotImage : null;
                image = image ?? button.NormalImage;
                if (image != null)
                    context.Graphics.DrawImage(image, pair.Value);
            }
            return true;
        }

        protected override bool OnCellMouseDown(GridRow row, Rectangle bounds, Point location)
        {
            var button = ButtonAt(row, bounds, location);
            if (button == null)
                return false;
            button.PerformClick(row);
            return true;
        }

        protected override string GetCellTooltipText(GridRow row, Rectangle bounds, Point location)
        {
            return ButtonAt(row, bounds, location)?.GetToolTipText(row);
        }
    }
}
