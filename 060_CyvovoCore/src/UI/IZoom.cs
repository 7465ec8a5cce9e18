using System.Xml;
using Cyvovo.Core.Math;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A window whose view can be moved so that all it shows is in sight.
    /// </summary>
    public interface IZoom
    {
        /// <summary>Moves the view so that all objects shown are in sight.</summary>
        void ZoomExtents();

        /// <summary>Moves the view so that the box is in sight.</summary>
        void ZoomToExtent(BoundingBox3D box);

        /// <summary>Writes where the view looks from and along (its sight) as an element to the writer.</summary>
        void WriteSightToXML(XmlWriter writer);
    }
}
