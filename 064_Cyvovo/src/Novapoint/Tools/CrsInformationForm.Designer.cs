namespace Cyvovo.Novapoint.Tools
{
    partial class CrsInformationForm
    {
        /// <summary>
        /// Variabel för nödvändig designhanterare.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel m_FormPanel;
        private System.Windows.Forms.Label m_HeadingLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label m_informationLabel;
        private System.Windows.Forms.Panel m_changeCrs;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox m_DescriptionTextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox m_TargetVerticalCrs;
        private System.Windows.Forms.TextBox m_TargetHorizontalCrs;
        private System.Windows.Forms.TextBox m_SourceVerticalCrs;
        private System.Windows.Forms.TextBox m_SourceHorizontalCrs;
        private System.Windows.Forms.Button m_OkButton;
        private System.Windows.Forms.Button m_CancelButton;
        private GradientBackgroundUserControl3 m_ChangeCRSButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vindowsformulärsdesigner-genererad kod

        /// <summary>
        /// Fixa för Designer - ändra inte metodens innehåll med kodredigeraren
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CrsInformationForm));
            this.m_FormPanel = new System.Windows.Forms.Panel();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_OkButton = new System.Windows.Forms.Button();
            this.m_TargetVerticalCrs = new System.Windows.Forms.TextBox();
            this.m_TargetHorizontalCrs = new System.Windows.Forms.TextBox();
            this.m_SourceVerticalCrs = new System.Windows.Forms.TextBox();
            this.m_SourceHorizontalCrs = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.m_changeCrs = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_informationLabel = new System.Windows.Forms.Label();
            this.m_HeadingLabel = new System.Windows.Forms.Label();
            this.m_DescriptionTextBox = new System.Windows.Forms.TextBox();
            this.m_FormPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_FormPanel
            // 
            resources.ApplyResources(this.m_FormPanel, "m_FormPanel");
            this.m_FormPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_FormPanel.Controls.Add(this.m_CancelButton);
            this.m_FormPanel.Controls.Add(this.m_OkButton);
            this.m_FormPanel.Controls.Add(this.m_TargetVerticalCrs);
            this.m_FormPanel.Controls.Add(this.m_TargetHorizontalCrs);
            this.m_FormPanel.Controls.Add(this.m_SourceVerticalCrs);
            this.m_FormPanel.Controls.Add(this.m_SourceHorizontalCrs);
            this.m_FormPanel.Controls.Add(this.label7);
            this.m_FormPanel.Controls.Add(this.label6);
            this.m_FormPanel.Controls.Add(this.label4);
            this.m_FormPanel.Controls.Add(this.label5);
            this.m_FormPanel.Controls.Add(this.m_changeCrs);
            this.m_FormPanel.Controls.Add(this.panel1);
            this.m_FormPanel.Controls.Add(this.m_HeadingLabel);
            this.m_FormPanel.Controls.Add(this.m_DescriptionTextBox);
            this.m_FormPanel.Name = "m_FormPanel";
            // 
            // m_CancelButton
            // 
            resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.m_CancelButton_Click);
            // 
            // m_OkButton
            // 
            resources.ApplyResources(this.m_OkButton, "m_OkButton");
            this.m_OkButton.Name = "m_OkButton";
            this.m_OkButton.UseVisualStyleBackColor = true;
            this.m_OkButton.Click += new System.EventHandler(this.m_OkButton_Click);
            // 
            // m_TargetVerticalCrs
            // 
            this.m_TargetVerticalCrs.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_TargetVerticalCrs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_TargetVerticalCrs, "m_TargetVerticalCrs");
            this.m_TargetVerticalCrs.Name = "m_TargetVerticalCrs";
            this.m_TargetVerticalCrs.ReadOnly = true;
            // 
            // m_TargetHorizontalCrs
            // 
            this.m_TargetHorizontalCrs.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_TargetHorizontalCrs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_TargetHorizontalCrs, "m_TargetHorizontalCrs");
            this.m_TargetHorizontalCrs.Name = "m_TargetHorizontalCrs";
            this.m_TargetHorizontalCrs.ReadOnly = true;
            // 
            // m_SourceVerticalCrs
            // 
            this.m_SourceVerticalCrs.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_SourceVerticalCrs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_SourceVerticalCrs, "m_SourceVerticalCrs");
            this.m_SourceVerticalCrs.Name = "m_SourceVerticalCrs";
            this.m_SourceVerticalCrs.ReadOnly = true;
            // 
            // m_SourceHorizontalCrs
            // 
            this.m_SourceHorizontalCrs.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_SourceHorizontalCrs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_SourceHorizontalCrs, "m_SourceHorizontalCrs");
            this.m_SourceHorizontalCrs.Name = "m_SourceHorizontalCrs";
            this.m_SourceHorizontalCrs.ReadOnly = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Name = "label5";
            // 
            // m_changeCrs
            // 
            resources.ApplyResources(this.m_changeCrs, "m_changeCrs");
            this.m_changeCrs.Name = "m_changeCrs";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel1.Controls.Add(this.m_informationLabel);
            this.panel1.Name = "panel1";
            // 
            // m_informationLabel
            // 
            resources.ApplyResources(this.m_informationLabel, "m_informationLabel");
            this.m_informationLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_informationLabel.Name = "m_informationLabel";
            // 
            // m_HeadingLabel
            // 
            resources.ApplyResources(this.m_HeadingLabel, "m_HeadingLabel");
            this.m_HeadingLabel.Name = "m_HeadingLabel";
            // 
            // m_DescriptionTextBox
            // 
            resources.ApplyResources(this.m_DescriptionTextBox, "m_DescriptionTextBox");
            this.m_DescriptionTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_DescriptionTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_DescriptionTextBox.Name = "m_DescriptionTextBox";
            this.m_DescriptionTextBox.ReadOnly = true;
            // 
            // CrsInformationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_FormPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CrsInformationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.NewCrsValidationForm_Load);
            this.m_FormPanel.ResumeLayout(false);
            this.m_FormPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
