namespace Cyvovo.Novapoint.Forms
{
    partial class SaveTaskTemplateForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveTaskTemplateForm));
            this.cancelButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.taskTemplateNameText = new System.Windows.Forms.TextBox();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.taskTemplateNameLabel = new System.Windows.Forms.Label();
            this.iconLabel = new System.Windows.Forms.Label();
            this.iconPictureBox = new System.Windows.Forms.PictureBox();
            this.importIconButton = new System.Windows.Forms.Button();
            this.defaultTaskNameTextBox = new System.Windows.Forms.TextBox();
            this.defaultTaskNameLabel = new System.Windows.Forms.Label();
            this.parentLabel = new System.Windows.Forms.Label();
            this.parentComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.projectRuleComboBox1 = new System.Windows.Forms.ComboBox();
            this.buttProjectRule = new System.Windows.Forms.RadioButton();
            this.buttFolder = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // saveButton
            // 
            resources.ApplyResources(this.saveButton, "saveButton");
            this.saveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.saveButton.Name = "saveButton";
            this.saveButton.UseVisualStyleBackColor = true;
            // 
            // descriptionTextBox
            // 
            resources.ApplyResources(this.descriptionTextBox, "descriptionTextBox");
            this.descriptionTextBox.Name = "descriptionTextBox";
            // 
            // taskTemplateNameText
            // 
            resources.ApplyResources(this.taskTemplateNameText, "taskTemplateNameText");
            this.taskTemplateNameText.Name = "taskTemplateNameText";
            // 
            // descriptionLabel
            // 
            resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
            this.descriptionLabel.Name = "descriptionLabel";
            // 
            // taskTemplateNameLabel
            // 
            resources.ApplyResources(this.taskTemplateNameLabel, "taskTemplateNameLabel");
            this.taskTemplateNameLabel.Name = "taskTemplateNameLabel";
            // 
            // iconLabel
            // 
            resources.ApplyResources(this.iconLabel, "iconLabel");
            this.iconLabel.Name = "iconLabel";
            this.iconLabel.Click += new System.EventHandler(this.iconLabel_Click);
            // 
            // iconPictureBox
            // 
            resources.ApplyResources(this.iconPictureBox, "iconPictureBox");
            this.iconPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.iconPictureBox.Name = "iconPictureBox";
            this.iconPictureBox.TabStop = false;
            this.iconPictureBox.Click += new System.EventHandler(this.iconPictureBox_Click);
            // 
            // importIconButton
            // 
            resources.ApplyResources(this.importIconButton, "importIconButton");
            this.importIconButton.Name = "importIconButton";
            this.importIconButton.UseVisualStyleBackColor = true;
            this.importIconButton.Click += new System.EventHandler(this.importIconButton_Click);
            // 
            // defaultTaskNameTextBox
            // 
            resources.ApplyResources(this.defaultTaskNameTextBox, "defaultTaskNameTextBox");
            this.defaultTaskNameTextBox.Name = "defaultTaskNameTextBox";
            // 
            // defaultTaskNameLabel
            // 
            resources.ApplyResources(this.defaultTaskNameLabel, "defaultTaskNameLabel");
            this.defaultTaskNameLabel.Name = "defaultTaskNameLabel";
            // 
            // parentLabel
            // 
            resources.ApplyResources(this.parentLabel, "parentLabel");
            this.parentLabel.Name = "parentLabel";
            // 
            // parentComboBox
            // 
            this.parentComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.parentComboBox, "parentComboBox");
            this.parentComboBox.Name = "parentComboBox";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.projectRuleComboBox1);
            this.groupBox1.Controls.Add(this.buttProjectRule);
            this.groupBox1.Controls.Add(this.buttFolder);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // projectRuleComboBox1
            // 
            this.projectRuleComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.projectRuleComboBox1.FormattingEnabled = true;
            resources.ApplyResources(this.projectRuleComboBox1, "projectRuleComboBox1");
            this.projectRuleComboBox1.Name = "projectRuleComboBox1";
            this.projectRuleComboBox1.SelectedIndexChanged += new System.EventHandler(this.projectRuleComboBox1_SelectedIndexChanged);
            // 
            // buttProjectRule
            // 
            resources.ApplyResources(this.buttProjectRule, "buttProjectRule");
            this.buttProjectRule.Name = "buttProjectRule";
            this.buttProjectRule.TabStop = true;
            this.buttProjectRule.UseVisualStyleBackColor = true;
            this.buttProjectRule.CheckedChanged += new System.EventHandler(this.buttProjectRule_CheckedChanged);
            // 
            // buttFolder
            // 
            resources.ApplyResources(this.buttFolder, "buttFolder");
            this.buttFolder.Name = "buttFolder";
            this.buttFolder.TabStop = true;
            this.buttFolder.UseVisualStyleBackColor = true;
            this.buttFolder.CheckedChanged += new System.EventHandler(this.buttFolder_CheckedChanged);
            // 
            // SaveTaskTemplateForm
            // 
            this.AcceptButton = this.saveButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.parentComboBox);
            this.Controls.Add(this.parentLabel);
            this.Controls.Add(this.defaultTaskNameTextBox);
            this.Controls.Add(this.defaultTaskNameLabel);
            this.Controls.Add(this.importIconButton);
            this.Controls.Add(this.iconPictureBox);
            this.Controls.Add(this.iconLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.taskTemplateNameText);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.taskTemplateNameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SaveTaskTemplateForm";
            this.Load += new System.EventHandler(this.SaveTaskTemplateForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.TextBox descriptionTextBox;
        private System.Windows.Forms.TextBox taskTemplateNameText;
        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.Label taskTemplateNameLabel;
        private System.Windows.Forms.Label iconLabel;
        private System.Windows.Forms.PictureBox iconPictureBox;
        private System.Windows.Forms.Button importIconButton;
        private System.Windows.Forms.TextBox defaultTaskNameTextBox;
        private System.Windows.Forms.Label defaultTaskNameLabel;
        private System.Windows.Forms.Label parentLabel;
        private System.Windows.Forms.ComboBox parentComboBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox projectRuleComboBox1;
        private System.Windows.Forms.RadioButton buttProjectRule;
        private System.Windows.Forms.RadioButton buttFolder;
    }
}
