namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    partial class LandUsePlanIdControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LandUsePlanIdControl));
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.m_TextBox_PlanId = new System.Windows.Forms.TextBox();
            this.m_ComboBox_MunicipalityName = new System.Windows.Forms.ComboBox();
            this.m_ComboBox_MunicipalityNo = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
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
            // m_TextBox_PlanId
            // 
            resources.ApplyResources(this.m_TextBox_PlanId, "m_TextBox_PlanId");
            this.m_TextBox_PlanId.Name = "m_TextBox_PlanId";
            // 
            // m_ComboBox_MunicipalityName
            // 
            resources.ApplyResources(this.m_ComboBox_MunicipalityName, "m_ComboBox_MunicipalityName");
            this.m_ComboBox_MunicipalityName.FormattingEnabled = true;
            this.m_ComboBox_MunicipalityName.Name = "m_ComboBox_MunicipalityName";
            this.m_ComboBox_MunicipalityName.DropDown += new System.EventHandler(this.m_ComboBox_MunicipalityName_DropDown_1);
            this.m_ComboBox_MunicipalityName.SelectedIndexChanged += new System.EventHandler(this.m_ComboBox_MunicipalityName_SelectedIndexChanged);
            // 
            // m_ComboBox_MunicipalityNo
            // 
            this.m_ComboBox_MunicipalityNo.FormattingEnabled = true;
            resources.ApplyResources(this.m_ComboBox_MunicipalityNo, "m_ComboBox_MunicipalityNo");
            this.m_ComboBox_MunicipalityNo.Name = "m_ComboBox_MunicipalityNo";
            this.m_ComboBox_MunicipalityNo.DropDown += new System.EventHandler(this.m_ComboBox_MunicipalityNo_DropDown_1);
            this.m_ComboBox_MunicipalityNo.SelectedIndexChanged += new System.EventHandler(this.m_ComboBox_MunicipalityNo_SelectedIndexChanged);
            this.m_ComboBox_MunicipalityNo.TextChanged += new System.EventHandler(this.m_ComboBox_MunicipalityNo_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel1.Controls.Add(this.label4);
            this.panel1.Name = "panel1";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // LandUsePlanIdControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.m_ComboBox_MunicipalityName);
            this.Controls.Add(this.m_ComboBox_MunicipalityNo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_TextBox_PlanId);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel2);
            this.Name = "LandUsePlanIdControl";
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private LandUsePlanIdOptions m_options;
        private string m_MunicipalityNo;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_TextBox_PlanId;
        private System.Windows.Forms.ComboBox m_ComboBox_MunicipalityName;
        private System.Windows.Forms.ComboBox m_ComboBox_MunicipalityNo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
    }
}
