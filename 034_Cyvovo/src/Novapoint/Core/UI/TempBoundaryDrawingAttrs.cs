namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Drawing attributes of a temporary boundary, drawn as a line.
    /// </summary>
    public class TempBoundaryDrawingAttrs : LineDrawingAttrs
    {
    }
}
