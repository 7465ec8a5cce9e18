/*
 * Holds the attributes used to draw a line style and saves them as XML child elements. Colour and
 * the common attributes come from the base class; this class adds scale, line weight, offset,
 * masking mode and the dash pattern. The dash pattern comes from a define string, taken from a
 * LINFileItem when one is set and otherwise from a stored string. refresh turns that string into a
 * LineStyleWrapper through ManagedACADStyleLoader and passes the native style with the current
 * scale to Module1.fsd. The Scale and LINFileStyleItem setters, Assign, Reset, ReadFromXML and
 * every read of LineStyle call refresh. LINFileItem reads .lin files, one item per definition
 * line, and is saved by file and style name only, its definition being looked up again on load.
 */
namespace Cyvovo.Novapoint.Core.UI
{
    using Cyvovo.Core.Configuration;
    using Cyvovo.Core.UI.ObjectRenderSystem;
    using Cyvovo.Novapoint.Core.UI.CadStyles;
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Xml;
    using Cyvovo.Core.Application;

    public class LineStyleDrawingAttrs : DrawingAttrsBase, IDisposable
    {
        private static ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private double m_offset;
        private LineMaskEnum m_masking;
        private double m_width;
        private double m_distance;
        private double m_startOffset;
        private double m_scale;
        private double m_lineWidth;
        /// <summary>
        /// Define string read from the LineStyle element; getPatternString uses it only while
        /// m_LINFileStyleItem is null.
        /// </summary>
        private string m_acadStyle;
        private LINFileItem m_LINFileStyleItem;
        /// <summary>
        /// Result of the last refresh, replaced on every refresh; null when there was no pattern
        /// string or the loader returned null.
        /// </summary>
        private LineStyleWrapper m_LineStyleWrapper;

        public LineStyleDrawingAttrs()
        {
            // Reset sets every field to its default and tries to load the default pattern, so a
            // new instance has a wrapper before any XML is read.
            Reset();
        }

        private void releaseManaged()
        {
        }

        public override void Assign(DrawingAttributes source)
        {
            // Common attributes are copied for any source; the rest are copied only when the
            // source is also a LineStyleDrawingAttrs, otherwise no refresh runs.
            base.AssignCommon(source);
            LineStyleDrawingAttrs item = source as LineStyleDrawingAttrs;
            if (null != item)
            {
                // Only scale, spatial attributes, the define string and the LIN item are copied
                // here; Offset, LineWeight, Masking, Width, Distance and StartOffset keep this
                // object's values.
                m_scale = item.m_scale;
                base.SpatialAttributesToUseInfo = item.SpatialAttributesToUseInfo;
                m_acadStyle = item.m_acadStyle;
                if (item.LINFileStyleItem != null)
                {
                    // The LIN item is copied into a new instance, so later changes to the source's
                    // item do not reach this one; the field is set directly so that refresh runs
                    // once, below.
                    m_LINFileStyleItem = new LINFileItem();
                    m_LINFileStyleItem.Assign(item.LINFileStyleItem);
                }
                else
                {
                    m_LINFileStyleItem = null;
                }
                refresh();
            }
        }

