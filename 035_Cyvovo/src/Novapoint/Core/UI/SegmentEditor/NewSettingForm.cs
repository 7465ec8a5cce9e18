/*
 * Asks for a setting name and closes with OK only when the name is non-blank and not already
 * taken. The constructor decides which uniqueness check applies. A predicate supplied by the
 * caller is used first; otherwise the keys of LinkSeqSettingManager settings are checked, or
 * FeatureEditorSettingManager settings when the form is built for feature-view settings. On
 * failure, the message appears in the red label and the text is selected for retyping. Callers
 * read SettingName after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public class NewSettingForm : Form
    {
        /// <summary>
        /// Chooses the feature-editor store for the duplicate check. It is ignored whenever
        /// m_validate is set.
        /// </summary>
        private bool m_bForFeatureViewSetting = false;

        /// <summary>
        /// Returns true when the name is acceptable, and takes precedence over both built-in
        /// stores.
        /// </summary>
        private Func<string, bool> m_validate = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_txtName;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnOk;
        private System.Windows.Forms.Label m_lblMsg;
        private IContainer components = null;

        public NewSettingForm(bool bForFeatureViewSetting)
        {
            InitializeComponent();
            m_bForFeatureViewSetting = bForFeatureViewSetting;
        }

        public NewSettingForm(Func<string, bool> validate)
        {
            InitializeComponent();
            this.m_validate = validate;
            m_bForFeatureViewSetting = false;
        }

        /// <summary>
        /// Reads and writes the text box directly, so a value set before ShowDialog appears as the
        /// suggested name.
        /// </summary>
        public string SettingName
        {
            get { return m_txtName.Text; }
            set { m_txtName.Text = value; }
        }

        /// <summary>
        /// The OK button has no DialogResult of its own, so the dialog stays open until validation
        /// passes. Because it is also the AcceptButton, pressing Enter runs the same checks.
        /// </summary>
        private void m_btnOk_Click(object sender, EventArgs e)
        {
            string tipMsg = null;

            if (this.m_validate != null)
            {
                // Blank names are rejected first, so the predicate never receives an empty or
                // whitespace-only name.
                if (String.IsNullOrWhiteSpace(m_txtName.Text))
                    tipMsg = Properties.Resources.SettingNameInvalid;
                else if (!this.m_validate(m_txtName.Text))
                    tipMsg = Properties.Resources.SettingNameExists;
            }
            else if (!m_bForFeatureViewSetting)
            {
                if (String.IsNullOrWhiteSpace(m_txtName.Text))
                    tipMsg = Properties.Resources.SettingNameInvalid;
                else if (LinkSeqSettingManager.Instance.Settings.ContainsKey(m_txtName.Text))
                    tipMsg = Properties.Resources.SettingNameExists;
            }
            else
            {
                if (String.IsNullOrWhiteSpace(m_txtName.Text))
                    tipMsg = Properties.Resources.SettingNameInvalid;
                else if (UI.SegmentEditor.FeatureEditor.FeatureEditorSettingManager.Ins.Settings.ContainsKey(m_txtName.Text))
                    tipMsg = Properties.Resources.SettingNameExists;
            }

            if (tipMsg != null)
            {
                m_lblMsg.Text = tipMsg;
                m_txtName.SelectAll();
                m_txtName.Focus();
            }
            else
                DialogResult = DialogResult.OK;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NewSettingForm));
            this.label1 = new System.Windows.Forms.Label();
            this.m_txtName = new System.Windows.Forms.TextBox();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.m_lblMsg = new System.Windows.Forms.Label();
            this.SuspendLayout();
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.m_txtName, "m_txtName");
            this.m_txtName.Name = "m_txtName";
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.m_btnOk, "m_btnOk");
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
            this.m_lblMsg.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.m_lblMsg, "m_lblMsg");
            this.m_lblMsg.Name = "m_lblMsg";
            this.AcceptButton = this.m_btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_txtName);
            this.Controls.Add(this.m_lblMsg);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewSettingForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
