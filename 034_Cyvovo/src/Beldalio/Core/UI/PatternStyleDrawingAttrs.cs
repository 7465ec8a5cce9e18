/*
 * Holds the hatch-pattern settings of a drawing style (rotation, origin, spacing, scale and line
 * weight) and keeps a PatternStyleWrapper built from them. Every property setter, Reset and Assign
 * rebuild the wrapper by formatting the values into a define string and passing it to
 * ManagedACADStyleLoader. ReadFromXML and WriteToXML persist the values as separate elements, plus
 * the wrapper's DefineString. On reading, a stored PatternStyle element takes precedence: the
 * wrapper is loaded from its text, and the leading numbers of that text overwrite the separately
 * read values. PatternStyle is null whenever the loader returns nothing.
 */
using System;
using System.Drawing;
using Cyvovo.Core.UI.ObjectRenderSystem;
using System.Xml;
using System.Globalization;
using Cyvovo.Core.Configuration;
using Cyvovo.Novapoint.Core.UI.CadStyles;
using log4net;
using System.Reflection;

namespace Cyvovo.Beldalio.Core.UI
{
    /// <summary>
    /// Contains attributes shared by all drawing types.
    /// </summary>
    public partial class PatternStyleDrawingAttrs : DrawingAttrsBase, IDisposable
    {
        /// <summary>
        /// Backing fields for the public properties; each property setter writes one of them and
        /// then regenerates the pattern wrapper.
        /// </summary>
        private SpatialAttributesToUse m_SpatialAttributesToUse;
        private double m_xOrigin;
        private double m_yOrigin;
        private double m_xDelta;
        private double m_yDelta;
        private double m_scale;
        private double m_lineWidth;
        private double m_RotationDegrees;

        /// <summary>
        /// Reset fills every field with defaults and builds the initial wrapper, so a new instance
        /// already has a loaded pattern unless the loader returns null.
        /// </summary>
        public PatternStyleDrawingAttrs()
            : base()
        {
            m_PatternStyleWrapper = null;
            Reset();
        }


        private void cleanup() { }

        #region implement

        public override void Assign(DrawingAttributes source)
        {
            base.AssignCommon(source);

            // When the source is not a PatternStyleDrawingAttrs, only AssignCommon runs, and the
            // pattern fields and wrapper stay as they were.
            PatternStyleDrawingAttrs srcAttrs = source as PatternStyleDrawingAttrs;
            if (null != srcAttrs)
            {
                // Fields are copied directly rather than through the setters, so the wrapper is
                // rebuilt once by the call below instead of after each value.
                m_scale = srcAttrs.m_scale;
                m_lineWidth = srcAttrs.m_lineWidth;

                m_RotationDegrees = srcAttrs.m_RotationDegrees;
                m_xOrigin = srcAttrs.m_xOrigin;
                m_yOrigin = srcAttrs.m_yOrigin;

                m_xDelta = srcAttrs.m_xDelta;
                m_yDelta = srcAttrs.m_yDelta;
                updatePatternStyle();
                this.SpatialAttributesToUseInfo = srcAttrs.SpatialAttributesToUseInfo;
                
            }
        }