        public override void ReadFromXML(XmlNode xmlNode)
        {
            base.ReadFromXMLCommon(xmlNode);
            // Defaults to None, so XML without a Masking element gives LM_NONE; a text that
            // matches none of the five names leaves Masking as it was.
            string str = "None";
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                string name = node.Name;
                // Unknown child elements are ignored, and element names must match in case.
                if (0 == name.CompareTo("Scale"))
                {
                    Scale = DrawingAttrsBase.ReadDouble(node, Scale);
                }
                else if (0 == name.CompareTo("LineWeight"))
                {
                    LineWeight = DrawingAttrsBase.ReadDouble(node, LineWeight);
                }
                else if (0 == name.CompareTo("Width"))
                {
                    Width = DrawingAttrsBase.ReadDouble(node, Width);
                }
                else if (0 == name.CompareTo("Offset"))
                {
                    Offset = DrawingAttrsBase.ReadDouble(node, Offset);
                }
                else if (0 == name.CompareTo("LineStyle"))
                {
                    // Stored in the field without a refresh; the single refresh after the loop
                    // loads whichever of this string and the LIN item is in force.
                    m_acadStyle = node.InnerText;
                }
                else if (0 == name.CompareTo("Masking"))
                {
                    str = node.InnerText;
                }
                else if (0 == name.CompareTo("LINFileItem"))
                {
                    // The setter refreshes with an item whose ACADStyle is still null, so that
                    // refresh finds no pattern; the item's ReadFromXML then looks its definition
                    // up in the LIN file.
                    LINFileStyleItem = new LINFileItem();
                    LINFileStyleItem.ReadFromXML(node);
                }
            }
            // Runs after the loop, so Scale and the LIN item are both in place whatever order
            // their elements appear in.
            refresh();
            // Masking text is matched ignoring case, against the same strings WriteToXML writes.
            if (string.Compare(str, "None", true) == 0)
            {
                Masking = LineMaskEnum.LM_NONE;
            }
            else if (string.Compare(str, "In each point", true) == 0)
            {
                Masking = LineMaskEnum.LM_IN_EACH_POINT;
            }
            else if (string.Compare(str, "Midpoints of lines", true) == 0)
            {
                Masking = LineMaskEnum.LM_MIDPOINTS_OF_LINES;
            }
            else if (string.Compare(str, "In each point and midpoints", true) == 0)
            {
                Masking = LineMaskEnum.LM_IN_EACHPOINT_AND_MIDPOINTS;
            }
            else if (string.Compare(str, "Along line", true) == 0)
            {
                Masking = LineMaskEnum.LM_ALONG_LINE;
            }
            // When masking is on, Width is read again from the Width child, with the current Width
            // passed as the fallback.
            if (LineMaskEnum.LM_NONE != Masking)
            {
                Width = DrawingAttrsBase.ReadDouble(xmlNode.SelectSingleNode("Width"), Width);
            }
            if (LineMaskEnum.LM_ALONG_LINE == Masking)
            {
                // Distance and StartOffset are read only for along-line masking, the one case in
                // which WriteToXML writes them.
                Distance = DrawingAttrsBase.ReadDouble(xmlNode.SelectSingleNode("Distance"), Distance);
                StartOffset = DrawingAttrsBase.ReadDouble(xmlNode.SelectSingleNode("StartOffset"), StartOffset);
            }
        }

        public override void Reset()
        {
            base.ResetCommon();
            Color color = Color.Black;
            base.Color = color;
            m_scale = 1.0;
            m_lineWidth = 1.0;
            Offset = 0.0;
            Masking = LineMaskEnum.LM_NONE;
            Width = 1.0;
            Distance = 0.0;
            StartOffset = 0.0;
            base.SpatialAttributesToUseInfo = new SpatialAttributesToUse();
            m_acadStyle = "1";
            // The setter already refreshes; the final refresh loads the default define string set
            // just above.
            LINFileStyleItem = null;
            refresh();
        }

        public override void WriteToXML(XmlWriter xmlWriter)
        {
            base.WriteToXMLCommon(xmlWriter);
            // Scale, Offset and LineWeight are always written, even at their defaults.
            DrawingAttrsBase.WriteDouble(xmlWriter, "Scale", m_scale);
            DrawingAttrsBase.WriteDouble(xmlWriter, "Offset", Offset);
            DrawingAttrsBase.WriteDouble(xmlWriter, "LineWeight", m_lineWidth);
            // The LineStyle element holds the loaded wrapper's trimmed define string, so when a
            // LIN item is set it is the item's definition rather than m_acadStyle; nothing is
            // written when loading failed.
            LineStyleWrapper lineStyle = m_LineStyleWrapper;
            if (null != lineStyle)
            {
                xmlWriter.WriteElementString("LineStyle", lineStyle.DefineString.Trim());
            }
            // These masking names must stay in step with the strings ReadFromXML matches.
            switch (Masking)
            {
                case LineMaskEnum.LM_NONE:
                    xmlWriter.WriteElementString("Masking", "None");
                    break;

                case LineMaskEnum.LM_IN_EACH_POINT:
                    xmlWriter.WriteElementString("Masking", "In each point");
                    break;

                case LineMaskEnum.LM_MIDPOINTS_OF_LINES:
                    xmlWriter.WriteElementString("Masking", "Midpoints of lines");
                    break;

                case LineMaskEnum.LM_IN_EACHPOINT_AND_MIDPOINTS:
                    xmlWriter.WriteElementString("Masking", "In each point and midpoints");
                    break;

                case LineMaskEnum.LM_ALONG_LINE:
                {
                    xmlWriter.WriteElementString("Masking", "Along line");
                    double distance = Distance;
                    xmlWriter.WriteElementString("Distance", distance.ToString());
                    distance = StartOffset;
                    xmlWriter.WriteElementString("StartOffset", distance.ToString());
                    break;
                }
            }
            // Width is written for any masking other than none, the same condition ReadFromXML
            // uses when reading it back.
            if (LineMaskEnum.LM_NONE != Masking)
            {
                double width = Width;
                xmlWriter.WriteElementString("Width", width.ToString());
            }
            if (null != LINFileStyleItem)
            {
                LINFileStyleItem.WriteToXML(xmlWriter);
            }
            base.SpatialAttributesToUseInfo.WriteToXML(xmlWriter);
        }

