using System;
using System.Drawing;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Drawing attributes for lime cement columns.
    /// </summary>
    public class GeoSuiteLimeCementDrawingAttributes : DrawingAttrsBase
    {
        /// <summary>
        /// The assembly
        /// </summary>
        private const string ASSEMBLY = "Novapoint.Core.UI.GeoSuiteRenderHandlers";
        /// <summary>
        /// The resource file
        /// </summary>
        private const string RESOURCEFILE = "Cyvovo.Novapoint.Core.UI.GeoSuiteResources";

        /// <summary>
        /// The _pre boring color
        /// </summary>
        private Color m_preBoringColor;

        /// <summary>
        /// The _reduced mixing color
        /// </summary>
        private Color m_reducedMixingColor;

        /// <summary>
        /// The _full mixing color
        /// </summary>
        private Color m_fullMixingColor;

        /// <summary>
        /// The m color
        /// </summary>
        private Color m_Color;

        /// <summary>
        /// The m geometry to use
        /// </summary>
        private GeometryUsage m_GeometryToUse;

        /// <summary>
        /// The m dirty
        /// </summary>
        private bool m_Dirty;


        /// <summary>
        /// Initializes a new instance of the <see cref="GeoSuiteLimeCementDrawingAttributes"/> class.
        /// </summary>
        public GeoSuiteLimeCementDrawingAttributes() : base()
        {
            // Every colour default is set at construction; Color and GeometryToUse are not set
            // here.
            Reset();
        }

        /// <summary>
        /// Assigns the specified source.
        /// </summary>
        /// <param name="source">The source.</param>
        public override void Assign(DrawingAttributes source)
        {
            // Common settings first; a source of another type only passes on those.
            AssignCommon(source);

            GeoSuiteLimeCementDrawingAttributes dAttrs = source as GeoSuiteLimeCementDrawingAttributes;

            if (null != dAttrs) {
                // Only the three mixing colours are copied; Color, GeometryToUse and Dirty keep
                // the receiver's values.
                PreBoringColor = dAttrs.PreBoringColor;
                ReducedMixingColor = dAttrs.ReducedMixingColor;
                FullMixingColor = dAttrs.FullMixingColor;
            }
        }


        /// <summary>
        /// Resets this instance.
        /// </summary>
        public override void Reset()
        {
            // Color and GeometryToUse are not reset here and keep their earlier values.
            this.ResetCommon();

            Color myColor;

            myColor = Color.Aquamarine;
            PreBoringColor = myColor;
            myColor = Color.ForestGreen;
            ReducedMixingColor = myColor;
            myColor = Color.PaleVioletRed;
            FullMixingColor = myColor;
        }

        /// <summary>
        /// Writes to XML.
        /// </summary>
        /// <param name="xmlWriter">The XML writer.</param>
        public override void WriteToXML(XmlWriter xmlWriter)
        {

            this.WriteToXMLCommon(xmlWriter);

            // Color and GeometryToUse are not saved, so after a reload they keep whatever they
            // held before.
            this.WriteColor(xmlWriter, "PreBoringColor", this.PreBoringColor);
            this.WriteColor(xmlWriter, "ReducedMixingColor", this.ReducedMixingColor);
            this.WriteColor(xmlWriter, "FullMixingColor", this.FullMixingColor);

        }
        /// <summary>
        /// Reads from XML.
        /// </summary>
        /// <param name="xmlNode">The XML node.</param>
        public override void ReadFromXML(XmlNode xmlNode)
        {
            // Marked dirty before parsing, so columns are redrawn with the colours that were read.
            Dirty = true;

            this.ReadFromXMLCommon(xmlNode);

            foreach (XmlNode child in xmlNode.ChildNodes) {
                string tagName = child.Name;
                if (tagName.Equals("PreBoringColor")) {
                    // An element without some of R, G, B or A gives 0 for each missing channel; a
                    // missing A makes the colour fully transparent.
                    var childColor = this.ReadColor(child);
                    PreBoringColor = childColor;
                } else if (tagName.Equals("ReducedMixingColor")) {
                    var childColor = this.ReadColor(child);
                    ReducedMixingColor = childColor;
                } else if (tagName.Equals("FullMixingColor")) {
                    var childColor = this.ReadColor(child);
                    FullMixingColor = childColor;
                } else
                    continue;
            }
        }

        /// <summary>
        /// Paints the thumbnail.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        public override void PaintThumbnail(System.Drawing.Graphics graphics)
        {
            // Draws a 2 px horizontal line across the 24 px thumbnail at y = 21 in the Color
            // property, not in one of the mixing colours. The pen is not disposed.
            System.Drawing.Pen pen = new System.Drawing.Pen(Color, 2.0f);
            System.Drawing.Point end = new System.Drawing.Point(0, 21);
            System.Drawing.Point start = new System.Drawing.Point(24, 21);
            graphics.DrawLine(pen, end, start);
        }

        /// <summary>
        /// Gets or sets the color of the pre boring.
        /// </summary>
        /// <value>
        /// The color of the pre boring.
        /// </value>
        [LocalizableDisplayNameAttribute("PreBoringColor", ASSEMBLY, RESOURCEFILE)]
        [LocalizableDescriptionAttribute("Desc_PreBoringColor", ASSEMBLY, RESOURCEFILE)]
        public Color PreBoringColor { get => m_preBoringColor; set => m_preBoringColor = value; }

        /// <summary>
        /// Gets or sets the color of the reduced mixing.
        /// </summary>
        /// <value>
        /// The color of the reduced mixing.
        /// </value>
        [LocalizableDescriptionAttribute("Desc_ReducedMixingColor", ASSEMBLY, RESOURCEFILE)]
        [LocalizableDisplayNameAttribute("ReducedMixingColor", ASSEMBLY, RESOURCEFILE)]
        public Color ReducedMixingColor { get => m_reducedMixingColor; set => m_reducedMixingColor = value; }

        /// <summary>
        /// Gets or sets the color of the full mixing.
        /// </summary>
        /// <value>
        /// The color of the full mixing.
        /// </value>
        [LocalizableDisplayNameAttribute("FullMixingColor", ASSEMBLY, RESOURCEFILE)]
        [LocalizableDescriptionAttribute("Desc_FullMixingColor", ASSEMBLY, RESOURCEFILE)]
        public Color FullMixingColor { get => m_fullMixingColor; set => m_fullMixingColor = value; }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        [System.ComponentModel.Browsable(false)]
        public Color Color {
            get {
                return m_Color;

            }
            set {

                m_Color = value;
            }
        }

        /// <summary>
        /// Gets or sets the geometry to use.
        /// </summary>
        /// <value>
        /// The geometry to use.
        /// </value>
        [System.ComponentModel.Browsable(false)]
        public GeometryUsage GeometryToUse { get => m_GeometryToUse; set => m_GeometryToUse = value; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="GeoSuiteLimeCementDrawingAttributes"/> is dirty.
        /// </summary>
        /// <value>
        ///   <c>true</c> if dirty; otherwise, <c>false</c>.
        /// </value>
        public bool Dirty { get => m_Dirty; set => m_Dirty = value; }

        /// <summary>
        /// Reads the color.
        /// </summary>
        /// <param name="child">The child.</param>
        /// <returns></returns>
        private Color ReadColor(XmlNode child)
        {
            // A null node gives opaque black, while a node with no attributes gives transparent
            // black.
            if (null == child)
                return Color.Black;

            byte a = 0, r = 0, g = 0, b = 0;

            foreach (XmlAttribute attribute in child.Attributes) {
                string tagName = attribute.Name;
                if (0 == tagName.CompareTo("R")) {
                    // Convert.ToByte throws FormatException or OverflowException for text that is
                    // not a number or lies outside 0 to 255, for example "256".
                    r = Convert.ToByte(attribute.Value);
                } else if (0 == tagName.CompareTo("G")) {
                    g = Convert.ToByte(attribute.Value);
                } else if (0 == tagName.CompareTo("B")) {
                    b = Convert.ToByte(attribute.Value);
                } else if (0 == tagName.CompareTo("A")) {
                    a = Convert.ToByte(attribute.Value);
                }
            }

            // The argument order is A, R, G, B, which differs from the order in which the
            // attributes are written.
            return Color.FromArgb(a, r, g, b);
        }

        /// <summary>
        /// Writes the color.
        /// </summary>
        /// <param name="xmlWriter">The XML writer.</param>
        /// <param name="tagName">Name of the tag.</param>
        /// <param name="color">The color.</param>
        private void WriteColor(XmlWriter xmlWriter, string tagName, Color color)
        {
            byte a = color.A, r = color.R, g = color.G, b = color.B;

            xmlWriter.WriteStartElement(tagName);
            xmlWriter.WriteAttributeString("R", r.ToString());
            xmlWriter.WriteAttributeString("G", g.ToString());
            xmlWriter.WriteAttributeString("B", b.ToString());
            // Alpha is written last and is read by name, so the order of the attributes does not
            // matter to ReadColor.
            xmlWriter.WriteAttributeString("A", a.ToString());
            xmlWriter.WriteEndElement();
        }
    }

}
