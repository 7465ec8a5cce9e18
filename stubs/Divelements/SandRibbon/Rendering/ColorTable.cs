// Stands in for Divelements SandRibbon: the colors a ribbon renderer draws with.
using System.Drawing;

namespace Divelements.SandRibbon.Rendering
{
    /// <summary>The colors of one color scheme.</summary>
    public class ColorTable
    {
        public Color RibbonBackground { get; set; }
        public Color RibbonTabBackground { get; set; }
        public Color RibbonComboBackground { get; set; }
        public Color RibbonComboBorder { get; set; }
        public Color ChunkBorder { get; set; }
        public Color Highlight { get; set; }
        public Color HighlightBorder { get; set; }
        public Color Pressed { get; set; }
        public Color Text { get; set; }

        /// <summary>The colors of a scheme.</summary>
        public static ColorTable For(Office2007ColorScheme scheme)
        {
            switch (scheme)
            {
                case Office2007ColorScheme.Black:
                    return Make(Color.FromArgb(83, 83, 83), Color.FromArgb(197, 197, 197), Color.Black);
                case Office2007ColorScheme.Silver:
                    return Make(Color.FromArgb(208, 212, 221), Color.FromArgb(238, 240, 244), Color.Black);
                case Office2007ColorScheme.Windows7:
                    return Make(Color.FromArgb(223, 233, 245), Color.FromArgb(245, 249, 255), Color.Black);
                default:
                    return Make(Color.FromArgb(191, 219, 255), Color.FromArgb(223, 236, 255), Color.FromArgb(21, 66, 139));
            }
        }

        private static ColorTable Make(Color background, Color tab, Color text)
        {
            return new ColorTable
            {
                RibbonBackground = background,
                RibbonTabBackground = tab,
                RibbonComboBackground = Color.FromArgb(234, 242, 251),
                RibbonComboBorder = Color.FromArgb(171, 190, 216),
                ChunkBorder = Color.FromArgb(160, 180, 210),
                Highlight = Color.FromArgb(255, 231, 162),
                HighlightBorder = Color.FromArgb(219, 206, 153),
                Pressed = Color.FromArgb(251, 173, 87),
                Text = text
            };
        }
    }
}
