// Stands in for Divelements SandGrid: the renderer in the system's colors.
namespace Divelements.SandGrid.Rendering
{
    /// <summary>Draws the grid in the system's colors.</summary>
    public class WindowsXPRenderer : RendererBase
    {
    }
}
