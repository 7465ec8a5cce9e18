/*
 * Holds the settings for drawing labels along a line: a symbol image path, a label spacing kept as
 * text, sizes for text, markers and symbols, a text gap, one overall colour, a colour and an
 * on/off switch each for vertical and horizontal labels, and an auto-scale switch. A new instance
 * holds only type defaults (null strings, zero sizes, false switches, empty colours) until Reset
 * fills in working values, so callers should call Reset before reading. Properties carry localized
 * names, descriptions and SortedProperty ranks for a property grid. The class-level
 * SubItemConverter presents the whole object as one grid item, and only the text size setter
 * checks its input.
 */
using System.ComponentModel;

namespace Cyvovo.Novapoint.Core.UI
{
    [TypeConverter(typeof(Cyvovo.Core.UI.ObjectRenderSystem.SubItemConverter))]
    public class LineLabelDrawingAttrs
    {
        // Fields
        private string m_LabelsTexture;

        /// <summary>
        /// Spacing is stored as text, not a number; Reset puts "20" here, and the setter takes any
        /// string, null or empty included, without parsing it.
        /// </summary>
        private string m_LabelsDistance;

        /// <summary>
        /// Stays at 1 or more when written through LabelsTextSize, but Reset writes 2 straight to
        /// the field and skips that check.
        /// </summary>
        private double m_LabelsTextSize;

        private double m_LabelsMarkerTextSize;

        private double m_LabelsSymbolSize;

        private double m_LabelsMarkerSize;

        private double m_LabelsTextSpacing;

        private bool m_ShowVerticalLabels;

        private bool m_ShowHorizontalLabels;

        private bool m_AutoScaleLabels;

        // Methods
        public LineLabelDrawingAttrs()
        {
        }

        /// <summary>
        /// Virtual, so a subclass can add its own defaults; it overwrites every field and all three
        /// colours, so calling it again discards any edits made through the properties. The float
        /// literals widen to double exactly, so 0.5f stores 0.5.
        /// </summary>
        public virtual void Reset()
        {
            // A relative path with escaped backslashes, resolved against whatever folder the
            // reading code uses, not against this class.
            this.m_LabelsTexture = "Configuration\\Icons\\symbol_chainage.png";
            this.m_LabelsDistance = "20";
            this.m_LabelsTextSize = 2;
            this.m_LabelsMarkerTextSize = 0.5f;
            this.m_LabelsSymbolSize = 0.5f;
            this.m_LabelsMarkerSize = 1f;
            this.m_LabelsTextSpacing = 0.2;
            // Alpha 255 with zero red, green and blue gives opaque black for the general label
            // colour.
            this.LabelsColor = System.Drawing.Color.FromArgb(255, 0, 0, 0);
            // Vertical labels default to green and horizontal ones to red, and both switches are
            // turned on below.
            this.LabelsVerticalColor = System.Drawing.Color.Green;
            this.LabelsHorizontalColor = System.Drawing.Color.Red;
            this.m_ShowVerticalLabels = true;
            this.m_ShowHorizontalLabels = true;
            // Auto-scaling starts on; the size values above are the ones it would work from.
            this.m_AutoScaleLabels = true;
        }

