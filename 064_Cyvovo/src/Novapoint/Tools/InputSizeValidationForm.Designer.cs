namespace Cyvovo.Novapoint.Tools
{
    partial class InputSizeValidationForm
    {
        /// <summary>
        /// Variabel för nödvändig designhanterare.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel m_FormPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel m_PreviewPanel;
        private System.Windows.Forms.Panel m_ContinuePanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputSizeValidationForm));
            this.m_FormPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.m_PreviewPanel = new System.Windows.Forms.Panel();
            this.m_ContinuePanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.m_FormPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_FormPanel
            // 
            resources.ApplyResources(this.m_FormPanel, "m_FormPanel");
            this.m_FormPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_FormPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_FormPanel.Controls.Add(this.panel1);
            this.m_FormPanel.Controls.Add(this.m_PreviewPanel);
            this.m_FormPanel.Controls.Add(this.m_ContinuePanel);
            this.m_FormPanel.Controls.Add(this.label1);
            this.m_FormPanel.Controls.Add(this.textBox1);
            this.m_FormPanel.Name = "m_FormPanel";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Name = "panel1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // m_PreviewPanel
            // 
            resources.ApplyResources(this.m_PreviewPanel, "m_PreviewPanel");
            this.m_PreviewPanel.Name = "m_PreviewPanel";
            // 
            // m_ContinuePanel
            // 
            resources.ApplyResources(this.m_ContinuePanel, "m_ContinuePanel");
            this.m_ContinuePanel.Name = "m_ContinuePanel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            // 
            // InputSizeValidationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_FormPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputSizeValidationForm";
            this.ShowIcon = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FileValidationHelpRequested);
            this.m_FormPanel.ResumeLayout(false);
            this.m_FormPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
