using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Cyvovo.Novapoint.Forms
{
    partial class SelectCRSFileForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        #pragma warning disable IDE0044 // Add readonly modifier
        #pragma warning disable IDE1006 // Naming Styles

        private Button m_CancelButton;
        private Button m_OkButton;
        private ImageList imageListThumbs;
        private Panel panel1;
        private Panel panel4;
        private Label label1;
        private ComboBox m_SelectCrsFileComboBox;
        private Button m_BrowseFileButton;
        #pragma warning restore IDE0044 // Add readonly modifier
        #pragma warning restore IDE1006 // Naming Styles

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Cyvovo.Novapoint.Forms.SelectCRSFileForm));
            this.imageListThumbs = new System.Windows.Forms.ImageList(this.components);
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_OkButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.m_BrowseFileButton = new System.Windows.Forms.Button();
            this.m_SelectCrsFileComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageListThumbs
            // 
            this.imageListThumbs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListThumbs.ImageStream")));
            this.imageListThumbs.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListThumbs.Images.SetKeyName(0, "ProjectTemplate_DefaultThumb_64.png");
            // 
            // m_CancelButton
            // 
            resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
            this.m_CancelButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.UseVisualStyleBackColor = false;
            // 
            // m_OkButton
            // 
            resources.ApplyResources(this.m_OkButton, "m_OkButton");
            this.m_OkButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_OkButton.Name = "m_OkButton";
            this.m_OkButton.UseVisualStyleBackColor = false;
            this.m_OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.m_CancelButton);
            this.panel1.Controls.Add(this.m_OkButton);
            this.panel1.Controls.Add(this.panel4);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel4.Controls.Add(this.m_BrowseFileButton);
            this.panel4.Controls.Add(this.m_SelectCrsFileComboBox);
            this.panel4.Controls.Add(this.label1);
            this.panel4.Name = "panel4";
            // 
            // m_BrowseFileButton
            // 
            resources.ApplyResources(this.m_BrowseFileButton, "m_BrowseFileButton");
            this.m_BrowseFileButton.Name = "m_BrowseFileButton";
            this.m_BrowseFileButton.UseVisualStyleBackColor = true;
            this.m_BrowseFileButton.Click += new System.EventHandler(this.m_BrowseFileButton_Click);
            // 
            // m_SelectCrsFileComboBox
            // 
            resources.ApplyResources(this.m_SelectCrsFileComboBox, "m_SelectCrsFileComboBox");
            this.m_SelectCrsFileComboBox.FormattingEnabled = true;
            this.m_SelectCrsFileComboBox.Name = "m_SelectCrsFileComboBox";
            this.m_SelectCrsFileComboBox.SelectedIndexChanged += new System.EventHandler(this.m_SelectCrsFileComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // SelectCRSFileForm
            // 
            this.AcceptButton = this.m_OkButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.m_CancelButton;
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.Name = "SelectCRSFileForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
