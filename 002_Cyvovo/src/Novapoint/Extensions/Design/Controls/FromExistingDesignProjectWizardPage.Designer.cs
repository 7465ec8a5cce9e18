namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
    partial class FromExistingDesignProjectWizardPage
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FromExistingDesignProjectWizardPage));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonBrowseProjectFile = new System.Windows.Forms.Button();
            this.textBoxProjectFile = new System.Windows.Forms.TextBox();
            this.labelSelectProjectFile = new System.Windows.Forms.Label();
            this.labelWarning = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.FilterTextPlaceHolder = new System.Windows.Forms.Label();
            this.errorProviderProjectFile = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderProjectFile)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.buttonBrowseProjectFile, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBoxProjectFile, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelSelectProjectFile, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelWarning, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // buttonBrowseProjectFile
            // 
            resources.ApplyResources(this.buttonBrowseProjectFile, "buttonBrowseProjectFile");
            this.buttonBrowseProjectFile.Name = "buttonBrowseProjectFile";
            this.buttonBrowseProjectFile.UseVisualStyleBackColor = true;
            this.buttonBrowseProjectFile.Padding = new System.Windows.Forms.Padding(3);
            this.buttonBrowseProjectFile.Click += new System.EventHandler(this.buttonBrowseProjectFile_Click);
            // 
            // textBoxProjectFile
            // 
            resources.ApplyResources(this.textBoxProjectFile, "textBoxProjectFile");
            this.textBoxProjectFile.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.textBoxProjectFile.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.errorProviderProjectFile.SetIconPadding(this.textBoxProjectFile, ((int)(resources.GetObject("textBoxProjectFile.IconPadding"))));
            this.textBoxProjectFile.Name = "textBoxProjectFile";
            this.textBoxProjectFile.TextChanged += new System.EventHandler(this.textBoxProjectFile_TextChanged);
            // 
            // labelSelectProjectFile
            // 
            resources.ApplyResources(this.labelSelectProjectFile, "labelSelectProjectFile");
            this.tableLayoutPanel1.SetColumnSpan(this.labelSelectProjectFile, 2);
            this.labelSelectProjectFile.Name = "labelSelectProjectFile";
            // 
            // labelWarning
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.labelWarning, 2);
            resources.ApplyResources(this.labelWarning, "labelWarning");
            this.labelWarning.Name = "labelWarning";
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "GEN";
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            // 
            // FilterTextPlaceHolder
            // 
            resources.ApplyResources(this.FilterTextPlaceHolder, "FilterTextPlaceHolder");
            this.FilterTextPlaceHolder.Name = "FilterTextPlaceHolder";
            // 
            // errorProviderProjectFile
            // 
            this.errorProviderProjectFile.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProviderProjectFile.ContainerControl = this;
            // 
            // FromExistingDesignProjectWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FilterTextPlaceHolder);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "FromExistingDesignProjectWizardPage";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderProjectFile)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button buttonBrowseProjectFile;
        protected System.Windows.Forms.TextBox textBoxProjectFile;
        private System.Windows.Forms.Label labelSelectProjectFile;
        private System.Windows.Forms.Label labelWarning;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Label FilterTextPlaceHolder;
        private System.Windows.Forms.ErrorProvider errorProviderProjectFile;
    }
}
