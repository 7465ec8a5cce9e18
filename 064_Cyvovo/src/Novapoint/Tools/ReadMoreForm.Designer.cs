namespace Cyvovo.Novapoint.Tools
{
    partial class ReadMoreForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReadMoreForm));
            this.m_CloseButton = new System.Windows.Forms.Button();
            this.m_MoreTextPanel = new System.Windows.Forms.Panel();
            this.m_MoreTextBox = new System.Windows.Forms.TextBox();
            this.m_MoreTextPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_CloseButton
            // 
            resources.ApplyResources(this.m_CloseButton, "m_CloseButton");
            this.m_CloseButton.Name = "m_CloseButton";
            this.m_CloseButton.UseVisualStyleBackColor = true;
            this.m_CloseButton.Padding = new System.Windows.Forms.Padding(3);
            this.m_CloseButton.Click += new System.EventHandler(this.m_CloseButton_Click);
            // 
            // m_MoreTextPanel
            // 
            resources.ApplyResources(this.m_MoreTextPanel, "m_MoreTextPanel");
            this.m_MoreTextPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_MoreTextPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_MoreTextPanel.Controls.Add(this.m_MoreTextBox);
            this.m_MoreTextPanel.Name = "m_MoreTextPanel";
            // 
            // m_MoreTextBox
            // 
            resources.ApplyResources(this.m_MoreTextBox, "m_MoreTextBox");
            this.m_MoreTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_MoreTextBox.Name = "m_MoreTextBox";
            // 
            // ReadMoreForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_MoreTextPanel);
            this.Controls.Add(this.m_CloseButton);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReadMoreForm";
            this.ShowIcon = false;
            this.m_MoreTextPanel.ResumeLayout(false);
            this.m_MoreTextPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button m_CloseButton;
        private System.Windows.Forms.Panel m_MoreTextPanel;
        private System.Windows.Forms.TextBox m_MoreTextBox;
    }
}
