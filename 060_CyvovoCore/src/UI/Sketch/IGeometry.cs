namespace Cyvovo.Core.UI.Sketch
{
    /// <summary>
    /// A geometry of a sketch drawn in a view, such as the background shape of a label's text or
    /// the arrow from a label to what it tells of.
    /// </summary>
    public interface IGeometry
    {
    }
}
