using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Forms
{
    partial class LacOfCRSDisplay
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LacOfCRSDisplay));
            this.m_button_close = new System.Windows.Forms.Button();
            this.m_TextBox_CRSText = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // m_button_close
            // 
            resources.ApplyResources(this.m_button_close, "m_button_close");
            this.m_button_close.Name = "m_button_close";
            this.m_button_close.UseVisualStyleBackColor = true;
            this.m_button_close.Click += new System.EventHandler(this.m_button_close_Click);
            // 
            // m_TextBox_CRSText
            // 
            resources.ApplyResources(this.m_TextBox_CRSText, "m_TextBox_CRSText");
            this.m_TextBox_CRSText.Name = "m_TextBox_CRSText";
            // 
            // LacOfCRSDisplay
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ControlBox = false;
            this.Controls.Add(this.m_TextBox_CRSText);
            this.Controls.Add(this.m_button_close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "LacOfCRSDisplay";
            this.ShowIcon = false;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button m_button_close;
        private System.Windows.Forms.RichTextBox m_TextBox_CRSText;
    }
}
