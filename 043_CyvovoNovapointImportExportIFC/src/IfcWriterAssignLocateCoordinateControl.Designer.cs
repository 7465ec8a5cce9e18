namespace Cyvovo.Novapoint.ImportExport.IFC
{
    partial class IfcWriterAssignLocateCoordinateControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IfcWriterAssignLocateCoordinateControl));

            panel3 = new System.Windows.Forms.Panel();
            label1 = new System.Windows.Forms.Label();
            this.m_txtTrueNorth = new System.Windows.Forms.TextBox();
            label16 = new System.Windows.Forms.Label();
            label14 = new System.Windows.Forms.Label();
            panel1 = new System.Windows.Forms.Panel();
            this.m_txtGZ = new System.Windows.Forms.TextBox();
            this.m_txtGY = new System.Windows.Forms.TextBox();
            m_lblZ = new System.Windows.Forms.Label();
            this.m_txtGX = new System.Windows.Forms.TextBox();
            m_lblY = new System.Windows.Forms.Label();
            m_lblX = new System.Windows.Forms.Label();
            label17 = new System.Windows.Forms.Label();
            textBox1 = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            this.m_txtLX = new System.Windows.Forms.TextBox();
            label6 = new System.Windows.Forms.Label();
            this.m_txtLY = new System.Windows.Forms.TextBox();
            this.m_txtLZ = new System.Windows.Forms.TextBox();
            label7 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            this.m_txtRotAtX = new System.Windows.Forms.TextBox();
            this.m_txtRotAtY = new System.Windows.Forms.TextBox();
            this.m_grpRotateAt = new System.Windows.Forms.GroupBox();
            this.m_radRotDefine = new System.Windows.Forms.RadioButton();
            this.m_radRotUseLocal = new System.Windows.Forms.RadioButton();
            this.m_radRotUseGlobal = new System.Windows.Forms.RadioButton();
            btSelectInPlanWindow = new System.Windows.Forms.Button();
            panel3.SuspendLayout();
            panel1.SuspendLayout();
            this.m_grpRotateAt.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            resources.ApplyResources(panel3, "panel3");
            panel3.BackColor = System.Drawing.SystemColors.InactiveBorder;
            panel3.Controls.Add(label1);
            panel3.Name = "panel3";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.Name = "label1";
            // 
            // m_txtTrueNorth
            // 
            resources.ApplyResources(this.m_txtTrueNorth, "m_txtTrueNorth");
            this.m_txtTrueNorth.Name = "m_txtTrueNorth";
            // 
            // label16
            // 
            resources.ApplyResources(label16, "label16");
            label16.BackColor = System.Drawing.Color.Transparent;
            label16.Name = "label16";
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
            // m_txtGZ
            // 
            resources.ApplyResources(this.m_txtGZ, "m_txtGZ");
            this.m_txtGZ.Name = "m_txtGZ";
            // 
            // m_txtGY
            // 
            resources.ApplyResources(this.m_txtGY, "m_txtGY");
            this.m_txtGY.Name = "m_txtGY";
            // 
            // m_lblZ
            // 
            resources.ApplyResources(m_lblZ, "m_lblZ");
            m_lblZ.BackColor = System.Drawing.Color.Transparent;
            m_lblZ.Name = "m_lblZ";
            // 
            // m_txtGX
            // 
            resources.ApplyResources(this.m_txtGX, "m_txtGX");
            this.m_txtGX.Name = "m_txtGX";
            // 
            // m_lblY
            // 
            resources.ApplyResources(m_lblY, "m_lblY");
            m_lblY.BackColor = System.Drawing.Color.Transparent;
            m_lblY.Name = "m_lblY";
            // 
            // m_lblX
            // 
            resources.ApplyResources(m_lblX, "m_lblX");
            m_lblX.BackColor = System.Drawing.Color.Transparent;
            m_lblX.Name = "m_lblX";
            // 
            // label17
            // 
            resources.ApplyResources(label17, "label17");
            label17.BackColor = System.Drawing.Color.Transparent;
            label17.Name = "label17";
            // 
            // textBox1
            // 
            resources.ApplyResources(textBox1, "textBox1");
            textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBox1.Name = "textBox1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.BackColor = System.Drawing.Color.Transparent;
            label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.BackColor = System.Drawing.Color.Transparent;
            label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.BackColor = System.Drawing.Color.Transparent;
            label5.Name = "label5";
            // 
            // m_txtLX
            // 
            resources.ApplyResources(this.m_txtLX, "m_txtLX");
            this.m_txtLX.Name = "m_txtLX";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.BackColor = System.Drawing.Color.Transparent;
            label6.Name = "label6";
            // 
            // m_txtLY
            // 
            resources.ApplyResources(this.m_txtLY, "m_txtLY");
            this.m_txtLY.Name = "m_txtLY";
            // 
            // m_txtLZ
            // 
            resources.ApplyResources(this.m_txtLZ, "m_txtLZ");
            this.m_txtLZ.Name = "m_txtLZ";
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.BackColor = System.Drawing.Color.Transparent;
            label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.BackColor = System.Drawing.Color.Transparent;
            label8.Name = "label8";
            // 
            // m_txtRotAtX
            // 
            resources.ApplyResources(this.m_txtRotAtX, "m_txtRotAtX");
            this.m_txtRotAtX.Name = "m_txtRotAtX";
            // 
            // m_txtRotAtY
            // 
            resources.ApplyResources(this.m_txtRotAtY, "m_txtRotAtY");
            this.m_txtRotAtY.Name = "m_txtRotAtY";
            // 
            // m_grpRotateAt
            // 
            this.m_grpRotateAt.Controls.Add(this.m_radRotDefine);
            this.m_grpRotateAt.Controls.Add(this.m_radRotUseLocal);
            this.m_grpRotateAt.Controls.Add(this.m_radRotUseGlobal);
            this.m_grpRotateAt.Controls.Add(this.m_txtRotAtY);
            this.m_grpRotateAt.Controls.Add(label7);
            this.m_grpRotateAt.Controls.Add(label8);
            this.m_grpRotateAt.Controls.Add(this.m_txtRotAtX);
            resources.ApplyResources(this.m_grpRotateAt, "m_grpRotateAt");
            this.m_grpRotateAt.Name = "m_grpRotateAt";
            this.m_grpRotateAt.TabStop = false;
            // 
            // m_radRotDefine
            // 
            resources.ApplyResources(this.m_radRotDefine, "m_radRotDefine");
            this.m_radRotDefine.Checked = true;
            this.m_radRotDefine.Name = "m_radRotDefine";
            this.m_radRotDefine.TabStop = true;
            this.m_radRotDefine.UseVisualStyleBackColor = true;
            // 
            // m_radRotUseLocal
            // 
            resources.ApplyResources(this.m_radRotUseLocal, "m_radRotUseLocal");
            this.m_radRotUseLocal.Name = "m_radRotUseLocal";
            this.m_radRotUseLocal.UseVisualStyleBackColor = true;
            // 
            // m_radRotUseGlobal
            // 
            resources.ApplyResources(this.m_radRotUseGlobal, "m_radRotUseGlobal");
            this.m_radRotUseGlobal.Name = "m_radRotUseGlobal";
            this.m_radRotUseGlobal.UseVisualStyleBackColor = true;
            // 
            // btSelectInPlanWindow
            // 
            resources.ApplyResources(btSelectInPlanWindow, "btSelectInPlanWindow");
            btSelectInPlanWindow.Name = "btSelectInPlanWindow";
            btSelectInPlanWindow.UseVisualStyleBackColor = true;
            btSelectInPlanWindow.Click += new System.EventHandler(this.OnSelectOnPlanWindow);
            // 
            // IfcWriterAssignLocateCoordinateControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(btSelectInPlanWindow);
            this.Controls.Add(this.m_grpRotateAt);
            this.Controls.Add(panel3);
            this.Controls.Add(this.m_txtTrueNorth);
            this.Controls.Add(label16);
            this.Controls.Add(panel1);
            this.Controls.Add(this.m_txtLZ);
            this.Controls.Add(this.m_txtGZ);
            this.Controls.Add(this.m_txtLY);
            this.Controls.Add(this.m_txtGY);
            this.Controls.Add(label6);
            this.Controls.Add(m_lblZ);
            this.Controls.Add(this.m_txtLX);
            this.Controls.Add(label5);
            this.Controls.Add(this.m_txtGX);
            this.Controls.Add(label4);
            this.Controls.Add(m_lblY);
            this.Controls.Add(m_lblX);
            this.Controls.Add(label3);
            this.Controls.Add(label2);
            this.Controls.Add(label17);
            this.Controls.Add(textBox1);
            this.Name = "IfcWriterAssignLocateCoordinateControl";
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.m_grpRotateAt.ResumeLayout(false);
            this.m_grpRotateAt.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_txtTrueNorth;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label m_lblX;
        private System.Windows.Forms.Label m_lblY;
        private System.Windows.Forms.Label m_lblZ;
        private System.Windows.Forms.TextBox m_txtGX;
        private System.Windows.Forms.TextBox m_txtGY;
        private System.Windows.Forms.TextBox m_txtGZ;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox m_txtLX;
        private System.Windows.Forms.TextBox m_txtLY;
        private System.Windows.Forms.TextBox m_txtLZ;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox m_txtRotAtX;
        private System.Windows.Forms.TextBox m_txtRotAtY;
        private System.Windows.Forms.GroupBox m_grpRotateAt;
        private System.Windows.Forms.RadioButton m_radRotDefine;
        private System.Windows.Forms.RadioButton m_radRotUseLocal;
        private System.Windows.Forms.RadioButton m_radRotUseGlobal;
        private System.Windows.Forms.Button btSelectInPlanWindow;
    }
}
