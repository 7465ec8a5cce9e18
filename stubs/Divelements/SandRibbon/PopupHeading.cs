// Stands in for Divelements SandRibbon: a heading line inside a popup or menu.
using System.Drawing;
using System.Windows.Forms;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>A bold heading on a shaded bar, above a group of popup items.</summary>
    public class PopupHeading : WidgetBase
    {
        public PopupHeading()
        {
            Margin = new WidgetEdges(0);
            Padding = new WidgetEdges(6, 3, 6, 3);
        }

        public PopupHeading(string text)
            : this()
        {
            Text = text;
        }

        protected override Size MeasureCore(RenderingContext context)
        {
            using (var bold = new Font(context.Font, FontStyle.Bold))
            {
                var size = TextRenderer.MeasureText(context.Graphics, Text, bold);
                return new Size(size.Width + Padding.Horizontal, size.Height + Padding.Vertical);
            }
        }

        protected override void DrawBackground(RenderingContext context)
        {
            using (var brush = new SolidBrush(context.Renderer.ColorTable.RibbonTabBackground))
                context.Graphics.FillRectangle(brush, Bounds);
        }

        protected override void DrawForeground(RenderingContext context)
        {
            using (var bold = new Font(context.Font, FontStyle.Bold))
                TextRenderer.DrawText(context.Graphics, Text, bold, BoundsWithoutPadding, context.Renderer.ColorTable.Text, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }
    }
}
