using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Xml;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI.OSG;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// the drawing attributes
    /// </summary>
    public class GeoSuiteLabDataOSGDrawingAttributes : DrawingAttrsBase
    {
        /// <summary>
        /// the assembly
        /// </summary>
        private const string ASSEMBLY = "Novapoint.Core.UI.GeoSuiteRenderHandlers";
        /// <summary>
        /// the resource file
        /// </summary>
        private const string RESOURCEFILE = "Cyvovo.Novapoint.Core.UI.GeoSuiteResources";

        /// <summary>
        /// The m point Size
        /// </summary>
        private double m_PointSize;

        /// <summary>
        /// The m is Vertical
        /// </summary>
        private bool m_IsVertical;

        /// <summary>
        /// The m is Horizontal
        /// </summary>
        private bool m_IsHorizontal;

        /// <summary>
        /// The m is in world units
        /// </summary>
        private bool m_IsInWorldUnits;

        /// <summary>
        /// The m screen align
        /// </summary>
        private bool m_ScreenAlign;

        /// <summary>
        /// The m camera align
        /// </summary>
        private bool m_CameraAlign;

        /// <summary>
        /// The m texture file
        /// </summary>
        private string m_TextureFile;

        /// <summary>
        /// The m vertical align
        /// </summary>
        private double m_VerticalAlign;

        /// <summary>
        /// The m horizontal align
        /// </summary>
        private double m_HorizontalAlign;

        /// <summary>
        /// The m unit multiplier
        /// </summary>
        private double m_UnitMultiplier;

        /// <summary>
        /// The m absolute width
        /// </summary>
        private double m_AbsoluteWidth;

        /// <summary>
        /// The m absolute height
        /// </summary>
        private double m_AbsoluteHeight;

        /// <summary>
        /// The m yaw offset
        /// </summary>
        private double m_YawOffset;

        /// <summary>
        /// The m pitch offset
        /// </summary>
        private double m_PitchOffset;

        /// <summary>
        /// The m dirty
        /// </summary>
        private bool m_Dirty;


        /// <summary>
        /// Initializes a new instance of the <see cref="GeoSuiteLabDataOSGDrawingAttributes"/> class.
        /// </summary>
        public GeoSuiteLabDataOSGDrawingAttributes()
        {

            // Every field gets its default here, so a new instance is complete before any XML is
            // read or any Assign runs.
            Reset();
        }

        /// <summary>
        /// Assigns the specified source.
        /// </summary>
        /// <param name="source">The source.</param>
        public override void Assign(DrawingAttributes source)
        {

            // Common settings are copied first, so even a source of another attribute type still
            // passes on the shared values.
            AssignCommon(source);

            // A source of another type gives null here, and then only the common settings are
            // taken and the symbol settings stay as they were.
            GeoSuiteLabDataOSGDrawingAttributes dAttrs = source as GeoSuiteLabDataOSGDrawingAttributes;

            if (null != dAttrs) {
                // Dirty is not copied, so the receiver keeps its own flag after an Assign.
                PointSize = dAttrs.PointSize;
                TextureFile = dAttrs.TextureFile;
                IsVertical = dAttrs.IsVertical;
                IsHorizontal = dAttrs.IsHorizontal;
                IsInWorldUnits = dAttrs.IsInWorldUnits;
                ScreenAlign = dAttrs.ScreenAlign;
                CameraAlign = dAttrs.CameraAlign;
                VerticalAlign = dAttrs.VerticalAlign;
                HorizontalAlign = dAttrs.HorizontalAlign;
                UnitMultiplier = dAttrs.UnitMultiplier;
                AbsoluteWidth = dAttrs.AbsoluteWidth;
                AbsoluteHeight = dAttrs.AbsoluteHeight;
                YawOffset = dAttrs.YawOffset;
                PitchOffset = dAttrs.PitchOffset;
            }
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public override void Reset()
        {

            ResetCommon();

            // Color comes from the base class and is set after ResetCommon, so this red default
            // wins over any base default.
            Color = System.Drawing.Color.Red;
            PointSize = 1.0;
            // A relative path, so it is resolved against the working directory when the thumbnail
            // loads it.
            TextureFile = "Configuration\\Icons\\DefaultSymbol.jpg";
            IsVertical = false;
            IsHorizontal = false;
            IsInWorldUnits = false;
            ScreenAlign = true;
            CameraAlign = false;
            VerticalAlign = 0.5;
            HorizontalAlign = 0.0;
            UnitMultiplier = 1.0;
            // A value of zero or less marks the width as unset; the writer stores such a value as
            // an empty element.
            AbsoluteWidth = -1.0;
            // A positive default, so a fresh instance writes a real height, while an empty
            // AbsoluteHeight element reads back as -1.
            AbsoluteHeight = 5.0;
            YawOffset = 0.0;
            PitchOffset = 0.0;
        }

        /// <summary>
        /// Writes to XML.
        /// </summary>
        /// <param name="xmlWriter">The XML writer.</param>
        public override void WriteToXML(XmlWriter xmlWriter)
        {

            WriteToXMLCommon(xmlWriter);

            xmlWriter.WriteStartElement("PointSize");
            // ToString and Convert.ToString use the current culture, so a decimal comma can be
            // written; reading relies on AnyStringToDouble to accept what was written.
            xmlWriter.WriteString(PointSize.ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("TextureFile");
            xmlWriter.WriteString(TextureFile);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("IsVertical");
            // Lower-case literals, so the value matches the lower-cased compare in ReadFromXML.
            string valueVertical = (true == IsVertical ? "true" : "false");
            xmlWriter.WriteString(valueVertical);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("IsHorizontal");
            string valueHorizontal = (true == IsHorizontal ? "true" : "false");
            xmlWriter.WriteString(valueHorizontal);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("IsInWorldUnits");
            string valueWorldUnits = (true == IsInWorldUnits ? "true" : "false");
            xmlWriter.WriteString(valueWorldUnits);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("ScreenAlign");
            string valueScreenAlign = (true == ScreenAlign ? "true" : "false");
            xmlWriter.WriteString(valueScreenAlign);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("CameraAlign");
            string valueCameraAlign = (true == CameraAlign ? "true" : "false");
            xmlWriter.WriteString(valueCameraAlign);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("VerticalAlign");
            xmlWriter.WriteString(Convert.ToString(VerticalAlign));
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("HorizontalAlign");
            xmlWriter.WriteString(Convert.ToString(HorizontalAlign));
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("UnitMultiplier");
            xmlWriter.WriteString(Convert.ToString(UnitMultiplier));
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("AbsoluteWidth");
            // Zero or less is written as an empty element, which the reader turns back into -1.0.
            // For example, -1.0 is written as "" and read back as -1.0.
            String aword = AbsoluteWidth <= 0 ? "" : Convert.ToString(AbsoluteWidth);
            xmlWriter.WriteString(aword);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("AbsoluteHeight");
            String ahigh = AbsoluteHeight <= 0 ? "" : Convert.ToString(AbsoluteHeight);
            xmlWriter.WriteString(ahigh);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("YawOffset");
            // Zero and negative offsets are written empty and read back as 0.0, so a yaw of -15
            // does not survive a save and load.
            String yaw = YawOffset <= 0 ? "" : Convert.ToString(YawOffset);
            xmlWriter.WriteString(yaw);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("PitchOffset");
            // Follows the same rule as YawOffset: a negative pitch is lost on a round trip.
            string ptchf = PitchOffset <= 0 ? "" : Convert.ToString(PitchOffset);
            xmlWriter.WriteString(ptchf);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads from XML.
        /// </summary>
        /// <param name="xmlNode">The XML node.</param>
        public override void ReadFromXML(XmlNode xmlNode)
        {

            // Marked dirty before reading, so any node built from older values is rebuilt even if
            // the XML holds no known tags.
            Dirty = true;

            // The common part is read from the same node; the loop below skips tags it does not
            // know, so the common tags pass through unharmed.
            ReadFromXMLCommon(xmlNode);

            foreach (XmlNode child in xmlNode.ChildNodes) {

                string tagName = child.Name;
                if (tagName.Equals("PointSize")) {
                    // An empty PointSize element has no fallback here, unlike the alignment
                    // values; the result depends on what AnyStringToDouble returns for "".
                    PointSize = global::Module1.AnyStringToDouble(child.InnerText);
                }
                else if (tagName.Equals("TextureFile")) {
                    TextureFile = child.InnerText;
                }
                else if (tagName.Equals("IsVertical")) {
                    const string kIntegralValue = "true";
                    // Any text other than "true", in any letter case, gives false, and that
                    // includes an empty element.
                    string stringValue = child.InnerText.ToLower();
                    IsVertical = stringValue == kIntegralValue;
                }
                else if (tagName.Equals("IsHorizontal")) {
                    const string kIntegralValue = "true";
                    string stringValue = child.InnerText.ToLower();
                    IsHorizontal = stringValue == kIntegralValue;
                }
                else if (tagName.Equals("IsInWorldUnits")) {
                    const string kIntegralValue = "true";
                    string stringValue = child.InnerText.ToLower();
                    IsInWorldUnits = stringValue == kIntegralValue;
                }
                else if (tagName.Equals("ScreenAlign")) {
                    const string kIntegralValue = "true";
                    string stringValue = child.InnerText.ToLower();
                    ScreenAlign = stringValue == kIntegralValue;
                }
                else if (tagName.Equals("CameraAlign")) {
                    const string kIntegralValue = "true";
                    string stringValue = child.InnerText.ToLower();
                    CameraAlign = stringValue == kIntegralValue;
                }
                else if (tagName.Equals("VerticalAlign")) {
                    // An empty element falls back to the Reset default of 0.5, which keeps
                    // vertical alignment unchanged for files written without a value.
                    VerticalAlign = String.Empty == child.InnerText ? 0.5 : global::Module1.AnyStringToDouble(child.InnerText);
                }
                else if (tagName.Equals("HorizontalAlign")) {
                    HorizontalAlign = String.Empty == child.InnerText ? 0.0 : global::Module1.AnyStringToDouble(child.InnerText);
                }
                else if (tagName.Equals("UnitMultiplier")) {
                    UnitMultiplier = String.Empty == child.InnerText ? 1.0 : global::Module1.AnyStringToDouble(child.InnerText);
                }
                else if (tagName.Equals("AbsoluteHeight")) {
                    // An empty element gives -1.0, the "unset" value, not the Reset default of
                    // 5.0.
                    AbsoluteHeight = String.Empty == child.InnerText ? (-1.0) : global::Module1.AnyStringToDouble(child.InnerText);
                }
                else if (tagName.Equals("AbsoluteWidth")) {
                    AbsoluteWidth = String.Empty == child.InnerText ? (-1.0) : global::Module1.AnyStringToDouble(child.InnerText);
                }
                else if (tagName.Equals("YawOffset")) {
                    YawOffset = String.Empty == child.InnerText ? 0.0 : global::Module1.AnyStringToDouble(child.InnerText);
                }
                else if (tagName.Equals("PitchOffset")) {
                    PitchOffset = String.Empty == child.InnerText ? 0.0 : global::Module1.AnyStringToDouble(child.InnerText);
                }
                else
                    continue;
            }
            // Keeps the instance reachable until the whole read has finished.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Paints the thumbnail.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        public override void PaintThumbnail(System.Drawing.Graphics graphics)
        {
            try {
                // The cast below throws for any raster image such as the default .jpg, and the
                // empty catch then leaves the thumbnail blank; only metafiles are drawn.
                Image image = Image.FromFile(TextureFile);
                Metafile metaImage = (Metafile)image;
                // Drawn into a fixed 24 by 24 pixel box, whatever the size of the source image.
                graphics.DrawImage(metaImage, 0, 0, 24, 24);
            } catch (System.Exception) {

            }
        }

        /// <summary>
        /// Gets or sets the size of the point.
        /// </summary>
        /// <value>
        /// The size of the point.
        /// </value>
        public double PointSize { get => m_PointSize; set => m_PointSize = value; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is vertical.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is vertical; otherwise, <c>false</c>.
        /// </value>
        public bool IsVertical { get => m_IsVertical; set => m_IsVertical = value; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is horizontal.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is horizontal; otherwise, <c>false</c>.
        /// </value>
        public bool IsHorizontal { get => m_IsHorizontal; set => m_IsHorizontal = value; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is in world units.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is in world units; otherwise, <c>false</c>.
        /// </value>
        public bool IsInWorldUnits { get => m_IsInWorldUnits; set => m_IsInWorldUnits = value; }

        /// <summary>
        /// Gets or sets a value indicating whether [screen align].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [screen align]; otherwise, <c>false</c>.
        /// </value>
        public bool ScreenAlign { get => m_ScreenAlign; set => m_ScreenAlign = value; }

        /// <summary>
        /// Gets or sets a value indicating whether [camera align].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [camera align]; otherwise, <c>false</c>.
        /// </value>
        public bool CameraAlign { get => m_CameraAlign; set => m_CameraAlign = value; }

        /// <summary>
        /// Gets or sets the name of the texture file.
        /// </summary>
        /// <value>
        /// The name of the texture file.
        /// </value>
        public string TextureFile { get => m_TextureFile; set => m_TextureFile = value; }

        /// <summary>
        /// Gets or sets the vertical align.
        /// </summary>
        /// <value>
        /// The vertical align.
        /// </value>
        public double VerticalAlign { get => m_VerticalAlign; set => m_VerticalAlign = value; }

        /// <summary>
        /// Gets or sets the horizontal align.
        /// </summary>
        /// <value>
        /// The horizontal align.
        /// </value>
        public double HorizontalAlign { get => m_HorizontalAlign; set => m_HorizontalAlign = value; }

        /// <summary>
        /// Gets or sets the unit multiplier.
        /// </summary>
        /// <value>
        /// The unit multiplier.
        /// </value>
        public double UnitMultiplier { get => m_UnitMultiplier; set => m_UnitMultiplier = value; }

        /// <summary>
        /// Gets or sets the width of the absolute.
        /// </summary>
        /// <value>
        /// The width of the absolute.
        /// </value>
        public double AbsoluteWidth { get => m_AbsoluteWidth; set => m_AbsoluteWidth = value; }

        /// <summary>
        /// Gets or sets the height of the absolute.
        /// </summary>
        /// <value>
        /// The height of the absolute.
        /// </value>
        public double AbsoluteHeight { get => m_AbsoluteHeight; set => m_AbsoluteHeight = value; }

        /// <summary>
        /// Gets or sets the yaw offset.
        /// </summary>
        /// <value>
        /// The yaw offset.
        /// </value>
        public double YawOffset { get => m_YawOffset; set => m_YawOffset = value; }

        /// <summary>
        /// Gets or sets the pitch offset.
        /// </summary>
        /// <value>
        /// The pitch offset.
        /// </value>
        public double PitchOffset { get => m_PitchOffset; set => m_PitchOffset = value; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="GeoSuiteLabDataOSGDrawingAttributes"/> is dirty.
        /// </summary>
        /// <value>
        ///   <c>true</c> if dirty; otherwise, <c>false</c>.
        /// </value>
        public bool Dirty { get => m_Dirty; set => m_Dirty = value; }
    }
}
