namespace Cyvovo.Novapoint.Core.NetworkTools.ClassifyObjects
{
    partial class ClassificationMappingControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ComboBox m_cbCoClassGrp;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox m_cbTag;
        private System.Windows.Forms.Label label2;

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
            this.m_cbCoClassGrp = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_cbTag = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_cbCoClassGrp
            // 
            this.m_cbCoClassGrp.FormattingEnabled = true;
            this.m_cbCoClassGrp.Location = new System.Drawing.Point(293, 36);
            this.m_cbCoClassGrp.Name = "m_cbCoClassGrp";
            this.m_cbCoClassGrp.Size = new System.Drawing.Size(279, 21);
            this.m_cbCoClassGrp.TabIndex = 0;
            this.m_cbCoClassGrp.SelectedIndexChanged += new System.EventHandler(this.m_cbCoClassGrp_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(40, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(132, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Classification Property Set:";
            // 
            // m_cbTag
            // 
            this.m_cbTag.FormattingEnabled = true;
            this.m_cbTag.Location = new System.Drawing.Point(293, 83);
            this.m_cbTag.Name = "m_cbTag";
            this.m_cbTag.Size = new System.Drawing.Size(279, 21);
            this.m_cbTag.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(40, 86);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(165, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Classification Tag in Property Set:";
            // 
            // ClassificationMappingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_cbTag);
            this.Controls.Add(this.m_cbCoClassGrp);
            this.Name = "ClassificationMappingControl";
            this.Size = new System.Drawing.Size(719, 455);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
