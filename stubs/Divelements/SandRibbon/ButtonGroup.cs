// Stands in for Divelements SandRibbon: buttons drawn together as one group.
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>A row of small buttons drawn inside one frame.</summary>
    public class ButtonGroup : StripLayout
    {
        public ButtonGroup()
        {
            Margin = new WidgetEdges(1);
        }

        protected override void DrawBackground(RenderingContext context)
        {
            using (var pen = new System.Drawing.Pen(context.Renderer.ColorTable.RibbonComboBorder))
                context.Graphics.DrawRectangle(pen, Bounds.X, Bounds.Y, Bounds.Width - 1, Bounds.Height - 1);
        }
    }
}
