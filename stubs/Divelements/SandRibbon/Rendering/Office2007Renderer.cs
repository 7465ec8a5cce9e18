// Stands in for Divelements SandRibbon: the ribbon renderer with a choice of color schemes.
namespace Divelements.SandRibbon.Rendering
{
    /// <summary>Draws the ribbon in one of the <see cref="Office2007ColorScheme"/> schemes.</summary>
    public class Office2007Renderer : RibbonRenderer
    {
        public Office2007Renderer()
        {
        }

        public Office2007Renderer(Office2007ColorScheme colorScheme)
        {
            ColorScheme = colorScheme;
        }
    }
}
