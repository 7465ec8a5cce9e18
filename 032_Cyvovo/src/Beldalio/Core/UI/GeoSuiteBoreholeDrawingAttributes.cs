/*
 * Holds the display settings for borehole symbols: symbol size, point size, line weight, X/Y
 * offsets, screen auto-scaling and per-layer colours. The constructor runs Reset, so every
 * instance starts with the defaults and a non-null per-layer colour object that Assign and
 * ReadFromXML then work into. WriteToXML and ReadFromXML use the same element names, so what one
 * writes the other reads back. The colour settings go into a nested element that the colour object
 * handles itself. Color and GeometryToUse are touched only by their own accessors, not by copying,
 * resetting or XML.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core.UI
{
	public class GeoSuiteBoreholeDrawingAttributes : DrawingAttrsBase
	{
		/// <summary>
		/// Set to true at the start of ReadFromXML; nothing in this class sets it back to false.
		/// </summary>
		private bool dirty;
		private double _symbolSize;
		private bool _autoScaleToScreen;
		private double _maxAutoScale;
		private double _pointSize;
		private double _lineWeight;
		private double _symbolOffset_X;
		private double _symbolOffset_Y;
		/// <summary>
		/// Assign and ReadFromXML call into this object rather than replacing it, so they need it
		/// to be non-null; Reset always creates one.
		/// </summary>
		private GeoSuiteColorsPerLayerDrawingAttributes _colorsPerLayer;
		private Color color;
		private GeometryUsage m_geometryToUse;
		/// <summary>
		/// Passed with RESOURCEFILE to the localizable attributes below, which use them to look up
		/// display names and descriptions.
		/// </summary>
		private const string ASSEMBLY = "Beldalio.Core.UI.GeoSuiteRenderHandlers";
		private const string RESOURCEFILE = "Cyvovo.Beldalio.Core.UI.GeoSuiteResources";

		/// <summary>
		/// Creates a default-initialized GeoSuiteBoreholeDrawingAttributes.
		/// </summary>
		public GeoSuiteBoreholeDrawingAttributes()
		{
			// Needed so that ColorsPerLayer exists before any Assign or ReadFromXML call reaches
			// it.
			this.Reset();
		}

		public override void Assign(DrawingAttributes source)
		{
			// The shared base settings are copied whatever the runtime type of source is.
			base.AssignCommon(source);

			GeoSuiteBoreholeDrawingAttributes boreholeDrawingAttr = source as GeoSuiteBoreholeDrawingAttributes;
			// A source of any other type copies only the base settings, and the borehole settings
			// keep their current values.
			if (null != boreholeDrawingAttr)
			{
				this.SymbolSize = boreholeDrawingAttr.SymbolSize;
				this.PointSize = boreholeDrawingAttr.PointSize;
				this.LineWeight = boreholeDrawingAttr.LineWeight;
				this.SymbolOffset_X = boreholeDrawingAttr.SymbolOffset_X;
				this.SymbolOffset_Y = boreholeDrawingAttr.SymbolOffset_Y;
				this.AutoScaleToScreen = boreholeDrawingAttr.AutoScaleToScreen;
				this.MaxAutoScale = boreholeDrawingAttr.MaxAutoScale;
				// This object keeps its own colour object and calls that object's Assign, instead
				// of taking over the source's reference.
				this.ColorsPerLayer.Assign(boreholeDrawingAttr.ColorsPerLayer);
			}
		}

		public override void Reset()
		{
			base.ResetCommon();

			// These float literals are widened to double, so the defaults are 0, 2, 3, 0, 0, true
			// and 1.
			this.SymbolSize = 0.0f;
			this.PointSize = 2.0f;
			this.LineWeight = 3.0f;
			this.SymbolOffset_X = 0.0f;
			this.SymbolOffset_Y = 0.0f;
			this.AutoScaleToScreen = true;
			this.MaxAutoScale = 1.0f;
			// The old colour object is replaced, so any reference to it held elsewhere no longer
			// follows this instance.
			this.ColorsPerLayer = new GeoSuiteColorsPerLayerDrawingAttributes();
		}

		public override void WriteToXML(XmlWriter xmlWriter)
		{
			this.WriteToXMLCommon(xmlWriter);

			double d;
			string s;

			d = this.SymbolSize;
			DrawingAttrsBase.WriteDouble(xmlWriter, "SymbolSize", d);

			d = this.PointSize;
			DrawingAttrsBase.WriteDouble(xmlWriter, "PointSize", d);

			d = this.LineWeight;
			DrawingAttrsBase.WriteDouble(xmlWriter, "LineWeight", d);

			d = this.SymbolOffset_X;
			DrawingAttrsBase.WriteDouble(xmlWriter, "SymbolOffset_X", d);

			d = this.SymbolOffset_Y;
			DrawingAttrsBase.WriteDouble(xmlWriter, "SymbolOffset_Y", d);

			// bool.ToString gives "True" or "False", and Convert.ToBoolean in ReadFromXML accepts
			// both.
			s = this.AutoScaleToScreen.ToString();
			DrawingAttrsBase.WriteString(xmlWriter, "AutoScaleToScreen", s);

			d = this.MaxAutoScale;
			DrawingAttrsBase.WriteDouble(xmlWriter, "MaxAutoScale", d);

			// Nests the colour settings under their own element, and ReadFromXML hands that
			// element's node to the colour object.
			xmlWriter.WriteStartElement("ColorsPerLayer");
			this.ColorsPerLayer.WriteToXML(xmlWriter);
			xmlWriter.WriteEndElement();
		}

		public override void ReadFromXML(XmlNode xmlNode)
		{
			// Set before any parsing, so it stays true even if a conversion below throws partway
			// through.
			this.Dirty = true;
			this.ReadFromXMLCommon(xmlNode);

			// Names are matched exactly and case-sensitively. Unknown children are skipped, and
			// settings with no element keep their current values.
			foreach (XmlNode node in xmlNode.ChildNodes)
			{
				string name = node.Name;

				if (name.Equals("SymbolSize"))
				{
					// InvariantCulture makes "1.5" parse the same under any locale, while text
					// that is not a number throws a FormatException.
					this.SymbolSize = Convert.ToDouble(node.InnerText, System.Globalization.CultureInfo.InvariantCulture);
				}
				else if (name.Equals("PointSize"))
				{
					this.PointSize = Convert.ToDouble(node.InnerText, System.Globalization.CultureInfo.InvariantCulture);
				}
				else if (name.Equals("LineWeight"))
				{
					this.LineWeight = Convert.ToDouble(node.InnerText, System.Globalization.CultureInfo.InvariantCulture);
				}
				else if (name.Equals("SymbolOffset_X"))
				{
					this.SymbolOffset_X = Convert.ToDouble(node.InnerText, System.Globalization.CultureInfo.InvariantCulture);
				}
				else if (name.Equals("SymbolOffset_Y"))
				{
					this.SymbolOffset_Y = Convert.ToDouble(node.InnerText, System.Globalization.CultureInfo.InvariantCulture);
				}
				else if (name.Equals("AutoScaleToScreen"))
				{
					this.AutoScaleToScreen = Convert.ToBoolean(node.InnerText, System.Globalization.CultureInfo.InvariantCulture);
				}
				else if (name.Equals("MaxAutoScale"))
				{
					this.MaxAutoScale = Convert.ToDouble(node.InnerText, System.Globalization.CultureInfo.InvariantCulture);
				}
				else if (name.Equals("ColorsPerLayer"))
				{
					this.ColorsPerLayer.ReadFromXML(node);
				}
			}
		}

		public override void PaintThumbnail(System.Drawing.Graphics graphics)
		{
			Pen pen = new Pen(this.Color, 2);
			Point pos1 = new Point(0, 21);
			Point pos2 = new Point(24, 21);

			graphics.DrawLine(pen, pos1, pos2);
		}

		[LocalizableDisplayName("SymbolSize", ASSEMBLY, RESOURCEFILE), LocalizableDescription("Desc_SymbolSize", ASSEMBLY, RESOURCEFILE)]

		public double SymbolSize
		{
			get
			{
				return this._symbolSize;
			}
			set
			{
				this._symbolSize = value;
			}
		}
		[LocalizableDescription("Desc_AutoScaleToScreen", ASSEMBLY, RESOURCEFILE), LocalizableDisplayName("AutoScaleToScreen", ASSEMBLY, RESOURCEFILE)]
		public bool AutoScaleToScreen
		{
			get
			{
				return this._autoScaleToScreen;
			}
			set
			{
				this._autoScaleToScreen = value;
			}
		}
		[LocalizableDescription("Desc_MaxAutoScale", ASSEMBLY, RESOURCEFILE), LocalizableDisplayName("MaxAutoScale", ASSEMBLY, RESOURCEFILE)]
		public double MaxAutoScale
		{
			get
			{
				return this._maxAutoScale;
			}
			set
			{
				this._maxAutoScale = value;
			}
		}

		[LocalizableDescription("Desc_PointSize", ASSEMBLY, RESOURCEFILE), LocalizableDisplayName("PointSize", ASSEMBLY, RESOURCEFILE)]
		public double PointSize
		{
			get
			{
				return this._pointSize;
			}
			set
			{
				this._pointSize = value;
			}
		}

		[LocalizableDescription("Desc_LineWeight", ASSEMBLY, RESOURCEFILE), LocalizableDisplayName("LineWeight", ASSEMBLY, RESOURCEFILE)]
		public double LineWeight
		{
			get
			{
				return this._lineWeight;
			}
			set
			{
				this._lineWeight = value;
			}
		}
		[LocalizableDescription("Desc_SymbolOffset_X", ASSEMBLY, RESOURCEFILE), LocalizableDisplayName("SymbolOffset_X", ASSEMBLY, RESOURCEFILE)]
		public double SymbolOffset_X
		{
			get
			{
				return this._symbolOffset_X;
			}
			set
			{
				this._symbolOffset_X = value;
			}
		}
		[LocalizableDescription("Desc_SymbolOffset_Y", ASSEMBLY, RESOURCEFILE), LocalizableDisplayName("SymbolOffset_Y", ASSEMBLY, RESOURCEFILE)]
		public double SymbolOffset_Y
		{
			get
			{
				return this._symbolOffset_Y;
			}
			set
			{
				this._symbolOffset_Y = value;
			}
		}
		[LocalizableDisplayName("ColorsPerLayer", ASSEMBLY, RESOURCEFILE), TypeConverter(typeof(SubItemConverter))]
		public GeoSuiteColorsPerLayerDrawingAttributes ColorsPerLayer
		{
			get
			{
				return this._colorsPerLayer;
			}
			set
			{
				this._colorsPerLayer = value;
			}
		}

		[Browsable(false)]
		public System.Drawing.Color Color
		{
			get
			{
				return this.color;
			}

			set
			{
				this.color = value;
			}
		}

		[Browsable(false)]
		public GeometryUsage GeometryToUse
		{
			get
			{
				return this.m_geometryToUse;
			}
			set
			{
				this.m_geometryToUse = value;
			}
		}

		/// <summary>
		/// Becomes true once ReadFromXML has run.
		/// </summary>
		public bool Dirty { get => dirty; set => dirty = value; }
	}
}
