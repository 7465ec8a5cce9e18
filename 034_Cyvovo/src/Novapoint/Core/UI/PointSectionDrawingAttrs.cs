namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Drawing attributes of points drawn in a cross or long section.
    /// </summary>
    public class PointSectionDrawingAttrs : PointDrawingAttrs
    {
    }
}