        /// <summary>
        /// Common attributes are read first, then each pattern value through ReadDouble with the
        /// current field passed as the second argument. The PatternStyle element, if present, is
        /// handled last and can overwrite rotation, origin and deltas.
        /// </summary>
        public override void ReadFromXML(XmlNode xmlNode)
        {
            base.ReadFromXMLCommon(xmlNode);

            m_scale = ReadDouble(xmlNode.SelectSingleNode("Scale"), m_scale);
            m_lineWidth = ReadDouble(xmlNode.SelectSingleNode("LineWeight"), m_lineWidth);

            m_RotationDegrees = ReadDouble(xmlNode.SelectSingleNode("Rotation"), m_RotationDegrees);
            m_xOrigin = ReadDouble(xmlNode.SelectSingleNode("XOrigin"), m_xOrigin);
            m_yOrigin = ReadDouble(xmlNode.SelectSingleNode("YOrigin"), m_yOrigin);
            m_xDelta = ReadDouble(xmlNode.SelectSingleNode("XDelta"), m_xDelta);
            // Unlike the other values, YDelta is passed the constant 0.2 instead of its current
            // field.
            m_yDelta = ReadDouble(xmlNode.SelectSingleNode("YDelta"), 0.2);// ez nem hiba

            XmlNode patternNameNode = xmlNode.SelectSingleNode("PatternStyle");

            // Override pattern style attributes by acadDefine text, which parametrized from user
            // interface and storage to configuration file(or into PowerNode).
            if (null == patternNameNode)
            {
                // Without a stored define, the wrapper is rebuilt from the values just read.
                updatePatternStyle();
            }
            else
            {
                // The wrapper comes straight from the stored text and is not regenerated from the
                // fields after they are parsed below.
                m_PatternStyleWrapper = ManagedACADStyleLoader.LoadPatternStyle(patternNameNode.InnerText);

                // Override pattern style attributes (which above readed from user interface, see
                // "STYLE_PATTERN_ROTATION_STATION_XORIGIN_YORIGIN_XDELTA_YDELTA_INDEX" pattern, 
                // than serialised into configuration file as acadDefile string. 
                //
                string[] stringPatternArrayDefine = patternNameNode.InnerText.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

                if (0 < stringPatternArrayDefine.Length)
                {
                    // Only the first non-empty line is used, split on spaces and commas. Example:
                    // "45, 0,0, 0.2,0.2, 10,-10" gives the tokens 45, 0, 0, 0.2, 0.2, 10 and -10,
                    // read as rotation, x origin, y origin, x delta and y delta; the two scale
                    // tokens are ignored. With fewer tokens, the remaining fields keep their
                    // earlier values. A token that is not an invariant-culture number makes
                    // double.Parse throw.
                    string[] defineAttrs = stringPatternArrayDefine[0].Trim().Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (0 < defineAttrs.Length)
                    {
                        m_RotationDegrees = double.Parse(defineAttrs[0].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)[0], CultureInfo.InvariantCulture);
                    }
                    if (1 < defineAttrs.Length)
                    {
                        m_xOrigin = double.Parse(defineAttrs[1], CultureInfo.InvariantCulture);
                    }
                    if (2 < defineAttrs.Length)
                    {
                        m_yOrigin = double.Parse(defineAttrs[2], CultureInfo.InvariantCulture);
                    }
                    if (3 < defineAttrs.Length)
                    {
                        m_xDelta = double.Parse(defineAttrs[3], CultureInfo.InvariantCulture);
                    }
                    if (4 < defineAttrs.Length)
                    {
                        m_yDelta = double.Parse(defineAttrs[4], CultureInfo.InvariantCulture);
                    }

                    // This check runs whenever the define has a line, so a zero YDelta becomes 10
                    // here, whereas the YDelta setter maps zero to 0.2.
                    if (m_yDelta == 0)
                    {
                        m_yDelta = 10;
                    }
                }
            }
        }

        public override void Reset()
        {
            base.ResetCommon();

            // The colour is set after ResetCommon, so any colour assigned there is replaced by
            // black.
            Color col = Color.Black;
            base.Color = col;

            m_scale = 10d;
            m_lineWidth = 1d;

            m_RotationDegrees = 45;
            m_xOrigin = 0;
            m_yOrigin = 0;
            m_xDelta = 0.2;
            m_yDelta = 0.2;

            SpatialAttributesToUseInfo = new Cyvovo.Core.UI.ObjectRenderSystem.SpatialAttributesToUse();

            // updatePatternStyle then overwrites the wrapper with the loader's result, including
            // null.
            m_PatternStyleWrapper = null;
            updatePatternStyle();
        }

        /// <summary>
        /// Values are written as separate elements under the same names ReadFromXML looks up. The
        /// PatternStyle element is added only when a wrapper exists, and its presence decides which
        /// branch ReadFromXML takes when the data is read back.
        /// </summary>
        public override void WriteToXML(XmlWriter xmlWriter)
        {
            base.WriteToXMLCommon(xmlWriter);

            WriteDouble(xmlWriter, "Scale", m_scale);
            WriteDouble(xmlWriter, "LineWeight", m_lineWidth);


            WriteDouble(xmlWriter, "Rotation", m_RotationDegrees);
            WriteDouble(xmlWriter, "XOrigin", m_xOrigin);
            WriteDouble(xmlWriter, "YOrigin", m_yOrigin);
            WriteDouble(xmlWriter, "XDelta", m_xDelta);
            WriteDouble(xmlWriter, "YDelta", m_yDelta);

            PatternStyleWrapper pSt = m_PatternStyleWrapper;
            if (null != pSt)
            {
                xmlWriter.WriteElementString("PatternStyle", pSt.DefineString);
            }
        }

