namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    partial class LandUsePlanMediumControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LandUsePlanMediumControl));
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.m_ComboBox_Medium = new System.Windows.Forms.ComboBox();
            this.m_CheckBox_VerticalLevel = new System.Windows.Forms.CheckBox();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel2.Controls.Add(this.label3);
            this.panel2.Name = "panel2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // m_ComboBox_Medium
            // 
            resources.ApplyResources(this.m_ComboBox_Medium, "m_ComboBox_Medium");
            this.m_ComboBox_Medium.FormattingEnabled = true;
            this.m_ComboBox_Medium.Name = "m_ComboBox_Medium";
            // 
            // m_CheckBox_VerticalLevel
            // 
            resources.ApplyResources(this.m_CheckBox_VerticalLevel, "m_CheckBox_VerticalLevel");
            this.m_CheckBox_VerticalLevel.Name = "m_CheckBox_VerticalLevel";
            this.m_CheckBox_VerticalLevel.UseVisualStyleBackColor = true;
            this.m_CheckBox_VerticalLevel.CheckedChanged += new System.EventHandler(this.m_CheckBox_VerticalLevel_CheckedChanged);
            // 
            // LandUsePlanMediumControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.m_CheckBox_VerticalLevel);
            this.Controls.Add(this.m_ComboBox_Medium);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel2);
            this.Name = "LandUsePlanMediumControl";
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private LandUsePlanMediumOptions m_options;
        private Cyvovo.Novapoint.Core.QuadriAttributeType m_valueList;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox m_ComboBox_Medium;
        private System.Windows.Forms.CheckBox m_CheckBox_VerticalLevel;
    }
}
