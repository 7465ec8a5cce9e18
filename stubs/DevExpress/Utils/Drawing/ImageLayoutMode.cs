// Stands in for DevExpress: how an image is placed in its bounds.
namespace DevExpress.Utils.Drawing
{
    public enum ImageLayoutMode
    {
        Default,
        Stretch,
        ZoomInside,
        MiddleLeft,
        MiddleCenter,
        TopLeft
    }
}
