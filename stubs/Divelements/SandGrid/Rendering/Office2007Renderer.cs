// Stands in for Divelements SandGrid: the renderer with a choice of color schemes.
using System.Drawing;

namespace Divelements.SandGrid.Rendering
{
    /// <summary>The color schemes of <see cref="Office2007Renderer"/>.</summary>
    public enum Office2007ColorScheme { Blue, Silver, Black }

    /// <summary>Draws the grid's headers in the colors of the chosen scheme.</summary>
    public class Office2007Renderer : RendererBase
    {
        public Office2007Renderer()
        {
        }

        public Office2007Renderer(Office2007ColorScheme colorScheme)
        {
            ColorScheme = colorScheme;
        }

        public Office2007ColorScheme ColorScheme { get; set; }

        protected override Color HeaderBackColor
        {
            get
            {
                switch (ColorScheme)
                {
                    case Office2007ColorScheme.Black: return Color.FromArgb(214, 216, 220);
                    case Office2007ColorScheme.Silver: return Color.FromArgb(230, 233, 238);
                    default: return Color.FromArgb(221, 234, 248);
                }
            }
        }
    }
}
