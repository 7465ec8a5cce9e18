namespace Cyvovo.Beldalio.Extensions.Design.Controls
{
    partial class VolumeGeneralSettingControl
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
            this.convertToProxyCheckBox = new System.Windows.Forms.CheckBox();
            this.SettingGroupBox = new System.Windows.Forms.GroupBox();
            this.SettingGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // convertToProxyCheckBox
            // 
            this.convertToProxyCheckBox.AutoSize = true;
            this.convertToProxyCheckBox.Location = new System.Drawing.Point(22, 29);
            this.convertToProxyCheckBox.Name = "convertToProxyCheckBox";
            this.convertToProxyCheckBox.Size = new System.Drawing.Size(150, 17);
            this.convertToProxyCheckBox.TabIndex = 0;
            this.convertToProxyCheckBox.Text = "convertToProxyCheckBox";
            this.convertToProxyCheckBox.UseVisualStyleBackColor = true;
            // 
            // SettingGroupBox
            // 
            this.SettingGroupBox.Controls.Add(this.convertToProxyCheckBox);
            this.SettingGroupBox.Location = new System.Drawing.Point(20, 35);
            this.SettingGroupBox.Name = "SettingGroupBox";
            this.SettingGroupBox.Size = new System.Drawing.Size(357, 100);
            this.SettingGroupBox.TabIndex = 1;
            this.SettingGroupBox.TabStop = false;
            // 
            // VolumeGeneralSettingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SettingGroupBox);
            this.Name = "VolumeGeneralSettingControl";
            this.Size = new System.Drawing.Size(543, 547);
            this.SettingGroupBox.ResumeLayout(false);
            this.SettingGroupBox.PerformLayout();
            this.ResumeLayout(false);


        }

        #endregion
    }
}
