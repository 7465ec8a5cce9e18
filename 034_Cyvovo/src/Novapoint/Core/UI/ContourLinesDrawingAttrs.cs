/*
 * Holds the drawing settings for contour lines. These are the minor line style inherited from the
 * base class (Color, LineWeight, LineType), a separate major line style, the contour spacing, a
 * smoothing mode, and three groups of label settings. Assign copies them between instances, Reset
 * restores defaults, WriteToXML and ReadFromXML store them as child elements of one XML node, and
 * PaintThumbnail draws a small preview. UseHeightMapColor picks the label scheme: when true, only
 * the height-map label settings are written and defaulted; when false, the minor and major label
 * settings are. ReadFromXML derives missing label colours and heights after reading every child,
 * so element order in the XML does not matter.
 */
namespace Cyvovo.Novapoint.Core.UI
{
	using System;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Drawing2D;
	using System.Xml;
	using SmartPropertyGrid;
	using log4net;
	using Cyvovo.Core.Configuration;
	using Cyvovo.Core.UI.ObjectRenderSystem;


	/// <summary>
	/// Every property is a plain get/set over a private field with no validation. Defaults and the
	/// LabelDistance lower bound are applied only in Reset and ReadFromXML.
	/// </summary>
	public class ContourLinesDrawingAttrs : LineDrawingAttrs
	{
        /// <summary>
        /// Written to XML by member name and parsed back by name, so renaming a member makes saved
        /// values unreadable; ReadFromXML logs and skips unknown names.
        /// </summary>
        public enum SmoothingType
        {
            NO_SMOOTHING,
            NOT_THROUGHPOINTS_SMOOTHING,
            THROUGHPOINTS_SMOOTHING
        }
 
		/// <summary>
		/// Sets no field itself; values come from Reset, Assign or ReadFromXML.
		/// </summary>
		public ContourLinesDrawingAttrs()
		{

		}

        /// <summary>
        /// Copies the base part first and then, only when the source is also a
        /// ContourLinesDrawingAttrs, every contour-specific property. A source of any other
        /// DrawingAttributes type leaves these properties unchanged.
        /// </summary>
        public override void Assign( DrawingAttributes source)
        {
            base.Assign( source);

            ContourLinesDrawingAttrs contourLinesDrawingAttrs = source as ContourLinesDrawingAttrs;
            if (null != contourLinesDrawingAttrs)
            {
                MajorColor = contourLinesDrawingAttrs.MajorColor;
                MajorLineType = contourLinesDrawingAttrs.MajorLineType;
                MajorLineWeight = contourLinesDrawingAttrs.MajorLineWeight;
                Smoothing = contourLinesDrawingAttrs.Smoothing;

                MajorContourIntervalFactor = contourLinesDrawingAttrs.MajorContourIntervalFactor;
                ContourInterval = contourLinesDrawingAttrs.ContourInterval;

                UseHeightMapColor = contourLinesDrawingAttrs.UseHeightMapColor;

                ShowMajorLabel = contourLinesDrawingAttrs.ShowMajorLabel;
                MajorLabelColor = contourLinesDrawingAttrs.MajorLabelColor;
                MajorLabelHeight = contourLinesDrawingAttrs.MajorLabelHeight;

                ShowMinorLabel = contourLinesDrawingAttrs.ShowMinorLabel;
                MinorLabelColor = contourLinesDrawingAttrs.MinorLabelColor;
                MinorLabelHeight = contourLinesDrawingAttrs.MinorLabelHeight;

                ShowHeightMapLabel = contourLinesDrawingAttrs.ShowHeightMapLabel;
                HeightMapLabelColor = contourLinesDrawingAttrs.HeightMapLabelColor;
                HeightMapLabelHeight = contourLinesDrawingAttrs.HeightMapLabelHeight;
                LabelFont = contourLinesDrawingAttrs.LabelFont;
                LabelDistance = contourLinesDrawingAttrs.LabelDistance;
                LabelOffset = contourLinesDrawingAttrs.LabelOffset;
            }
        }




        /// <summary>
        /// Calls the base reset first, then replaces the inherited Color and LineWeight with
        /// contour defaults. It does not set ShowMajorLabel, ShowMinorLabel or the minor and major
        /// label colours and heights.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            Color = Color.Gray;
            LineWeight = 1;

