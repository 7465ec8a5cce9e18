using System.Drawing;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI.ObjectRenderSystem;
using VisualHint.SmartPropertyGrid;

namespace Cyvovo.Beldalio.Core.UI
{
    /// <summary>
    /// Drawing attributes of areas planted with trees: each tree is the image of a texture file,
    /// with a height drawn at random between the lowest and highest tree.
    /// </summary>
    public class PolygonOfTreesDrawingAttrs : DrawingAttrsBase
    {
        /// <summary>
        /// Image file of a tree
        /// </summary>
        [LocalizableDisplayName("TexturePath", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        LoadFile(LoadFileAttribute.FileType.Image),
        SortedProperty(1)]
        public string TexturePath { get; set; }

        /// <summary>
        /// Height of the lowest tree
        /// </summary>
        [LocalizableDisplayName("MinH", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(2)]
        public double MinH { get; set; }

        /// <summary>
        /// Height of the highest tree
        /// </summary>
        [LocalizableDisplayName("MaxH", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(3)]
        public double MaxH { get; set; }

        public override void Assign(DrawingAttributes source)
        {
            AssignCommon(source);
            PolygonOfTreesDrawingAttrs treesAttrs = source as PolygonOfTreesDrawingAttrs;
            if (treesAttrs != null)
            {
                TexturePath = treesAttrs.TexturePath;
                MinH = treesAttrs.MinH;
                MaxH = treesAttrs.MaxH;
            }
        }

        public override void Reset()
        {
            ResetCommon();
            Color = Color.White;
            TexturePath = string.Empty;
            MinH = 5.0;
            MaxH = 10.0;
        }

        public override void WriteToXML(XmlWriter xmlWriter)
        {
            WriteToXMLCommon(xmlWriter);
            WriteString(xmlWriter, "TexturePath", TexturePath);
            WriteDouble(xmlWriter, "MinH", MinH);
            WriteDouble(xmlWriter, "MaxH", MaxH);
        }

        public override void ReadFromXML(XmlNode xmlNode)
        {
            ReadFromXMLCommon(xmlNode);
            TexturePath = ReadString(xmlNode["TexturePath"], TexturePath);
            MinH = ReadDouble(xmlNode["MinH"], MinH);
            MaxH = ReadDouble(xmlNode["MaxH"], MaxH);
        }
    }
}
