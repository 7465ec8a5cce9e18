using System.ComponentModel;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.ImportExport.DGN
{
    partial class SurfaceSettingControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SurfaceSettingControl));
            m_ReadSurfaceMethodRadioButtonTriangulateAndExplode = new System.Windows.Forms.RadioButton();
            m_ReadSurfaceMethodRadioButtonExplode = new System.Windows.Forms.RadioButton();
            panel4 = new System.Windows.Forms.Panel();
            m_ReadSurfaceMethodRadioButtonTriangulate = new System.Windows.Forms.RadioButton();
            label1 = new System.Windows.Forms.Label();
            textBox1 = new System.Windows.Forms.TextBox();
            panel3 = new System.Windows.Forms.Panel();
            m_SurfaceRadioButtonNo = new System.Windows.Forms.RadioButton();
            m_SurfaceRadioButtonYes = new System.Windows.Forms.RadioButton();
            panel2 = new System.Windows.Forms.Panel();
            label14 = new System.Windows.Forms.Label();
            panel1 = new System.Windows.Forms.Panel();
            m_chkIncludeRuleElement = new System.Windows.Forms.CheckBox();
            panel4.SuspendLayout();
            panel3.SuspendLayout();
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // m_ReadSurfaceMethodRadioButtonTriangulateAndExplode
            // 
            resources.ApplyResources(m_ReadSurfaceMethodRadioButtonTriangulateAndExplode, "m_ReadSurfaceMethodRadioButtonTriangulateAndExplode");
            m_ReadSurfaceMethodRadioButtonTriangulateAndExplode.Name = "m_ReadSurfaceMethodRadioButtonTriangulateAndExplode";
            m_ReadSurfaceMethodRadioButtonTriangulateAndExplode.TabStop = true;
            m_ReadSurfaceMethodRadioButtonTriangulateAndExplode.UseVisualStyleBackColor = true;
            m_ReadSurfaceMethodRadioButtonTriangulateAndExplode.CheckedChanged += new System.EventHandler(OnReadSurfaceMethodChanged);
            // 
            // m_ReadSurfaceMethodRadioButtonExplode
            // 
            resources.ApplyResources(m_ReadSurfaceMethodRadioButtonExplode, "m_ReadSurfaceMethodRadioButtonExplode");
            m_ReadSurfaceMethodRadioButtonExplode.Name = "m_ReadSurfaceMethodRadioButtonExplode";
            m_ReadSurfaceMethodRadioButtonExplode.TabStop = true;
            m_ReadSurfaceMethodRadioButtonExplode.UseVisualStyleBackColor = true;
            m_ReadSurfaceMethodRadioButtonExplode.CheckedChanged += new System.EventHandler(OnReadSurfaceMethodChanged);
            // 
            // panel4
            // 
            panel4.Controls.Add(m_ReadSurfaceMethodRadioButtonTriangulateAndExplode);
            panel4.Controls.Add(m_ReadSurfaceMethodRadioButtonExplode);
            panel4.Controls.Add(m_ReadSurfaceMethodRadioButtonTriangulate);
            resources.ApplyResources(panel4, "panel4");
            panel4.Name = "panel4";
            // 
            // m_ReadSurfaceMethodRadioButtonTriangulate
            // 
            resources.ApplyResources(m_ReadSurfaceMethodRadioButtonTriangulate, "m_ReadSurfaceMethodRadioButtonTriangulate");
            m_ReadSurfaceMethodRadioButtonTriangulate.Name = "m_ReadSurfaceMethodRadioButtonTriangulate";
            m_ReadSurfaceMethodRadioButtonTriangulate.TabStop = true;
            m_ReadSurfaceMethodRadioButtonTriangulate.UseVisualStyleBackColor = true;
            m_ReadSurfaceMethodRadioButtonTriangulate.CheckedChanged += new System.EventHandler(OnReadSurfaceMethodChanged);
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.Name = "label1";
            // 
            // textBox1
            // 
            resources.ApplyResources(textBox1, "textBox1");
            textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBox1.Name = "textBox1";
            // 
            // panel3
            // 
            resources.ApplyResources(panel3, "panel3");
            panel3.BackColor = System.Drawing.SystemColors.InactiveBorder;
            panel3.Controls.Add(label1);
            panel3.Name = "panel3";
            // 
            // m_SurfaceRadioButtonNo
            // 
            resources.ApplyResources(m_SurfaceRadioButtonNo, "m_SurfaceRadioButtonNo");
            m_SurfaceRadioButtonNo.Name = "m_SurfaceRadioButtonNo";
            m_SurfaceRadioButtonNo.TabStop = true;
            m_SurfaceRadioButtonNo.UseVisualStyleBackColor = true;
            // 
            // m_SurfaceRadioButtonYes
            // 
            resources.ApplyResources(m_SurfaceRadioButtonYes, "m_SurfaceRadioButtonYes");
            m_SurfaceRadioButtonYes.Name = "m_SurfaceRadioButtonYes";
            m_SurfaceRadioButtonYes.TabStop = true;
            m_SurfaceRadioButtonYes.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            panel2.Controls.Add(m_SurfaceRadioButtonNo);
            panel2.Controls.Add(m_SurfaceRadioButtonYes);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // label14
            // 
            resources.ApplyResources(label14, "label14");
            label14.BackColor = System.Drawing.Color.Transparent;
            label14.Name = "label14";
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            panel1.Controls.Add(label14);
            panel1.Name = "panel1";
            // 
            // m_chkIncludeRuleElement
            // 
            resources.ApplyResources(m_chkIncludeRuleElement, "m_chkIncludeRuleElement");
            m_chkIncludeRuleElement.Name = "m_chkIncludeRuleElement";
            m_chkIncludeRuleElement.UseVisualStyleBackColor = true;
            // 
            // SurfaceSettingControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.ControlLightLight;
            Controls.Add(m_chkIncludeRuleElement);
            Controls.Add(panel4);
            Controls.Add(textBox1);
            Controls.Add(panel3);
            Controls.Add(panel2);
            Controls.Add(panel1);
            Name = "SurfaceSettingControl";
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton m_ReadSurfaceMethodRadioButtonTriangulateAndExplode;
        private System.Windows.Forms.RadioButton m_ReadSurfaceMethodRadioButtonExplode;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton m_ReadSurfaceMethodRadioButtonTriangulate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton m_SurfaceRadioButtonNo;
        private System.Windows.Forms.RadioButton m_SurfaceRadioButtonYes;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox m_chkIncludeRuleElement;
    }
}
