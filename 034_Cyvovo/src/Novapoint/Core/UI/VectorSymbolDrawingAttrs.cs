/*
 * Holds the settings for drawing a vector symbol: which symbol file to use, its size, rotation,
 * offsets, line style and where on a point or line it is placed. It also reads and writes these
 * settings as XML and paints a thumbnail or preview from the symbol's metafile. ReadFromXML first
 * calls Reset, so any element missing from the XML keeps its default. It reads PlacementObject
 * before Distance and StartOffset, because those two are only read when placement is at a specific
 * distance. WriteToXML writes matching element names and labels, so its output can be read back by
 * ReadFromXML.
 */
using log4net;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI.CadStyles;

namespace Cyvovo.Novapoint.Core.UI
{
    public partial class VectorSymbolDrawingAttrs : DrawingAttrsBase
    {
        /// <summary>
        /// How a point is shown. Only the XML label "Symbol" selects PA_SYMBOL on read; any other
        /// or missing label leaves the PA_CIRCLE default set by Reset.
        /// </summary>
        public enum PresentAsEnum
        {
            PA_SYMBOL,
            PA_CIRCLE
        }

        /// <summary>
        /// Where the symbol is placed on the geometry. The values are distinct powers of two, but
        /// reading and writing treat them one at a time: each value maps to exactly one text label
        /// in the XML.
        /// </summary>
        public enum PlacementObjectEnum
        {
            PO_POINT_ONLY = 0x0,
            PO_LINE_FIRST_POINT = 0x1,
            PO_LINE_LAST_POINT = 0x2,
            PO_LINE_END_POINTS = 0x4,
            PO_LINE_IN_EACH_POINTS = 0x8,
            PO_LINE_MID_POINTS = 0x10,
            PO_LINE_EACH_MID_POINT = 0x20,
            PO_LINE_WITH_A_DISTANCE = 0x40
        }

        /// <summary>
        /// Offsets read from XML. If reading fails, ReadFromXML sets them to 0 instead of letting
        /// the exception propagate.
        /// </summary>
        private double m_offsetX;
        private double m_offsetY;
        private PresentAsEnum m_presentPointAs;
        private PlacementObjectEnum m_placementObject = PlacementObjectEnum.PO_POINT_ONLY;
        /// <summary>
        /// Distance and StartOffset are only read and written when PlacementObject is
        /// PO_LINE_WITH_A_DISTANCE. For any other placement they stay at 0 after ReadFromXML.
        /// </summary>
        private double m_distance;
        private double m_startOffset;
        private double m_rotate;
        private bool m_rotateAlongLine;
        /// <summary>
        /// File name of the symbol, relative to the versioned Styles folder under the temp folder
        /// (see GetSymbolFile). Reset sets it to an empty string.
        /// </summary>
        private string m_symbolName;
        /// <summary>
        /// Written to XML twice, as "Size" and as "Radius". On read, "Radius" comes after "Size",
        /// so when both are present the Radius value wins.
        /// </summary>
        private double m_size;
        private bool m_useGlobalColor;
        /// <summary>
        /// After Reset this is null. It is only set again when a "LineStyle" element loads a style
        /// whose result is not null.
        /// </summary>
        private LineStyleWrapper m_lineStyle;