            MajorColor = Color.Gray;
            MajorLineType = DashStyle.Solid;
            MajorLineWeight = 1;
            Smoothing = SmoothingType.NO_SMOOTHING;
            // Same value that ReadFromXML assumes when the MajorContourIntervalFactor element is
            // absent.
            MajorContourIntervalFactor = 5;
            ContourInterval = 1.0;

            UseHeightMapColor = true;

            ShowHeightMapLabel = true;
            HeightMapLabelColor = Color.DarkGray;
            HeightMapLabelHeight = 1.0;
            LabelFont = "tahoma.ttf";
            // Matches the fallback ReadFromXML passes for LabelDistance; values read below 10 are
            // raised to 10 there.
            LabelDistance = 50.0;
            LabelOffset = 0;
        }

        /// <summary>
        /// Writes the base elements first, then the major line style, UseHeightMapColor, the
        /// interval settings and Smoothing, then only the label group for the active scheme. Font,
        /// distance and offset are written only when at least one label kind is shown. A skipped
        /// element is later filled in by ReadFromXML's derived defaults.
        /// </summary>
        public override void WriteToXML(XmlWriter xmlWriter)
        {
            base.WriteToXML(xmlWriter);

            {  // WriteColor
                Color color = MajorColor;
                DrawingAttrsBase.WriteColor(xmlWriter, "MajorColor", color);
            }
            DrawingAttrsBase.WriteLineType( xmlWriter, "MajorLineType", MajorLineType);
            DrawingAttrsBase.WriteDouble( xmlWriter, "MajorLineWeight", MajorLineWeight);

            {  // WriteProperty
                xmlWriter.WriteStartElement( "UseHeightMapColor");
                bool val = UseHeightMapColor;
                // bool.ToString gives "True" or "False", which Convert.ToBoolean in ReadFromXML
                // accepts.
                xmlWriter.WriteString(val.ToString());
                xmlWriter.WriteEndElement();
            }
            DrawingAttrsBase.WriteDouble( xmlWriter, "ContourInterval", ContourInterval);
            DrawingAttrsBase.WriteDouble(xmlWriter, "MajorContourIntervalFactor", MajorContourIntervalFactor);

            {  // WriteEnum
                xmlWriter.WriteStartElement( "Smoothing");
                // The enum is written by member name, for example "THROUGHPOINTS_SMOOTHING", which
                // ReadFromXML checks with Enum.IsDefined.
                xmlWriter.WriteString(((SmoothingType)Smoothing).ToString());
                xmlWriter.WriteEndElement();
            }

            // Records whether minor labels were written, so that a hidden major label alone does
            // not stop the font, distance and offset elements.
            bool majorOrMinorLabelsShown = false;
            // Height-map scheme: only ShowHeightMapLabel and, when it is true, its colour and
            // height are written; the minor and major label settings are not stored at all.
            if (UseHeightMapColor)
            {
              { // Write bool
                bool val = ShowHeightMapLabel;
                xmlWriter.WriteElementString( "ShowHeightMapLabel", val.ToString());
              }

                // When height-map labels are off, the method returns before LabelFont,
                // LabelDistance and LabelOffset.
                if (ShowHeightMapLabel)
                {
                    {  // WriteColor
                        Color color = HeightMapLabelColor;
                        DrawingAttrsBase.WriteColor(xmlWriter, "HeightMapLabelColor", color);
                    }
                    DrawingAttrsBase.WriteDouble(xmlWriter, "HeightMapLabelHeight", HeightMapLabelHeight);
                }
                else
                    return;
            }
            else
            {
              { // Write bool
                // Non-height-map scheme: each Show flag is always written, and its colour and
                // height only when the flag is true.
                bool val = ShowMinorLabel;
                xmlWriter.WriteElementString( "ShowMinorLabel", val.ToString());
              }

                if (ShowMinorLabel)
                {
                    {  // WriteColor
                        Color color = MinorLabelColor;
                        DrawingAttrsBase.WriteColor(xmlWriter, "MinorLabelColor", color);
                    }
                    DrawingAttrsBase.WriteDouble(xmlWriter, "MinorLabelHeight", MinorLabelHeight);

                    majorOrMinorLabelsShown = true;
                }

              { // Write bool
                bool val = ShowMajorLabel;
                xmlWriter.WriteElementString( "ShowMajorLabel", val.ToString());
              }

                // Case check: minor shown and major hidden sets the flag, so the font elements are
                // still written; both hidden returns early and writes none of them.
                if (ShowMajorLabel)
                {
                    {  // WriteColor
                        Color color = MajorLabelColor;
                        DrawingAttrsBase.WriteColor(xmlWriter, "MajorLabelColor", color);
                    }
                    DrawingAttrsBase.WriteDouble(xmlWriter, "MajorLabelHeight", MajorLabelHeight);
                }
                else if (!majorOrMinorLabelsShown)
                    return;
            }

            xmlWriter.WriteElementString( "LabelFont", LabelFont);
            DrawingAttrsBase.WriteDouble( xmlWriter, "LabelDistance", LabelDistance);
            DrawingAttrsBase.WriteDouble( xmlWriter, "LabelOffset", LabelOffset);
        }                        
                

