// Stands in for Divelements SandRibbon: how a gallery button's background is filled.
namespace Divelements.SandRibbon
{
    /// <summary>How a gallery button's background is filled.</summary>
    public enum GalleryButtonBackgroundFillMode { None, Solid }
}
