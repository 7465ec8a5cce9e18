// Stands in for Divelements SandDock (TD.SandDock): the dock renderer with a choice of color schemes.
using System.Drawing;

namespace TD.SandDock.Rendering
{
    /// <summary>Gives the colors of one <see cref="Office2007ColorScheme"/>.</summary>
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

        public override Color BackgroundColor
        {
            get
            {
                switch (ColorScheme)
                {
                    case Office2007ColorScheme.Black: return Color.FromArgb(83, 83, 83);
                    case Office2007ColorScheme.Silver: return Color.FromArgb(208, 212, 221);
                    default: return Color.FromArgb(191, 219, 255);
                }
            }
        }

        public override Color TitleColor
        {
            get { return ColorScheme == Office2007ColorScheme.Black ? Color.FromArgb(60, 60, 60) : Color.FromArgb(227, 239, 255); }
        }

        public override Color TitleTextColor
        {
            get { return ColorScheme == Office2007ColorScheme.Black ? Color.White : Color.FromArgb(21, 66, 139); }
        }
    }
}