		/// <summary>
		/// Calls the base reader first, then scans the children by exact element name and ignores
		/// names it does not know. The three Show flags and the factor are set first so that an
		/// absent element means shown and 5. Every other property keeps its current value when its
		/// element is missing. A later duplicate element overwrites an earlier one.
		/// </summary>
		public override void ReadFromXML(XmlNode xmlNode)
		{
            base.ReadFromXML(xmlNode);

            // Record which label colours and heights were present, so the code after the loop
            // derives only the missing ones.
            bool MajorLableColorFound = false;
            bool MajorLabelHeightFound = false;
            bool MinorLableColorFound = false;
            bool MinorLabelHeightFound = false;
            bool HeightMapLableColorFound = false;
            bool HeightMapLabelHeightFound = false;

            ShowMajorLabel = true;
            ShowMinorLabel = true;
            ShowHeightMapLabel = true;
            MajorContourIntervalFactor = 5;

			foreach(XmlNode node in xmlNode.ChildNodes)
			{
				string childName = node.Name;

				if( 0 == childName.CompareTo( "MajorColor"))
                {
                    {  // ReadColor
                        Color color = DrawingAttrsBase.ReadColor(node);
                        MajorColor = color;
                    }
                }
                else if (0 == childName.CompareTo("MajorLineType"))
                {
                    MajorLineType = DrawingAttrsBase.ReadLineType( node);

                }
                else if (0 == childName.CompareTo("MajorLineWeight"))
                {
                    // Passes the current value as the second argument, whereas LabelOffset and
                    // LabelDistance pass fixed 0.0 and 50.0.
                    MajorLineWeight = DrawingAttrsBase.ReadDouble( node, MajorLineWeight);
                }
                else if (0 == childName.CompareTo("UseHeightMapColor"))
                {
                    // Convert.ToBoolean accepts "True" or "False" in any letter case; other text
                    // throws FormatException, leaving the properties read so far already changed.
                    UseHeightMapColor = Convert.ToBoolean(node.InnerText);
                }
                else if (0 == childName.CompareTo("ContourInterval"))
                {
                    ContourInterval = DrawingAttrsBase.ReadDouble(node, ContourInterval);
                }
                else if (0 == childName.CompareTo("MajorContourIntervalFactor"))
                {
                    // Convert.ToInt32 throws FormatException on non-integer text such as "5.0".
                    MajorContourIntervalFactor = Convert.ToInt32(node.InnerText);
                }
                else if (0 == childName.CompareTo("Smoothing"))
                {
                    // IsDefined with a string checks for an exact, case-sensitive member name, so
                    // the following Parse cannot fail; an unknown name keeps the previous
                    // Smoothing.
                    if (Enum.IsDefined(typeof(SmoothingType), node.InnerText))
                    {
                        Smoothing = (SmoothingType)Enum.Parse(typeof(SmoothingType), node.InnerText);
                    }
                    else
                    {
                        log4net.LogManager.GetLogger(this.GetType()).Warn("Unknown SmoothingType " + node.InnerText);
                    }
                }
                else if (0 == childName.CompareTo("ShowMajorLabel"))
                {
                    ShowMajorLabel = Convert.ToBoolean(node.InnerText);
                }
                else if (0 == childName.CompareTo("MajorLabelHeight"))
                {
                    MajorLabelHeight = DrawingAttrsBase.ReadDouble( node, MajorLabelHeight);
                    MajorLabelHeightFound = true;
                }
                else if (0 == childName.CompareTo("MajorLabelColor"))
                {
                    {  // ReadColor
                        Color color = DrawingAttrsBase.ReadColor(node);
                        MajorLabelColor = color;
                    }
                    MajorLableColorFound = true;
                }
                else if (0 == childName.CompareTo("ShowMinorLabel"))
                {
                    ShowMinorLabel = Convert.ToBoolean(node.InnerText);
                }
                else if (0 == childName.CompareTo("MinorLabelHeight"))
                {
                    MinorLabelHeight = DrawingAttrsBase.ReadDouble(node, MinorLabelHeight);
                    MinorLabelHeightFound = true;
                }
                else if (0 == childName.CompareTo("MinorLabelColor"))
                {
                    {  // ReadColor
                        Color color = DrawingAttrsBase.ReadColor(node);
                        MinorLabelColor = color;
                    }
                    MinorLableColorFound = true;
                }
                else if (0 == childName.CompareTo("ShowHeightMapLabel"))
                {
                    ShowHeightMapLabel = Convert.ToBoolean(node.InnerText);
                }
                else if (0 == childName.CompareTo("HeightMapLabelHeight"))
                {
                    HeightMapLabelHeight = DrawingAttrsBase.ReadDouble(node, HeightMapLabelHeight);
                    HeightMapLabelHeightFound = true;
                }
                else if (0 == childName.CompareTo("HeightMapLabelColor"))
                {
                    {  // ReadColor
                        Color color = DrawingAttrsBase.ReadColor(node);
                        HeightMapLabelColor = color;
                    }
                    HeightMapLableColorFound = true;
                }
                else if (0 == childName.CompareTo("LabelFont"))
                {
                    // Trimmed so that whitespace around the element text is not kept in the font
                    // name.
                    LabelFont = node.InnerText.Trim();
                }
                else if (0 == childName.CompareTo("LabelOffset"))
                {
                    LabelOffset = DrawingAttrsBase.ReadDouble( node, 0.0);
                }
                else if (0 == childName.CompareTo("LabelDistance"))
                {
                    LabelDistance = DrawingAttrsBase.ReadDouble( node, 50.0);
                    // Lower bound on read only: a stored 4.0 becomes 10.0, while the setter
                    // accepts any value.
                    if (LabelDistance < 10.0)
                        LabelDistance = 10.0;
                }
			}

            // Derives defaults only for the active scheme and only for labels that are shown. For
            // example, ContourInterval 2.5 with no MajorLabelHeight element gives MajorLabelHeight
            // 5.0.
            if (UseHeightMapColor)
            {
                if (ShowHeightMapLabel)
                {
                    if (!HeightMapLableColorFound)
                    {
                        HeightMapLabelColor = Color.DarkGray;
                    }
                    if (!HeightMapLabelHeightFound)
                        HeightMapLabelHeight = ContourInterval * 2;
                }
            }
            else
            {
                if (ShowMajorLabel)
                {
                    if (!MajorLableColorFound)
                    {
                        // A missing major label colour follows the major line colour as read above
                        // or kept from before.
                        MajorLabelColor = MajorColor;
                    }
                    if (!MajorLabelHeightFound)
                        MajorLabelHeight = ContourInterval * 2;
                }

                if (ShowMinorLabel)
                {
                    if (!MinorLableColorFound)
                    {
                        // A missing minor label colour follows the inherited minor line Color,
                        // which base.ReadFromXML runs before this.
                        MinorLabelColor = Color;
                    }
                    if (!MinorLabelHeightFound)
                        MinorLabelHeight = ContourInterval * 2;
                }
            }
        }

