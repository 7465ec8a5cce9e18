using System.Drawing;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI.ObjectRenderSystem;
using VisualHint.SmartPropertyGrid;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Drawing attributes of symbols: a point drawn as the image of a texture file, of a given
    /// width and height, placed by its alignment against the point (-0.5..0.5 of its size).
    /// </summary>
    public class SymbolDrawingAttrs : PointDrawingAttrs
    {
        /// <summary>
        /// Image file of the symbol
        /// </summary>
        [LocalizableDisplayName("TextureFile", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        LocalizableDescription("Desc_TextureFile", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        LoadFile(LoadFileAttribute.FileType.Image),
        SortedProperty(3)]
        public string TextureFile { get; set; }

        /// <summary>
        /// Width of the symbol
        /// </summary>
        [LocalizableDisplayName("AbsoluteWidth", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(4)]
        public double AbsoluteWidth { get; set; }

        /// <summary>
        /// Height of the symbol
        /// </summary>
        [LocalizableDisplayName("AbsoluteHeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(5)]
        public double AbsoluteHeight { get; set; }

        /// <summary>
        /// Horizontal shift of the symbol from its point, in parts of its width
        /// </summary>
        [LocalizableDisplayName("HorizontalAlign", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(6)]
        public double HorizontalAlign { get; set; }

        /// <summary>
        /// Vertical shift of the symbol from its point, in parts of its height
        /// </summary>
        [LocalizableDisplayName("VerticalAlign", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(7)]
        public double VerticalAlign { get; set; }

        /// <summary>
        /// Whether the sizes are in world units; otherwise they are in pixels on the screen
        /// </summary>
        [LocalizableDisplayName("IsInWorldUnits", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(8)]
        public bool IsInWorldUnits { get; set; }

        public override void Assign(DrawingAttributes source)
        {
            base.Assign(source);
            SymbolDrawingAttrs symbolAttrs = source as SymbolDrawingAttrs;
            if (symbolAttrs != null)
            {
                TextureFile = symbolAttrs.TextureFile;
                AbsoluteWidth = symbolAttrs.AbsoluteWidth;
                AbsoluteHeight = symbolAttrs.AbsoluteHeight;
                HorizontalAlign = symbolAttrs.HorizontalAlign;
                VerticalAlign = symbolAttrs.VerticalAlign;
                IsInWorldUnits = symbolAttrs.IsInWorldUnits;
            }
        }

        public override void Reset()
        {
            base.Reset();
            Color = Color.White;
            TextureFile = string.Empty;
            AbsoluteWidth = 1.0;
            AbsoluteHeight = 1.0;
            HorizontalAlign = 0.0;
            VerticalAlign = 0.5;
            IsInWorldUnits = false;
        }

        public override void WriteToXML(XmlWriter xmlWriter)
        {
            base.WriteToXML(xmlWriter);
            WriteString(xmlWriter, "TextureFile", TextureFile);
            WriteDouble(xmlWriter, "AbsoluteWidth", AbsoluteWidth);
            WriteDouble(xmlWriter, "AbsoluteHeight", AbsoluteHeight);
            WriteDouble(xmlWriter, "HorizontalAlign", HorizontalAlign);
            WriteDouble(xmlWriter, "VerticalAlign", VerticalAlign);
            WriteBool(xmlWriter, "IsInWorldUnits", IsInWorldUnits);
        }

        public override void ReadFromXML(XmlNode xmlNode)
        {
            base.ReadFromXML(xmlNode);
            TextureFile = ReadString(xmlNode["TextureFile"], TextureFile);
            AbsoluteWidth = ReadDouble(xmlNode["AbsoluteWidth"], AbsoluteWidth);
            AbsoluteHeight = ReadDouble(xmlNode["AbsoluteHeight"], AbsoluteHeight);
            HorizontalAlign = ReadDouble(xmlNode["HorizontalAlign"], HorizontalAlign);
            VerticalAlign = ReadDouble(xmlNode["VerticalAlign"], VerticalAlign);
            IsInWorldUnits = ReadBool(xmlNode["IsInWorldUnits"], IsInWorldUnits);
        }
    }
}
