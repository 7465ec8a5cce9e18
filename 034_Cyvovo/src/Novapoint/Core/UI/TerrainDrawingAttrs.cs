/*
 * Terrain drawing attributes consist of the common part, handled by the base's Common helpers,
 * plus one Material. They follow the same copy, reset, write and read pattern as the other drawing
 * attributes.
 */
using System.Drawing;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI.ObjectRenderSystem;
using VisualHint.SmartPropertyGrid;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Drawing attributes of terrain models: their tiles are drawn with their own textures, lit
    /// with this material.
    /// </summary>
    public class TerrainDrawingAttrs : DrawingAttrsBase
    {
        /// <summary>
        /// Material the terrain is lit with
        /// </summary>
        [LocalizableDisplayName("Material", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        LocalizableDescription("Desc_Material", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(1)]
        public Material Material { get; set; }

        public override void Assign(DrawingAttributes source)
        {
            AssignCommon(source);
            TerrainDrawingAttrs terrainAttrs = source as TerrainDrawingAttrs;
            // A source of another type provides only the common part, and Material keeps its
            // current value.
            if (terrainAttrs != null)
                Material = terrainAttrs.Material;
        }

        public override void Reset()
        {
            ResetCommon();
            // White is set after ResetCommon, so it replaces whatever colour the common reset
            // left.
            Color = Color.White;
            Material = new Material();
        }

        public override void WriteToXML(XmlWriter xmlWriter)
        {
            WriteToXMLCommon(xmlWriter);
            WriteMaterial(xmlWriter, Material);
        }

        public override void ReadFromXML(XmlNode xmlNode)
        {
            ReadFromXMLCommon(xmlNode);
            // ReadMaterial takes no fallback value here, so a missing Material element is skipped
            // and the current material is kept.
            if (xmlNode["Material"] != null)
                Material = ReadMaterial(xmlNode["Material"]);
        }
    }
}