		/// <summary>
		/// Draws a preview about 32 units wide. In height-map mode it draws five fixed-colour lines
		/// at y 1, 7, 12, 17 and 23 using the minor weight and dash style. Otherwise it draws the
		/// major line at y 8 and the minor line at y 17 with their own colours, weights and dash
		/// styles.
		/// </summary>
		public override void PaintThumbnail( Graphics graphics)
		{
            if( UseHeightMapColor)
            {
                // The fixed colours replace Color and MajorColor here; only LineWeight and
                // LineType from the settings affect this branch.
                Pen redPen = new Pen(Color.Red, (float)LineWeight);
                Pen orangePen = new Pen(Color.Orange, (float)LineWeight);
                Pen greenPen = new Pen(Color.LightGreen, (float)LineWeight);
                Pen cyanPen = new Pen(Color.Cyan, (float)LineWeight);
                Pen bluePen = new Pen(Color.Blue, (float)LineWeight);

                redPen.DashStyle = LineType;
                cyanPen.DashStyle = LineType;
                greenPen.DashStyle = LineType;
                orangePen.DashStyle = LineType;
                bluePen.DashStyle = LineType;

                graphics.DrawLine(redPen, (float)0, (float)1, (float)32.0, 1.0f);
                graphics.DrawLine(orangePen, (float)0, (float)7, (float)32.0, 7.0f);
                graphics.DrawLine(greenPen, (float)0, (float)12, (float)32.0, 12.0f);
                graphics.DrawLine(cyanPen, (float)0, (float)17, (float)32.0, 17.0f);
                graphics.DrawLine(bluePen, (float)0, (float)23, (float)32.0, 23.0f);
            }
            else
            {
                // Major and minor lines each use their own colour, weight and dash style, so the
                // preview shows both styles one above the other.
                Pen majorPen = new Pen(MajorColor, (float)MajorLineWeight);
                Pen minorPen = new Pen(Color, (float)LineWeight);
                majorPen.DashStyle = MajorLineType;
                minorPen.DashStyle = LineType;
                graphics.DrawLine(majorPen, (float)0, (float)8.0, (float)32.0, 8.0f);
                graphics.DrawLine(minorPen, (float)0, (float)17.0, (float)32.0, 17.0f);
            }
		}




