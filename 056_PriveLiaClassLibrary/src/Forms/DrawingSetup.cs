using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;
using Novapoint.Environment.Wrapper;
using PriveLiaClassLibrary.Controls;
using structure;

namespace PriveLiaClassLibrary.Forms
{
    /// <summary>
    /// What the cross-section canvas shows: one switch for each kind of item it can draw, and the
    /// text size every drawing shares (kept for the user). Each change is made on the canvas's
    /// drawing attributes at once and told by DrawingAttributeChanged.
    /// </summary>
    public class DrawingSetup : Form
    {
        public delegate void DrawingAttributeChangedHandler(object sender, EventArgs args);

        public event DrawingAttributeChangedHandler DrawingAttributeChanged;

        private const string TextSizeValueName = "TextSizeAdjustmentIndex";

        private readonly BaseDrawAtt m_DrawAtt;
        private readonly FlowLayoutPanel m_pnlSwitches;
        private readonly ComboBox m_cboTextSize;

        public DrawingSetup(TunnelCrossSection tunnelCrossSection, int iMode, ref BaseDrawAtt drawAtt)
        {
            m_DrawAtt = drawAtt;
            SuspendLayout();
            Label lblTextSize = new Label { Text = "Text size", Location = new Point(12, 15), AutoSize = true };
            m_cboTextSize = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 12), Width = 120 };
            for (int i = 0; i <= BaseDrawAtt.GetGlobalTextSizeDefaultIndex() * 2; i++)
                m_cboTextSize.Items.Add((i - BaseDrawAtt.GetGlobalTextSizeDefaultIndex()).ToString("+0;-0;0", CultureInfo.CurrentCulture));
            m_cboTextSize.SelectedIndex = Math.Min(m_cboTextSize.Items.Count - 1, BaseDrawAtt.GetGlobalTextSizeAdjustmentIndex());
            m_cboTextSize.SelectedIndexChanged += TextSizeChanged;
            m_pnlSwitches = new FlowLayoutPanel { Location = new Point(12, 44), Size = new Size(260, 330), FlowDirection = FlowDirection.TopDown, AutoScroll = true, WrapContents = false };
            AddSwitch("Perimeter", m_DrawAtt.GetShowPerimeter, m_DrawAtt.SetShowPerimeter);
            AddSwitch("Inner profile", m_DrawAtt.GetShowInnerProfile, m_DrawAtt.SetShowInnerProfile);
            AddSwitch("Theoretical base", m_DrawAtt.GetShowTheoreticalBase, m_DrawAtt.SetShowTheoreticalBase);
            AddSwitch("Designed base", m_DrawAtt.GetShowDesignedBase, m_DrawAtt.SetShowDesignedBase);
            AddSwitch("Free space", m_DrawAtt.GetShowFreeSpace, m_DrawAtt.SetShowFreeSpace);
            AddSwitch("Pavement", m_DrawAtt.GetShowPavement, m_DrawAtt.SetShowPavement);
            AddSwitch("Road profile", m_DrawAtt.GetShowRoadProfile, m_DrawAtt.SetShowRoadProfile);
            AddSwitch("Reference line", m_DrawAtt.GetShowReferenceLine, m_DrawAtt.SetShowReferenceLine);
            AddSwitch("Bolts", m_DrawAtt.GetShowBolts, m_DrawAtt.SetShowBolts);
            AddSwitch("Radius", m_DrawAtt.GetShowRadius, m_DrawAtt.SetShowRadius);
            AddSwitch("Surface edge point numbers", m_DrawAtt.GetShowSurfaceEdgesPointNo, m_DrawAtt.SetShowSurfaceEdgesPointNo);
            AddSwitch("Coordinates", m_DrawAtt.GetShowCoord, m_DrawAtt.SetShowCoord);
            AddSwitch("Grid", m_DrawAtt.GetShowGrid, m_DrawAtt.SetShowGrid);
            AddSwitch("Legend", m_DrawAtt.GetShowLegend, m_DrawAtt.SetShowLegend);
            AddSwitch("Scanned data points", m_DrawAtt.GetShowScannedDataPoints, m_DrawAtt.SetShowScannedDataPoints);
            AddSwitch("Scanned data profile", m_DrawAtt.GetShowScannedDataProfile, m_DrawAtt.SetShowScannedDataProfile);
            AddSwitch("Scanned area", m_DrawAtt.GetShowScannedArea, m_DrawAtt.SetShowScannedArea);
            AddSwitch("Scanned distance", m_DrawAtt.GetShowScannedDistance, m_DrawAtt.SetShowScannedDistance);
            AddSwitch("LandXML overlay", m_DrawAtt.GetShowLandXMLOverlay, m_DrawAtt.SetShowLandXMLOverlay);
            Button btnClose = new Button { Text = "Close", Location = new Point(197, 384), DialogResult = DialogResult.Cancel };
            btnClose.Click += (sender, e) => Close();
            ClientSize = new Size(284, 419);
            Controls.AddRange(new Control[] { lblTextSize, m_cboTextSize, m_pnlSwitches, btnClose });
            CancelButton = btnClose;
            Text = "Drawing setup";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        /// <summary>
        /// Only the text size is offered (the plan drawing chooses what it shows elsewhere).
        /// </summary>
        public bool OnlyTextSize
        {
            get { return !m_pnlSwitches.Visible; }
            set { m_pnlSwitches.Visible = !value; }
        }

        /// <summary>
        /// Takes the text size the user chose last (kept under the tunnel registry key) for every
        /// drawing.
        /// </summary>
        public static void LoadTextSizeAdjustment()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(NpEnviro.GetRegistryKey() + @"\Tunnel"))
            {
                object value = key == null ? null : key.GetValue(TextSizeValueName);
                if (value is int)
                    BaseDrawAtt.SetGlobalTextSizeAdjustmentIndex((int)value);
            }
        }

        private static void StoreTextSizeAdjustment()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(NpEnviro.GetRegistryKey() + @"\Tunnel"))
                key.SetValue(TextSizeValueName, BaseDrawAtt.GetGlobalTextSizeAdjustmentIndex(), RegistryValueKind.DWord);
        }

        private void AddSwitch(string sText, Func<bool> getShow, Action<bool> setShow)
        {
            CheckBox chkSwitch = new CheckBox { Text = sText, Checked = getShow(), AutoSize = true };
            chkSwitch.CheckedChanged += (sender, e) =>
            {
                setShow(chkSwitch.Checked);
                RaiseDrawingAttributeChanged();
            };
            m_pnlSwitches.Controls.Add(chkSwitch);
        }

        private void TextSizeChanged(object sender, EventArgs e)
        {
            BaseDrawAtt.SetGlobalTextSizeAdjustmentIndex(m_cboTextSize.SelectedIndex);
            StoreTextSizeAdjustment();
            RaiseDrawingAttributeChanged();
        }

        private void RaiseDrawingAttributeChanged()
        {
            if (DrawingAttributeChanged != null)
                DrawingAttributeChanged(this, EventArgs.Empty);
        }
    }
}
