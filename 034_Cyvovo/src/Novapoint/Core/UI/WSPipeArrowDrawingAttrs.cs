/*
 * Holds the colour and text font of the flow arrows along pipes. It copies them from other drawing
 * attributes and resets them to blue with the system default font. It writes and reads the font's
 * name as XML after the common attributes.
 */
using System.Drawing;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI.ObjectRenderSystem;
using VisualHint.SmartPropertyGrid;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Drawing attributes of the flow arrows along water and sewer pipes: their colour and the
    /// font of their texts.
    /// </summary>
    public class WSPipeArrowDrawingAttrs : DrawingAttrsBase
    {
        /// <summary>
        /// Font of the arrows' texts
        /// </summary>
        [LocalizableDisplayName("Font", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(1)]
        public Font Font { get; set; }

        public override void Assign(DrawingAttributes source)
        {
            AssignCommon(source);
            WSPipeArrowDrawingAttrs arrowAttrs = source as WSPipeArrowDrawingAttrs;
            // A source of another kind gives only its common attributes; the font stays as it was.
            if (arrowAttrs != null)
                Font = arrowAttrs.Font;
        }

        public override void Reset()
        {
            ResetCommon();
            Color = Color.Blue;
            Font = SystemFonts.DefaultFont;
        }

        public override void WriteToXML(XmlWriter xmlWriter)
        {
            WriteToXMLCommon(xmlWriter);
            // Font.Name needs a font, so Reset or Assign must have set one before writing.
            WriteString(xmlWriter, "Font", Font.Name);
        }

        public override void ReadFromXML(XmlNode xmlNode)
        {
            ReadFromXMLCommon(xmlNode);
            string fontName = ReadString(xmlNode["Font"], Font.Name);
            // Only the name is stored, so a read font takes the current font's size. An unchanged
            // name keeps the same Font object.
            if (fontName != Font.Name)
                Font = new Font(fontName, Font.Size);
        }
    }
}
