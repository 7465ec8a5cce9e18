// Stands in for Divelements SandRibbon: what draws the ribbon, its tabs and widgets.
using System.Drawing;
using System.Windows.Forms;

namespace Divelements.SandRibbon.Rendering
{
    /// <summary>Draws the parts of a ribbon in the colors of its color table.</summary>
    public class RibbonRenderer
    {
        private Office2007ColorScheme m_ColorScheme;

        public RibbonRenderer()
        {
            ColorTable = ColorTable.For(m_ColorScheme);
        }

        /// <summary>The scheme the colors come from.</summary>
        public Office2007ColorScheme ColorScheme
        {
            get { return m_ColorScheme; }
            set { m_ColorScheme = value; ColorTable = ColorTable.For(value); }
        }

        public ColorTable ColorTable { get; private set; }

        /// <summary>Fills the area behind the widgets.</summary>
        public virtual void DrawBackground(Graphics graphics, Rectangle bounds)
        {
            using (var brush = new SolidBrush(ColorTable.RibbonTabBackground))
                graphics.FillRectangle(brush, bounds);
        }

        /// <summary>Draws a tab of the tab strip.</summary>
        public virtual void DrawTab(Graphics graphics, Rectangle bounds, string text, Font font, bool selected, bool hot, Color contextColor)
        {
            if (selected || hot)
            {
                using (var brush = new SolidBrush(selected ? ColorTable.RibbonTabBackground : ColorTable.Highlight))
                    graphics.FillRectangle(brush, bounds);
                using (var pen = new Pen(ColorTable.ChunkBorder))
                    graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height);
            }
            if (!contextColor.IsEmpty)
            {
                using (var brush = new SolidBrush(contextColor))
                    graphics.FillRectangle(brush, bounds.X, bounds.Y, bounds.Width, 3);
            }
            TextRenderer.DrawText(graphics, text, font, bounds, ColorTable.Text, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }

        /// <summary>Draws the frame and title of a chunk.</summary>
        public virtual void DrawChunk(Graphics graphics, Rectangle bounds, string text, Font font, int titleHeight)
        {
            using (var pen = new Pen(ColorTable.ChunkBorder))
                graphics.DrawLine(pen, bounds.Right - 1, bounds.Top + 2, bounds.Right - 1, bounds.Bottom - 2);
            var title = new Rectangle(bounds.X, bounds.Bottom - titleHeight, bounds.Width, titleHeight);
            TextRenderer.DrawText(graphics, text, font, title, ColorTable.Text, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }

        /// <summary>Draws the highlight of a hot, pressed or checked widget.</summary>
        public virtual void DrawStandaloneHighlight(Graphics graphics, Rectangle bounds, DrawState state)
        {
            if ((state & (DrawState.Hot | DrawState.Pressed | DrawState.Lit | DrawState.Raised)) == 0 || (state & DrawState.Disabled) != 0)
                return;
            var color = (state & DrawState.Pressed) != 0 ? ColorTable.Pressed : ColorTable.Highlight;
            using (var brush = new SolidBrush(color))
                graphics.FillRectangle(brush, bounds);
            using (var pen = new Pen(ColorTable.HighlightBorder))
                graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
        }

        /// <summary>Draws the border of a combo box.</summary>
        public virtual void DrawComboBoxBorder(Graphics graphics, Rectangle bounds, DrawState state)
        {
            using (var pen = new Pen((state & DrawState.Hot) != 0 ? ColorTable.HighlightBorder : ColorTable.RibbonComboBorder))
                graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
        }

        /// <summary>Draws the drop-down button of a combo box.</summary>
        public virtual void DrawComboBoxButton(Graphics graphics, Rectangle bounds, DrawState state)
        {
            DrawStandaloneHighlight(graphics, bounds, state);
            DrawDropDownArrow(graphics, bounds, (state & DrawState.Disabled) == 0);
        }

        /// <summary>Draws a small downward arrow centred in the bounds.</summary>
        public virtual void DrawDropDownArrow(Graphics graphics, Rectangle bounds, bool enabled)
        {
            var x = bounds.X + bounds.Width / 2;
            var y = bounds.Y + bounds.Height / 2;
            graphics.FillPolygon(enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText, new[] { new Point(x - 3, y - 1), new Point(x + 4, y - 1), new Point(x, y + 3) });
        }

        /// <summary>Draws a highlight of the given opacity (0 to 1) in the state's color, with rounded corners of the given radius.</summary>
        public virtual void DrawStandaloneHighlight(RenderingContext context, Rectangle bounds, double opacity, int cornerRadius, DrawState state)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            var alpha = (int)System.Math.Round(255 * System.Math.Max(0, System.Math.Min(1, opacity)));
            var color = (state & DrawState.Pressed) != 0 ? ColorTable.Pressed : (state & DrawState.Lit) != 0 ? ColorTable.Highlight : ColorTable.RibbonComboBorder;
            using (var brush = new SolidBrush(Color.FromArgb(alpha, color)))
                context.Graphics.FillRectangle(brush, bounds);
            using (var pen = new Pen(Color.FromArgb(System.Math.Min(255, alpha * 2), ColorTable.HighlightBorder)))
                context.Graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
        }

        /// <summary>Draws a check box mark.</summary>
        public virtual void DrawCheckBox(Graphics graphics, Rectangle bounds, bool isChecked, bool enabled)
        {
            ControlPaint.DrawCheckBox(graphics, bounds, (isChecked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat | (enabled ? 0 : ButtonState.Inactive));
        }
    }
}
