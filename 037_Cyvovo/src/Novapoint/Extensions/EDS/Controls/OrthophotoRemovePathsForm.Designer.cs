namespace Cyvovo.Novapoint.Extensions.EDS.Controls
{
    partial class OrthophotoRemovePathsForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrthophotoRemovePathsForm));
            this.m_FormPanel = new System.Windows.Forms.Panel();
            this.m_ButtonRemovePath = new System.Windows.Forms.Button();
            this.m_ListBoxSearchPaths = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.m_FormPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_FormPanel
            // 
            this.m_FormPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_FormPanel.Controls.Add(this.m_ButtonRemovePath);
            this.m_FormPanel.Controls.Add(this.m_ListBoxSearchPaths);
            this.m_FormPanel.Controls.Add(this.label1);
            resources.ApplyResources(this.m_FormPanel, "m_FormPanel");
            this.m_FormPanel.Name = "m_FormPanel";
            // 
            // m_ButtonRemovePath
            // 
            resources.ApplyResources(this.m_ButtonRemovePath, "m_ButtonRemovePath");
            this.m_ButtonRemovePath.Name = "m_ButtonRemovePath";
            this.m_ButtonRemovePath.UseVisualStyleBackColor = true;
            this.m_ButtonRemovePath.Click += new System.EventHandler(this.m_ButtonRemovePath_Click);
            // 
            // m_ListBoxSearchPaths
            // 
            this.m_ListBoxSearchPaths.FormattingEnabled = true;
            resources.ApplyResources(this.m_ListBoxSearchPaths, "m_ListBoxSearchPaths");
            this.m_ListBoxSearchPaths.Name = "m_ListBoxSearchPaths";
            this.m_ListBoxSearchPaths.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.m_ListBoxSearchPaths.Click += new System.EventHandler(this.m_ListBoxSearchPaths_Click);
            this.m_ListBoxSearchPaths.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.m_ListBoxSearchPaths_MouseDoubleClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_CancelButton
            // 
            resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.m_CancelButton_Click);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // OrthophotoRemovePathsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_FormPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OrthophotoRemovePathsForm";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.OrthophotoRemoveSourceForm_Load);
            this.m_FormPanel.ResumeLayout(false);
            this.m_FormPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel m_FormPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button m_CancelButton;
        private System.Windows.Forms.ListBox m_ListBoxSearchPaths;
        private System.Windows.Forms.Button m_ButtonRemovePath;
        private System.Windows.Forms.Button button1;
    }
}
