using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Math;
using VisualHint.SmartPropertyGrid;
using LogManager = log4net.LogManager;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
	/// <summary>
	/// Contains drawing information that is common to some drawing attributes class
	/// </summary>
	public abstract class DrawingAttrsBase : DrawingAttributes
	{
        /// <summary>
        /// Color is only written to XML once something has assigned it through the Color setter;
        /// ResetCommon clears this again so a reset object writes no Color element.
        /// </summary>
        private bool m_ColorInitialized;
        private Color m_Color;
        private SpatialAttributesToUse m_spatialAttributesToUse;

		#region Constructor

        /// <summary>
        /// Reset is abstract, so this runs the derived class's Reset before the derived constructor
        /// body, while its own fields still hold only their initializer values.
        /// </summary>
        public DrawingAttrsBase()
		{
            Reset();
		}

		#endregion Constructor

		#region Public methods

		/// <summary>
		/// Assigns a source array to the current one
		/// </summary>
		/// <param name="source">Attributes array to assign from</param>
		public void AssignCommon(DrawingAttributes source)
		{
            // Only DrawingAttrsBase sources carry the common fields; any other DrawingAttributes
            // leaves this object untouched, and Dirty is not set in that case.
            DrawingAttrsBase sourceAsBase = source as DrawingAttrsBase;
            if (sourceAsBase == null)
            {
                return;
            }
            Color = sourceAsBase.Color;
            // Copied after Color because the Color setter always marks the colour as initialized;
            // this line restores the source's real state, so an unset source colour stays
            // unwritten.
            m_ColorInitialized = ((DrawingAttrsBase)source).m_ColorInitialized;
            Dirty = true;
            GeometryToUse = sourceAsBase.GeometryToUse;
            // The reference is shared, not copied, so both objects then edit the same
            // SpatialAttributesToUse instance.
            SpatialAttributesToUseInfo = sourceAsBase.SpatialAttributesToUseInfo;
		}

		#endregion PublicMethods

		#region Properties

		[LocalizableDisplayName("SpatialAttributesToUseInfo", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
         LocalizableDescription("Desc_SpatialAttributesToUseInfo", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(101),
        Quadri(QuadriAttribute.QuadriType.ObjectRenderingSpatialUsage),
        Browsable(true)]
        public SpatialAttributesToUse SpatialAttributesToUseInfo { get { return m_spatialAttributesToUse; } set { m_spatialAttributesToUse = value; } }

        [LocalizableDisplayName("GeometryToUse", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        LocalizableDescription("Desc_GeometryToUse", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(100)]
        public GeometryUsage GeometryToUse { get; set; }


		/// <summary>
		/// Indicates whether the current drawing attributes array has changed
		/// </summary>
		[Browsable(false)]
		public bool Dirty { get; set; }

		/// <summary>
		/// Color of rendered data
		/// </summary>
		[LocalizableDisplayName("Color", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
		LocalizableDescription("Desc_Color", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
		SortedProperty(0)]
		public Color Color
		{
			get
			{
				return m_Color;
			}
			set
			{
				m_Color = value;
				m_ColorInitialized = true;
			}
		}

		#endregion Properties

		#region Protected methods


        /// <summary>
        /// Reset the drawing attributes array common to the basic drawing attributes to default values
        /// </summary>
        public void ResetCommon()
        {
            // Setting Color also sets the initialized flag, so the next line must follow it to
            // leave the colour marked as unset.
            Color = Color.Black;
            m_ColorInitialized = false;
            Dirty = true;
            GeometryToUse = GeometryUsage.Feature;
            SpatialAttributesToUseInfo = new SpatialAttributesToUse();
            // This replaces the instance created just above through the property; both refer to
            // the same field, so only this second object remains.
            m_spatialAttributesToUse = new SpatialAttributesToUse();
        }

        /// <summary>
        /// Writes the drawing attributes common to the basic drawing attributes as xml
        /// </summary>
        /// <param name="xmlWriter">Xml stream to write to</param>
        public void WriteToXMLCommon(XmlWriter xmlWriter)
        {
            // An unset colour is left out of the XML; on reading, a missing Color element leaves
            // the current colour and its unset state as they are.
            if (m_ColorInitialized)
            {
                WriteColor(xmlWriter, "Color", Color);
            }

            xmlWriter.WriteStartElement("SpatialAttributesToUse");
            SpatialAttributesToUseInfo.WriteToXML(xmlWriter);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("GeometryToUse");
            xmlWriter.WriteString(GeometryToUse.ToString());
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads drawing attributes array contained in the xml node
        /// </summary>
        /// <param name="xmlNode">Xml node to read from</param>
        public void ReadFromXMLCommon(XmlNode xmlNode)
        {
            // Read all child nodes
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                string nodeName = node.Name;
                // Tags are matched case-sensitively by ordinal comparison; unknown child elements
                // are ignored.
                if (nodeName.CompareTo("Color") == 0)
                {
                    Color = ReadColor(node);
                }
                else if (nodeName.Equals("GeometryToUse"))
                {
                    // IsDefined is case-sensitive and accepts only a defined name or value, so the
                    // ignore-case Parse below is reached only by text that already matches
                    // exactly; anything else keeps the current GeometryToUse.
                    if (Enum.IsDefined(typeof(GeometryUsage), node.InnerText))
                    {
                        GeometryToUse = (GeometryUsage)Enum.Parse(typeof(GeometryUsage), node.InnerText, true);
                    }
                }
                else if (nodeName.Equals("SpatialAttributesToUse"))
                {
                    // Reads into the existing SpatialAttributesToUse instance instead of creating
                    // a new one, so any other holder of that instance sees the loaded values.
                    SpatialAttributesToUseInfo.ReadFromXML(node);
                }
            }
            // Set even when no child was recognised, so every read counts as a change.
            Dirty = true;
        }

        /// <summary>
        /// Reads a double from a xmlchild.
        /// </summary>
        /// <param name="child">XmlNode to parse</param>
        /// <param name="defaultValue">default value to use if parsing fails</param>
        /// <returns>this' value</returns>
        public static double ReadDouble(XmlNode child, double defaultValue)
        {
            if (child == null)
            {
                return defaultValue;
            }
            try
            {
                // Invariant culture matches WriteDouble, so "1.5" reads the same on every system
                // locale.
                return double.Parse(child.InnerText, CultureInfo.InvariantCulture);
            }
            catch(Exception e)
            {
                // A parse failure is logged as a warning and the default is returned, so a bad
                // value never stops loading.
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Warn("While parsing " + child.InnerText, e);
                return defaultValue;
            }
        }

        /// <summary>
        /// Reads a int from a xmlchild.
        /// </summary>
        /// <param name="child">XmlNode to parse</param>
        /// <param name="defaultValue">default value to use if parsing fails</param>
        /// <returns>this' value</returns>
        public static int ReadInteger(XmlNode child, int defaultValue)
        {
            if (child == null)
            {
                return defaultValue;
            }
            try
            {
                // Overflow or non-numeric text ends in the catch below and gives the default.
                return Int32.Parse(child.InnerText, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Warn("While parsing " + child.InnerText, e);
                return defaultValue;
            }
        }

        /// <summary>
        /// Reads a Color from a xmlchild
        /// </summary>
        /// <param name="child"></param>
        /// <returns></returns>
        public static Color ReadColor(XmlNode child)
        {
            if (child == null)
            {
                // A missing node gives opaque black; a present node with no attributes gives
                // 0,0,0,0, fully transparent.
                return Color.Black;
            }

            // Each channel missing from the element stays 0; a missing A therefore makes the
            // colour fully transparent.
            byte alpha = 0;
            byte red = 0;
            byte green = 0;
            byte blue = 0;
            foreach (XmlAttribute attribute in child.Attributes)
            {
                string name = attribute.Name;
                if (name.CompareTo("R") == 0)
                {
                    // Convert.ToByte throws for text outside 0-255 or non-numeric text; nothing
                    // here catches that, so the exception reaches the caller.
                    red = System.Convert.ToByte(attribute.Value);
                }
                else if (name.CompareTo("G") == 0)
                {
                    green = System.Convert.ToByte(attribute.Value);
                }
                else if (name.CompareTo("B") == 0)
                {
                    blue = System.Convert.ToByte(attribute.Value);
                }
                else if (name.CompareTo("A") == 0)
                {
                    alpha = System.Convert.ToByte(attribute.Value);
                }
            }

            return Color.FromArgb(alpha, red, green, blue);
        }

        /// <summary>
        /// Reads a bool from a xmlchild.
        /// </summary>
        /// <param name="child">XmlNode to parse</param>
        /// <param name="defaultValue">default value to use if parsing fails</param>
        /// <returns>this' value</returns>
        public static bool ReadBool(XmlNode child, bool defaultValue)
        {
            if (child == null)
            {
                return defaultValue;
            }
            try
            {
                // Boolean.Parse takes "True"/"False" in any case with surrounding white space,
                // which matches what WriteBool writes with bool.ToString.
                return Boolean.Parse(child.InnerText);
            }
            catch (Exception e)
            {
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Warn("While parsing " + child.InnerText, e);
                return defaultValue;
            }
        }

        /// <summary>
        /// Reads the material node from the XML
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static DrawingAttributes.Material ReadMaterial(XmlNode node)
        {
            // A missing node yields a default Material, with shininess 30 and empty colours.
            Material material = new Material();

            if (node != null)
            {
                // Read all child nodes
                foreach (XmlNode child in node.ChildNodes)
                {
                    string childName = child.Name;
                    if (childName.CompareTo(DrawingAttributes.Material.TAG_AMBIENT_COLOR) == 0)
                    {
                        material.AmbientColor = ReadColor(child);
                    }
                    else if (childName.CompareTo(DrawingAttributes.Material.TAG_EMISSIVE_COLOR) == 0)
                    {
                        material.EmissiveColor = ReadColor(child);
                    }
                    else if (childName.CompareTo(DrawingAttributes.Material.TAG_SPECULAR_COLOR) == 0)
                    {
                        material.SpecularColor = ReadColor(child);
                    }
                    else if (childName.CompareTo(DrawingAttributes.Material.TAG_SHININESS) == 0)
                    {
                        // A Shininess value that will not parse becomes 0, not the Material
                        // default of 30.
                        material.Shininess = (float)ReadDouble(child, 0);
                    }
                }
            }

            return material;
        }

        /// <summary>
        /// Reads the string from the given node
        /// </summary>
        /// <param name="node"></param>
        /// <param name="def">Default value that will be returned if no valid string was found</param>
        /// <returns></returns>
        public static string ReadString(XmlNode node, string def)
        {
            if (node == null)
            {
                return def;
            }
            // An empty element gives an empty string, not def; def is returned only when the node
            // itself is null.
            return node.InnerText.Trim();
        }

        /// <summary>
        /// Reads the line type from the given node
        /// </summary>
        /// <param name="node">Node that is about to get interpreted</param>
        /// <returns>The dashstyle contained inside the node, builtin or custom</returns>
        public static DashStyle ReadLineType(XmlNode node)
        {
            // node must not be null. Only exact-case enum names or numeric values defined in
            // DashStyle pass; anything else throws XmlException.
            if (Enum.IsDefined(typeof(DashStyle), node.InnerText))
            {
                return ParseDashStyle(node.InnerText);
            }
            else
            {
                throw new System.Xml.XmlException("Trying to parse LineType from " + node.Value + " failed");
            }
        }

        /// <summary>
        /// Parses s to DashStyle
        /// </summary>
        /// <param name="dashStyleString">A string that contains a dashstyle tag. no checking for validity is done!. eg Solid, Dash, etc </param>
        /// <returns></returns>
        public static DashStyle ParseDashStyle(string dashStyleString)
        {
            // Parsing ignores case, and a numeric string is accepted as its enum value.
            return (DashStyle)Enum.Parse(typeof(DashStyle), dashStyleString, true);
        }
        /// <summary>
        /// reads the pattern from the child's innertext.
        /// as recived from a text node in readfromxml
        /// </summary>
        /// <param name="child"></param>
        /// <returns></returns>
        public static byte[] ReadPattern(XmlNode child)
        {
            // The result is always 128 bytes long; entries after the last parsed value stay 0.
            // More than 128 values runs past the end and throws IndexOutOfRangeException.
            byte[] b_s = new byte[128];
            string s = child.InnerText.Trim();

            // Empty or white-space-only text means no pattern, and the caller gets null.
            if (string.IsNullOrEmpty(s))
            {
                return null;
            }

            int count = 0;
            int index = s.IndexOf(",", StringComparison.Ordinal);
            while (-1 != index)
            {
                string s_s = s.Substring(0, index);
                s_s = s_s.Trim();
                // Each comma-separated entry is read as base 16 and must fit in a byte, e.g. "3F"
                // gives 63; "3F3F" is above 255 and throws OverflowException.
                b_s[count] = System.Convert.ToByte(s_s, 16);
                s = s.Substring(index + 1);
                s = s.Trim();
                count++;
                index = s.IndexOf(",", StringComparison.Ordinal);
            }

            s = s.Trim();

            // A trailing comma leaves empty text here, so no extra entry is written.
            if (!string.IsNullOrEmpty(s))
            {
                b_s[count] = System.Convert.ToByte(s, 16);
            }

            return b_s;
        }

        /// <summary>
        /// Reads a point2D written by WritePoint2D into a Point2D object.
        /// </summary>
        /// <param name="node">the root element that contains the point2d</param>
        /// <returns>a point2d</returns>
        public static Point2D ReadPoint2D(XmlNode node)
        {
            double x = 0;
            double y = 0;
            // Child elements x and y are read first, then the x and y attributes that WritePoint2D
            // writes override them, so both layouts load and the attribute form wins when both are
            // present.
            foreach (XmlNode child in node.ChildNodes)
            {
                string childName = child.Name;
                if (childName == "x")
                {
                    x = ReadDouble(child, 0);
                }
                else if (childName == "y")
                {
                    y = ReadDouble(child, 0);
                }
            }
            double parsed;
            // GetAttribute gives null for a non-element node and an empty string for a missing
            // attribute; TryParse fails on both and keeps the earlier value.
            if (double.TryParse(GetAttribute(node, "x"), NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
            {
                x = parsed;
            }
            if (double.TryParse(GetAttribute(node, "y"), NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
            {
                y = parsed;
            }
            return new Point2D(x, y);
        }

        /// <summary>
        /// Writes into a xml writer a Point2D object with the given tagname.
        /// </summary>
        /// <param name="xmlWriter">the writer to write to</param>
        /// <param name="elementName">element name to wrap the point into</param>
        /// <param name="p">the point to write</param>
        public static void WritePoint2D(XmlWriter xmlWriter, string elementName, Point2D p)
        {
            xmlWriter.WriteStartElement(elementName);
            xmlWriter.WriteAttributeString("x", p.X.ToString(CultureInfo.InvariantCulture));
            xmlWriter.WriteAttributeString("y", p.Y.ToString(CultureInfo.InvariantCulture));
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// writes into a xml writer a Point2D object
        /// </summary>
        /// <param name="xmlWriter">the writer to write to</param>
        /// <param name="p">the point to write</param>
        public static void WritePoint2D(XmlWriter xmlWriter, Point2D p)
        {
            WritePoint2D(xmlWriter, "Point2D", p);
        }

        /// <summary>
        /// Writes a pattern into a XmlElement, String of 16bit hexadecimal values separated by ',' eg. 3F3F,1C1C,0E0E,0C1C,1838,2070
        /// the text is the same as wpf applies pattern externally.
        /// The output is kind of the same as the createnode functions.
        /// </summary>
        /// <param name="xmlWriter">XmlElement to Write to</param>
        public static void WritePattern(XmlWriter xmlWriter, byte[] pattern)
        {
            if (pattern != null)
            {
                xmlWriter.WriteStartElement("Pattern");

                // Output is every byte as at least four lowercase hex digits joined by " ,", e.g.
                // {63, 28} gives "003f ,001c".
                string fullPatternText = "";
                for (int patternIter = 0; patternIter < pattern.Length; patternIter++)
                {
                    // All 128 slots of a pattern from ReadPattern are written, trailing zeros
                    // included.
                    fullPatternText += pattern[patternIter].ToString("x4");
                    if (patternIter < pattern.Length - 1)
                    {
                        fullPatternText += " ,";
                    }
                }
                xmlWriter.WriteString(fullPatternText);
                xmlWriter.WriteEndElement();
            }
        }
        /// <summary>
        /// Writes a color into a XML writer with the tagName
        /// </summary>
        /// <param name="xmlWriter">XmlElement to Write to</param>
        /// <param name="tagName">Name of the tag for this child element</param>
        /// <param name="color">the color to write</param>
        public static void WriteColor(XmlWriter xmlWriter, string tagName, Color color)
        {
            byte alpha = color.A;
            byte red = color.R;
            byte green = color.G;
            byte blue = color.B;

            xmlWriter.WriteStartElement(tagName);
            // Channels are written as decimal 0-255, the form ReadColor expects.
            xmlWriter.WriteAttributeString("R", red.ToString());
            xmlWriter.WriteAttributeString("G", green.ToString());
            xmlWriter.WriteAttributeString("B", blue.ToString());
            xmlWriter.WriteAttributeString("A", alpha.ToString());
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the value of a bool into the given XmlNode using the specified tag
        /// </summary>
        /// <param name="xmlWriter">XmlElement to Write to</param>
        /// <param name="tagName">Name of the tag to be used to write the value</param>
        /// <param name="value">The value to be written</param>
        public static void WriteBool(XmlWriter xmlWriter, string tagName, bool value)
        {
            // Make nodes with name
            xmlWriter.WriteStartElement(tagName);
            // bool.ToString gives "True" or "False", which ReadBool accepts.
            xmlWriter.WriteString(value.ToString());
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the value of a double into the given XmlNode using the specified tag
        /// </summary>
        /// <param name="xmlWriter">XmlElement to Write to</param>
        /// <param name="tagName">Name of the tag to be used to write the value</param>
        /// <param name="value">The value to be written</param>
        public static void WriteDouble(XmlWriter xmlWriter, string tagName, double value)
        {
            xmlWriter.WriteStartElement(tagName);
            // Invariant culture keeps '.' as the decimal separator so ReadDouble reads it back on
            // any locale.
            xmlWriter.WriteString(value.ToString(CultureInfo.InvariantCulture));
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the value of an unsigned integer into the given XmlNode using the specified tag
        /// </summary>
        /// <param name="xmlWriter">XmlElement to Write to</param>
        /// <param name="tagName">Name of the tag to be used to write the value</param>
        /// <param name="value">The value to be written</param>
        public static void WriteUnsignedInteger(XmlWriter xmlWriter, string tagName, uint value)
        {
            xmlWriter.WriteStartElement(tagName);
            xmlWriter.WriteString(value.ToString(CultureInfo.InvariantCulture));
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the value of a int into the given XmlNode using the specified tag
        /// </summary>
        /// <param name="xmlWriter">XmlElement to Write to</param>
        /// <param name="tagName">Name of the tag to be used to write the value</param>
        /// <param name="value">The value to be written</param>
        public static void WriteInteger(XmlWriter xmlWriter, string tagName, int value)
        {
            xmlWriter.WriteStartElement(tagName);
            xmlWriter.WriteString(value.ToString(CultureInfo.InvariantCulture));
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the value of a string into the given XmlNode using the specified tag
        /// </summary>
        /// <param name="xmlWriter">XmlElement to Write to</param>
        /// <param name="tagName">Name of the tag to be used to write the value</param>
        /// <param name="value">The value to be written</param>
        public static void WriteString(XmlWriter xmlWriter, string tagName, string value)
        {
            xmlWriter.WriteStartElement(tagName);
            xmlWriter.WriteString(value);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the <paramref name="lineType"/> into XmlNode
        /// </summary>
        /// <param name="xmlWriter">XmlElement to Write to</param>
        /// <param name="tagName">Name of the tag for the xmlnode</param>
        /// <param name="lineType">the line type to write</param>
        public static void WriteLineType(XmlWriter xmlWriter, string tagName, DashStyle lineType)
        {
            xmlWriter.WriteStartElement(tagName);
            // Writes the enum name, e.g. "Dash", which ReadLineType accepts.
            xmlWriter.WriteString(lineType.ToString());
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Retrieves the text content of an attribute in a node.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="attrName"></param>
        /// <returns></returns>
        public static string GetAttribute(XmlNode node, string attrName)
        {
            // Attribute text exists only on elements; for any other node type the caller gets null
            // rather than an empty string.
            XmlElement element = node as XmlElement;
            if (element == null)
            {
                return null;
            }

            return element.GetAttribute(attrName);
        }

        /// <summary>
        /// Writes the Material node
        /// </summary>
        /// <param name="xmlWriter">XmlWriter</param>
        /// <param name="material"></param>
        public static void WriteMaterial(XmlWriter xmlWriter, DrawingAttributes.Material material)
        {
            // A null material writes nothing, and reading that back gives a default Material.
            if (material == null)
            {
                return;
            }

            // Make nodes with name
            xmlWriter.WriteStartElement("Material");
            WriteColor(xmlWriter, DrawingAttributes.Material.TAG_AMBIENT_COLOR, material.AmbientColor);
            WriteColor(xmlWriter, DrawingAttributes.Material.TAG_EMISSIVE_COLOR, material.EmissiveColor);
            WriteColor(xmlWriter, DrawingAttributes.Material.TAG_SPECULAR_COLOR, material.SpecularColor);
            // Shininess is widened from float to double here and narrowed back to float in
            // ReadMaterial.
            WriteDouble(xmlWriter, DrawingAttributes.Material.TAG_SHININESS, material.Shininess);
            xmlWriter.WriteEndElement();
        }
		#endregion Protected methods
	}
}