        [LocalizableDisplayNameAttribute("SymbolName", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [LocalizableDescriptionAttribute("Desc_SymbolName", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [LoadFile(LoadFileAttribute.FileType.Symb)]
        public string SymbolName
        {
            get { return m_symbolName; }
            set { m_symbolName = value; }
        }

        [LocalizableDescriptionAttribute("Desc_Size", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [LocalizableDisplayName("Size", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public double Size
        {
            get { return m_size; }
            set { m_size = value; }
        }

        [LocalizableDescriptionAttribute("Desc_UseGlobalColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [LocalizableDisplayNameAttribute("UseGlobalColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public bool UseGlobalColor
        {
            // U1 marshals the bool as a single byte when it crosses into unmanaged code.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_useGlobalColor; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_useGlobalColor = value; }
        }
        [LocalizableDescriptionAttribute("Desc_OffsetX", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [LocalizableDisplayName("OffsetX", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public double OffsetX
        {
            get { return m_offsetX; }
            set { m_offsetX = value; }
        }

        [LocalizableDisplayName("OffsetY", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [LocalizableDescriptionAttribute("Desc_OffsetY", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public double OffsetY
        {
            get { return m_offsetY; }
            set { m_offsetY = value; }
        }

        [LocalizableDisplayName("PresentPointAs", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [LocalizableDescriptionAttribute("Desc_PresentPointAs", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public PresentAsEnum PresentPointAs
        {
            get { return m_presentPointAs; }
            set { m_presentPointAs = value; }
        }

        [LocalizableDescriptionAttribute("Desc_PlacementObject", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [LocalizableDisplayName("PlacementObject", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public PlacementObjectEnum PlacementObject
        {
            get { return m_placementObject; }
            set { m_placementObject = value; }
        }

        [LocalizableDescriptionAttribute("Desc_DistanceVectorSymbol", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [LocalizableDisplayName("Distance", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public double Distance
        {
            get { return m_distance; }
            set { m_distance = value; }
        }

        [LocalizableDescriptionAttribute("Desc_StartOffset", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [LocalizableDisplayName("StartOffset", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public double StartOffset
        {
            get { return m_startOffset; }
            set { m_startOffset = value; }
        }

        [LocalizableDescriptionAttribute("Desc_LineStyle", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [LocalizableDisplayName("LineStyle", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public LineStyleWrapper LineStyle
        {
            get { return m_lineStyle; }
            set { m_lineStyle = value; }
        }

        [LocalizableDescriptionAttribute("Desc_Rotate", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [LocalizableDisplayName("Rotate", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public double Rotate
        {
            get { return m_rotate; }
            set { m_rotate = value; }
        }

        [LocalizableDisplayNameAttribute("RotateAlongLine", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [LocalizableDescriptionAttribute("Desc_RotateAlongLine", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public bool RotateAlongLine
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_rotateAlongLine; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_rotateAlongLine = value; }
        }

        /// <summary>
        /// Reset sets every field to its default, so a new instance matches one read from an empty
        /// XML node.
        /// </summary>
        public VectorSymbolDrawingAttrs()
        {
            Reset();
        }

        /// <summary>
        /// Besides the shared attributes copied by AssignCommon, only the symbol name and size are
        /// copied. The rotation, offsets, placement, distances, line style and global-colour flag
        /// keep this instance's values. A source of another type copies only the common part.
        /// </summary>
        public override void Assign(DrawingAttributes source)
        {
            base.AssignCommon(source);
            VectorSymbolDrawingAttrs src = source as VectorSymbolDrawingAttrs;
            if (null != src)
            {
                m_symbolName = src.m_symbolName;
                m_size = src.m_size;
            }
        }

        public override void ReadFromXML(XmlNode xmlNode)
        {
            // Reset must come first, because every element below only overwrites a field when its
            // node is present.
            Reset();

            base.ReadFromXMLCommon(xmlNode);

            XmlNode node = xmlNode.SelectSingleNode("PresentPointAs");
            // The comparison ignores case. "Circle" or any other text is not matched, which leaves
            // PA_CIRCLE from Reset in place.
            if (null != node && 0 == string.Compare(node.InnerText.Trim(), "Symbol", true))
            {
                PresentPointAs = PresentAsEnum.PA_SYMBOL;
            }

            node = xmlNode.SelectSingleNode("SymbolName");
            if (null != node)
                m_symbolName = node.InnerText.Trim();

            node = xmlNode.SelectSingleNode("Size");
            // ReadDouble receives the current value as a fallback, here 1.0 from Reset.
            if (null != node)
                m_size = DrawingAttrsBase.ReadDouble(node, m_size);

            node = xmlNode.SelectSingleNode("UseGlobalColor");
            if (null != node)
            {
                // Only the text "false" (in any case) gives false. Anything else, including an
                // empty element, gives true. This matches bool.ToString's "True"/"False" written
                // by WriteToXML.
                int value = string.Compare(node.InnerText.Trim(), "false", true) == 0 ? 0 : 1;
                m_useGlobalColor = value == 0 ? false : true;
            }



            node = xmlNode.SelectSingleNode("Rotate");
            if (null != node)
                this.Rotate = DrawingAttrsBase.ReadDouble(node, Rotate);

            node = xmlNode.SelectSingleNode("RotateAlongLine");
            if (null != node)
            {
                // Same rule as UseGlobalColor: any text other than "false" turns rotation along
                // the line on.
                byte value = string.Compare(node.InnerText.Trim(), "false", true) == 0 ? (byte)0 : (byte)1;
                RotateAlongLine = value == 0 ? false : true;
            }

            node = xmlNode.SelectSingleNode("Radius");
            // Read after "Size", so a "Radius" element overrides it. For example, Size 2 and
            // Radius 3 leave m_size at 3.
            if (null != node)
                m_size = DrawingAttrsBase.ReadDouble(node, m_size);

            node = xmlNode.SelectSingleNode("LineStyle");
            // SetLineStyleDef keeps the current style (null after Reset) when the definition
            // cannot be loaded.
            if (null != node)
                SetLineStyleDef(node.InnerText.Trim());

            node = xmlNode.SelectSingleNode("PlacementObject");
            if (null != node)
            {
                // Labels are matched without regard to case and must equal the strings WriteToXML
                // writes. An unknown label leaves PO_POINT_ONLY from Reset.
                string strPlacementObj = node.InnerText.Trim();

                if (0 == string.Compare(strPlacementObj, "Point only", true))
                {
                    PlacementObject = PlacementObjectEnum.PO_POINT_ONLY;
                }
                else if (0 == string.Compare(strPlacementObj, "Line - First point", true))
                {
                    PlacementObject = PlacementObjectEnum.PO_LINE_FIRST_POINT;
                }
                else if (0 == string.Compare(strPlacementObj, "Line - Last point", true))
                {
                    PlacementObject = PlacementObjectEnum.PO_LINE_LAST_POINT;
                }
                else if (0 == string.Compare(strPlacementObj, "Line - Endpoints", true))
                {
                    PlacementObject = PlacementObjectEnum.PO_LINE_END_POINTS;
                }
                else if (0 == string.Compare(strPlacementObj, "Line - In each point", true))
                {
                    PlacementObject = PlacementObjectEnum.PO_LINE_IN_EACH_POINTS;
                }
                else if (0 == string.Compare(strPlacementObj, "Line - Midpoints", true))
                {
                    PlacementObject = PlacementObjectEnum.PO_LINE_MID_POINTS;
                }
                else if (0 == string.Compare(strPlacementObj, "Line - Each point and midpoints", true))
                {
                    PlacementObject = PlacementObjectEnum.PO_LINE_EACH_MID_POINT;
                }
                else if (0 == string.Compare(strPlacementObj, "Line - With a specific distance", true))
                {
                    PlacementObject = PlacementObjectEnum.PO_LINE_WITH_A_DISTANCE;
                }
            }

            // Depends on PlacementObject having already been read above. Without this order,
            // Distance and StartOffset would never be loaded.
            if (PlacementObject == PlacementObjectEnum.PO_LINE_WITH_A_DISTANCE)
            {
                node = xmlNode.SelectSingleNode("Distance");
                if (null != node)
                    Distance = DrawingAttrsBase.ReadDouble(node, Distance);

                node = xmlNode.SelectSingleNode("StartOffset");
                if (null != node)
                    StartOffset = DrawingAttrsBase.ReadDouble(node, StartOffset);
            }

            // The offsets are the only reads wrapped in try/catch. An exception here resets just
            // that offset to 0 and logs a warning, while exceptions from the earlier reads are not
            // caught in this method.
            try
            {
                node = xmlNode.SelectSingleNode("OffsetX");
                if (null != node)
                    OffsetX = DrawingAttrsBase.ReadDouble(node, OffsetX);
            }
            catch (Exception ex)
            {
                OffsetX = 0;
                ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                logger.WarnFormat("Fail to read OffsetX. Exception {0}.", ex);
            }

            try
            {
                node = xmlNode.SelectSingleNode("OffsetY");
                if (null != node)
                    OffsetY = DrawingAttrsBase.ReadDouble(node, OffsetY);

            }
            catch (Exception ex)
            {
                OffsetY = 0;
                ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                logger.WarnFormat("Fail to read OffsetY. Exception {0}.", ex);
            }


           
        }



        /// <summary>
        /// Some properties are set twice. The values left at the end are PA_CIRCLE, PO_POINT_ONLY,
        /// distances 0, a null line style, rotation 0, no rotation along the line, size 1.0, an
        /// empty symbol name and global colour on.
        /// </summary>
        public override void Reset()
        {
            base.ResetCommon();
            m_symbolName = string.Empty;
            m_size = 1.0;
            m_useGlobalColor = true;
            OffsetX = 0;
            OffsetY = 0;

            PresentPointAs = PresentAsEnum.PA_SYMBOL;
            PlacementObject = PlacementObjectEnum.PO_POINT_ONLY;
            Distance = 0;
            StartOffset = 0;

            LineStyle = new LineStyleWrapper();

            PresentPointAs = PresentAsEnum.PA_CIRCLE;
            PlacementObject = PlacementObjectEnum.PO_POINT_ONLY;
            Distance = 0;
            StartOffset = 0;
            m_lineStyle = null;
            Rotate = 0.0;
            RotateAlongLine = false;
        }

        /// <summary>
        /// Element order differs from the read order, which does not matter because ReadFromXML
        /// looks up each element by name.
        /// </summary>
        public override void WriteToXML(XmlWriter xmlWriter)
        {
            base.WriteToXMLCommon(xmlWriter);

            xmlWriter.WriteElementString("SymbolName", m_symbolName);
            WriteDouble(xmlWriter, "Size", m_size);
            bool bval = m_useGlobalColor;
            xmlWriter.WriteElementString("UseGlobalColor", bval.ToString());
            WriteDouble(xmlWriter, "Rotate", Rotate);

            bool rotateAlongLine = RotateAlongLine;
            xmlWriter.WriteElementString("RotateAlongLine", rotateAlongLine.ToString());
            double d = m_size;
            // Written with double.ToString rather than WriteDouble, unlike Size, which carries the
            // same value.
            xmlWriter.WriteElementString("Radius", d.ToString());

            // No LineStyle element is written when the style is null, which is the state after
            // Reset.
            if (null != LineStyle)
            {
                xmlWriter.WriteElementString("LineStyle", LineStyle.DefineString);
            }

            // A value outside the two enum members writes no PresentPointAs element, so reading it
            // back gives PA_CIRCLE.
            switch (PresentPointAs)
            {
                case PresentAsEnum.PA_SYMBOL:
                    xmlWriter.WriteElementString("PresentPointAs", "Symbol");
                    break;

                case PresentAsEnum.PA_CIRCLE:
                    xmlWriter.WriteElementString("PresentPointAs", "Circle");
                    break;

            }

            switch (PlacementObject)
            {
                case PlacementObjectEnum.PO_POINT_ONLY:
                    xmlWriter.WriteElementString("PlacementObject", "Point only");
                    break;
                case PlacementObjectEnum.PO_LINE_FIRST_POINT:
                    xmlWriter.WriteElementString("PlacementObject", "Line - First point");
                    break;
                case PlacementObjectEnum.PO_LINE_LAST_POINT:
                    xmlWriter.WriteElementString("PlacementObject", "Line - Last point");
                    break;
                case PlacementObjectEnum.PO_LINE_END_POINTS:
                    xmlWriter.WriteElementString("PlacementObject", "Line - Endpoints");
                    break;
                case PlacementObjectEnum.PO_LINE_IN_EACH_POINTS:
                    xmlWriter.WriteElementString("PlacementObject", "Line - In each point");
                    break;
                case PlacementObjectEnum.PO_LINE_MID_POINTS:
                    xmlWriter.WriteElementString("PlacementObject", "Line - Midpoints");
                    break;
                case PlacementObjectEnum.PO_LINE_EACH_MID_POINT:
                    xmlWriter.WriteElementString("PlacementObject", "Line - Each point and midpoints");
                    break;
                // Only this case writes Distance and StartOffset, which matches the condition
                // under which ReadFromXML reads them.
                case PlacementObjectEnum.PO_LINE_WITH_A_DISTANCE:
                    xmlWriter.WriteElementString("PlacementObject", "Line - With a specific distance");
                    WriteDouble(xmlWriter, "Distance", Distance);
                    WriteDouble(xmlWriter, "StartOffset", StartOffset);
                    break;

            }
            WriteDouble(xmlWriter, "OffsetX", OffsetX);
            WriteDouble(xmlWriter, "OffsetY", OffsetY);
        }

        /// <summary>
        /// Draws into a 24×24 box. PaintPreview uses 100×48.
        /// </summary>
        public override void PaintThumbnail(Graphics graphics)
        {
            PaintCommon(graphics, 24, 24);
        }

        /// <summary>
        /// Builds TempFolder\Styles\&lt;application version&gt;\&lt;symbolName&gt;. PaintCommon
        /// builds the same path inline.
        /// </summary>
        public static string GetSymbolFile(string symbolName)
        {
            return NovapointConfiguration.TempFolder + @"\Styles" + @"\" + ApplicationBase.ApplicationVersion.ToString() + @"\" + symbolName;
        }

        public override void PaintPreview(Graphics graphics)
        {
            PaintCommon(graphics, 100, 48);
        }

        /// <summary>
        /// Loads the symbol as a metafile and draws it scaled into a width×height box anchored at
        /// the left edge. Any exception is caught and logged with the path, so a missing or bad
        /// symbol file leaves the graphics unchanged.
        /// </summary>
        public virtual void PaintCommon(Graphics graphics, int width, int height)
        {
            string _path = NovapointConfiguration.TempFolder + @"\Styles" + @"\" + ApplicationBase.ApplicationVersion.ToString() + @"\" + SymbolName;
            try
            {
                // If this returns false, nothing is drawn and no warning is logged.
                if (!UnzipSymbolFile(_path, SymbolName))
                    return;

                Metafile _metaFile = (Metafile)Image.FromFile(_path);

                // Black in the symbol is remapped to the attribute's Color when drawing. Other
                // colours are drawn unchanged.
                ColorMap[] colorMap = new ColorMap[1];
                colorMap[0] = new ColorMap();
                colorMap[0].OldColor = Color.Black;
                colorMap[0].NewColor = Color;
                ImageAttributes imageAttributes = new ImageAttributes();
                imageAttributes.SetRemapTable(colorMap);

                float newHeight;

                // Compares the image aspect ratio with the box ratio. Only an image wider than the
                // box is shrunk in height. For example, a 200×50 metafile in a 24×24 box gives
                // factor 4 > 1, so newHeight = 24 / 4 = 6.
                double imageWidthFactor = (double)_metaFile.Width / (double)_metaFile.Height;

                float boundariesWidth = width;
                float boundariesHeight = height;
                double boundariesWidthFactor = boundariesWidth / boundariesHeight;

                float drawWidth = boundariesWidth;
                float drawHeight = boundariesHeight;

                if (imageWidthFactor > boundariesWidthFactor)
                {
                    // This branch can only apply when the box ratio is below 1, that is, when the
                    // box is taller than it is wide. That is never true for the 24×24 and 100×48
                    // boxes used here.
                    if (imageWidthFactor < 1)
                    {
                        newHeight = (float)((double)boundariesWidth * imageWidthFactor);
                    }
                    else
                    {
                        newHeight = (float)((double)boundariesWidth / imageWidthFactor);
                    }
                    drawHeight = newHeight;
                }

                // The width always stays the full box width. An image narrower than the box ratio
                // is drawn filling the whole box.
                Size s = new Size((int)drawWidth, (int)drawHeight);
                // Centres the image vertically. With the 24-high box and a drawHeight of 6, y = 12
                // − 3 = 9, giving the rectangle (0, 9, 24, 6).
                Point p = new Point(0, (int)((double)height * 0.5 - (double)drawHeight * 0.5));
                Rectangle r = new Rectangle(p, s);

                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                // The source rectangle covers the whole metafile, and imageAttributes applies the
                // black-to-Color remap.
                graphics.DrawImage(_metaFile, r, 0, 0, _metaFile.Width, _metaFile.Height, GraphicsUnit.Pixel, imageAttributes);
            }
            catch (Exception ex)
            {
                ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                logger.WarnFormat("Fail to draw symbol {0}. Exception {1}", _path, ex);
            }
        }

        /// <summary>
        /// Loads a line style from its definition string. A null result leaves m_lineStyle as it
        /// was, so a bad definition does not clear an existing style.
        /// </summary>
        private void SetLineStyleDef(string def)
        {
            LineStyleWrapper tmpLinestyle = ManagedACADStyleLoader.LoadLineStyle(def);
            if (null != tmpLinestyle)
            {
                m_lineStyle = tmpLinestyle;
            }
        }
    }
}
