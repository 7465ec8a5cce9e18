// Stands in for DevExpress: a recent document in a recent-items control.
namespace DevExpress.XtraBars.Ribbon
{
    public class RecentPinItem : RecentItemBase
    {
        private bool m_pinned;

        public string Description { get; set; }

        public System.Drawing.Image Glyph { get; set; }

        public RecentPinItemGlyphAlignment GlyphAlignment { get; set; }

        public RecentPinButtonVisibility PinButtonVisibility { get; set; }

        public RecentAppearances Appearances { get; } = new RecentAppearances();

        public bool PinButtonChecked
        {
            get { return m_pinned; }
            set
            {
                if (m_pinned == value) return;
                m_pinned = value;
                PinButtonCheckedChanged?.Invoke(this, new RecentItemEventArgs(this));
            }
        }

        public event RecentItemEventHandler PinButtonCheckedChanged;

        /// <summary>The document's caption and description, with a pin that flips PinButtonChecked.</summary>
        internal override System.Windows.Forms.Control CreateControl()
        {
            var panel = new System.Windows.Forms.FlowLayoutPanel { AutoSize = true, Margin = Margin };
            var open = new System.Windows.Forms.Button { Text = Caption + (string.IsNullOrEmpty(Description) ? "" : "\n" + Description), AutoSize = true, Image = Glyph, TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText, FlatStyle = System.Windows.Forms.FlatStyle.Flat, TextAlign = System.Drawing.ContentAlignment.TopLeft };
            open.Click += (s, e) => PerformClick();
            // Default and Hovered both show the pin at all times and only Never hides it, whereas
            // DevExpress shows a Hovered pin only under the mouse; GlyphAlignment and Appearances
            // are ignored here.
            var pin = new System.Windows.Forms.CheckBox { Text = "\u25C9", Appearance = System.Windows.Forms.Appearance.Button, AutoSize = true, Checked = PinButtonChecked, Visible = PinButtonVisibility != RecentPinButtonVisibility.Never };
            pin.CheckedChanged += (s, e) => PinButtonChecked = pin.Checked;
            panel.Controls.Add(open);
            panel.Controls.Add(pin);
            return panel;
        }
    }
}
