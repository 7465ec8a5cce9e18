namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI {
    partial class ConversionFileInfoForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConversionFileInfoForm));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.activeModelButtonSource = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.txtDesc = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cmbDestinationVersion = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbDestinationFormat = new System.Windows.Forms.ComboBox();
            this.cmbSourceVersion = new System.Windows.Forms.ComboBox();
            this.cmbSourceFormat = new System.Windows.Forms.ComboBox();
            this.lblDestinationFormat = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblSourceFormat = new System.Windows.Forms.Label();
            this.lblSourceVersion = new System.Windows.Forms.Label();
            this.lblDestinationVersion = new System.Windows.Forms.Label();
            this.lblSourceFeatureCatalog = new System.Windows.Forms.Label();
            this.cmbFCSource = new System.Windows.Forms.ComboBox();
            this.lblSourceCompatibility = new System.Windows.Forms.Label();
            this.cmbSourceCompatibility = new System.Windows.Forms.ComboBox();
            this.lblDestinationFeatureCatalog = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbFCDest = new System.Windows.Forms.ComboBox();
            this.cmbDestinationCompatibility = new System.Windows.Forms.ComboBox();
            this.rbProjectRule = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.rbFolder = new System.Windows.Forms.RadioButton();
            this.cmbProjectRules = new System.Windows.Forms.ComboBox();
            this.tbFolder = new System.Windows.Forms.TextBox();
            this.activeModelButtonDestination = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.activeModelButtonSource, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.label15, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtDesc, 1, 11);
            this.tableLayoutPanel1.Controls.Add(this.label14, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.cmbDestinationVersion, 4, 7);
            this.tableLayoutPanel1.Controls.Add(this.label12, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cmbDestinationFormat, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.cmbSourceVersion, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbSourceFormat, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblDestinationFormat, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.txtName, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblSourceFormat, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblSourceVersion, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblDestinationVersion, 3, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblSourceFeatureCatalog, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.cmbFCSource, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblSourceCompatibility, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.cmbSourceCompatibility, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.lblDestinationFeatureCatalog, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.cmbFCDest, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.cmbDestinationCompatibility, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this.rbProjectRule, 0, 13);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 12);
            this.tableLayoutPanel1.Controls.Add(this.rbFolder, 0, 14);
            this.tableLayoutPanel1.Controls.Add(this.cmbProjectRules, 1, 13);
            this.tableLayoutPanel1.Controls.Add(this.tbFolder, 1, 14);
            this.tableLayoutPanel1.Controls.Add(this.activeModelButtonDestination, 4, 8);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // activeModelButtonSource
            // 
            resources.ApplyResources(this.activeModelButtonSource, "activeModelButtonSource");
            this.activeModelButtonSource.Name = "activeModelButtonSource";
            this.activeModelButtonSource.UseVisualStyleBackColor = true;
            this.activeModelButtonSource.Click += new System.EventHandler(this.activeModelButtonSource_Click);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.tableLayoutPanel1.SetColumnSpan(this.label15, 5);
            this.label15.Name = "label15";
            // 
            // txtDesc
            // 
            this.txtDesc.AcceptsReturn = true;
            this.tableLayoutPanel1.SetColumnSpan(this.txtDesc, 4);
            resources.ApplyResources(this.txtDesc, "txtDesc");
            this.txtDesc.Name = "txtDesc";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // cmbDestinationVersion
            // 
            resources.ApplyResources(this.cmbDestinationVersion, "cmbDestinationVersion");
            this.cmbDestinationVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDestinationVersion.FormattingEnabled = true;
            this.cmbDestinationVersion.Name = "cmbDestinationVersion";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // cmbDestinationFormat
            // 
            resources.ApplyResources(this.cmbDestinationFormat, "cmbDestinationFormat");
            this.tableLayoutPanel1.SetColumnSpan(this.cmbDestinationFormat, 2);
            this.cmbDestinationFormat.DisplayMember = "DisplayText";
            this.cmbDestinationFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDestinationFormat.FormattingEnabled = true;
            this.cmbDestinationFormat.Name = "cmbDestinationFormat";
            this.cmbDestinationFormat.ValueMember = "Text";
            this.cmbDestinationFormat.SelectedIndexChanged += new System.EventHandler(this.cmbDestinationFormat_SelectedIndexChanged);
            // 
            // cmbSourceVersion
            // 
            resources.ApplyResources(this.cmbSourceVersion, "cmbSourceVersion");
            this.cmbSourceVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSourceVersion.FormattingEnabled = true;
            this.cmbSourceVersion.Name = "cmbSourceVersion";
            // 
            // cmbSourceFormat
            // 
            resources.ApplyResources(this.cmbSourceFormat, "cmbSourceFormat");
            this.tableLayoutPanel1.SetColumnSpan(this.cmbSourceFormat, 2);
            this.cmbSourceFormat.DisplayMember = "DisplayText";
            this.cmbSourceFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSourceFormat.FormattingEnabled = true;
            this.cmbSourceFormat.Name = "cmbSourceFormat";
            this.cmbSourceFormat.ValueMember = "Text";
            this.cmbSourceFormat.SelectedIndexChanged += new System.EventHandler(this.cmbSourceFormat_SelectedIndexChanged);
            // 
            // lblDestinationFormat
            // 
            resources.ApplyResources(this.lblDestinationFormat, "lblDestinationFormat");
            this.lblDestinationFormat.Name = "lblDestinationFormat";
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.tableLayoutPanel1.SetColumnSpan(this.txtName, 4);
            this.txtName.Name = "txtName";
            // 
            // lblSourceFormat
            // 
            resources.ApplyResources(this.lblSourceFormat, "lblSourceFormat");
            this.lblSourceFormat.Name = "lblSourceFormat";
            // 
            // lblSourceVersion
            // 
            resources.ApplyResources(this.lblSourceVersion, "lblSourceVersion");
            this.lblSourceVersion.Name = "lblSourceVersion";
            // 
            // lblDestinationVersion
            // 
            resources.ApplyResources(this.lblDestinationVersion, "lblDestinationVersion");
            this.lblDestinationVersion.Name = "lblDestinationVersion";
            // 
            // lblSourceFeatureCatalog
            // 
            resources.ApplyResources(this.lblSourceFeatureCatalog, "lblSourceFeatureCatalog");
            this.lblSourceFeatureCatalog.Name = "lblSourceFeatureCatalog";
            // 
            // cmbFCSource
            // 
            resources.ApplyResources(this.cmbFCSource, "cmbFCSource");
            this.tableLayoutPanel1.SetColumnSpan(this.cmbFCSource, 3);
            this.cmbFCSource.DisplayMember = "Filename";
            this.cmbFCSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFCSource.FormattingEnabled = true;
            this.cmbFCSource.Name = "cmbFCSource";
            this.cmbFCSource.ValueMember = "TypeRegistryId";
            // 
            // lblSourceCompatibility
            // 
            resources.ApplyResources(this.lblSourceCompatibility, "lblSourceCompatibility");
            this.lblSourceCompatibility.Name = "lblSourceCompatibility";
            // 
            // cmbSourceCompatibility
            // 
            resources.ApplyResources(this.cmbSourceCompatibility, "cmbSourceCompatibility");
            this.tableLayoutPanel1.SetColumnSpan(this.cmbSourceCompatibility, 2);
            this.cmbSourceCompatibility.DisplayMember = "Filename";
            this.cmbSourceCompatibility.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSourceCompatibility.FormattingEnabled = true;
            this.cmbSourceCompatibility.Name = "cmbSourceCompatibility";
            this.cmbSourceCompatibility.ValueMember = "TypeRegistryId";
            // 
            // lblDestinationFeatureCatalog
            // 
            resources.ApplyResources(this.lblDestinationFeatureCatalog, "lblDestinationFeatureCatalog");
            this.lblDestinationFeatureCatalog.Name = "lblDestinationFeatureCatalog";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cmbFCDest
            // 
            resources.ApplyResources(this.cmbFCDest, "cmbFCDest");
            this.tableLayoutPanel1.SetColumnSpan(this.cmbFCDest, 3);
            this.cmbFCDest.DisplayMember = "Filename";
            this.cmbFCDest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFCDest.FormattingEnabled = true;
            this.cmbFCDest.Name = "cmbFCDest";
            this.cmbFCDest.ValueMember = "TypeRegistryId";
            // 
            // cmbDestinationCompatibility
            // 
            resources.ApplyResources(this.cmbDestinationCompatibility, "cmbDestinationCompatibility");
            this.tableLayoutPanel1.SetColumnSpan(this.cmbDestinationCompatibility, 2);
            this.cmbDestinationCompatibility.DisplayMember = "Filename";
            this.cmbDestinationCompatibility.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDestinationCompatibility.FormattingEnabled = true;
            this.cmbDestinationCompatibility.Name = "cmbDestinationCompatibility";
            this.cmbDestinationCompatibility.ValueMember = "TypeRegistryId";
            // 
            // rbProjectRule
            // 
            resources.ApplyResources(this.rbProjectRule, "rbProjectRule");
            this.rbProjectRule.Name = "rbProjectRule";
            this.rbProjectRule.TabStop = true;
            this.rbProjectRule.UseVisualStyleBackColor = true;
            this.rbProjectRule.CheckedChanged += new System.EventHandler(this.rbProjectRule_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // rbFolder
            // 
            resources.ApplyResources(this.rbFolder, "rbFolder");
            this.rbFolder.Name = "rbFolder";
            this.rbFolder.TabStop = true;
            this.rbFolder.UseVisualStyleBackColor = true;
            this.rbFolder.CheckedChanged += new System.EventHandler(this.rbFolder_CheckedChanged);
            // 
            // cmbProjectRules
            // 
            resources.ApplyResources(this.cmbProjectRules, "cmbProjectRules");
            this.tableLayoutPanel1.SetColumnSpan(this.cmbProjectRules, 2);
            this.cmbProjectRules.DisplayMember = "ProjectRule";
            this.cmbProjectRules.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProjectRules.FormattingEnabled = true;
            this.cmbProjectRules.Name = "cmbProjectRules";
            this.cmbProjectRules.ValueMember = "ProjectRule";
            this.cmbProjectRules.SelectedIndexChanged += new System.EventHandler(this.cmbProjectRules_SelectedIndexChanged);
            // 
            // tbFolder
            // 
            resources.ApplyResources(this.tbFolder, "tbFolder");
            this.tableLayoutPanel1.SetColumnSpan(this.tbFolder, 4);
            this.tbFolder.Name = "tbFolder";
            // 
            // activeModelButtonDestination
            // 
            resources.ApplyResources(this.activeModelButtonDestination, "activeModelButtonDestination");
            this.activeModelButtonDestination.Name = "activeModelButtonDestination";
            this.activeModelButtonDestination.UseVisualStyleBackColor = true;
            this.activeModelButtonDestination.Click += new System.EventHandler(this.activeModelButtonDestination_Click);
            // 
            // ConversionFileInfoForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConversionFileInfoForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ConversionFileInfoForm_Load);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cmbDestinationFormat;
        private System.Windows.Forms.ComboBox cmbSourceFormat;
        private System.Windows.Forms.ComboBox cmbFCDest;
        private System.Windows.Forms.ComboBox cmbFCSource;
        private System.Windows.Forms.Label lblDestinationFormat;
        private System.Windows.Forms.Label lblSourceFormat;
        private System.Windows.Forms.Label lblDestinationFeatureCatalog;
        private System.Windows.Forms.Label lblSourceFeatureCatalog;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtDesc;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox cmbDestinationVersion;
        private System.Windows.Forms.ComboBox cmbSourceVersion;
        private System.Windows.Forms.Label lblDestinationVersion;
        private System.Windows.Forms.Label lblSourceVersion;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblSourceCompatibility;
        private System.Windows.Forms.ComboBox cmbSourceCompatibility;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbDestinationCompatibility;
        private System.Windows.Forms.RadioButton rbProjectRule;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbFolder;
        private System.Windows.Forms.ComboBox cmbProjectRules;
        private System.Windows.Forms.TextBox tbFolder;
        private System.Windows.Forms.Button activeModelButtonSource;
        private System.Windows.Forms.Button activeModelButtonDestination;
    }
}
