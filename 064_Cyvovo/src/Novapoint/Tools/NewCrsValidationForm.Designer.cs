namespace Cyvovo.Novapoint.Tools
{
    partial class NewCrsValidationForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewCrsValidationForm));
            this.m_FormPanel = new System.Windows.Forms.Panel();
            this.m_TargetVerticalCrs = new System.Windows.Forms.TextBox();
            this.m_TargetHorizontalCrs = new System.Windows.Forms.TextBox();
            this.m_SourceVerticalCrs = new System.Windows.Forms.TextBox();
            this.m_SourceHorizontalCrs = new System.Windows.Forms.TextBox();
            this.m_Option2Panel = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.m_Option3Panel = new System.Windows.Forms.Panel();
            this.m_Option1Panel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_OkButton = new System.Windows.Forms.Button();
            this.m_ReadMoreButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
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
            this.m_FormPanel.Controls.Add(this.m_TargetVerticalCrs);
            this.m_FormPanel.Controls.Add(this.m_TargetHorizontalCrs);
            this.m_FormPanel.Controls.Add(this.m_SourceVerticalCrs);
            this.m_FormPanel.Controls.Add(this.m_SourceHorizontalCrs);
            this.m_FormPanel.Controls.Add(this.m_Option2Panel);
            this.m_FormPanel.Controls.Add(this.label7);
            this.m_FormPanel.Controls.Add(this.label6);
            this.m_FormPanel.Controls.Add(this.label4);
            this.m_FormPanel.Controls.Add(this.label5);
            this.m_FormPanel.Controls.Add(this.m_Option3Panel);
            this.m_FormPanel.Controls.Add(this.m_Option1Panel);
            this.m_FormPanel.Controls.Add(this.panel1);
            this.m_FormPanel.Controls.Add(this.m_HeadingLabel);
            this.m_FormPanel.Controls.Add(this.m_DescriptionTextBox);
            this.m_FormPanel.Name = "m_FormPanel";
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
            // m_Option2Panel
            // 
            resources.ApplyResources(this.m_Option2Panel, "m_Option2Panel");
            this.m_Option2Panel.Name = "m_Option2Panel";
            this.m_Option2Panel.Paint += new System.Windows.Forms.PaintEventHandler(this.m_ViewDataFirstPanel_Paint);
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
            // m_Option3Panel
            // 
            resources.ApplyResources(this.m_Option3Panel, "m_Option3Panel");
            this.m_Option3Panel.Name = "m_Option3Panel";
            // 
            // m_Option1Panel
            // 
            resources.ApplyResources(this.m_Option1Panel, "m_Option1Panel");
            this.m_Option1Panel.Name = "m_Option1Panel";
            this.m_Option1Panel.Paint += new System.Windows.Forms.PaintEventHandler(this.m_TransformNowPanel_Paint);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel1.Controls.Add(this.m_OkButton);
            this.panel1.Controls.Add(this.m_ReadMoreButton);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Name = "panel1";
            // 
            // m_OkButton
            // 
            resources.ApplyResources(this.m_OkButton, "m_OkButton");
            this.m_OkButton.Name = "m_OkButton";
            this.m_OkButton.UseVisualStyleBackColor = true;
            this.m_OkButton.Click += new System.EventHandler(this.m_OkButton_Click);
            // 
            // m_ReadMoreButton
            // 
            resources.ApplyResources(this.m_ReadMoreButton, "m_ReadMoreButton");
            this.m_ReadMoreButton.Name = "m_ReadMoreButton";
            this.m_ReadMoreButton.UseVisualStyleBackColor = true;
            this.m_ReadMoreButton.Click += new System.EventHandler(this.m_ReadMoreButton_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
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
            // NewCrsValidationForm
            // 
            this.AcceptButton = this.m_OkButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_FormPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewCrsValidationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.NewCrsValidationForm_Load);
            this.Enter += new System.EventHandler(this.NewCrsValidationForm_Enter);
            this.m_FormPanel.ResumeLayout(false);
            this.m_FormPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel m_FormPanel;
        private System.Windows.Forms.Label m_HeadingLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel m_Option1Panel;
        private System.Windows.Forms.Panel m_Option3Panel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox m_DescriptionTextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel m_Option2Panel;
        private System.Windows.Forms.TextBox m_TargetVerticalCrs;
        private System.Windows.Forms.TextBox m_TargetHorizontalCrs;
        private System.Windows.Forms.TextBox m_SourceVerticalCrs;
        private System.Windows.Forms.TextBox m_SourceHorizontalCrs;
        private System.Windows.Forms.Button m_OkButton;
        private System.Windows.Forms.Button m_ReadMoreButton;
    }
}
