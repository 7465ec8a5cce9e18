using System.Drawing;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI.ObjectRenderSystem;
using VisualHint.SmartPropertyGrid;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Drawing attributes of surfaces: filled with a colour or a texture, lit with a material,
    /// with or without their edges.
    /// </summary>
    public class SurfaceDrawingAttrs : DrawingAttrsBase
    {
        /// <summary>
        /// Whether the surface is filled
        /// </summary>
        [LocalizableDisplayName("Filled", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(1)]
        public bool Filled { get; set; }

        /// <summary>
        /// Colour the surface is filled with
        /// </summary>
        [LocalizableDisplayName("FilledColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(2)]
        public Color FilledColor { get; set; }

        /// <summary>
        /// Whether the edges of the surface are drawn, in the colour of the base
        /// </summary>
        [LocalizableDisplayName("DrawEdge", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(3)]
        public bool DrawEdge { get; set; }

        /// <summary>
        /// Image file the surface is covered with
        /// </summary>
        [LocalizableDisplayName("Texture", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        LoadFile(LoadFileAttribute.FileType.Image),
        SortedProperty(4)]
        public string Texture { get; set; }

        /// <summary>
        /// Size in world units that one image of the texture covers
        /// </summary>
        [LocalizableDisplayName("TextureResolution", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(5)]
        public double TextureResolution { get; set; }

        /// <summary>
        /// Whether the texture of the object itself, where it has one, is used
        /// </summary>
        [LocalizableDisplayName("UseBuiltinTexture", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(6)]
        public bool UseBuiltinTexture { get; set; }

        /// <summary>
        /// Whether the surface is lit with the material
        /// </summary>
        [LocalizableDisplayName("UseMaterial", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        Connected("Material", true, true),
        SortedProperty(7)]
        public bool UseMaterial { get; set; }

        /// <summary>
        /// Material the surface is lit with
        /// </summary>
        [LocalizableDisplayName("Material", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        Connected("UseMaterial", true, false),
        SortedProperty(8)]
        public Material Material { get; set; }

        public override void Assign(DrawingAttributes source)
        {
            AssignCommon(source);
            SurfaceDrawingAttrs surfaceAttrs = source as SurfaceDrawingAttrs;
            if (surfaceAttrs != null)
            {
                Filled = surfaceAttrs.Filled;
                FilledColor = surfaceAttrs.FilledColor;
                DrawEdge = surfaceAttrs.DrawEdge;
                Texture = surfaceAttrs.Texture;
                TextureResolution = surfaceAttrs.TextureResolution;
                UseBuiltinTexture = surfaceAttrs.UseBuiltinTexture;
                UseMaterial = surfaceAttrs.UseMaterial;
                Material = surfaceAttrs.Material;
            }
        }

        /// <summary>
        /// Takes the fill, texture and material of a solid, so its faces are drawn as this surface.
        /// </summary>
        public void AssignFromSolidAttrs(SolidDrawingAttrs solidAttrs)
        {
            AssignCommon(solidAttrs);
            Filled = solidAttrs.Filled;
            FilledColor = solidAttrs.FilledColor;
            Texture = solidAttrs.Texture;
            TextureResolution = solidAttrs.TextureResolution;
            UseBuiltinTexture = solidAttrs.UseBuiltinTexture;
            UseMaterial = solidAttrs.UseMaterial;
            Material = solidAttrs.Material;
        }

        public override void Reset()
        {
            ResetCommon();
            Filled = true;
            FilledColor = Color.Green;
            DrawEdge = false;
            Texture = string.Empty;
            TextureResolution = 1.0;
            UseBuiltinTexture = true;
            UseMaterial = false;
            Material = new Material();
        }

        public override void WriteToXML(XmlWriter xmlWriter)
        {
            WriteToXMLCommon(xmlWriter);
            WriteBool(xmlWriter, "Filled", Filled);
            WriteColor(xmlWriter, "FilledColor", FilledColor);
            WriteBool(xmlWriter, "DrawEdge", DrawEdge);
            WriteString(xmlWriter, "Texture", Texture);
            WriteDouble(xmlWriter, "TextureResolution", TextureResolution);
            WriteBool(xmlWriter, "UseBuiltinTexture", UseBuiltinTexture);
            WriteBool(xmlWriter, "UseMaterial", UseMaterial);
            WriteMaterial(xmlWriter, Material);
        }

        public override void ReadFromXML(XmlNode xmlNode)
        {
            ReadFromXMLCommon(xmlNode);
            Filled = ReadBool(xmlNode["Filled"], Filled);
            if (xmlNode["FilledColor"] != null)
                FilledColor = ReadColor(xmlNode["FilledColor"]);
            DrawEdge = ReadBool(xmlNode["DrawEdge"], DrawEdge);
            Texture = ReadString(xmlNode["Texture"], Texture);
            TextureResolution = ReadDouble(xmlNode["TextureResolution"], TextureResolution);
            UseBuiltinTexture = ReadBool(xmlNode["UseBuiltinTexture"], UseBuiltinTexture);
            UseMaterial = ReadBool(xmlNode["UseMaterial"], UseMaterial);
            if (xmlNode["Material"] != null)
                Material = ReadMaterial(xmlNode["Material"]);
        }
    }
}
