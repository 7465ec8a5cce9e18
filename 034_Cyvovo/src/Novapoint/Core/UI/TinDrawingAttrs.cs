namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Drawing attributes of triangulated surfaces (TINs): their triangles are drawn as a surface.
    /// </summary>
    public class TinDrawingAttrs : SurfaceDrawingAttrs
    {
    }
}
