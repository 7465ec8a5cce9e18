// Stands in for Divelements SandRibbon: what a widget draws with.
using System.Drawing;

namespace Divelements.SandRibbon.Rendering
{
    /// <summary>The graphics, renderer and direction a widget draws with.</summary>
    public class RenderingContext
    {
        public RenderingContext(Graphics graphics, RibbonRenderer renderer, Font font, bool rightToLeft)
        {
            Graphics = graphics;
            Renderer = renderer;
            Font = font;
            RightToLeft = rightToLeft;
        }

        public Graphics Graphics { get; }

        public RibbonRenderer Renderer { get; }

        public Font Font { get; }

        public bool RightToLeft { get; }
    }
}
