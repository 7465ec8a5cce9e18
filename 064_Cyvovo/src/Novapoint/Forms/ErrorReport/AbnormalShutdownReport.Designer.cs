namespace Cyvovo.Novapoint.Forms.ErrorReport
{
    partial class AbnormalShutdownReport
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label LabelTitle;
        private System.Windows.Forms.PictureBox ExceptionPictureBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button m_sendReportButton;
        private System.Windows.Forms.Button m_dontSendReportButton;
        private ExDetailsFeedbackUserControl DetailsUserControl;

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
            this.LabelTitle = new System.Windows.Forms.Label();
            this.ExceptionPictureBox = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.m_sendReportButton = new System.Windows.Forms.Button();
            this.m_dontSendReportButton = new System.Windows.Forms.Button();
            this.DetailsUserControl = new Cyvovo.Novapoint.Forms.ErrorReport.ExDetailsFeedbackUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.ExceptionPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelTitle
            // 
            this.LabelTitle.AutoSize = true;
            this.LabelTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.LabelTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LabelTitle.Location = new System.Drawing.Point(115, 19);
            this.LabelTitle.Name = "LabelTitle";
            this.LabelTitle.Size = new System.Drawing.Size(473, 21);
            this.LabelTitle.TabIndex = 4;
            this.LabelTitle.Text = "It looks like the application shut down abnormally last time.";
            // 
            // ExceptionPictureBox
            // 
            this.ExceptionPictureBox.Image = global::Cyvovo.Novapoint.Properties.Resources.embarrassed_100_error;
            this.ExceptionPictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ExceptionPictureBox.Location = new System.Drawing.Point(9, 19);
            this.ExceptionPictureBox.Name = "ExceptionPictureBox";
            this.ExceptionPictureBox.Size = new System.Drawing.Size(100, 100);
            this.ExceptionPictureBox.TabIndex = 5;
            this.ExceptionPictureBox.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(147, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(357, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "By clicking the green button, you help us improve the quality of our product.";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Location = new System.Drawing.Point(466, 193);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(0, 0);
            this.tableLayoutPanel3.TabIndex = 7;
            // 
            // m_sendReportButton
            // 
            this.m_sendReportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_sendReportButton.AutoSize = true;
            this.m_sendReportButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(151)))), ((int)(((byte)(190)))), ((int)(((byte)(70)))));
            this.m_sendReportButton.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold);
            this.m_sendReportButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_sendReportButton.Location = new System.Drawing.Point(341, 251);
            this.m_sendReportButton.Name = "m_sendReportButton";
            this.m_sendReportButton.Padding = new System.Windows.Forms.Padding(10);
            this.m_sendReportButton.Size = new System.Drawing.Size(163, 72);
            this.m_sendReportButton.TabIndex = 0;
            this.m_sendReportButton.Text = "Send Report";
            this.m_sendReportButton.UseVisualStyleBackColor = false;
            this.m_sendReportButton.Click += new System.EventHandler(this.m_sendReportButton_Click);
            // 
            // m_dontSendReportButton
            // 
            this.m_dontSendReportButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_dontSendReportButton.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold);
            this.m_dontSendReportButton.Location = new System.Drawing.Point(150, 251);
            this.m_dontSendReportButton.Name = "m_dontSendReportButton";
            this.m_dontSendReportButton.Size = new System.Drawing.Size(141, 72);
            this.m_dontSendReportButton.TabIndex = 8;
            this.m_dontSendReportButton.Text = "Don\'t Send Report";
            this.m_dontSendReportButton.UseVisualStyleBackColor = true;
            // 
            // DetailsUserControl
            // 
            this.DetailsUserControl.Location = new System.Drawing.Point(119, 118);
            this.DetailsUserControl.Name = "m_detailTextBox";
            this.DetailsUserControl.Size = new System.Drawing.Size(469, 119);
            this.DetailsUserControl.TabIndex = 9;
            // 
            // AbnormalShutdownReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 335);
            this.Controls.Add(this.DetailsUserControl);
            this.Controls.Add(this.m_dontSendReportButton);
            this.Controls.Add(this.m_sendReportButton);
            this.Controls.Add(this.tableLayoutPanel3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LabelTitle);
            this.Controls.Add(this.ExceptionPictureBox);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(636, 335);
            this.TopMost = true;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "AbnormalShutdownReport";
            this.Text = "Application Abnormal Shutdown";
            ((System.ComponentModel.ISupportInitialize)(this.ExceptionPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
