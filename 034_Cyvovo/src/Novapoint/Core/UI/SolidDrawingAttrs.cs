/*
 * Holds the drawing settings for solid objects: fill color, line style, texture parameters,
 * material and spatial attribute selection. The constructor applies defaults through Reset and
 * then attaches a fresh Material. Assign, WriteToXML and ReadFromXML each handle the shared base
 * attributes first and then this type's own fields. Writing emits one child element per setting,
 * and reading walks the child elements in any order, so missing elements leave the current values
 * untouched. The two paint methods draw a small box in the fill color, one as a fixed-style icon
 * and one outlined with the current line settings.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using Cyvovo.Core.Configuration;
using Cyvovo.Core;
using Cyvovo.Core.UI.ObjectRenderSystem;
using static Cyvovo.Core.UI.ObjectRenderSystem.DrawingAttributes;
using VisualHint.SmartPropertyGrid;

namespace Cyvovo.Novapoint.Core.UI
{
	public class SolidDrawingAttrs : DrawingAttrsBase
	{
		#region constructor
		/// <summary>
		/// Reset does not assign Material, so it is created here; without it, WriteToXML would pass
		/// a null Material to WriteMaterial.
		/// </summary>
		public SolidDrawingAttrs ()
		{
			Reset ();
			Material = new Material ();
		}
		#endregion


		/// <summary>
		/// The common base attributes are copied first; the solid-specific fields follow only when
		/// the source is a SolidDrawingAttrs.
		/// </summary>
		public override void Assign (DrawingAttributes source)
		{
			base.AssignCommon (source);

			SolidDrawingAttrs solidDrawingAttrs = source as SolidDrawingAttrs;
			// A source of any other type, or null, adds nothing beyond what AssignCommon handled.
			// UseMaterial, Material, UseBuiltinTexture and PatternFactor are not among the fields
			// copied below.
			if (solidDrawingAttrs != null)
			{
				FilledColor = solidDrawingAttrs.FilledColor;
				LineType = solidDrawingAttrs.LineType;
				LineWeight = solidDrawingAttrs.LineWeight;
				Filled = solidDrawingAttrs.Filled;
				NormalPerVertex = solidDrawingAttrs.NormalPerVertex;
				// The array reference is assigned directly, so both objects share the same Pattern
				// array afterwards.
				Pattern = solidDrawingAttrs.Pattern;
				SpatialAttributesToUseInfo = solidDrawingAttrs.SpatialAttributesToUseInfo;
				Texture = solidDrawingAttrs.Texture;
				TextureResolution = solidDrawingAttrs.TextureResolution;
				TextureRotation = solidDrawingAttrs.TextureRotation;
			}
		}


		/// <summary>
		/// ResetCommon runs first so the base defaults are in place before the solid-specific ones
		/// are applied. UseMaterial, Material and PatternFactor are left as they are.
		/// </summary>
		public override void Reset ()
		{
			base.ResetCommon ();

			FilledColor = Color.Blue;
			LineType = DashStyle.Solid;
			LineWeight = 1.0;
			Filled = true;
			NormalPerVertex = false;
			Pattern		= null;
			// An empty string rather than null, so WriteToXML writes an empty Texture element and
			// reading it back yields "" again.
			Texture = "";
			TextureResolution = 1.0;
			TextureRotation = 0.0;
			// A new instance is needed because ReadFromXML fills this object in place rather than
			// replacing it.
			SpatialAttributesToUseInfo = new SpatialAttributesToUse ();
			UseBuiltinTexture = true;
		}


		public override void WriteToXML (System.Xml.XmlWriter xmlWriter)
		{
			// Common data is written before the solid fields, mirroring ReadFromXML, which calls
			// ReadFromXMLCommon before scanning the children.
			base.WriteToXMLCommon (xmlWriter);

			xmlWriter.WriteStartElement ("FilledColor");
			// Each channel is written as its byte value from 0 to 255; opaque blue, for example,
			// becomes R="0" G="0" B="255" A="255".
			xmlWriter.WriteAttributeString ("R", FilledColor.R.ToString ());
			xmlWriter.WriteAttributeString ("G", FilledColor.G.ToString ());
			xmlWriter.WriteAttributeString ("B", FilledColor.B.ToString ());
			xmlWriter.WriteAttributeString ("A", FilledColor.A.ToString ());
			xmlWriter.WriteEndElement ();

			xmlWriter.WriteStartElement ("LineType");
			// The enum name is written, for example "Dash", and ReadLineType reads it back.
			xmlWriter.WriteString (LineType.ToString ());
			xmlWriter.WriteEndElement ();

			WriteDouble (xmlWriter, "LineWeight", LineWeight);

			xmlWriter.WriteStartElement ("Filled");
			// bool.ToString gives "True" or "False", which Convert.ToBoolean accepts when reading.
			xmlWriter.WriteString (Filled.ToString ());
			xmlWriter.WriteEndElement ();

			xmlWriter.WriteStartElement ("NormalPerVertex");
			xmlWriter.WriteString (NormalPerVertex.ToString ());
			xmlWriter.WriteEndElement ();

			xmlWriter.WriteStartElement ("Texture");
			// An empty texture still produces an empty element, so readers always find a Texture
			// node.
			if (!string.IsNullOrEmpty (Texture))
				xmlWriter.WriteString (Texture);
			xmlWriter.WriteEndElement ();

			WriteDouble (xmlWriter, "TextureResolution", TextureResolution);
			WriteDouble (xmlWriter, "TextureRotation", TextureRotation);

			xmlWriter.WriteStartElement ("SpatialAttributesToUse");
			// The nested object writes its own content inside the wrapper element, and ReadFromXML
			// passes that wrapper node back to it.
			SpatialAttributesToUseInfo.WriteToXML (xmlWriter);
			xmlWriter.WriteEndElement ();

			xmlWriter.WriteStartElement ("UseMaterial");
			xmlWriter.WriteString (UseMaterial.ToString ());
			xmlWriter.WriteEndElement ();

			// WriteMaterial handles the Material element that ReadFromXML passes to ReadMaterial.
			DrawingAttrsBase.WriteMaterial (xmlWriter, Material);

			xmlWriter.WriteStartElement ("UseBuiltinTexture");
			xmlWriter.WriteString (UseBuiltinTexture.ToString ());
			xmlWriter.WriteEndElement ();
		}


		/// <summary>
		/// Reads into the current object rather than starting from defaults, so any element absent
		/// from the XML keeps its existing value.
		/// </summary>
		public override void ReadFromXML (XmlNode xmlNode)
		{
			base.ReadFromXMLCommon (xmlNode);

			// Unknown element names are ignored. If a name appears twice, the later value wins;
			// the same holds for EdgeColor versus FilledColor. Convert.ToBoolean throws
			// FormatException on any text other than true or false, ignoring case and surrounding
			// whitespace.
			foreach (XmlNode xmlChildNode in xmlNode.ChildNodes)
			{
				string sNodeName = xmlChildNode.Name;
				if (0 == sNodeName.CompareTo ("EdgeColor"))
				{ // Compatibility with previous version.
					FilledColor = DrawingAttrsBase.ReadColor (xmlChildNode);
				}
				else if (0 == sNodeName.CompareTo ("FilledColor"))
					FilledColor = DrawingAttrsBase.ReadColor (xmlChildNode);
				else if (0 == sNodeName.CompareTo ("LineType"))
					LineType = DrawingAttrsBase.ReadLineType (xmlChildNode);
				else if (0 == sNodeName.CompareTo ("LineWeight"))
					LineWeight = DrawingAttrsBase.ReadDouble (xmlChildNode, 0.0);
				else if (0 == sNodeName.CompareTo ("Filled"))
					Filled = Convert.ToBoolean (xmlChildNode.InnerText);
				else if (0 == sNodeName.CompareTo ("NormalPerVertex"))
					NormalPerVertex = Convert.ToBoolean (xmlChildNode.InnerText);
				else if (0 == sNodeName.CompareTo ("Pattern"))
					Pattern = DrawingAttrsBase.ReadPattern (xmlChildNode);
				else if (0 == sNodeName.CompareTo ("Texture"))
					Texture = xmlChildNode.InnerText;
				else if (0 == sNodeName.CompareTo ("TextureResolution"))
					TextureResolution = Module1.AnyStringToDouble (xmlChildNode.InnerText);
				else if (0 == sNodeName.CompareTo ("TextureRotation"))
					TextureRotation = Module1.AnyStringToDouble (xmlChildNode.InnerText);

				else if (sNodeName.Equals ("SpatialAttributesToUse"))
					SpatialAttributesToUseInfo.ReadFromXML (xmlChildNode);

				else if (sNodeName.Equals ("UseMaterial"))
					UseMaterial = Convert.ToBoolean (xmlChildNode.InnerText);
				else if (sNodeName.Equals ("Material"))
					Material = DrawingAttrsBase.ReadMaterial (xmlChildNode);

				else if (sNodeName.Equals ("UseBuiltinTexture"))
					UseBuiltinTexture = Convert.ToBoolean (xmlChildNode.InnerText);
			}
		}


		#region thumbnail painting
		/// <summary>
		/// Draws a 10 by 10 front square at (6,7), plus a top face and a right face offset 4 pixels
		/// up and to the right, so the shape reads as a box.
		/// </summary>
		public override void PaintThumbnail (Graphics graphics)
		{
			graphics.ScaleTransform (1.0f, 1.0f);

			SolidBrush sb = new SolidBrush (FilledColor);
			Pen p = new Pen (Color.DarkSlateGray, 1.0f);

			// The top face joins the front square's top edge, from (6,7) to (16,7), to the back
			// edge from (10,3) to (20,3).
			Point[] upperTriangle = new Point[4];
			upperTriangle [0] = new Point (6, 7);
			upperTriangle [1] = new Point (10, 3);
			upperTriangle [2] = new Point (20, 3);
			upperTriangle [3] = new Point (16, 7);

			// The right face joins the front square's right edge, x=16 from y=7 to 17, to the back
			// edge at x=20 from y=3 to 13.
			Point[] rightTriangle = new Point[4];
			rightTriangle [0] = new Point (20, 3);
			rightTriangle [1] = new Point (16, 7);
			rightTriangle [2] = new Point (16, 17);
			rightTriangle [3] = new Point (20, 13);

			// All faces are filled before any outlines are drawn, so no fill covers an outline.
			graphics.FillRectangle (sb, 6, 7, 10, 10);
			graphics.FillPolygon (sb, upperTriangle);
			graphics.FillPolygon (sb, rightTriangle);

			graphics.DrawRectangle (p, 6, 7, 10, 10);
			graphics.DrawPolygon (p, upperTriangle);
			graphics.DrawPolygon (p, rightTriangle);
		}

		/// <summary>
		/// The same box shape scaled up: an 80 by 30 front face at (5,15) with a depth of 10
		/// pixels. Here the outline uses the inherited Color, LineWeight and LineType instead of
		/// the thumbnail's fixed 1-pixel dark slate gray pen.
		/// </summary>
		public override void PaintPreview (Graphics graphics)
		{
			SolidBrush sb = new SolidBrush (FilledColor);
			// LineWeight is narrowed to float for the Pen, so a weight of 2.0 draws 2-pixel lines.
			Pen p = new Pen (this.Color, (float) LineWeight);
			p.DashStyle = LineType;

			Point[] upperTriangle = new Point[4];
			upperTriangle [0] = new Point (5, 15);
			upperTriangle [1] = new Point (15, 5);
			upperTriangle [2] = new Point (95, 5);
			upperTriangle [3] = new Point (85, 15);

			Point[] rightTriangle = new Point[4];
			rightTriangle [0] = new Point (85, 15);
			rightTriangle [1] = new Point (95, 5);
			rightTriangle [2] = new Point (95, 35);
			rightTriangle [3] = new Point (85, 45);

			graphics.FillRectangle (sb, 5, 15, 80, 30);
			graphics.FillPolygon (sb, upperTriangle);
			graphics.FillPolygon (sb, rightTriangle);

			graphics.DrawRectangle (p, 5, 15, 80, 30);
			graphics.DrawPolygon (p, upperTriangle);
			graphics.DrawPolygon (p, rightTriangle);
		}
		#endregion thumbnail painting


		#region public properties

		/// <summary>
		/// SortedProperty numbers set the position in the property grid; these run from 1 to 7 and
		/// then 10 to 12.
		/// </summary>
		[SortedProperty (1)]
		[LocalizableDisplayName ("FilledColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription ("Desc_FilledColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public Color FilledColor { get; set; }

		[SortedProperty (2)]
		[LocalizableDisplayName ("LineWeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription ("Desc_LineWeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public double LineWeight { get; set; }

		[SortedProperty (3)]
		[LocalizableDisplayName ("LineType", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription ("Desc_LineType", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public DashStyle LineType { get; set; }

		[SortedProperty (4)]
		[LocalizableDisplayName ("Filled", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription ("Desc_Filled", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public bool Filled { get; set; }

		/// <summary>
		/// The Browsable(false) properties are hidden from the property grid but are still
		/// serialized, except PatternFactor and Pattern, which ReadFromXML accepts but WriteToXML
		/// does not emit.
		/// </summary>
		[Browsable (false)]
		public bool NormalPerVertex { get; set; }

		[Browsable (false)]
		public byte[] Pattern { get; set; }

		[Browsable (false)]
		public int PatternFactor { get; set; }

		[SortedProperty (5)]
		[LocalizableDisplayName ("Texture", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription ("Desc_Texture", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LoadFile (LoadFileAttribute.FileType.Image)]
        public string Texture { get; set; }

		[SortedProperty (6)]
		[LocalizableDisplayName ("TextureResolution", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription ("Desc_TextureResolution", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public double TextureResolution { get; set; }

		[SortedProperty (7)]
		[LocalizableDisplayName ("TextureRotation", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription ("Desc_TextureRotation", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public double TextureRotation { get; set; }

		[SortedProperty (10)]
		[LocalizableDisplayName ("UseMaterial", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription ("Desc_UseMaterial", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[Connected ("Material", true, true)] //can select Material
		public bool UseMaterial { get; set; }

		[SortedProperty (11)]
		[LocalizableDisplayName ("Material", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription ("Desc_Material", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")] 
		[TypeConverter (typeof (SubItemConverter))]
		[Connected ("UseMaterial", true, false)] //can use Material
		public Material Material { get; set; }

		[SortedProperty (12)]
		[LocalizableDisplayName ("UseBuiltinTextures", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription ("Desc_BuiltinTextures", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public bool UseBuiltinTexture { get; set; }

		/// <summary>
		/// Serialized inside a SpatialAttributesToUse wrapper element and replaced by a new
		/// instance on each Reset.
		/// </summary>
		[Browsable (false)]
		public SpatialAttributesToUse SpatialAttributesToUseInfo { get; set; }
		#endregion public properties
	}
}
