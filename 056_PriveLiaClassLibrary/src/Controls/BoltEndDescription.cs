using System;
using System.Drawing;
using System.Windows.Forms;
using structure;
using static structure.BoltDefinitionsTypes;

namespace PriveLiaClassLibrary.Controls
{
    /// <summary>
    /// The bolt dialog's description of one end of a bolt group's bolts (the rock end or the free
    /// end): the reference surface the end is measured from (the inner profile, the perimeter or a
    /// given distance from the inner profile) and its distance from that surface.
    /// </summary>
    public class BoltEndDescription : UserControl
    {
        public delegate void BoltEndDescriptionChangedHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised when the user chose another reference surface or typed another distance.
        /// </summary>
        public event BoltEndDescriptionChangedHandler BoltEndDescriptionChanged;

        public CNumberTextBox m_txtDistanceFromRefSurface;

        public readonly ComboBox m_cmbReferenceSurface = new ComboBox();

        private readonly Label m_lblEnd = new Label();
        private readonly Label m_lblDistance = new Label();
        private BoltEndType_e m_boltEndType;
        private bool m_setting;

        /// <summary>
        /// The reference surfaces offered, in the order of the choice list.
        /// </summary>
        private static readonly BoltEndReferenceSurfaceType_e[] s_surfaces =
        {
            BoltEndReferenceSurfaceType_e.IPT_BOLT_INNERTUNLPROF,
            BoltEndReferenceSurfaceType_e.IPT_BOLT_PERIMETER,
            BoltEndReferenceSurfaceType_e.IPT_BOLT_SPECIFIED_DIST_FROM_INNERTUNLPROF
        };

        public BoltEndDescription()
        {
            m_lblEnd.SetBounds(0, 3, 120, 20);
            m_cmbReferenceSurface.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cmbReferenceSurface.Items.AddRange(new object[] { "Inner profile", "Perimeter", "Distance from inner profile" });
            m_cmbReferenceSurface.SetBounds(125, 0, 200, 21);
            m_cmbReferenceSurface.SelectedIndexChanged += (sender, e) => OnChanged();
            m_lblDistance.Text = "Distance";
            m_lblDistance.SetBounds(0, 30, 120, 20);
            m_txtDistanceFromRefSurface = new CNumberTextBox { Location = new Point(125, 27), Size = new Size(90, 20) };
            m_txtDistanceFromRefSurface.TextChanged += (sender, e) => OnChanged();
            Controls.AddRange(new Control[] { m_lblEnd, m_cmbReferenceSurface, m_lblDistance, m_txtDistanceFromRefSurface });
            Size = new Size(400, 72);
        }

        /// <summary>
        /// Which end of the bolts this describes; it names the control.
        /// </summary>
        public BoltEndType_e BoltEndType
        {
            get { return m_boltEndType; }
            set
            {
                m_boltEndType = value;
                m_lblEnd.Text = value == BoltEndType_e.BT_BOLT_ROCK_END ? "Rock end" : value == BoltEndType_e.BT_BOLT_FREE_END ? "Free end" : "";
            }
        }

        /// <summary>
        /// Set when the user changed the description; the dialog clears it once it took the change.
        /// </summary>
        public bool HasChanged { get; set; }

        /// <summary>
        /// The bolt group the end belongs to.
        /// </summary>
        public BaseBoltGroup MyBoltGroup { get; set; }

        public BoltEndReferenceSurfaceType_e MyReferenceSurface
        {
            get { return m_cmbReferenceSurface.SelectedIndex < 0 ? BoltEndReferenceSurfaceType_e.BOLTEND_REFERENCE_SURFACE_NONE : s_surfaces[m_cmbReferenceSurface.SelectedIndex]; }
            set { Set(() => m_cmbReferenceSurface.SelectedIndex = Array.IndexOf(s_surfaces, value)); }
        }

        public double MyReferenceSurfaceDistance
        {
            get { return m_txtDistanceFromRefSurface.DoubleValue; }
            set { Set(() => m_txtDistanceFromRefSurface.DoubleValue = value); }
        }

        /// <summary>
        /// The distance typed for the end.
        /// </summary>
        public double DistanceFromReferenceSurface
        {
            get { return m_txtDistanceFromRefSurface.DoubleValue; }
        }

        /// <summary>
        /// A value the dialog shows is no change of the user's.
        /// </summary>
        private void Set(Action set)
        {
            m_setting = true;
            try
            {
                set();
            }
            finally
            {
                m_setting = false;
            }
        }

        private void OnChanged()
        {
            if (m_setting)
                return;
            HasChanged = true;
            BoltEndDescriptionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
