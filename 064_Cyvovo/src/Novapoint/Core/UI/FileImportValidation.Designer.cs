namespace Cyvovo.Novapoint.Core.UI
{
    partial class FileImportValidation
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileImportValidation));
            this.ErrorMessageIssued_RadioButton = new System.Windows.Forms.RadioButton();
            this.WarningMessageIssued_RadioButton = new System.Windows.Forms.RadioButton();
            this.ImportingSameFile_Label = new System.Windows.Forms.Label();
            this.NoMessage_RadioButton = new System.Windows.Forms.RadioButton();
            this.NotAllFeaturesConverted_Label = new System.Windows.Forms.Label();
            this.ContinueImportProcess_CheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // ErrorMessageIssued_RadioButton
            // 
            resources.ApplyResources(this.ErrorMessageIssued_RadioButton, "ErrorMessageIssued_RadioButton");
            this.ErrorMessageIssued_RadioButton.Name = "ErrorMessageIssued_RadioButton";
            this.ErrorMessageIssued_RadioButton.TabStop = true;
            this.ErrorMessageIssued_RadioButton.UseVisualStyleBackColor = true;
            this.ErrorMessageIssued_RadioButton.CheckedChanged += new System.EventHandler(this.ErrorMessageIssued_RadioButton_CheckedChanged);
            // 
            // WarningMessageIssued_RadioButton
            // 
            resources.ApplyResources(this.WarningMessageIssued_RadioButton, "WarningMessageIssued_RadioButton");
            this.WarningMessageIssued_RadioButton.Name = "WarningMessageIssued_RadioButton";
            this.WarningMessageIssued_RadioButton.TabStop = true;
            this.WarningMessageIssued_RadioButton.UseVisualStyleBackColor = true;
            this.WarningMessageIssued_RadioButton.CheckedChanged += new System.EventHandler(this.WarningMessageIssued_RadioButton_CheckedChanged);
            // 
            // ImportingSameFile_Label
            // 
            resources.ApplyResources(this.ImportingSameFile_Label, "ImportingSameFile_Label");
            this.ImportingSameFile_Label.Name = "ImportingSameFile_Label";
            // 
            // NoMessage_RadioButton
            // 
            resources.ApplyResources(this.NoMessage_RadioButton, "NoMessage_RadioButton");
            this.NoMessage_RadioButton.Name = "NoMessage_RadioButton";
            this.NoMessage_RadioButton.TabStop = true;
            this.NoMessage_RadioButton.UseVisualStyleBackColor = true;
            this.NoMessage_RadioButton.CheckedChanged += new System.EventHandler(this.NoMessage_RadioButton_CheckedChanged);
            // 
            // NotAllFeaturesConverted_Label
            // 
            resources.ApplyResources(this.NotAllFeaturesConverted_Label, "NotAllFeaturesConverted_Label");
            this.NotAllFeaturesConverted_Label.Name = "NotAllFeaturesConverted_Label";
            // 
            // ContinueImportProcess_CheckBox
            // 
            resources.ApplyResources(this.ContinueImportProcess_CheckBox, "ContinueImportProcess_CheckBox");
            this.ContinueImportProcess_CheckBox.Name = "ContinueImportProcess_CheckBox";
            this.ContinueImportProcess_CheckBox.UseVisualStyleBackColor = true;
            this.ContinueImportProcess_CheckBox.CheckedChanged += new System.EventHandler(this.ContinueImportProcess_CheckedChanged);
            // 
            // FileImportValidation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.NotAllFeaturesConverted_Label);
            this.Controls.Add(this.NoMessage_RadioButton);
            this.Controls.Add(this.ImportingSameFile_Label);
            this.Controls.Add(this.WarningMessageIssued_RadioButton);
            this.Controls.Add(this.ErrorMessageIssued_RadioButton);
            this.Controls.Add(this.ContinueImportProcess_CheckBox);
            this.Name = "FileImportValidation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton ErrorMessageIssued_RadioButton;
        private System.Windows.Forms.RadioButton WarningMessageIssued_RadioButton;
        private System.Windows.Forms.Label ImportingSameFile_Label;
        private System.Windows.Forms.RadioButton NoMessage_RadioButton;
        private System.Windows.Forms.Label NotAllFeaturesConverted_Label;
        private System.Windows.Forms.CheckBox ContinueImportProcess_CheckBox;
    }
}
