namespace Cyvovo.Novapoint.Core.UI
{
    partial class DownloadFromServerBinderOptionsPanel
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadFromServerBinderOptionsPanel));
            this.m_CustomPathLabel = new System.Windows.Forms.Label();
            this.m_SelectPathButton = new System.Windows.Forms.Button();
            this.m_ResetToDefaultButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_CustomPathLabel
            // 
            resources.ApplyResources(this.m_CustomPathLabel, "m_CustomPathLabel");
            this.m_CustomPathLabel.Name = "m_CustomPathLabel";
            // 
            // m_SelectPathButton
            // 
            resources.ApplyResources(this.m_SelectPathButton, "m_SelectPathButton");
            this.m_SelectPathButton.Name = "m_SelectPathButton";
            this.m_SelectPathButton.UseVisualStyleBackColor = true;
            this.m_SelectPathButton.Click += new System.EventHandler(this.m_SelectPathButton_Click);
            // 
            // m_ResetToDefaultButton
            // 
            resources.ApplyResources(this.m_ResetToDefaultButton, "m_ResetToDefaultButton");
            this.tableLayoutPanel1.SetColumnSpan(this.m_ResetToDefaultButton, 2);
            this.m_ResetToDefaultButton.Name = "m_ResetToDefaultButton";
            this.m_ResetToDefaultButton.UseVisualStyleBackColor = true;
            this.m_ResetToDefaultButton.Click += new System.EventHandler(this.m_ResetToDefaultButton_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_CustomPathLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBox1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_ResetToDefaultButton, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_SelectPathButton, 3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // textBox1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.textBox1, 2);
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            // 
            // DownloadFromServerBinderOptionsPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DownloadFromServerBinderOptionsPanel";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_CustomPathLabel;
        private System.Windows.Forms.Button m_SelectPathButton;
        private System.Windows.Forms.Button m_ResetToDefaultButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TextBox textBox1;
    }
}
