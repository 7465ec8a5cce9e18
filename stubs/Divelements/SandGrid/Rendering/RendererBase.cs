// Stands in for Divelements SandGrid: what draws the parts of a grid that are not rows.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Divelements.SandGrid.Rendering
{
    /// <summary>Draws the column headers, group headings and nested grid borders of a grid.</summary>
    public abstract class RendererBase : Component
    {
        /// <summary>The color of header backgrounds.</summary>
        protected virtual Color HeaderBackColor
        {
            get { return SystemColors.Control; }
        }

        /// <summary>Draws one column header, with an arrow when the grid sorts by it.</summary>
        public virtual void DrawColumnHeader(Graphics graphics, Rectangle bounds, GridColumn column, Font font, bool sorted, bool descending)
        {
            using (var brush = new SolidBrush(HeaderBackColor))
                graphics.FillRectangle(brush, bounds);
            graphics.DrawLine(SystemPens.ControlDark, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
            graphics.DrawLine(SystemPens.ControlDark, bounds.Right - 1, bounds.Top + 3, bounds.Right - 1, bounds.Bottom - 3);
            var textBounds = new Rectangle(bounds.X + 3, bounds.Y, bounds.Width - (sorted ? 16 : 6), bounds.Height);
            IndependentText.DrawText(graphics, column.HeaderText, font, textBounds, TextFormattingInformation.CreateFormattingInformation(false, false, column.HeaderHorizontalAlignment, StringAlignment.Center, false), SystemColors.ControlText);
            if (sorted)
            {
                var x = bounds.Right - 12;
                var y = bounds.Y + bounds.Height / 2;
                var arrow = descending
                    ? new[] { new Point(x, y - 2), new Point(x + 7, y - 2), new Point(x + 3, y + 2) }
                    : new[] { new Point(x, y + 2), new Point(x + 7, y + 2), new Point(x + 3, y - 2) };
                graphics.FillPolygon(SystemBrushes.ControlDark, arrow);
            }
        }

        /// <summary>Draws a group heading with its expand button and text.</summary>
        public virtual void DrawGroupHeading(Graphics graphics, Rectangle bounds, GridGroup group, Font font)
        {
            using (var brush = new SolidBrush(HeaderBackColor))
                graphics.FillRectangle(brush, bounds);
            var box = new Rectangle(bounds.X + 4, bounds.Y + (bounds.Height - 9) / 2, 8, 8);
            graphics.DrawRectangle(SystemPens.ControlDark, box);
            graphics.DrawLine(SystemPens.ControlText, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
            if (!group.Expanded)
                graphics.DrawLine(SystemPens.ControlText, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
            using (var bold = new Font(font, FontStyle.Bold))
                IndependentText.DrawText(graphics, group.Text + " (" + group.Rows.Count + ")", bold, new Rectangle(box.Right + 6, bounds.Y, bounds.Width - 20, bounds.Height), TextFormattingInformation.Default, SystemColors.ControlText);
            graphics.DrawLine(SystemPens.ControlDark, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
        }

        /// <summary>Draws the frame around a nested grid.</summary>
        public virtual void DrawNestedGridBorder(Graphics graphics, InnerGrid grid, Rectangle gridBounds)
        {
            ControlPaint.DrawBorder(graphics, gridBounds, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }
}
