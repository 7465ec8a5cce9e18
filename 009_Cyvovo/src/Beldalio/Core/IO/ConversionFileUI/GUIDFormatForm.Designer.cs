namespace Cyvovo.Beldalio.Core.IO.ConversionFileUI
{
    partial class GUIDFormatForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GUIDFormatForm));
            this.m_lblFormat = new System.Windows.Forms.Label();
            this.m_SrcFormatGrb = new System.Windows.Forms.GroupBox();
            this.m_rdoBase64_Src = new System.Windows.Forms.RadioButton();
            this.m_rdoUuid = new System.Windows.Forms.RadioButton();
            this.m_rdoAny = new System.Windows.Forms.RadioButton();
            this.m_txtPrefix = new System.Windows.Forms.TextBox();
            this.postfixGrb = new System.Windows.Forms.GroupBox();
            this.m_txtPostFix = new System.Windows.Forms.TextBox();
            this.nameSpaceGrb = new System.Windows.Forms.GroupBox();
            this.m_rdoDns = new System.Windows.Forms.RadioButton();
            this.m_rdoOid = new System.Windows.Forms.RadioButton();
            this.m_rdox500dn = new System.Windows.Forms.RadioButton();
            this.m_rdoMicrosoft = new System.Windows.Forms.RadioButton();
            this.m_txtCustomNamespace = new System.Windows.Forms.TextBox();
            this.m_rdoQuadri = new System.Windows.Forms.RadioButton();
            this.m_rdoCustomNamespace = new System.Windows.Forms.RadioButton();
            this.m_rdoUrl = new System.Windows.Forms.RadioButton();
            this.destinationFormatGrb = new System.Windows.Forms.GroupBox();
            this.m_rdo32Digits = new System.Windows.Forms.RadioButton();
            this.m_rdoBase64_Des = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.m_errorMsg = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_SrcFormatGrb.SuspendLayout();
            this.postfixGrb.SuspendLayout();
            this.nameSpaceGrb.SuspendLayout();
            this.destinationFormatGrb.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lblFormat
            // 
            resources.ApplyResources(this.m_lblFormat, "m_lblFormat");
            this.m_lblFormat.Name = "m_lblFormat";
            // 
            // m_SrcFormatGrb
            // 
            this.m_SrcFormatGrb.Controls.Add(this.m_rdoBase64_Src);
            this.m_SrcFormatGrb.Controls.Add(this.m_rdoUuid);
            this.m_SrcFormatGrb.Controls.Add(this.m_rdoAny);
            resources.ApplyResources(this.m_SrcFormatGrb, "m_SrcFormatGrb");
            this.m_SrcFormatGrb.Name = "m_SrcFormatGrb";
            this.m_SrcFormatGrb.TabStop = false;
            // 
            // m_rdoBase64_Src
            // 
            resources.ApplyResources(this.m_rdoBase64_Src, "m_rdoBase64_Src");
            this.m_rdoBase64_Src.Name = "m_rdoBase64_Src";
            this.m_rdoBase64_Src.UseVisualStyleBackColor = true;
            this.m_rdoBase64_Src.CheckedChanged += new System.EventHandler(this.m_rdoBase64_Src_CheckedChanged);
            // 
            // m_rdoUuid
            // 
            resources.ApplyResources(this.m_rdoUuid, "m_rdoUuid");
            this.m_rdoUuid.Name = "m_rdoUuid";
            this.m_rdoUuid.UseVisualStyleBackColor = true;
            this.m_rdoUuid.CheckedChanged += new System.EventHandler(this.m_rdoUuid_CheckedChanged);
            // 
            // m_rdoAny
            // 
            resources.ApplyResources(this.m_rdoAny, "m_rdoAny");
            this.m_rdoAny.Checked = true;
            this.m_rdoAny.Name = "m_rdoAny";
            this.m_rdoAny.TabStop = true;
            this.m_rdoAny.UseVisualStyleBackColor = true;
            this.m_rdoAny.CheckedChanged += new System.EventHandler(this.m_rdoAny_CheckedChanged);
            // 
            // m_txtPrefix
            // 
            resources.ApplyResources(this.m_txtPrefix, "m_txtPrefix");
            this.m_txtPrefix.Name = "m_txtPrefix";
            // 
            // postfixGrb
            // 
            this.postfixGrb.Controls.Add(this.m_txtPostFix);
            this.postfixGrb.Controls.Add(this.m_txtPrefix);
            this.postfixGrb.Controls.Add(this.label4);
            this.postfixGrb.Controls.Add(this.label5);
            resources.ApplyResources(this.postfixGrb, "postfixGrb");
            this.postfixGrb.Name = "postfixGrb";
            this.postfixGrb.TabStop = false;
            // 
            // m_txtPostFix
            // 
            resources.ApplyResources(this.m_txtPostFix, "m_txtPostFix");
            this.m_txtPostFix.Name = "m_txtPostFix";
            // 
            // nameSpaceGrb
            // 
            this.nameSpaceGrb.Controls.Add(this.m_rdoDns);
            this.nameSpaceGrb.Controls.Add(this.m_rdoOid);
            this.nameSpaceGrb.Controls.Add(this.m_rdox500dn);
            this.nameSpaceGrb.Controls.Add(this.m_rdoMicrosoft);
            this.nameSpaceGrb.Controls.Add(this.m_txtCustomNamespace);
            this.nameSpaceGrb.Controls.Add(this.m_rdoQuadri);
            this.nameSpaceGrb.Controls.Add(this.m_rdoCustomNamespace);
            this.nameSpaceGrb.Controls.Add(this.m_rdoUrl);
            resources.ApplyResources(this.nameSpaceGrb, "nameSpaceGrb");
            this.nameSpaceGrb.Name = "nameSpaceGrb";
            this.nameSpaceGrb.TabStop = false;
            // 
            // m_rdoDns
            // 
            resources.ApplyResources(this.m_rdoDns, "m_rdoDns");
            this.m_rdoDns.Name = "m_rdoDns";
            this.m_rdoDns.UseVisualStyleBackColor = true;
            this.m_rdoDns.CheckedChanged += new System.EventHandler(this.m_rdoDns_CheckedChanged);
            // 
            // m_rdoOid
            // 
            resources.ApplyResources(this.m_rdoOid, "m_rdoOid");
            this.m_rdoOid.Checked = true;
            this.m_rdoOid.Name = "m_rdoOid";
            this.m_rdoOid.TabStop = true;
            this.m_rdoOid.UseVisualStyleBackColor = true;
            this.m_rdoOid.CheckedChanged += new System.EventHandler(this.m_rdoOid_CheckedChanged);
            // 
            // m_rdox500dn
            // 
            resources.ApplyResources(this.m_rdox500dn, "m_rdox500dn");
            this.m_rdox500dn.Name = "m_rdox500dn";
            this.m_rdox500dn.UseVisualStyleBackColor = true;
            this.m_rdox500dn.CheckedChanged += new System.EventHandler(this.m_rdox500dn_CheckedChanged);
            // 
            // m_rdoMicrosoft
            // 
            resources.ApplyResources(this.m_rdoMicrosoft, "m_rdoMicrosoft");
            this.m_rdoMicrosoft.Name = "m_rdoMicrosoft";
            this.m_rdoMicrosoft.UseVisualStyleBackColor = true;
            this.m_rdoMicrosoft.CheckedChanged += new System.EventHandler(this.m_rdoMicrosoft_CheckedChanged);
            // 
            // m_txtCustomNamespace
            // 
            resources.ApplyResources(this.m_txtCustomNamespace, "m_txtCustomNamespace");
            this.m_txtCustomNamespace.Name = "m_txtCustomNamespace";
            // 
            // m_rdoQuadri
            // 
            resources.ApplyResources(this.m_rdoQuadri, "m_rdoQuadri");
            this.m_rdoQuadri.Name = "m_rdoQuadri";
            this.m_rdoQuadri.UseVisualStyleBackColor = true;
            this.m_rdoQuadri.CheckedChanged += new System.EventHandler(this.m_rdoQuadri_CheckedChanged);
            // 
            // m_rdoCustomNamespace
            // 
            resources.ApplyResources(this.m_rdoCustomNamespace, "m_rdoCustomNamespace");
            this.m_rdoCustomNamespace.Name = "m_rdoCustomNamespace";
            this.m_rdoCustomNamespace.UseVisualStyleBackColor = true;
            this.m_rdoCustomNamespace.CheckedChanged += new System.EventHandler(this.m_rdoCustomNamespace_CheckedChanged);
            // 
            // m_rdoUrl
            // 
            resources.ApplyResources(this.m_rdoUrl, "m_rdoUrl");
            this.m_rdoUrl.Name = "m_rdoUrl";
            this.m_rdoUrl.UseVisualStyleBackColor = true;
            this.m_rdoUrl.CheckedChanged += new System.EventHandler(this.m_rdoUrl_CheckedChanged);
            // 
            // destinationFormatGrb
            // 
            this.destinationFormatGrb.Controls.Add(this.m_rdo32Digits);
            this.destinationFormatGrb.Controls.Add(this.m_rdoBase64_Des);
            resources.ApplyResources(this.destinationFormatGrb, "destinationFormatGrb");
            this.destinationFormatGrb.Name = "destinationFormatGrb";
            this.destinationFormatGrb.TabStop = false;
            // 
            // m_rdo32Digits
            // 
            resources.ApplyResources(this.m_rdo32Digits, "m_rdo32Digits");
            this.m_rdo32Digits.Name = "m_rdo32Digits";
            this.m_rdo32Digits.UseVisualStyleBackColor = true;
            this.m_rdo32Digits.CheckedChanged += new System.EventHandler(this.m_rdo32Digits_CheckedChanged);
            // 
            // m_rdoBase64_Des
            // 
            resources.ApplyResources(this.m_rdoBase64_Des, "m_rdoBase64_Des");
            this.m_rdoBase64_Des.Checked = true;
            this.m_rdoBase64_Des.Name = "m_rdoBase64_Des";
            this.m_rdoBase64_Des.TabStop = true;
            this.m_rdoBase64_Des.UseVisualStyleBackColor = true;
            this.m_rdoBase64_Des.CheckedChanged += new System.EventHandler(this.m_rdoBase64_Des_CheckedChanged);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label1.Name = "label1";
            // 
            // m_errorMsg
            // 
            resources.ApplyResources(this.m_errorMsg, "m_errorMsg");
            this.m_errorMsg.ForeColor = System.Drawing.Color.Red;
            this.m_errorMsg.Name = "m_errorMsg";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // GUIDFormatForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.m_errorMsg);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.destinationFormatGrb);
            this.Controls.Add(this.nameSpaceGrb);
            this.Controls.Add(this.postfixGrb);
            this.Controls.Add(this.m_SrcFormatGrb);
            this.Controls.Add(this.m_lblFormat);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GUIDFormatForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.m_SrcFormatGrb.ResumeLayout(false);
            this.m_SrcFormatGrb.PerformLayout();
            this.postfixGrb.ResumeLayout(false);
            this.postfixGrb.PerformLayout();
            this.nameSpaceGrb.ResumeLayout(false);
            this.nameSpaceGrb.PerformLayout();
            this.destinationFormatGrb.ResumeLayout(false);
            this.destinationFormatGrb.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_lblFormat;
        private System.Windows.Forms.GroupBox m_SrcFormatGrb;
        private System.Windows.Forms.RadioButton m_rdoBase64_Src;
        private System.Windows.Forms.RadioButton m_rdoUuid;
        private System.Windows.Forms.RadioButton m_rdoAny;
        private System.Windows.Forms.TextBox m_txtPrefix;
        private System.Windows.Forms.GroupBox postfixGrb;
        private System.Windows.Forms.TextBox m_txtPostFix;
        private System.Windows.Forms.GroupBox nameSpaceGrb;
        private System.Windows.Forms.RadioButton m_rdoOid;
        private System.Windows.Forms.RadioButton m_rdoQuadri;
        private System.Windows.Forms.RadioButton m_rdoMicrosoft;
        private System.Windows.Forms.RadioButton m_rdoUrl;
        private System.Windows.Forms.RadioButton m_rdoCustomNamespace;
        private System.Windows.Forms.RadioButton m_rdox500dn;
        private System.Windows.Forms.RadioButton m_rdoDns;
        private System.Windows.Forms.GroupBox destinationFormatGrb;
        private System.Windows.Forms.RadioButton m_rdo32Digits;
        private System.Windows.Forms.RadioButton m_rdoBase64_Des;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox m_txtCustomNamespace;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label m_errorMsg;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
    }
}