        public override void PaintThumbnail(Graphics graphics)
        {
            // Thumbnails are drawn in a 24 by 24 box.
            Paint(graphics, 0x18, 0x18);
        }

        public override void PaintPreview(Graphics graphics)
        {
            // Previews are drawn in a 100 by 48 box.
            Paint(graphics, 100, 0x30);
        }

        /// <summary>
        /// Draws a line across the middle of a box of width by height in the colour, line weight and
        /// dash pattern of the style (one pattern a third of the box wide); a dot is drawn as a short dash.
        /// </summary>
        private void Paint(Graphics graphics, int width, int height)
        {
            LineStyleWrapper lineStyle = LineStyle;
            // The pen width is the line weight, capped at a quarter of the box height and never
            // below 1; for the 48-pixel preview the cap is 12.
            float penWidth = (float)System.Math.Max(1.0, System.Math.Min(m_lineWidth, height / 4.0));
            using (var pen = new Pen(Color, penWidth))
            {
                // With no loaded style, or with one or no dash entries, the line is drawn solid.
                if (null != lineStyle && lineStyle.Dashes.Count > 1)
                {
                    // Entries are summed as absolute values, so negative entries add to the
                    // pattern length too.
                    double patternLength = 0.0;
                    foreach (double dash in lineStyle.Dashes)
                        patternLength += System.Math.Abs(dash);
                    if (patternLength > 0.0)
                    {
                        // The array is padded to an even length: three dashes give four entries,
                        // the last one set to 1.
                        var pattern = new float[lineStyle.Dashes.Count + lineStyle.Dashes.Count % 2];
                        for (int i = 0; i < lineStyle.Dashes.Count; i++)
                            pattern[i] = (float)System.Math.Max(1.0, System.Math.Abs(lineStyle.Dashes[i]) / patternLength * width / 3.0 / penWidth);
                        if (pattern.Length > lineStyle.Dashes.Count)
                            pattern[pattern.Length - 1] = 1.0f;
                        pen.DashPattern = pattern;
                    }
                }
                graphics.DrawLine(pen, 0, height / 2, width, height / 2);
            }
        }

