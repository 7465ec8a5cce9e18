namespace Cyvovo.Novapoint.Core.UI
{
    partial class CoordinateSystemSelectionPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        private void InitializeComponent()
        {
            this.m_tglRadioButton = new System.Windows.Forms.RadioButton();
            this.m_epsgRadioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // m_tglRadioButton
            // 
            this.m_tglRadioButton.AutoSize = true;
            this.m_tglRadioButton.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_tglRadioButton.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.m_tglRadioButton.Location = new System.Drawing.Point(3, 10);
            this.m_tglRadioButton.Margin = new System.Windows.Forms.Padding(4);
            this.m_tglRadioButton.Name = "m_tglRadioButton";
            this.m_tglRadioButton.Size = new System.Drawing.Size(53, 23);
            this.m_tglRadioButton.TabIndex = 0;
            this.m_tglRadioButton.TabStop = true;
            this.m_tglRadioButton.Text = "TGL";
            this.m_tglRadioButton.UseVisualStyleBackColor = true;
            this.m_tglRadioButton.CheckedChanged += new System.EventHandler(this.m_tglRadioButton_CheckedChanged);
            // 
            // m_epsgRadioButton
            // 
            this.m_epsgRadioButton.AutoSize = true;
            this.m_epsgRadioButton.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_epsgRadioButton.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.m_epsgRadioButton.Location = new System.Drawing.Point(4, 33);
            this.m_epsgRadioButton.Margin = new System.Windows.Forms.Padding(4);
            this.m_epsgRadioButton.Name = "m_epsgRadioButton";
            this.m_epsgRadioButton.Size = new System.Drawing.Size(62, 23);
            this.m_epsgRadioButton.TabIndex = 1;
            this.m_epsgRadioButton.TabStop = true;
            this.m_epsgRadioButton.Text = "EPSG";
            this.m_epsgRadioButton.UseVisualStyleBackColor = true;
            this.m_epsgRadioButton.CheckedChanged += new System.EventHandler(this.m_epsgRadioButton_CheckedChanged);
            // 
            // CoordinateSystemSelectionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_epsgRadioButton);
            this.Controls.Add(this.m_tglRadioButton);
            this.Name = "CoordinateSystemSelectionPanel";
            this.Size = new System.Drawing.Size(448, 93);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton m_tglRadioButton;
        private System.Windows.Forms.RadioButton m_epsgRadioButton;
    }
}
