using System;
using System.Drawing;
using System.Windows.Forms;

namespace PriveLiaClassLibrary.Controls
{
    /// <summary>
    /// How scanner data is drawn in the cross section: the interval around the chainage whose points
    /// are shown, and the colours of the points and of the section through the surface.
    /// </summary>
    public class ScannedDataDrawingPropertiesControl : UserControl
    {
        private readonly NumericUpDown m_numInterval = new NumericUpDown();
        private readonly Button m_btnPointsColor = new Button();
        private readonly Button m_btnSectionColor = new Button();

        /// <summary>
        /// Raised when the user changes the interval or a colour.
        /// </summary>
        public event EventHandler Changed;

        public ScannedDataDrawingPropertiesControl()
        {
            m_numInterval.DecimalPlaces = 2;
            m_numInterval.Increment = 0.1M;
            m_numInterval.Maximum = 1000;
            m_numInterval.SetBounds(8, 8, 80, 20);
            m_numInterval.ValueChanged += delegate { OnChanged(); };
            m_btnPointsColor.Text = "Points";
            m_btnPointsColor.SetBounds(100, 8, 80, 23);
            m_btnPointsColor.Click += delegate { PickColor(m_btnPointsColor); };
            m_btnSectionColor.Text = "Section";
            m_btnSectionColor.SetBounds(190, 8, 80, 23);
            m_btnSectionColor.Click += delegate { PickColor(m_btnSectionColor); };
            Controls.Add(m_numInterval);
            Controls.Add(m_btnPointsColor);
            Controls.Add(m_btnSectionColor);
        }

        /// <summary>
        /// The length along the line, around the chainage shown, whose points are drawn.
        /// </summary>
        public double ScannerDataPointIntervalAroundChainage
        {
            get { return (double)m_numInterval.Value; }
            set { m_numInterval.Value = Math.Min(m_numInterval.Maximum, Math.Max(m_numInterval.Minimum, (decimal)value)); }
        }

        public Color PointsColor
        {
            get { return m_btnPointsColor.BackColor; }
            set { m_btnPointsColor.BackColor = value; }
        }

        public Color SectionColor
        {
            get { return m_btnSectionColor.BackColor; }
            set { m_btnSectionColor.BackColor = value; }
        }

        private void PickColor(Button button)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = button.BackColor;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                button.BackColor = dialog.Color;
            }
            OnChanged();
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }
}
