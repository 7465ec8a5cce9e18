namespace Cyvovo.Novapoint.Extensions.EasyAccess
{
    partial class EasyAccessPresentationPublisherForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EasyAccessPresentationPublisherForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelEAProjects = new System.Windows.Forms.Label();
            this.labelPresentations = new System.Windows.Forms.Label();
            this.comboBoxEasyAccessProjects = new System.Windows.Forms.ComboBox();
            this.comboBoxPresentationTasks = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonPublish = new System.Windows.Forms.Button();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.labelLoading = new System.Windows.Forms.Label();
            this.progressBarPublishing = new System.Windows.Forms.ProgressBar();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.tableLayoutPanelVDCCredentials = new System.Windows.Forms.TableLayoutPanel();
            this.labelVDCUsername = new System.Windows.Forms.Label();
            this.labelVDCPassword = new System.Windows.Forms.Label();
            this.textBoxVDCUsername = new System.Windows.Forms.TextBox();
            this.textBoxVDCPassword = new System.Windows.Forms.TextBox();
            this.groupBoxPublishingOptions = new System.Windows.Forms.GroupBox();
            this.radioButtonTRIMBIM = new System.Windows.Forms.RadioButton();
            this.radioButtonOSGJS = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanelVDCCredentials.SuspendLayout();
            this.groupBoxPublishingOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(252, 252, 252);
            this.tableLayoutPanel1.Controls.Add(this.labelEAProjects, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPresentations, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxEasyAccessProjects, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxPresentationTasks, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanelVDCCredentials, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxPublishingOptions, 0, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelEAProjects
            // 
            resources.ApplyResources(this.labelEAProjects, "labelEAProjects");
            this.labelEAProjects.Name = "labelEAProjects";
            // 
            // labelPresentations
            // 
            resources.ApplyResources(this.labelPresentations, "labelPresentations");
            this.labelPresentations.Name = "labelPresentations";
            // 
            // comboBoxEasyAccessProjects
            // 
            resources.ApplyResources(this.comboBoxEasyAccessProjects, "comboBoxEasyAccessProjects");
            this.comboBoxEasyAccessProjects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEasyAccessProjects.FormattingEnabled = true;
            this.comboBoxEasyAccessProjects.Name = "comboBoxEasyAccessProjects";
            // 
            // comboBoxPresentationTasks
            // 
            resources.ApplyResources(this.comboBoxPresentationTasks, "comboBoxPresentationTasks");
            this.comboBoxPresentationTasks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPresentationTasks.FormattingEnabled = true;
            this.comboBoxPresentationTasks.Name = "comboBoxPresentationTasks";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.buttonPublish, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.buttonCancel, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.buttonClose, 3, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // buttonPublish
            // 
            resources.ApplyResources(this.buttonPublish, "buttonPublish");
            this.buttonPublish.Name = "buttonPublish";
            this.buttonPublish.UseVisualStyleBackColor = true;
            this.buttonPublish.Click += new System.EventHandler(this.buttonPublish_Click);
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.labelLoading, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.progressBarPublishing, 0, 1);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // labelLoading
            // 
            resources.ApplyResources(this.labelLoading, "labelLoading");
            this.labelLoading.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelLoading.Name = "labelLoading";
            // 
            // progressBarPublishing
            // 
            resources.ApplyResources(this.progressBarPublishing, "progressBarPublishing");
            this.progressBarPublishing.Name = "progressBarPublishing";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.labelTitle, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.labelTitle.Name = "labelTitle";
            // 
            // tableLayoutPanelVDCCredentials
            // 
            resources.ApplyResources(this.tableLayoutPanelVDCCredentials, "tableLayoutPanelVDCCredentials");
            this.tableLayoutPanelVDCCredentials.Controls.Add(this.labelVDCUsername, 0, 0);
            this.tableLayoutPanelVDCCredentials.Controls.Add(this.labelVDCPassword, 0, 1);
            this.tableLayoutPanelVDCCredentials.Controls.Add(this.textBoxVDCUsername, 1, 0);
            this.tableLayoutPanelVDCCredentials.Controls.Add(this.textBoxVDCPassword, 1, 1);
            this.tableLayoutPanelVDCCredentials.Name = "tableLayoutPanelVDCCredentials";
            // 
            // labelVDCUsername
            // 
            resources.ApplyResources(this.labelVDCUsername, "labelVDCUsername");
            this.labelVDCUsername.Name = "labelVDCUsername";
            // 
            // labelVDCPassword
            // 
            resources.ApplyResources(this.labelVDCPassword, "labelVDCPassword");
            this.labelVDCPassword.Name = "labelVDCPassword";
            // 
            // textBoxVDCUsername
            // 
            resources.ApplyResources(this.textBoxVDCUsername, "textBoxVDCUsername");
            this.textBoxVDCUsername.Name = "textBoxVDCUsername";
            // 
            // textBoxVDCPassword
            // 
            resources.ApplyResources(this.textBoxVDCPassword, "textBoxVDCPassword");
            this.textBoxVDCPassword.Name = "textBoxVDCPassword";
            this.textBoxVDCPassword.UseSystemPasswordChar = true;
            // 
            // groupBoxPublishingOptions
            // 
            resources.ApplyResources(this.groupBoxPublishingOptions, "groupBoxPublishingOptions");
            this.groupBoxPublishingOptions.Controls.Add(this.radioButtonTRIMBIM);
            this.groupBoxPublishingOptions.Controls.Add(this.radioButtonOSGJS);
            this.groupBoxPublishingOptions.Name = "groupBoxPublishingOptions";
            this.groupBoxPublishingOptions.TabStop = false;
            // 
            // radioButtonTRIMBIM
            // 
            resources.ApplyResources(this.radioButtonTRIMBIM, "radioButtonTRIMBIM");
            this.radioButtonTRIMBIM.Checked = true;
            this.radioButtonTRIMBIM.Name = "radioButtonTRIMBIM";
            this.radioButtonTRIMBIM.TabStop = true;
            this.radioButtonTRIMBIM.UseVisualStyleBackColor = true;
            this.radioButtonTRIMBIM.CheckedChanged += new System.EventHandler(this.radioButtonTRIMBIM_CheckedChanged);
            // 
            // radioButtonOSGJS
            // 
            resources.ApplyResources(this.radioButtonOSGJS, "radioButtonOSGJS");
            this.radioButtonOSGJS.Name = "radioButtonOSGJS";
            this.radioButtonOSGJS.TabStop = true;
            this.radioButtonOSGJS.UseVisualStyleBackColor = true;
            this.radioButtonOSGJS.CheckedChanged += new System.EventHandler(this.radioButtonOSGJS_CheckedChanged);
            // 
            // EasyAccessPresentationPublisherForm
            // 
            this.AcceptButton = this.buttonPublish;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "EasyAccessPresentationPublisherForm";
            this.ShowIcon = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EasyAccessPresentationPublisherForm_FormClosing);
            this.Load += new System.EventHandler(this.EasyAccessPresentationPublisherForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanelVDCCredentials.ResumeLayout(false);
            this.tableLayoutPanelVDCCredentials.PerformLayout();
            this.groupBoxPublishingOptions.ResumeLayout(false);
            this.groupBoxPublishingOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label labelEAProjects;
        private System.Windows.Forms.Label labelPresentations;
        private System.Windows.Forms.ComboBox comboBoxEasyAccessProjects;
        private System.Windows.Forms.ComboBox comboBoxPresentationTasks;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonPublish;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.GroupBox groupBoxPublishingOptions;
        private System.Windows.Forms.RadioButton radioButtonTRIMBIM;
        private System.Windows.Forms.RadioButton radioButtonOSGJS;
        private System.Windows.Forms.Label labelLoading;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.ProgressBar progressBarPublishing;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelVDCCredentials;
        private System.Windows.Forms.Label labelVDCUsername;
        private System.Windows.Forms.Label labelVDCPassword;
        private System.Windows.Forms.TextBox textBoxVDCUsername;
        private System.Windows.Forms.TextBox textBoxVDCPassword;
    }
}