        #region major lines

		[LocalizableDisplayName( "MajorColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription( "Desc_MajorColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="color", Justification="Nothing to do")]
		public Color MajorColor
		{
			get
			{
				return m_MajorColor;
			}

			set
			{
				m_MajorColor = value;
			}
		}

		[LocalizableDisplayName("MajorLineType", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [LocalizableDescription("Desc_MajorLineType", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="type", Justification="Nothing to do.")]
		public System.Drawing.Drawing2D.DashStyle MajorLineType
		{
			get
			{
				return m_MajorLineType;
			}

			set
			{
				m_MajorLineType = value;
			}
		}

		[LocalizableDescription("Desc_MajorLineWeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDisplayName("MajorLineWeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public double MajorLineWeight
		{
			get
			{
				return m_MajorLineWeight;
			}

			set
			{
				m_MajorLineWeight = value;
			}
		}



        #endregion  // major lines







        #region other

		[LocalizableDescription("Desc_Smoothing", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDisplayName("Smoothing", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public SmoothingType Smoothing
        {
            get
            {
                return m_Smoothing;
            }

            set
            {
                m_Smoothing = value;
            }
        }

		[LocalizableDescription("Desc_ContourInterval", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDisplayName("ContourInterval", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public double ContourInterval
        {
            get
            {
                return m_ContourInterval;
            }

            set
            {
                m_ContourInterval = value;
            }
        }

		/// <summary>
		/// Stored as an int; ReadFromXML parses it with Convert.ToInt32 and uses 5 when the element
		/// is absent.
		/// </summary>
		[LocalizableDescription("Desc_MajorContourIntervalFactor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDisplayName("MajorContourIntervalFactor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public int MajorContourIntervalFactor
        {
            get
            {
                return m_MajorContourIntervalFactor;
            }

            set
            {
                m_MajorContourIntervalFactor = value;
            }
        }

		/// <summary>
		/// Switches which label group WriteToXML stores and ReadFromXML defaults, and which branch
		/// PaintThumbnail draws.
		/// </summary>
		[LocalizableDisplayName("UseHeightMapColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription("Desc_UseHeightMapColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public bool UseHeightMapColor
        {
            get
            {
                return m_UseHeightMapColor;
            }

            set
            {
                m_UseHeightMapColor = value;
            }
        }


        #endregion 






        #region major labels

		/// <summary>
		/// ReadFromXML sets this to true before reading, so data without a ShowMajorLabel element
		/// shows major labels.
		/// </summary>
		[LocalizableDescription("Desc_ShowMajorLabel", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDisplayName("ShowMajorLabel", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public bool ShowMajorLabel
        {
            get
            {
                return m_ShowMajorLabel;
            }

            set
            {
                m_ShowMajorLabel = value;
            }
        }

		[LocalizableDisplayName("MajorLabelColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription("Desc_MajorLabelColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public Color MajorLabelColor
        {
            get
            {
                return m_MajorLabelColor;
            }
            set
            {
                m_MajorLabelColor = value;
            }
        }

		[LocalizableDescription("Desc_MajorLabelHeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDisplayName("MajorLabelHeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public double MajorLabelHeight
        {
            get
            {
                return m_MajorLabelHeight;
            }

            set
            {
                m_MajorLabelHeight = value;
            }
        }





        #endregion  // major labels


        #region minor labels

		[LocalizableDisplayName("ShowMinorLabel", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription("Desc_ShowMinorLabel", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public bool ShowMinorLabel
        {
            get
            {
                return m_ShowMinorLabel;
            }

            set
            {
                m_ShowMinorLabel = value;
            }
        }


		[LocalizableDescription("Desc_MinorLabelColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDisplayName("MinorLabelColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public Color MinorLabelColor
        {
            get
            {
                return m_MinorLabelColor;
            }
            set
            {
                m_MinorLabelColor = value;
            }
        }

		[LocalizableDescription("Desc_MinorLabelHeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDisplayName("MinorLabelHeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public double MinorLabelHeight
        {
            get
            {
                return m_MinorLabelHeight;
            }

            set
            {
                m_MinorLabelHeight = value;
            }
        }



        #endregion  // minor labels


        #region height map labels

		/// <summary>
		/// Written and defaulted only while UseHeightMapColor is true; ReadFromXML sets it to true
		/// before reading.
		/// </summary>
		[LocalizableDisplayName("ShowHeightMapLabel", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription("Desc_ShowHeightMapLabel", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public bool ShowHeightMapLabel
        {
            get
            {
                return m_ShowHeightMapLabel;
            }

            set
            {
                m_ShowHeightMapLabel = value;
            }
        }

		[LocalizableDescription("Desc_HeightMapLabelColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDisplayName("HeightMapLabelColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public Color HeightMapLabelColor
        {
            get
            {
                return m_HeightMapLabelColor;
            }
            set
            {
                m_HeightMapLabelColor = value;
            }
        }

		[LocalizableDescription("Desc_HeightMapLabelHeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDisplayName("HeightMapLabelHeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public double HeightMapLabelHeight
        {
            get
            {
                return m_HeightMapLabelHeight;
            }

            set
            {
                m_HeightMapLabelHeight = value;
            }
        }







        #endregion   // height map labels

		/// <summary>
		/// Holds a font file name as text, "tahoma.ttf" after Reset; it is written and read as
		/// plain element text.
		/// </summary>
		[LocalizableDisplayName("LabelFont", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription("Desc_LabelFont", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public string LabelFont
        {
            get
            {
                return m_LabelFont;
            }

            set
            {
                m_LabelFont = value;
            }
        }

		[LocalizableDescription("Desc_LabelDistance", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDisplayName("LabelDistance", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public double LabelDistance
        {
            get
            {
                return m_LabelDistance;
            }

            set
            {
                m_LabelDistance = value;
            }
        }

		/// <summary>
		/// ReadFromXML passes 0.0 as the second argument when reading this value.
		/// </summary>
		[LocalizableDisplayName("LabelOffset", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription("Desc_LabelOffset", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public double LabelOffset
        {
            get
            {
                return m_LabelOffset;
            }

            set
            {
                m_LabelOffset = value;
            }
        }



        /// <summary>
        /// Backing fields for the properties above; the inherited minor line Color, LineWeight and
        /// LineType are not stored here.
        /// </summary>
        SmoothingType m_Smoothing;

        // major lines
        private System.Drawing.Color m_MajorColor;
        private double m_MajorLineWeight;
        private DashStyle m_MajorLineType;

        double m_ContourInterval;
        int m_MajorContourIntervalFactor;

        bool m_UseHeightMapColor;

        bool m_ShowMajorLabel;
        Color m_MajorLabelColor;
        double m_MajorLabelHeight;


        // minor lines
        bool m_ShowMinorLabel;
        Color m_MinorLabelColor;
        double m_MinorLabelHeight;

        bool m_ShowHeightMapLabel;
        Color m_HeightMapLabelColor;
        double m_HeightMapLabelHeight;


        string m_LabelFont;
        double m_LabelDistance;
        double m_LabelOffset;
	}
}
