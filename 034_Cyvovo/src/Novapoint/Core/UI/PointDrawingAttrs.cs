/*
 * Adds point size and height above the object to the colour and other common attributes that the
 * base's Common helpers handle. Each override runs the common step first and then handles the two
 * point fields, which keeps copying, resetting, writing and reading in step. SymbolDrawingAttrs
 * builds on these overrides through its base calls.
 */
using System.Drawing;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI.ObjectRenderSystem;
using VisualHint.SmartPropertyGrid;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Drawing attributes of points: the colour from the base, the size of a point and how far
    /// above its object it is drawn.
    /// </summary>
    public class PointDrawingAttrs : DrawingAttrsBase
    {
        /// <summary>
        /// Size of a drawn point
        /// </summary>
        [LocalizableDisplayName("PointSize", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        LocalizableDescription("Desc_PointSize", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(1)]
        public double PointSize { get; set; }

        /// <summary>
        /// Height above the object at which the point is drawn
        /// </summary>
        [LocalizableDisplayName("VerticalDistanceToObject", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        LocalizableDescription("Desc_VerticalDistanceToObject", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(2)]
        public double VerticalDistanceToObject { get; set; }

        public override void Assign(DrawingAttributes source)
        {
            // The common part is copied from any source. The point fields are copied only when the
            // source is a PointDrawingAttrs or a subclass of it, such as SymbolDrawingAttrs.
            AssignCommon(source);
            PointDrawingAttrs pointAttrs = source as PointDrawingAttrs;
            if (pointAttrs != null)
            {
                PointSize = pointAttrs.PointSize;
                VerticalDistanceToObject = pointAttrs.VerticalDistanceToObject;
            }
        }

        public override void Reset()
        {
            ResetCommon();
            // Red is set after ResetCommon, so it replaces whatever colour the common reset left.
            // SymbolDrawingAttrs then sets white after calling this method.
            Color = Color.Red;
            PointSize = 5.0;
            VerticalDistanceToObject = 0.0;
        }

        public override void WriteToXML(XmlWriter xmlWriter)
        {
            WriteToXMLCommon(xmlWriter);
            // These element names must match the names read in ReadFromXML.
            WriteDouble(xmlWriter, "PointSize", PointSize);
            WriteDouble(xmlWriter, "VerticalDistanceToObject", VerticalDistanceToObject);
        }

        public override void ReadFromXML(XmlNode xmlNode)
        {
            ReadFromXMLCommon(xmlNode);
            // xmlNode[name] is null when the child element is missing, and the current value is
            // passed along with it as the fallback.
            PointSize = ReadDouble(xmlNode["PointSize"], PointSize);
            VerticalDistanceToObject = ReadDouble(xmlNode["VerticalDistanceToObject"], VerticalDistanceToObject);
        }
    }
}