        #endregion

        /// <summary>
        /// Both paint methods delegate to PaintCommon and differ only in size (24×24 for
        /// thumbnails, 100×48 for previews) and the boolean flag.
        /// </summary>
        public override void PaintThumbnail(Graphics graphics)
        {
            this.PaintCommon(graphics, 24, 24, true);
        }
        public override void PaintPreview(Graphics graphics)
        {
            this.PaintCommon(graphics, 100, 48, false);
        }

        #region properties

        /// <summary>
        /// Property: Rotation.
        /// </summary>
        [LocalizableDisplayName("Rotation", "Beldalio.Core.UI.RenderPlugin", "Cyvovo.Beldalio.Core.UI.RenderPlugin")]
        [LocalizableDescription("Desc_Rotation", "Beldalio.Core.UI.RenderPlugin", "Cyvovo.Beldalio.Core.UI.RenderPlugin")]
            [VisualHint.SmartPropertyGrid.SortedProperty(1)]
        public double Rotation
		{
			get { return m_RotationDegrees; }
			set 
			{ 
				// Every setter follows this pattern: store the value, then regenerate the wrapper.
				// As a result, each change triggers a new load through ManagedACADStyleLoader.
				m_RotationDegrees = value;
                updatePatternStyle();
			}
		}

        /// <summary>
        /// Property: XOrigin.
        /// </summary>
        [LocalizableDescription("Desc_XOrigin", "Beldalio.Core.UI.RenderPlugin", "Cyvovo.Beldalio.Core.UI.RenderPlugin")]
        [LocalizableDisplayName("XOrigin", "Beldalio.Core.UI.RenderPlugin", "Cyvovo.Beldalio.Core.UI.RenderPlugin")]
            [VisualHint.SmartPropertyGrid.SortedProperty(2)]
        [System.ComponentModel.Browsable(false)]
        public double XOrigin
		{
			get { return m_xOrigin; }
			set { 
				m_xOrigin = value;
                updatePatternStyle();
			}
		}

        /// <summary>
        /// Property: YOrigin.
        /// </summary>
        [LocalizableDisplayName("YOrigin", "Beldalio.Core.UI.RenderPlugin", "Cyvovo.Beldalio.Core.UI.RenderPlugin")]
        [LocalizableDescription("Desc_YOrigin", "Beldalio.Core.UI.RenderPlugin", "Cyvovo.Beldalio.Core.UI.RenderPlugin")]
        [System.ComponentModel.Browsable(false)]
            [VisualHint.SmartPropertyGrid.SortedProperty(3)]
        public double YOrigin
		{
			get { return m_yOrigin; }
			set {
				m_yOrigin = value;
                updatePatternStyle();
			}
		}

        /// <summary>
        /// Property: XDelta
        /// </summary>
        [LocalizableDescription("Desc_XDelta", "Beldalio.Core.UI.RenderPlugin", "Cyvovo.Beldalio.Core.UI.RenderPlugin")]
        [LocalizableDisplayName("XDelta", "Beldalio.Core.UI.RenderPlugin", "Cyvovo.Beldalio.Core.UI.RenderPlugin")]
            [VisualHint.SmartPropertyGrid.SortedProperty(4)]
        [System.ComponentModel.Browsable(false)]
        public double XDelta
		{
			get { return m_xDelta; }
			set {
				m_xDelta = value;
                updatePatternStyle();
			}
		}

        
        /// <summary>
        /// Property: YDelta.
        /// </summary>
        [LocalizableDisplayName("VerticalSeparation", "Beldalio.Core.UI.RenderPlugin", "Cyvovo.Beldalio.Core.UI.RenderPlugin")]
        [LocalizableDescription("Desc_VerticalSeparation", "Beldalio.Core.UI.RenderPlugin", "Cyvovo.Beldalio.Core.UI.RenderPlugin")]
            [VisualHint.SmartPropertyGrid.SortedProperty(5)]
        public double YDelta
		{
            get { return m_yDelta; }
            set
            {
                // A zero spacing is replaced by 0.2, the same value Reset uses; the exact
                // comparison also catches negative zero.
                if (0 == value)
                {
                    value = 0.2;
                }

                m_yDelta = value;
                updatePatternStyle();
            }
		}

