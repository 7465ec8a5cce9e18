using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using PriveLiaClassLibrary.Controls;
using structure;

namespace PriveLiaClassLibrary.Forms
{
    /// <summary>
    /// The cross-section's areas at the canvas's chainage: a scanned data set (and another to
    /// compare it with) cut at the chainage, their areas, how far apart they lie and the areas of
    /// each outside the other. The main window asks for the text again at every chainage while
    /// CalculateCrossSectionArea is ticked; a change of choice is told by AreaCalculationChanged.
    /// </summary>
    public class AreaCalculationForm : Form
    {
        public delegate void AreaCalculationChangedHandler(object sender, EventArgs args);

        public event AreaCalculationChangedHandler AreaCalculationChanged;

        private TunnelCrossSection m_TunnelCrossSection;
        private readonly ComboBox m_cboPrimary;
        private readonly ComboBox m_cboSecondary;
        private readonly CheckBox m_chkCalculate;
        private readonly TextBox m_txtResult;

        public AreaCalculationForm()
        {
            SuspendLayout();
            Label lblPrimary = new Label { Text = "Scanned data", Location = new Point(12, 15), AutoSize = true };
            m_cboPrimary = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 12), Width = 200 };
            Label lblSecondary = new Label { Text = "Compare with", Location = new Point(12, 42), AutoSize = true };
            m_cboSecondary = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 39), Width = 200 };
            m_chkCalculate = new CheckBox { Text = "Calculate cross-section area", Location = new Point(12, 68), AutoSize = true, Checked = true };
            m_txtResult = new TextBox { Location = new Point(12, 94), Size = new Size(308, 160), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            m_cboPrimary.SelectedIndexChanged += (sender, e) => Recalculate();
            m_cboSecondary.SelectedIndexChanged += (sender, e) => Recalculate();
            m_chkCalculate.CheckedChanged += (sender, e) => Recalculate();
            ClientSize = new Size(332, 266);
            Controls.AddRange(new Control[] { lblPrimary, m_cboPrimary, lblSecondary, m_cboSecondary, m_chkCalculate, m_txtResult });
            Text = "Area calculation";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        /// <summary>
        /// Lists the scanned data sets of the canvas's reference line and shows the areas at its
        /// chainage.
        /// </summary>
        public void Init(TunnelCrossSection tunnelCrossSection)
        {
            m_TunnelCrossSection = tunnelCrossSection;
            m_cboPrimary.Items.Clear();
            m_cboSecondary.Items.Clear();
            m_cboSecondary.Items.Add("None");
            foreach (ScannedData data in ScannedDataSets())
            {
                string sName = "Scanner " + data.ScannerID.ToString(CultureInfo.CurrentCulture);
                m_cboPrimary.Items.Add(sName);
                m_cboSecondary.Items.Add(sName);
            }
            if (m_cboPrimary.Items.Count > 0)
                m_cboPrimary.SelectedIndex = 0;
            m_cboSecondary.SelectedIndex = 0;
            ResultText = calculateCrossSectionArea(PrimarySelectedDataSetIdx, SecondarySelectedDataSetIdx);
        }

        public bool CalculateCrossSectionArea
        {
            get { return m_chkCalculate.Checked; }
        }

        public string ResultText
        {
            get { return m_txtResult.Text; }
            set { m_txtResult.Text = value; }
        }

        /// <summary>The chosen scanned data set; -1 with none.</summary>
        public int PrimarySelectedDataSetIdx
        {
            get { return m_cboPrimary.SelectedIndex; }
        }

        /// <summary>The scanned data set compared with; -1 with none.</summary>
        public int SecondarySelectedDataSetIdx
        {
            get { return m_cboSecondary.SelectedIndex - 1; }
        }

        /// <summary>
        /// The areas at the canvas's chainage of the scanned data sets at the given places of the
        /// reference line's list (the second -1 for none), as text.
        /// </summary>
        public string calculateCrossSectionArea(int iPrimary, int iSecondary)
        {
            List<ScannedData> sets = ScannedDataSets();
            if (iPrimary < 0 || iPrimary >= sets.Count)
                return "No scanned data";
            ScannedData primary = sets[iPrimary];
            ScannedData secondary = iSecondary >= 0 && iSecondary < sets.Count ? sets[iSecondary] : null;
            using (AreaCalculationResult result = new AreaCalculationResult())
            {
                // Without a second set the first is compared with itself; only its own values are shown.
                primary.CalculateResults(m_TunnelCrossSection.CurrentChainageNo, secondary ?? primary, 0, 0, result);
                StringBuilder text = new StringBuilder();
                text.AppendFormat(CultureInfo.CurrentCulture, "Chainage: {0:0.000}\r\n", m_TunnelCrossSection.CurrentChainageNo);
                text.Append(result.IsFragmentedScannedProfile1 ? "Scanned profile is fragmented\r\n" : string.Format(CultureInfo.CurrentCulture, "Scanned area: {0:0.000} m2\r\n", result.PrimaryScannedProfileArea));
                if (secondary != null)
                {
                    text.Append(result.IsFragmentedScannedProfile2 ? "Compared profile is fragmented\r\n" : string.Format(CultureInfo.CurrentCulture, "Compared area: {0:0.000} m2\r\n", result.SecondaryScannedProfileArea));
                    text.AppendFormat(CultureInfo.CurrentCulture, "Area outside compared: {0:0.000} m2\r\n", result.AreaPrimaryOutsideSecondary);
                    text.AppendFormat(CultureInfo.CurrentCulture, "Area of compared outside: {0:0.000} m2\r\n", result.AreaSecondaryOutsidePrimary);
                    text.AppendFormat(CultureInfo.CurrentCulture, "Distance min/avg/max: {0:0.000} / {1:0.000} / {2:0.000} m\r\n", result.MinDistance, result.AverageDistance, result.MaxDistance);
                }
                return text.ToString();
            }
        }

        private List<ScannedData> ScannedDataSets()
        {
            if (m_TunnelCrossSection == null || m_TunnelCrossSection.RefLine == null)
                return new List<ScannedData>();
            return m_TunnelCrossSection.RefLine.GetAllScannedData(false);
        }

        private void Recalculate()
        {
            if (m_TunnelCrossSection == null)
                return;
            if (CalculateCrossSectionArea)
                ResultText = calculateCrossSectionArea(PrimarySelectedDataSetIdx, SecondarySelectedDataSetIdx);
            if (AreaCalculationChanged != null)
                AreaCalculationChanged(this, EventArgs.Empty);
        }
    }
}
