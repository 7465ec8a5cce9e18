/*
 * Holds the display settings for the aspects of a section diagram: main and projected colors,
 * symbol and point sizes, symbol offsets, a look flag and a texture path. The constructor calls
 * Reset, so every new instance starts from the defaults. Assign copies settings from another
 * instance, and WriteToXML and ReadFromXML save and load them as child elements after the common
 * base data. Numbers are written and read with the invariant culture, so saved values load the
 * same under any locale. PaintThumbnail draws a small swatch in the main color.
 */
using System.Drawing;
using System.Globalization;
using System.Xml;

using Cyvovo.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// Common drawingattributes for the aspects on a section diagram.
	/// </summary>
	public class GeoSuiteSectionDrawingAttributes : DrawingAttrsBase
	{
		/// <summary>
		/// These two constants go into every localizable attribute below, where they locate the
		/// display names and descriptions of the properties.
		/// </summary>
		const string ASSEMBLY = "Novapoint.Core.UI.GeoSuiteRenderHandlers";
		const string RESOURCEFILE = "Cyvovo.Novapoint.Core.UI.GeoSuiteResources";

		public GeoSuiteSectionDrawingAttributes()
		{
			// Without this call a new instance would have a point size of 0 and empty colors, not
			// 4 and blue.
			Reset();
		}

		/// <summary>
		/// 		Assign the properties of the supplied DrawingAttributes to this class.
		/// </summary>
		public override void Assign(DrawingAttributes source)
		{
			// The common values are copied from any source. The section-specific values below are
			// copied only when the source is also a GeoSuiteSectionDrawingAttributes; otherwise
			// they keep their current values.
			AssignCommon(source); //assign common values

			GeoSuiteSectionDrawingAttributes attrs = source as GeoSuiteSectionDrawingAttributes;
			if (null != attrs)
			{
				base.Color = attrs.Color;
				ProjectedColor = attrs.ProjectedColor;
				SymbolSize = attrs.SymbolSize;
				PointSize = attrs.PointSize;

				SimpleLook = attrs.SimpleLook;

				SymbolOffset_X = attrs.SymbolOffset_X;
				SymbolOffset_Y = attrs.SymbolOffset_Y;

				TextureFile = attrs.TextureFile;
			}
		}

		/// <summary>
		/// 		Resets all properties back to default values.
		/// </summary>
		public override void Reset()
		{
			// The common values are reset first, then each section-specific field gets its
			// default.
			ResetCommon(); //Reset the values that are common for all DrawingAttributes

			base.Color = Color.Blue;
			ProjectedColor = Color.Blue;
			SymbolSize = 0.0;
			PointSize = 4.0;

			SimpleLook = false;

			SymbolOffset_X = 0.0;
			SymbolOffset_Y = 0.0;

			TextureFile = string.Empty;
		}

		public override void WriteToXML(XmlWriter xmlWriter)
		{
			// The common data comes first. The reader matches child elements by name, so the order
			// of the elements below does not affect loading.
			WriteToXMLCommon(xmlWriter); //Write data for all DrawingAttributes.

			Color color = base.Color;
			byte a = color.A;
			byte r = color.R;
			byte g = color.G;
			byte b = color.B;
			// The color is saved as decimal attributes. For example, the default opaque blue is
			// written as R="0" G="0" B="255" A="255".
			xmlWriter.WriteStartElement("Color");
			string text = r.ToString();
			xmlWriter.WriteAttributeString("R", text);
			text = g.ToString();
			xmlWriter.WriteAttributeString("G", text);
			text = b.ToString();
			xmlWriter.WriteAttributeString("B", text);
			text = a.ToString();
			xmlWriter.WriteAttributeString("A", text);
			xmlWriter.WriteEndElement();

			Color projectedColor = ProjectedColor;
			xmlWriter.WriteStartElement("ProjectedColor");
			xmlWriter.WriteAttributeString("R", projectedColor.R.ToString());
			xmlWriter.WriteAttributeString("G", projectedColor.G.ToString());
			xmlWriter.WriteAttributeString("B", projectedColor.B.ToString());
			xmlWriter.WriteAttributeString("A", projectedColor.A.ToString());
			xmlWriter.WriteEndElement();

			xmlWriter.WriteStartElement("SymbolSize");
			double number = SymbolSize;
			// The invariant culture writes 4.5 as "4.5" and never "4,5", which matches the
			// invariant parse in ReadFromXML.
			xmlWriter.WriteString(number.ToString(CultureInfo.InvariantCulture));
			xmlWriter.WriteEndElement();

			xmlWriter.WriteStartElement("PointSize");
			number = PointSize;
			xmlWriter.WriteString(number.ToString(CultureInfo.InvariantCulture));
			xmlWriter.WriteEndElement();

			xmlWriter.WriteStartElement("GeometryToUse");
			// The enum is saved by its member name, and the reader checks that name against
			// GeometryUsage.
			string content = base.GeometryToUse.ToString();
			xmlWriter.WriteString(content);
			xmlWriter.WriteEndElement();

			xmlWriter.WriteStartElement("SimpleLook");
			bool flag = SimpleLook;
			// bool.ToString gives "True" or "False", and Convert.ToBoolean accepts both when
			// reading.
			xmlWriter.WriteString(flag.ToString());
			xmlWriter.WriteEndElement();

			xmlWriter.WriteStartElement("SymbolOffset_X");
			number = SymbolOffset_X;
			xmlWriter.WriteString(number.ToString(CultureInfo.InvariantCulture));
			xmlWriter.WriteEndElement();

			xmlWriter.WriteStartElement("SymbolOffset_Y");
			number = SymbolOffset_Y;
			xmlWriter.WriteString(number.ToString(CultureInfo.InvariantCulture));
			xmlWriter.WriteEndElement();

			xmlWriter.WriteStartElement("TextureFile");
			// An empty path is written as an empty element, which loads back as an empty string.
			xmlWriter.WriteString(TextureFile);
			xmlWriter.WriteEndElement();
		}

		public override void ReadFromXML(XmlNode xmlNode)
		{
			// Dirty is set before any parsing, so it stays set even if a later conversion throws.
			Dirty = true;
			ReadFromXMLCommon(xmlNode); //Read data that are common for all DrawingAttributes.

			// Unknown child elements are skipped. A property with no element keeps its current
			// value and is not reset.
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				string name = childNode.Name;
				if (name.Equals("Color"))
				{
					// Each channel starts at 0, so a missing attribute gives 0. For example, an
					// element without A loads as fully transparent. Convert.ToByte throws on text
					// that is not a number from 0 to 255.
					byte alpha = 0;
					byte r = 0;
					byte g = 0;
					byte b = 0;
					foreach (XmlAttribute xmlAttribute in childNode.Attributes)
					{
						string attributeName = xmlAttribute.Name;
						if (0 == attributeName.CompareTo("R"))
							r = System.Convert.ToByte(xmlAttribute.Value);
						else if (0 == attributeName.CompareTo("G"))
							g = System.Convert.ToByte(xmlAttribute.Value);
						else if (0 == attributeName.CompareTo("B"))
							b = System.Convert.ToByte(xmlAttribute.Value);
						else if (0 == attributeName.CompareTo("A"))
							alpha = System.Convert.ToByte(xmlAttribute.Value);
					}
					base.Color = Color.FromArgb(alpha, r, g, b);
				}
				else if (name.Equals("ProjectedColor"))
				{
					// The projected color is parsed the same way as the main color, with the same
					// zero defaults for missing channels.
					byte alpha = 0;
					byte r = 0;
					byte g = 0;
					byte b = 0;
					foreach (XmlAttribute xmlAttribute in childNode.Attributes)
					{
						string attributeName = xmlAttribute.Name;
						if (0 == attributeName.CompareTo("R"))
							r = System.Convert.ToByte(xmlAttribute.Value);
						else if (0 == attributeName.CompareTo("G"))
							g = System.Convert.ToByte(xmlAttribute.Value);
						else if (0 == attributeName.CompareTo("B"))
							b = System.Convert.ToByte(xmlAttribute.Value);
						else if (0 == attributeName.CompareTo("A"))
							alpha = System.Convert.ToByte(xmlAttribute.Value);
					}
					ProjectedColor = Color.FromArgb(alpha, r, g, b);
				}
				else if (name.Equals("SymbolSize"))
				{
					SymbolSize = System.Convert.ToDouble(childNode.InnerText, CultureInfo.InvariantCulture);
				}
				else if (name.Equals("PointSize"))
				{
					PointSize = System.Convert.ToDouble(childNode.InnerText, CultureInfo.InvariantCulture);
				}
				else if (name.Equals("SimpleLook"))
				{
					SimpleLook = System.Convert.ToBoolean(childNode.InnerText);
				}
				else if (name.Equals("GeometryToUse"))
				{
					// Only an exact, case-matching member name passes this check. Any other text
					// leaves GeometryToUse unchanged and does not throw.
					if (System.Enum.IsDefined(typeof(GeometryUsage), childNode.InnerText))
					{
						base.GeometryToUse = (GeometryUsage)System.Enum.Parse(typeof(GeometryUsage), childNode.InnerText, true);
					}
				}
				else if (name.Equals("SymbolOffset_X"))
				{
					SymbolOffset_X = System.Convert.ToDouble(childNode.InnerText, CultureInfo.InvariantCulture);
				}
				else if (name.Equals("SymbolOffset_Y"))
				{
					SymbolOffset_Y = System.Convert.ToDouble(childNode.InnerText, CultureInfo.InvariantCulture);
				}
				else if (name.Equals("TextureFile"))
				{
					TextureFile = childNode.InnerText;
				}
			}
		}

		public override void PaintThumbnail(Graphics graphics)
		{
			// The thumbnail is an 8 by 8 square at (7, 7) in the main color. The projected color
			// is not drawn.
			System.Drawing.SolidBrush solidBrush = new System.Drawing.SolidBrush(base.Color);
			graphics.FillRectangle(solidBrush, 7, 7, 8, 8);
		}

		#region Properties

		[LocalizableDisplayName("ProjectedColor", ASSEMBLY, RESOURCEFILE)]
		[LocalizableDescription("Desc_ProjectedColor", ASSEMBLY, RESOURCEFILE)]
		public System.Drawing.Color ProjectedColor
		{
			get { return m_ProjectedColor; }
			set { m_ProjectedColor = value; }
		}

		[LocalizableDescription("Desc_SymbolSize", ASSEMBLY, RESOURCEFILE)]
		[LocalizableDisplayName("SymbolSize", ASSEMBLY, RESOURCEFILE)]
		public double SymbolSize
		{
			get { return m_SymbolSize; }
			set { m_SymbolSize = value; }
		}

		[LocalizableDescription("Desc_PointSize", ASSEMBLY, RESOURCEFILE)]
		[LocalizableDisplayName("PointSize", ASSEMBLY, RESOURCEFILE)]
		public double PointSize
		{
			get { return m_PointSize; }
			set { m_PointSize = value; }
		}

		[LocalizableDisplayName("SymbolOffset_X", ASSEMBLY, RESOURCEFILE)]
		[LocalizableDescription("Desc_SymbolOffset_X", ASSEMBLY, RESOURCEFILE)]
		public double SymbolOffset_X
		{
			get { return m_SymbolOffset_X; }
			set { m_SymbolOffset_X = value; }
		}

		[LocalizableDisplayName("SymbolOffset_Y", ASSEMBLY, RESOURCEFILE)]
		[LocalizableDescription("Desc_SymbolOffset_Y", ASSEMBLY, RESOURCEFILE)]
		public double SymbolOffset_Y
		{
			get { return m_SymbolOffset_Y; }
			set { m_SymbolOffset_Y = value; }
		}

		[LocalizableDisplayName("SimpleLook", ASSEMBLY, RESOURCEFILE)]
		[LocalizableDescription("Desc_SimpleLook", ASSEMBLY, RESOURCEFILE)]
		public bool SimpleLook
		{
			get { return m_SimpleLook; }
			set { m_SimpleLook = value; }
		}

		[LocalizableDisplayName("TextureFile", ASSEMBLY, RESOURCEFILE)]
		[LocalizableDescription("Desc_TextureFile", ASSEMBLY, RESOURCEFILE)]
		public string TextureFile
		{
			get { return m_TextureFile; }
			set { m_TextureFile = value; }
		}

		#endregion

		#region Member Variables

		/// <summary>
		/// The backing fields get their first real values from Reset, which the constructor calls.
		/// </summary>
		System.Drawing.Color m_ProjectedColor;
		double m_SymbolSize;
		double m_PointSize;

		double m_SymbolOffset_X;
		double m_SymbolOffset_Y;
		bool m_SimpleLook;
		string m_TextureFile;

		#endregion
	}
}
