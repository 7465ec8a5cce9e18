// Stands in for Divelements SandDock (TD.SandDock): the color schemes of the dock renderer.
namespace TD.SandDock.Rendering
{
    /// <summary>The color schemes the dock renderer can draw in.</summary>
    public enum Office2007ColorScheme { Blue, Silver, Black }
}
