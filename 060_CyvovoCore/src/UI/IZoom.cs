namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A window whose view can be moved so that all it shows is in sight.
    /// </summary>
    public interface IZoom
    {
        /// <summary>Moves the view so that all objects shown are in sight.</summary>
        void ZoomExtents();
    }
}
