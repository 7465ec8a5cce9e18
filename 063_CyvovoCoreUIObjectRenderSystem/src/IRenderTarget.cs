using Cyvovo.Core.Math;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
/// <summary>
/// This interface represents the ability to provide a drawing area (platform) and a
/// camera (i.e. the object itself) for recieving different kinds of render commands.
/// </summary>
/// <remarks>
/// Each viewport in the application should install their own IRenderTarget.
/// </remarks>
public interface IRenderTarget
{
    DrawingArea DrawingArea { get; set; }

    ViewportBase Viewport { get; set; }

    void BeginRendering();

    void EndRendering();

    /// <summary>
    /// Per-target cache store that handlers use to record and replay drawing.
    /// </summary>
    IDrawingCache DrawingCacheRegister { get; }

    /// <summary>
    /// Handlers check this to stop a long render early.
    /// </summary>
    CancelRendering CancelRendering { get; }
}

}
