// Stands in for Divelements SandGrid: what a row draws with.
using System.Drawing;

namespace Divelements.SandGrid.Rendering
{
    /// <summary>The graphics, font and renderer a grid element draws with.</summary>
    public class RenderingContext
    {
        public RenderingContext(Graphics graphics, Font font, RendererBase renderer, bool rightToLeft)
        {
            Graphics = graphics;
            Font = font;
            Renderer = renderer;
            RightToLeft = rightToLeft;
        }

        public Graphics Graphics { get; }

        public Font Font { get; }

        public RendererBase Renderer { get; }

        public bool RightToLeft { get; }
    }
}
