/*
 * Segmentation by locational attribute alone, or also by link; the first is default.
 */
namespace Cyvovo.Beldalio.Core.UI.SegmentEditor
{
    public enum SegmentationMode
    {
        LocationalAttribute = 0,
        LocationalAttributeAndLink = 1,
    }
}
