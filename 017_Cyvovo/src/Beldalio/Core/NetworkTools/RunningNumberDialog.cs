/*
 * Shows a modal dialog that asks for a running number and, when enabled, a side position. The
 * constructor fills the side list only when it is shown. Next closes the dialog with OK only for
 * an integer of at least 1, and Cancel closes it with Cancel. Callers read GetRunningNumber and
 * GetSidePosition after the dialog returns.
 */
using Cyvovo.Novapoint.Core.Network;
using Beldalio.Core.QuadriModel;
using System;
using System.Windows.Forms;
using Cyvovo.Beldalio;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public class RunningNumberDialog : Form
    {
        private System.ComponentModel.IContainer components;
        private Label label1;
        private TextBox m_RunningNumberBox;
        private Button NextButton;
        private Button CancelBtn;
        private ComboBox m_cbSidePos;
        private Label m_lblSidePos;

        public RunningNumberDialog(bool enableSidePos)
        {
            InitializeComponent();

            m_cbSidePos.Visible = enableSidePos;
            m_lblSidePos.Visible = enableSidePos;
            if (enableSidePos)
            {
                // Add returns the new item's index, here 0 for NotDefined, so NotDefined starts as
                // the selection.
                int idx = m_cbSidePos.Items.Add(new SidePositionInfo(QuadriSidePosition.NotDefined));
                m_cbSidePos.Items.Add(new SidePositionInfo(QuadriSidePosition.LeftSide));
                m_cbSidePos.Items.Add(new SidePositionInfo(QuadriSidePosition.MiddlePosition));
                m_cbSidePos.Items.Add(new SidePositionInfo(QuadriSidePosition.RightSide));

                m_cbSidePos.SelectedIndex = idx;
            }
        }

        void OnNext(object sender, EventArgs e)
        {
            int? runningNumber = GetRunningNumber();
            // For text such as "0", "-3" or "abc", DialogResult stays unset and the modal dialog
            // remains open for another entry.
            if ((runningNumber != null) && ((int)runningNumber >= 1))
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Parses the current text on every call, so it returns null for non-integer text but
        /// passes 0 or negatives through unchanged, because only OnNext checks the range.
        /// </summary>
        public int? GetRunningNumber()
        {
            int result;
            if (int.TryParse(m_RunningNumberBox.Text, out result))
            {
                return result;
            }
            else
            {
                return null;
            }
        }

        public QuadriSidePosition GetSidePosition()
        {
            // When the side list is hidden it has no items and SelectedItem is null, so the result
            // falls back to NotDefined.
            SidePositionInfo info = m_cbSidePos.SelectedItem as SidePositionInfo;
            if (info == null)
            {
                return QuadriSidePosition.NotDefined;
            }

            return info.SidePos;
        }

        void OnCancel(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void RunningNumberDialog_Load(object sender, EventArgs e)
        {
            m_RunningNumberBox.Focus();
            // Selecting the whole text lets typed input replace any prefilled number.
            m_RunningNumberBox.SelectAll();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunningNumberDialog));
            this.label1 = new Label();
            this.m_RunningNumberBox = new TextBox();
            this.NextButton = new Button();
            this.CancelBtn = new Button();
            this.m_cbSidePos = new ComboBox();
            this.m_lblSidePos = new Label();
            this.SuspendLayout();
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // m_RunningNumberBox
            //
            resources.ApplyResources(this.m_RunningNumberBox, "m_RunningNumberBox");
            this.m_RunningNumberBox.Name = "m_RunningNumberBox";
            //
            // NextButton
            //
            resources.ApplyResources(this.NextButton, "NextButton");
            this.NextButton.Name = "NextButton";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new EventHandler(this.OnNext);
            //
            // CancelBtn
            //
            resources.ApplyResources(this.CancelBtn, "CancelBtn");
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new EventHandler(this.OnCancel);
            //
            // m_cbSidePos
            //
            this.m_cbSidePos.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_cbSidePos.FormattingEnabled = true;
            resources.ApplyResources(this.m_cbSidePos, "m_cbSidePos");
            this.m_cbSidePos.Name = "m_cbSidePos";
            //
            // m_lblSidePos
            //
            resources.ApplyResources(this.m_lblSidePos, "m_lblSidePos");
            this.m_lblSidePos.Name = "m_lblSidePos";
            //
            // RunningNumberDialog
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_cbSidePos);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.m_RunningNumberBox);
            this.Controls.Add(this.m_lblSidePos);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RunningNumberDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.RunningNumberDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        // Internal structure for representing side position in dialog
        private class SidePositionInfo
        {
            public QuadriSidePosition SidePos;
            public string Name;

            public SidePositionInfo(QuadriSidePosition sidePos)
            {
                SidePos = sidePos;
                string id = sidePos.ToString();
                // The display text is looked up in the resources by the enum member's name, and
                // ToString returns it as the combo item text.
                Name = Cyvovo.Novapoint.Core.NetworkTools.Resources.ResourceManager.GetString(id);
            }
            public override string ToString()
            {
                return Name;
            }
        }

    }
}
