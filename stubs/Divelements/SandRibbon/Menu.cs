// Stands in for Divelements SandRibbon: a column of menu items.
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>Menu items in a column, with a margin for their images.</summary>
    public class Menu : StripLayout
    {
        public Menu()
            : base(LayoutDirection.Vertical)
        {
        }

        /// <summary>True to draw the image margin at the left.</summary>
        public bool DrawMargin { get; set; } = true;

        protected override void DrawBackground(RenderingContext context)
        {
            if (DrawMargin)
            {
                using (var brush = new System.Drawing.SolidBrush(context.Renderer.ColorTable.RibbonTabBackground))
                    context.Graphics.FillRectangle(brush, Bounds.X, Bounds.Y, 24, Bounds.Height);
            }
        }
    }
}
