/*
 * Holds the drawing settings used for environment data on the map: a borehole diameter and sixteen
 * PollutionValue colours, plus a hidden line colour and geometry choice. Reset sets the defaults
 * and is run by the constructor. Assign copies from another instance. WriteToXML and ReadFromXML
 * store and restore the diameter and colours as child elements, and the element names must match
 * between the two. Each of these four methods calls its Common counterpart in the base class
 * first, so the base part is handled before these properties. The attributes on the public
 * properties set their order, label and description in the property grid.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Globalization;
using System.Xml;

using VisualHint.SmartPropertyGrid;

using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.UI;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Novapoint.Core.UI
{
	///<summary>
	/// Drawing attributes used by the Drawing Utilities when drawing Pollution/Environment in/on the map.
	///</summary>
	public class GeoSuiteEnvironmentDrawingAttributes : DrawingAttrsBase
	{
		/// <summary>
		/// Assembly and resource names passed to every LocalizableDisplayName and
		/// LocalizableDescription attribute below, used to look up each property's label and
		/// description text.
		/// </summary>
		private const string ASSEMBLY = "Novapoint.Core.UI.GeoSuiteRenderHandlers";
		private const string RESOURCEFILE = "Cyvovo.Novapoint.Core.UI.GeoSuiteResources";
		#region Constructors

		/// <summary>
		/// Calls Reset so a new instance starts with diameter 1.0 and the default colour table, not
		/// zero and Color.Empty.
		/// </summary>
		public GeoSuiteEnvironmentDrawingAttributes()
		{
			Reset();
		}

		public override void Assign(DrawingAttributes source)
		{
			// The base part is copied for any source. The properties below are copied only when
			// the source is also a GeoSuiteEnvironmentDrawingAttributes, so any other
			// DrawingAttributes leaves them unchanged.
			AssignCommon(source);

			GeoSuiteEnvironmentDrawingAttributes source2 = source as GeoSuiteEnvironmentDrawingAttributes;
			if(source2 != null)
			{
				// Color, GeometryToUse and Dirty are not copied by this method.
				this.BoreHoleDiameter = source2.BoreHoleDiameter;

				this.PollutionValue_0		=        source2.PollutionValue_0 ;
				this.PollutionValue_01	 =        source2.PollutionValue_01;
				this.PollutionValue_02	 =        source2.PollutionValue_02;
				this.PollutionValue_03	 =        source2.PollutionValue_03;
				this.PollutionValue_1		=        source2.PollutionValue_1 ;
				this.PollutionValue_2		=        source2.PollutionValue_2 ;
				this.PollutionValue_3		=        source2.PollutionValue_3 ;
				this.PollutionValue_4		=        source2.PollutionValue_4 ;
				this.PollutionValue_5		=        source2.PollutionValue_5 ;
				this.PollutionValue_6		=        source2.PollutionValue_6 ;
				this.PollutionValue_7		=        source2.PollutionValue_7 ;
				this.PollutionValue_8		=        source2.PollutionValue_8 ;
				this.PollutionValue_9		=        source2.PollutionValue_9 ;
				this.PollutionValue_10	=        source2.PollutionValue_10;
				this.PollutionValue_11	=        source2.PollutionValue_11;
				this.PollutionValue_12	=        source2.PollutionValue_12;
			}
		}

		public override void Reset()
		{
			ResetCommon();

			// Color, GeometryToUse and Dirty are not changed by this method.
			this.BoreHoleDiameter = 1.0;

			this.PollutionValue_0		=      Color.Snow;
			this.PollutionValue_01	 =      Color.White;
			this.PollutionValue_02	 =      Color.LightGray;
			this.PollutionValue_03	 =      Color.Purple;
			this.PollutionValue_1		=      Color.Blue;
			this.PollutionValue_2		=      Color.Green;
			this.PollutionValue_3		=      Color.Yellow;
			this.PollutionValue_4		=      Color.Orange;
			this.PollutionValue_5		=      Color.Red;
			this.PollutionValue_6		=      Color.Magenta;
			// FromArgb with three arguments sets alpha to 255, so these custom colours are fully
			// opaque like the named ones above.
			this.PollutionValue_7		=      Color.FromArgb( 250 , 184 , 228 );
			this.PollutionValue_8		=      Color.FromArgb( 239 , 29  , 169 );
			this.PollutionValue_9		=      Color.FromArgb( 246 , 252 , 192 );
			this.PollutionValue_10	=      Color.FromArgb( 098 , 250 , 250 );
			this.PollutionValue_11	=      Color.FromArgb( 52  , 57  , 246 );
			this.PollutionValue_12	=      Color.FromArgb( 121 , 51  , 179 );
		}

		#endregion Constructors

		#region Implementation Overrides
		public override void WriteToXML( XmlWriter xmlWriter )
		{
			// Base settings are written first, then the diameter, then one element per colour.
			// ReadFromXML matches these exact element names, so renaming one here but not there
			// loses that value on load.
			WriteToXMLCommon( xmlWriter );

			xmlWriter.WriteStartElement("BoreHole_Diameter");
			// The invariant culture writes a dot as the decimal separator, e.g. 1.5 rather than
			// 1,5, so the invariant parse in ReadFromXML reads the value back the same under any
			// locale.
			xmlWriter.WriteString( this.BoreHoleDiameter.ToString( CultureInfo.InvariantCulture ) );
			xmlWriter.WriteEndElement();

			Color               color;
			// The encoding of the colour inside each element is left to WriteColor, and
			// ReadFromXML reads it back with ReadColor.
			color = this.PollutionValue_0    ;	WriteColor( xmlWriter, "PollutionValue_0"    , color     );
			color = this.PollutionValue_01   ;	WriteColor( xmlWriter, "PollutionValue_01"   , color     );
			color = this.PollutionValue_02   ;	WriteColor( xmlWriter, "PollutionValue_02"   , color     );
			color = this.PollutionValue_03   ;	WriteColor( xmlWriter, "PollutionValue_03"   , color     );
			color = this.PollutionValue_1    ;	WriteColor( xmlWriter, "PollutionValue_1"    , color     );
			color = this.PollutionValue_2    ;	WriteColor( xmlWriter, "PollutionValue_2"    , color     );
			color = this.PollutionValue_3    ;	WriteColor( xmlWriter, "PollutionValue_3"    , color     );
			color = this.PollutionValue_4    ;	WriteColor( xmlWriter, "PollutionValue_4"    , color     );
			color = this.PollutionValue_5    ;	WriteColor( xmlWriter, "PollutionValue_5"    , color     );
			color = this.PollutionValue_6    ;	WriteColor( xmlWriter, "PollutionValue_6"    , color     );
			color = this.PollutionValue_7    ;	WriteColor( xmlWriter, "PollutionValue_7"    , color     );
			color = this.PollutionValue_8    ;	WriteColor( xmlWriter, "PollutionValue_8"    , color     );
			color = this.PollutionValue_9    ;	WriteColor( xmlWriter, "PollutionValue_9"    , color     );
			color = this.PollutionValue_10	 ;	WriteColor( xmlWriter, "PollutionValue_10"	 , color     );
			color = this.PollutionValue_11	 ;	WriteColor( xmlWriter, "PollutionValue_11"	 , color     );
			color = this.PollutionValue_12	 ;	WriteColor( xmlWriter, "PollutionValue_12"	 , color     );
		}

		public override void ReadFromXML( XmlNode xmlNode )
		{
			// Set before reading, so the instance counts as changed even if no child element
			// matches.
			this.Dirty = true;

			ReadFromXMLCommon( xmlNode );

			// Children are matched by exact, case-sensitive name, and unknown elements are
			// ignored. Any setting without an element keeps its current value, e.g. a file with no
			// PollutionValue_12 leaves that colour at its Reset default on a new instance.
			foreach( XmlNode child in xmlNode.ChildNodes )
			{
				string name = child.Name;
				
				if( name.Equals("BoreHole_Diameter") )
				{
					this.BoreHoleDiameter = Convert.ToDouble( child.InnerText, CultureInfo.InvariantCulture );
				}
				else if( name.Equals("PollutionValue_0")    )
				{
					Color color = ReadColor( child );
					this.PollutionValue_0     = color;
				}
				else if(name.Equals("PollutionValue_01")    )
				{
					Color color = ReadColor( child );
					this.PollutionValue_01    = color;
				}
				else if(name.Equals("PollutionValue_02")    )
				{
					Color color = ReadColor( child );
					this.PollutionValue_02    = color;
				}
				else if(name.Equals("PollutionValue_03")    )
				{
					Color color = ReadColor( child );
					this.PollutionValue_03    = color;
				}
				else if(name.Equals("PollutionValue_1")     )
				{
					Color color = ReadColor( child );
					this.PollutionValue_1     = color;
				}
				else if(name.Equals("PollutionValue_2")     )
				{
					Color color = ReadColor( child );
					this.PollutionValue_2     = color;
				}
				else if(name.Equals("PollutionValue_3")     )
				{
					Color color = ReadColor( child );
					this.PollutionValue_3     = color;
				}
				else if(name.Equals("PollutionValue_4")     )
				{
					Color color = ReadColor( child );
					this.PollutionValue_4     = color;
				}
				else if(name.Equals("PollutionValue_5")     )
				{
					Color color = ReadColor( child );
					this.PollutionValue_5     = color;
				}
				else if(name.Equals("PollutionValue_6")     )
				{
					Color color = ReadColor( child );
					this.PollutionValue_6     = color;
				}
				else if(name.Equals("PollutionValue_7")     )
				{
					Color color = ReadColor( child );
					this.PollutionValue_7     = color;
				}
				else if(name.Equals("PollutionValue_8")     )
				{
					Color color = ReadColor( child );
					this.PollutionValue_8     = color;
				}
				else if(name.Equals("PollutionValue_9")     )
				{
					Color color = ReadColor( child );
					this.PollutionValue_9     = color;
				}
				else if(name.Equals("PollutionValue_10")	 )
				{
					Color color = ReadColor( child );
					this.PollutionValue_10    = color;
				}
				else if(name.Equals("PollutionValue_11")	 )
				{
					Color color = ReadColor( child );
					this.PollutionValue_11    = color;
				}
				else if(name.Equals("PollutionValue_12")	 )
				{
					Color color = ReadColor( child );
					this.PollutionValue_12    = color;
				}
			}
		}

		public override void PaintThumbnail( Graphics graphics )
		{
			// Uses the hidden Color property, not any PollutionValue colour, and draws a 2-pixel
			// horizontal line from x 0 to x 24 at y 21.
			Pen pen = new Pen(this.Color, 2f);
			Point p1 = new Point(0,21);
			Point p2 = new Point(24, 21);

			graphics.DrawLine( pen, p1, p2 );
		}
		#endregion Implementation Overrides

		#region Properties

		/// <summary>
		/// SortedProperty sets the order in the grid: the diameter at 1 comes first, then the
		/// colours at 100 to 103 for the four zero-prefixed entries and 110 to 220 in steps of ten
		/// for the rest.
		/// </summary>
		[SortedProperty(1)
		,LocalizableDisplayName("BoreHoleDiameter"             , ASSEMBLY, RESOURCEFILE)
		,LocalizableDescription("Desc_BoreHoleDiameter"        , ASSEMBLY, RESOURCEFILE)]
		public double BoreHoleDiameter { get; set; }


		/// <summary>
		/// The display name and description are resource keys; each description key is the name
		/// with Desc_ in front.
		/// </summary>
		[SortedProperty(100)
		,LocalizableDisplayName("PollutionValue_0"             , ASSEMBLY, RESOURCEFILE)
		,LocalizableDescription("Desc_PollutionValue_0"        , ASSEMBLY, RESOURCEFILE)]
		public Color PollutionValue_0 { get; set; }

		[SortedProperty(101)
		,LocalizableDisplayName("PollutionValue_01"            , ASSEMBLY, RESOURCEFILE)
		,LocalizableDescription("Desc_PollutionValue_01"       , ASSEMBLY, RESOURCEFILE)]
		public Color PollutionValue_01 { get; set; }

		[SortedProperty(102)
		,LocalizableDisplayName("PollutionValue_02"            , ASSEMBLY, RESOURCEFILE)
		,LocalizableDescription("Desc_PollutionValue_02"       , ASSEMBLY, RESOURCEFILE)]
		public Color PollutionValue_02 { get; set; }

		[SortedProperty(103)
		,LocalizableDisplayName("PollutionValue_03"            , ASSEMBLY, RESOURCEFILE)
		,LocalizableDescription("Desc_PollutionValue_03"       , ASSEMBLY, RESOURCEFILE)]
		public Color PollutionValue_03 { get; set; }

		[SortedProperty(110)
		,LocalizableDisplayName("PollutionValue_1"             , ASSEMBLY, RESOURCEFILE)
		,LocalizableDescription("Desc_PollutionValue_1"        , ASSEMBLY, RESOURCEFILE)]
		public Color PollutionValue_1 { get; set; }

		[SortedProperty(120)
		,LocalizableDisplayName("PollutionValue_2"             , ASSEMBLY, RESOURCEFILE)
		,LocalizableDescription("Desc_PollutionValue_2"        , ASSEMBLY, RESOURCEFILE)]
		public Color PollutionValue_2 { get; set; }

		[SortedProperty(130)
		,LocalizableDisplayName("PollutionValue_3"             , ASSEMBLY, RESOURCEFILE)
		,LocalizableDescription("Desc_PollutionValue_3"        , ASSEMBLY, RESOURCEFILE)]
		public Color PollutionValue_3 { get; set; }

		[SortedProperty(140)
		,LocalizableDisplayName("PollutionValue_4"             , ASSEMBLY, RESOURCEFILE)
		,LocalizableDescription("Desc_PollutionValue_4"        , ASSEMBLY, RESOURCEFILE)]
		public Color PollutionValue_4 { get; set; }

		[SortedProperty(150)
		,LocalizableDisplayName("PollutionValue_5"             , ASSEMBLY, RESOURCEFILE)
		,LocalizableDescription("Desc_PollutionValue_5"        , ASSEMBLY, RESOURCEFILE)]
		public Color PollutionValue_5 { get; set; }

		[SortedProperty(160)
		,LocalizableDisplayName("PollutionValue_6"             , ASSEMBLY, RESOURCEFILE)
		,LocalizableDescription("Desc_PollutionValue_6"        , ASSEMBLY, RESOURCEFILE)]
		public Color PollutionValue_6 { get; set; }

		[SortedProperty(170)
		,LocalizableDisplayName("PollutionValue_7"             , ASSEMBLY, RESOURCEFILE)
		,LocalizableDescription("Desc_PollutionValue_7"        , ASSEMBLY, RESOURCEFILE)]
		public Color PollutionValue_7 { get; set; }

		[SortedProperty(180)
		,LocalizableDisplayName("PollutionValue_8"             , ASSEMBLY, RESOURCEFILE)
		,LocalizableDescription("Desc_PollutionValue_8"        , ASSEMBLY, RESOURCEFILE)]
		public Color PollutionValue_8 { get; set; }

		[SortedProperty(190)
		,LocalizableDisplayName("PollutionValue_9"             , ASSEMBLY, RESOURCEFILE)
		,LocalizableDescription("Desc_PollutionValue_9"        , ASSEMBLY, RESOURCEFILE)]
		public Color PollutionValue_9 { get; set; }

		[SortedProperty(200)
		,LocalizableDisplayName("PollutionValue_10"            , ASSEMBLY, RESOURCEFILE)
		,LocalizableDescription("Desc_PollutionValue_10"       , ASSEMBLY, RESOURCEFILE)]
		public Color PollutionValue_10 { get; set; }

		[SortedProperty(210)
		,LocalizableDisplayName("PollutionValue_11"            , ASSEMBLY, RESOURCEFILE)
		,LocalizableDescription("Desc_PollutionValue_11"       , ASSEMBLY, RESOURCEFILE)]
		public Color PollutionValue_11 { get; set; }

		[SortedProperty(220)
		,LocalizableDisplayName("PollutionValue_12"            , ASSEMBLY, RESOURCEFILE)
		,LocalizableDescription("Desc_PollutionValue_12"       , ASSEMBLY, RESOURCEFILE)]
		public Color PollutionValue_12 { get; set; }

		#endregion Properties



		#region Properties

		/// <summary>
		/// Hidden from the property grid. In this class it is used only as the pen colour in
		/// PaintThumbnail, and Reset, Assign and the XML methods do not set it.
		/// </summary>
		[Browsable(false)]
		public Color Color { get; set; }

		/// <summary>
		/// Hidden from the property grid and not read or set anywhere else in this class.
		/// </summary>
		[Browsable(false)]
		public GeometryUsage GeometryToUse { get; set; }

		/// <summary>
		/// Set to true by ReadFromXML; nothing in this class clears it.
		/// </summary>
		public bool Dirty { get; set; }
		#endregion Properties
	}
}
