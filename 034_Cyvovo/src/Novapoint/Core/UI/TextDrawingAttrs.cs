using System.Drawing;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI.ObjectRenderSystem;
using VisualHint.SmartPropertyGrid;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Drawing attributes of texts: font, size, underline, rotation and how far above its object
    /// the text is drawn.
    /// </summary>
    public class TextDrawingAttrs : DrawingAttrsBase
    {
        /// <summary>
        /// Where a text stands against its point: horizontally left, centre or right, vertically
        /// at the top, centre, bottom or base line of the text.
        /// </summary>
        public enum AlignmentType
        {
            LEFT_TOP,
            LEFT_CENTER,
            LEFT_BOTTOM,
            CENTER_TOP,
            CENTER_CENTER,
            CENTER_BOTTOM,
            RIGHT_TOP,
            RIGHT_CENTER,
            RIGHT_BOTTOM,
            LEFT_BASE_LINE,
            LEFT_BOTTOM_BASE_LINE,
            CENTER_BASE_LINE,
            CENTER_BOTTOM_BASE_LINE,
            RIGHT_BASE_LINE,
            RIGHT_BOTTOM_BASE_LINE
        }

        /// <summary>
        /// Font of the text
        /// </summary>
        [LocalizableDisplayName("Font", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(1)]
        public Font Font { get; set; }

        /// <summary>
        /// Height of the text
        /// </summary>
        [LocalizableDisplayName("FontSize", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(2)]
        public double FontSize { get; set; }

        /// <summary>
        /// Whether the text is underlined
        /// </summary>
        [LocalizableDisplayName("Underline", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(3)]
        public bool Underline { get; set; }

        /// <summary>
        /// Rotation of the text, in degrees
        /// </summary>
        [LocalizableDisplayName("RotationAngle", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(4)]
        public double RotationAngle { get; set; }

        /// <summary>
        /// Height above the object at which the text is drawn
        /// </summary>
        [LocalizableDisplayName("VerticalDistanceToObject", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(5)]
        public double VerticalDistanceToObject { get; set; }

        /// <summary>
        /// Whether the size is in world units; otherwise it is in pixels on the screen
        /// </summary>
        [LocalizableDisplayName("IsInWorldUnits", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(6)]
        public bool IsInWorldUnits { get; set; }

        public override void Assign(DrawingAttributes source)
        {
            AssignCommon(source);
            TextDrawingAttrs textAttrs = source as TextDrawingAttrs;
            if (textAttrs != null)
            {
                Font = textAttrs.Font;
                FontSize = textAttrs.FontSize;
                Underline = textAttrs.Underline;
                RotationAngle = textAttrs.RotationAngle;
                VerticalDistanceToObject = textAttrs.VerticalDistanceToObject;
                IsInWorldUnits = textAttrs.IsInWorldUnits;
            }
        }

        public override void Reset()
        {
            ResetCommon();
            Font = SystemFonts.DefaultFont;
            FontSize = 12.0;
            Underline = false;
            RotationAngle = 0.0;
            VerticalDistanceToObject = 0.0;
            IsInWorldUnits = false;
        }

        public override void WriteToXML(XmlWriter xmlWriter)
        {
            WriteToXMLCommon(xmlWriter);
            WriteString(xmlWriter, "Font", Font.Name);
            WriteDouble(xmlWriter, "FontSize", FontSize);
            WriteBool(xmlWriter, "Underline", Underline);
            WriteDouble(xmlWriter, "RotationAngle", RotationAngle);
            WriteDouble(xmlWriter, "VerticalDistanceToObject", VerticalDistanceToObject);
            WriteBool(xmlWriter, "IsInWorldUnits", IsInWorldUnits);
        }

        public override void ReadFromXML(XmlNode xmlNode)
        {
            ReadFromXMLCommon(xmlNode);
            string fontName = ReadString(xmlNode["Font"], Font.Name);
            if (fontName != Font.Name)
                Font = new Font(fontName, Font.Size);
            FontSize = ReadDouble(xmlNode["FontSize"], FontSize);
            Underline = ReadBool(xmlNode["Underline"], Underline);
            RotationAngle = ReadDouble(xmlNode["RotationAngle"], RotationAngle);
            VerticalDistanceToObject = ReadDouble(xmlNode["VerticalDistanceToObject"], VerticalDistanceToObject);
            IsInWorldUnits = ReadBool(xmlNode["IsInWorldUnits"], IsInWorldUnits);
        }
    }
}