        // Properties
        [VisualHint.SmartPropertyGrid.SortedProperty(6)]
        [Cyvovo.Core.Configuration.LocalizableDescription("Desc_LabelsTexture", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [Cyvovo.Core.Configuration.LocalizableDisplayName("LabelsTexture", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [Cyvovo.Core.Configuration.LoadFile(Cyvovo.Core.Configuration.LoadFileAttribute.FileType.Image)]
        public string LabelsTexture
        {
            get
            {
                return this.m_LabelsTexture;
            }
            // Stores the path as given, with no check that it names an existing image.
            set
            {
                this.m_LabelsTexture = value;
            }
        }

        [Cyvovo.Core.Configuration.LocalizableDescription("Desc_LabelsDistance", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [Cyvovo.Core.Configuration.LocalizableDisplayName("LabelsDistance", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [VisualHint.SmartPropertyGrid.SortedProperty(2)]
        public string LabelsDistance
        {
            get
            {
                return this.m_LabelsDistance;
            }
            set
            {
                this.m_LabelsDistance = value;
            }
        }

        [Cyvovo.Core.Configuration.LocalizableDescription("Desc_LabelsTextSize", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [VisualHint.SmartPropertyGrid.SortedProperty(4)]
        [Cyvovo.Core.Configuration.LocalizableDisplayName("LabelsTextSize", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public double LabelsTextSize
        {
            get
            {
                return this.m_LabelsTextSize;
            }
            set
            {
                // Clamps small sizes: 0.4, zero or any negative value is stored as 1.0, while 1.5
                // stays 1.5. The float literal 1f compares as 1.0, and a NaN fails the comparison
                // and is stored unchanged.
                if (value < 1f)
                    this.m_LabelsTextSize = 1.0;
                else
                    this.m_LabelsTextSize = value;
            }
        }

        /// <summary>
        /// Unlike its neighbours, this property and LabelsMarkerSize carry no SortedProperty rank,
        /// so they fall outside the ranked order of 1 to 11 used by the others.
        /// </summary>
        [Cyvovo.Core.Configuration.LocalizableDescription("Desc_LabelsMarkerTextSize", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [Cyvovo.Core.Configuration.LocalizableDisplayName("LabelsMarkerTextSize", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public double LabelsMarkerTextSize
        {
            get
            {
                return this.m_LabelsMarkerTextSize;
            }
            // No lower bound here, unlike LabelsTextSize; zero or negative marker text sizes are
            // kept.
            set
            {
                this.m_LabelsMarkerTextSize = value;
            }
        }

        [VisualHint.SmartPropertyGrid.SortedProperty(3)]
        [Cyvovo.Core.Configuration.LocalizableDescription("Desc_LabelsSymbolSize", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [Cyvovo.Core.Configuration.LocalizableDisplayName("LabelsSymbolSize", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public double LabelsSymbolSize
        {
            get
            {
                return this.m_LabelsSymbolSize;
            }
            set
            {
                this.m_LabelsSymbolSize = value;
            }
        }

        [Cyvovo.Core.Configuration.LocalizableDescription("Desc_LabelsMarkerSize", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [Cyvovo.Core.Configuration.LocalizableDisplayName("LabelsMarkerSize", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public double LabelsMarkerSize
        {
            get
            {
                return this.m_LabelsMarkerSize;
            }
            // Any value is accepted, including zero or negative sizes.
            set
            {
                this.m_LabelsMarkerSize = value;
            }
        }

        [Cyvovo.Core.Configuration.LocalizableDescription("Desc_LabelsTextSpacing", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [Cyvovo.Core.Configuration.LocalizableDisplayName("LabelsTextSpacing", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [VisualHint.SmartPropertyGrid.SortedProperty(5)]
        public double LabelsTextSpacing
        {
            get
            {
                return this.m_LabelsTextSpacing;
            }
            // Kept as given; Reset's default of 0.2 is the only value this class supplies.
            set
            {
                this.m_LabelsTextSpacing = value;
            }
        }

        [Cyvovo.Core.Configuration.LocalizableDescription("Desc_LabelsColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [VisualHint.SmartPropertyGrid.SortedProperty(7)]
        [Cyvovo.Core.Configuration.LocalizableDisplayName("LabelsColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public System.Drawing.Color LabelsColor { get; set; }

        /// <summary>
        /// Ranked 10, just before its colour at 11, in the same way as ShowHorizontalLabels at 8
        /// sits before its colour at 9.
        /// </summary>
        [VisualHint.SmartPropertyGrid.SortedProperty(10)]
        [Cyvovo.Core.Configuration.LocalizableDisplayName("ShowVerticalLabels", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [Cyvovo.Core.Configuration.LocalizableDescription("Desc_ShowVerticalLabels", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public bool ShowVerticalLabels
        {
            get
            {
                return this.m_ShowVerticalLabels;
            }
            set
            {
                this.m_ShowVerticalLabels = value;
            }
        }

        [Cyvovo.Core.Configuration.LocalizableDescription("Desc_LabelsVerticalColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [Cyvovo.Core.Configuration.LocalizableDisplayName("LabelsVerticalColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [VisualHint.SmartPropertyGrid.SortedProperty(11)]
        public System.Drawing.Color LabelsVerticalColor { get; set; }

        [VisualHint.SmartPropertyGrid.SortedProperty(8)]
        [Cyvovo.Core.Configuration.LocalizableDescription("Desc_ShowHorizontalLabels", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [Cyvovo.Core.Configuration.LocalizableDisplayName("ShowHorizontalLabels", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public bool ShowHorizontalLabels
        {
            get
            {
                return this.m_ShowHorizontalLabels;
            }
            set
            {
                this.m_ShowHorizontalLabels = value;
            }
        }

        [Cyvovo.Core.Configuration.LocalizableDescription("Desc_LabelsHorizontalColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [VisualHint.SmartPropertyGrid.SortedProperty(9)]
        [Cyvovo.Core.Configuration.LocalizableDisplayName("LabelsHorizontalColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public System.Drawing.Color LabelsHorizontalColor { get; set; }

        /// <summary>
        /// Rank 1 puts the auto-scale switch first among the ranked properties, followed by
        /// distance (2), symbol size (3), text size (4), spacing (5), texture (6) and colour (7).
        /// </summary>
        [Cyvovo.Core.Configuration.LocalizableDescription("Desc_AutoScaleLabels", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [VisualHint.SmartPropertyGrid.SortedProperty(1)]
        [Cyvovo.Core.Configuration.LocalizableDisplayName("AutoScaleLabels", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public bool AutoScaleLabels
        {
            get
            {
                return this.m_AutoScaleLabels;
            }
            set
            {
                this.m_AutoScaleLabels = value;
            }
        }

        // Methods
        public override string ToString()
        {
            // Returns an empty string instead of the inherited type name, so no summary text comes
            // from this object.
            return "";
        }
    }
}
