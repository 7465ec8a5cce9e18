// Stands in for Divelements SandRibbon: a line between widgets.
using System.Drawing;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>A thin line that separates the widgets before it from those after it.</summary>
    public class Separator : WidgetBase
    {
        /// <summary>The space the separator takes across its strip.</summary>
        public int Size { get; set; } = 6;

        protected override Size MeasureCore(RenderingContext context)
        {
            return new Size(Size, Size);
        }

        protected override void DrawForeground(RenderingContext context)
        {
            using (var pen = new Pen(context.Renderer.ColorTable.ChunkBorder))
            {
                if (Bounds.Width <= Bounds.Height)
                    context.Graphics.DrawLine(pen, Bounds.X + Bounds.Width / 2, Bounds.Top + 2, Bounds.X + Bounds.Width / 2, Bounds.Bottom - 2);
                else
                    context.Graphics.DrawLine(pen, Bounds.Left + 2, Bounds.Y + Bounds.Height / 2, Bounds.Right - 2, Bounds.Y + Bounds.Height / 2);
            }
        }
    }
}
