namespace Cyvovo.Novapoint.Forms
{
    partial class MissingCoordinateSystemDatabaseForm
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
            this.m_LinkLabel = new System.Windows.Forms.LinkLabel();
            this.m_OkButton = new System.Windows.Forms.Button();
            this.m_Label = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_LinkLabel
            // 
            this.m_LinkLabel.AutoSize = true;
            this.m_LinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.m_LinkLabel.Location = new System.Drawing.Point(29, 141);
            this.m_LinkLabel.Name = "m_LinkLabel";
            this.m_LinkLabel.Size = new System.Drawing.Size(565, 18);
            this.m_LinkLabel.TabIndex = 1;
            this.m_LinkLabel.TabStop = true;
            this.m_LinkLabel.Tag = "";
            this.m_LinkLabel.Text = "https://docs.example/Downloads/Geodetic-Library-Installation-Guide";
            this.m_LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_LinkLabel_LinkClicked);
            // 
            // m_OkButton
            // 
            this.m_OkButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_OkButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_OkButton.Location = new System.Drawing.Point(291, 202);
            this.m_OkButton.Name = "m_OkButton";
            this.m_OkButton.Size = new System.Drawing.Size(75, 23);
            this.m_OkButton.TabIndex = 0;
            this.m_OkButton.Text = "Ignore";
            this.m_OkButton.UseVisualStyleBackColor = true;
            this.m_OkButton.Click += new System.EventHandler(this.m_OkButton_Click);
            // 
            // m_Label
            // 
            this.m_Label.AutoSize = true;
            this.m_Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.m_Label.Location = new System.Drawing.Point(29, 25);
            this.m_Label.Name = "m_Label";
            this.m_Label.Size = new System.Drawing.Size(38, 18);
            this.m_Label.TabIndex = 3;
            this.m_Label.Text = "label";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.label2.Location = new System.Drawing.Point(29, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(503, 36);
            this.label2.TabIndex = 2;
            this.label2.Text = "Clicking the following link will open a page in your web browser that explains\r\nhow you can download and install the required files:";
            // 
            // MissingCoordinateSystemDatabaseForm
            // 
            this.AcceptButton = this.m_OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.m_OkButton;
            this.ClientSize = new System.Drawing.Size(657, 237);
            this.ControlBox = false;
            this.Controls.Add(this.m_OkButton);
            this.Controls.Add(this.m_LinkLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_Label);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MissingCoordinateSystemDatabaseForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Brimeto Coordinate System Database is missing";
            this.Load += new System.EventHandler(this.MissingCoordinateSystemDatabaseForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.LinkLabel m_LinkLabel;
        private System.Windows.Forms.Button m_OkButton;
        private System.Windows.Forms.Label m_Label;
        private System.Windows.Forms.Label label2;
    }
}