        [LocalizableDescription("Desc_Scale", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"), LocalizableDisplayName("Scale", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public double Scale
        {
            get
            {
                return m_scale;
            }
            set
            {
                m_scale = value;
                // Scale reaches the native style only through refresh, so this setter reloads the
                // pattern.
                refresh();
            }
        }

        [LocalizableDisplayName("LineWeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"), LocalizableDescription("Desc_LineWeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public double LineWeight
        {
            get
            {
                return m_lineWidth;
            }
            set
            {
                // Line weight affects only Paint and the XML; unlike Scale, this setter does not
                // refresh.
                m_lineWidth = value;
            }
        }

        [Browsable(false)]
        public LineStyleWrapper LineStyle
        {
            get
            {
                // Each read calls refresh, reloading the style from the current define string and
                // scale before returning it.
                refresh();
                return m_LineStyleWrapper;
            }
        }

        [LocalizableDisplayName("LINFileItem", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"), LocalizableDescription("Desc_LINFileItem", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public LINFileItem LINFileStyleItem
        {
            get
            {
                return m_LINFileStyleItem;
            }
            set
            {
                // Setting null makes the refresh that follows fall back to m_acadStyle.
                m_LINFileStyleItem = value;
                refresh();
            }
        }

        [LocalizableDisplayName("Offset", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"), LocalizableDescription("Desc_Offset", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public double Offset
        {
            get
            {
                return m_offset;
            }
            // Offset, Masking, Width, Distance and StartOffset are plain stored values; none of
            // their setters refresh the pattern.
            set
            {
                m_offset = value;
            }
        }

        [LocalizableDisplayName("Masking", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"), LocalizableDescription("Desc_Masking", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public LineMaskEnum Masking
        {
            get
            {
                return m_masking;
            }
            set
            {
                m_masking = value;
            }
        }

        [LocalizableDescription("Desc_Width", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"), LocalizableDisplayName("Width", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public double Width
        {
            get
            {
                return m_width;
            }
            set
            {
                m_width = value;
            }
        }

        [LocalizableDisplayName("Distance", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"), LocalizableDescription("Desc_Distance", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public double Distance
        {
            get
            {
                return m_distance;
            }
            set
            {
                m_distance = value;
            }
        }

        [LocalizableDescription("Desc_StartOffset", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"), LocalizableDisplayName("StartOffset", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public double StartOffset
        {
            get
            {
                return m_startOffset;
            }
            set
            {
                m_startOffset = value;
            }
        }

        private unsafe void refresh()
        {
            LineStyleWrapper wrapper;
            CadStyles.LineStyle* nativeLineStyle;
            string patternString = getPatternString();
            if (patternString == null)
            {
                wrapper = null;
            }
            else
            {
                // A null result from the loader is handled the same way as a missing define
                // string.
                wrapper = ManagedACADStyleLoader.LoadLineStyle(patternString);
            }
            m_LineStyleWrapper = wrapper;
            if (null != m_LineStyleWrapper)
            {
                // The native pointer is checked before it is dereferenced, and Module1.fsd is
                // skipped when it is zero.
                IntPtr nativePointer = m_LineStyleWrapper.NativeLineStyle;
                nativeLineStyle = (CadStyles.LineStyle*) nativePointer.ToPointer();
                if (nativeLineStyle != null)
                {
                    // Module1.fsd receives the native style and m_scale on every successful
                    // refresh.
                    global::Module1.fsd(nativeLineStyle, m_scale);
                }
            }
            else
            {
                // Also logged when the define string was null, for example just after a new, empty
                // LINFileItem is set.
                LogManager.GetLogger("LineStyleAttributes").Debug("Can´t load PatternStyle from acadDefine");
            }
        }

        private string getPatternString()
        {
            // A LIN item overrides m_acadStyle even when its ACADStyle is null, in which case
            // refresh gets null.
            if (null != LINFileStyleItem)
            {
                return LINFileStyleItem.ACADStyle;
            }
            return m_acadStyle;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.releaseManaged();
            }
        }

        public sealed override void Dispose()
        {
            // Subclasses extend cleanup by overriding Dispose(bool); finalization is suppressed
            // after it runs.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// One line-type definition from a .lin file: the file it came from, its position among the
        /// definition lines, its header name and description, and the raw definition line as
        /// ACADStyle.
        /// </summary>
        public class LINFileItem
        {
            public string FileName;
            public int ItemIndex;
            public string Name;
            public string Description;
            public string ACADStyle;

            public LINFileItem()
            {
                Reset();
            }

            public virtual void Assign(LINFileItem source)
            {
                FileName = source.FileName;
                ItemIndex = source.ItemIndex;
                Name = source.Name;
                Description = source.Description;
                ACADStyle = source.ACADStyle;
            }

            public virtual void ReadFromXML(XmlNode xmlNode)
            {
                string file = null;
                string name = null;
                foreach (XmlNode node in xmlNode.ChildNodes)
                {
                    string str3 = node.Name;
                    if (0 == str3.CompareTo("LINFile"))
                    {
                        // Only the file and style name are read; the definition and index are
                        // filled in by Refresh from the file itself.
                        file = node.InnerText;
                    }
                    else if (0 == str3.CompareTo("LINStyleName"))
                    {
                        name = node.InnerText;
                    }
                }
                FileName = file;
                Name = name;
                Refresh();
            }

            public void Refresh()
            {
                // Reloads the whole file and copies the first entry whose Name equals this Name,
                // including its resolved FileName and ItemIndex; if the file is missing or no name
                // matches, the fields stay as they were.
                List<LineStyleDrawingAttrs.LINFileItem> list = LoadFile(FileName);
                if (null != list)
                {
                    foreach (LineStyleDrawingAttrs.LINFileItem item in list)
                    {
                        if (item.Name == Name)
                        {
                            Assign(item);
                            return;
                        }
                    }
                }
            }

            public virtual void Reset()
            {
                FileName = null;
                ItemIndex = -1;
                Name = null;
                Description = null;
                ACADStyle = null;
            }

            public virtual void WriteToXML(XmlWriter xmlWriter)
            {
                xmlWriter.WriteStartElement("LINFileItem");
                string file = this.FileName;
                // A file under AppPath is stored relative to it: AppPath + \lin\a.lin becomes
                // \lin\a.lin, and the loop below removes the leading backslashes to give
                // lin\a.lin.
                if ((null != file) && file.StartsWith(EnvironmentBase.AppPath))
                {
                    file = file.Substring(EnvironmentBase.AppPath.Length);
                }
                if ((null != file) && file.StartsWith(@"\"))
                {
                    do
                    {
                        file = file.Substring(1);
                    }
                    while (file.StartsWith(@"\"));
                }
                // If the shortened path does not resolve under AppPath (also when FileName is
                // null), the full FileName is written instead.
                if (!File.Exists(EnvironmentBase.AppPath + @"\" + file))
                {
                    file = FileName;
                }
                DrawingAttrsBase.WriteString(xmlWriter, "LINFile", file);
                DrawingAttrsBase.WriteString(xmlWriter, "LINStyleName", Name);
                xmlWriter.WriteEndElement();
            }

            public override string ToString()
            {
                return Name;
            }

            public static List<LineStyleDrawingAttrs.LINFileItem> LoadFile(string file)
            {
                // The path is tried as given first, then relative to AppPath, which matches the
                // relative form WriteToXML stores.
                if (!File.Exists(file))
                {
                    file = EnvironmentBase.AppPath + @"\" + file;
                }
                if (!File.Exists(file))
                {
                    LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat("LIN file referred by the drawing rule could not be found ({0})", file);
                    return null;
                }
                List<LineStyleDrawingAttrs.LINFileItem> list = new List<LineStyleDrawingAttrs.LINFileItem>();
                using (StreamReader reader = new StreamReader(file))
                {
                    // Splitting on both \n and \r with empty entries removed reads LF and CRLF
                    // files alike, without producing blank lines.
                    string[] strArray = reader.ReadToEnd().Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
                    string str = null;
                    string description = null;
                    int num = 0;
                    foreach (string str3 in strArray)
                    {
                        // Lines starting with ; are comments.
                        if (str3.StartsWith(";"))
                        {
                            continue;
                        }
                        if (str3.StartsWith("*"))
                        {
                            // A header such as *DASHED,Dashed __ __ gives the name DASHED and the
                            // description Dashed __ __; a header with more than one comma splits
                            // into more parts, and its description is dropped.
                            string[] strArray2 = str3.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            str = strArray2[0];
                            if (str.StartsWith("*"))
                            {
                                str = str.Substring(1);
                            }
                            description = (strArray2.Length == 2) ? strArray2[1] : null;
                        }
                        else
                        {
                            // Every other line becomes an item under the most recent header, with
                            // ACADStyle set to the raw line and ItemIndex counting definition
                            // lines from 0 across the whole file; lines before any header get a
                            // null Name.
                            LineStyleDrawingAttrs.LINFileItem item = new LineStyleDrawingAttrs.LINFileItem {
                                FileName = file,
                                Name = str,
                                Description = description,
                                ItemIndex = num++,
                                ACADStyle = str3
                            };
                            list.Add(item);
                        }
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Stored in XML as the text names WriteToXML writes, not as numbers.
        /// </summary>
        public enum LineMaskEnum
        {
            LM_NONE,
            LM_IN_EACH_POINT,
            LM_MIDPOINTS_OF_LINES,
            LM_IN_EACHPOINT_AND_MIDPOINTS,
            LM_ALONG_LINE
        }
    }
}