        /// <summary>
        /// Property: Scale
        /// </summary>
        [System.ComponentModel.Browsable(false)] 
        [LocalizableDisplayName("Scale", "Beldalio.Core.UI.RenderPlugin", "Cyvovo.Beldalio.Core.UI.RenderPlugin")]
        [LocalizableDescription("Desc_Scale", "Beldalio.Core.UI.RenderPlugin", "Cyvovo.Beldalio.Core.UI.RenderPlugin")]
            [VisualHint.SmartPropertyGrid.SortedProperty(6)]
        public double Scale
		{
			get { return m_scale; }
			set { 
                m_scale = value;
                updatePatternStyle();
			}
		}

        /// <summary>
        /// Property: LineWeight
        /// </summary>
        [LocalizableDisplayName("LineWeight", "Beldalio.Core.UI.RenderPlugin", "Cyvovo.Beldalio.Core.UI.RenderPlugin")]
        [LocalizableDescription("Desc_LineWeight", "Beldalio.Core.UI.RenderPlugin", "Cyvovo.Beldalio.Core.UI.RenderPlugin")]
        public double LineWeight
		{
			get { return m_lineWidth; }
			set 
			{ 
				m_lineWidth = value;
                updatePatternStyle();
			}
		}


        /// Property: PatternStyle
        /// <summary>
        /// read-only property is exist to get the full pattern style definition.
        /// </summary>
        [LocalizableDisplayName("PatternStyle", "Beldalio.Core.UI.RenderPlugin", "Cyvovo.Beldalio.Core.UI.RenderPlugin")]
        [LocalizableDescription("Desc_PatternStyle", "Beldalio.Core.UI.RenderPlugin", "Cyvovo.Beldalio.Core.UI.RenderPlugin")]
            [System.ComponentModel.Browsable(false)]
        public PatternStyleWrapper PatternStyle
        {
            // Reflects the last load result and is null when the loader returned nothing.
            get { return m_PatternStyleWrapper; }
        }
        [System.ComponentModel.Browsable(false)]
        public SpatialAttributesToUse SpatialAttributesToUseInfo
        {
            get { return m_SpatialAttributesToUse; }
            set
            {
                m_SpatialAttributesToUse = value;
            }
        }
        /// <summary>
        /// Set by the constructor, Reset, ReadFromXML and updatePatternStyle; no public setter
        /// exists.
        /// </summary>
        PatternStyleWrapper m_PatternStyleWrapper;

        //The compiled style ideally shold be as DrawStylePtr to transfer to ObjectRenderManager.
        private void updatePatternStyle()
        {
            // Formats the values in invariant culture so the decimal separator is always a period.
            // With the defaults the string is "45, 0,0, 0.2,0.2, 10,-10"; Scale appears twice, the
            // second time negated.
            string patternDefine = string.Format(CultureInfo.InvariantCulture, "{0}, {1},{2}, {3},{4}, {5},{6}",
                this.Rotation,
                this.XOrigin,
                this.YOrigin,
                this.XDelta,
                this.YDelta,
                Scale,
                -Scale);
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Debug("acadDefine '" + patternDefine + "'");
            PatternStyleWrapper patternStyleWrapper = ManagedACADStyleLoader.LoadPatternStyle(patternDefine);
            // The result replaces the previous wrapper even when it is null, so a failed load
            // drops the earlier pattern and WriteToXML then omits the PatternStyle element.
            m_PatternStyleWrapper = patternStyleWrapper;

            if (null == patternStyleWrapper)
            {
                LogManager.GetLogger("PatternStyleAttributes").Debug("Can´t load PatternStyle from acadDefine");
            }
        }
        #endregion

        /// <summary>
        /// Nothing beyond the empty cleanup() runs here; the disposing flag only decides whether
        /// cleanup() is called.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                cleanup();
            }
        }

        /// <summary>
        /// Sealed, so subclasses customise disposal through the virtual Dispose(bool) instead.
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
