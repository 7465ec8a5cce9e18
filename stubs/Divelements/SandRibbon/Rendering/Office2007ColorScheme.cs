// Stands in for Divelements SandRibbon: the color schemes of the ribbon renderer.
namespace Divelements.SandRibbon.Rendering
{
    /// <summary>The color schemes the ribbon can be drawn in.</summary>
    public enum Office2007ColorScheme { Blue, Silver, Black, Windows7 }
}
