namespace Cyvovo.Novapoint.Tools.UI
{
	partial class FieldCodeSetFromTextFileWizardPage
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldCodeSetFromTextFileWizardPage));
			this.labelPaddingChar = new System.Windows.Forms.Label();
			this.textBoxPaddingChar = new System.Windows.Forms.TextBox();
			this.labelCsvFile = new System.Windows.Forms.Label();
			this.buttonOpen = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.tableLayoutPanelOpenButton = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanelClient = new System.Windows.Forms.TableLayoutPanel();
			this.labelStartLine = new System.Windows.Forms.Label();
			this.numericUpDownStartLine = new System.Windows.Forms.NumericUpDown();
			this.tableLayoutPanelOpenButton.SuspendLayout();
			this.tableLayoutPanelClient.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartLine)).BeginInit();
			this.SuspendLayout();
			// 
			// labelPaddingChar
			// 
			resources.ApplyResources(this.labelPaddingChar, "labelPaddingChar");
			this.labelPaddingChar.Name = "labelPaddingChar";
			// 
			// textBoxPaddingChar
			// 
			resources.ApplyResources(this.textBoxPaddingChar, "textBoxPaddingChar");
			this.textBoxPaddingChar.Name = "textBoxPaddingChar";
			this.textBoxPaddingChar.TextChanged += new System.EventHandler(this.textBoxPaddingChar_TextChanged);
			// 
			// labelCsvFile
			// 
			this.labelCsvFile.AutoEllipsis = true;
			resources.ApplyResources(this.labelCsvFile, "labelCsvFile");
			this.labelCsvFile.Name = "labelCsvFile";
			this.labelCsvFile.UseMnemonic = false;
			// 
			// buttonOpen
			// 
			resources.ApplyResources(this.buttonOpen, "buttonOpen");
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.UseVisualStyleBackColor = true;
			this.buttonOpen.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog";
			resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
			// 
			// tableLayoutPanelOpenButton
			// 
			resources.ApplyResources(this.tableLayoutPanelOpenButton, "tableLayoutPanelOpenButton");
			this.tableLayoutPanelOpenButton.Controls.Add(this.buttonOpen, 0, 0);
			this.tableLayoutPanelOpenButton.Controls.Add(this.labelCsvFile, 1, 0);
			this.tableLayoutPanelOpenButton.Name = "tableLayoutPanelOpenButton";
			// 
			// tableLayoutPanelClient
			// 
			resources.ApplyResources(this.tableLayoutPanelClient, "tableLayoutPanelClient");
			this.tableLayoutPanelClient.Controls.Add(this.labelPaddingChar, 0, 1);
			this.tableLayoutPanelClient.Controls.Add(this.textBoxPaddingChar, 1, 1);
			this.tableLayoutPanelClient.Controls.Add(this.labelStartLine, 0, 0);
			this.tableLayoutPanelClient.Controls.Add(this.numericUpDownStartLine, 1, 0);
			this.tableLayoutPanelClient.Name = "tableLayoutPanelClient";
			// 
			// labelStartLine
			// 
			resources.ApplyResources(this.labelStartLine, "labelStartLine");
			this.labelStartLine.Name = "labelStartLine";
			// 
			// numericUpDownStartLine
			// 
			resources.ApplyResources(this.numericUpDownStartLine, "numericUpDownStartLine");
			this.numericUpDownStartLine.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numericUpDownStartLine.Name = "numericUpDownStartLine";
			this.numericUpDownStartLine.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numericUpDownStartLine.ValueChanged += new System.EventHandler(this.numericUpDownStartLine_ValueChanged);
			// 
			// FieldCodeSetFromTextFileWizardPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanelClient);
			this.Controls.Add(this.tableLayoutPanelOpenButton);
			this.Name = "FieldCodeSetFromTextFileWizardPage";
			this.tableLayoutPanelOpenButton.ResumeLayout(false);
			this.tableLayoutPanelOpenButton.PerformLayout();
			this.tableLayoutPanelClient.ResumeLayout(false);
			this.tableLayoutPanelClient.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartLine)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label labelPaddingChar;
		private System.Windows.Forms.TextBox textBoxPaddingChar;
		private System.Windows.Forms.Label labelCsvFile;
		private System.Windows.Forms.Button buttonOpen;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOpenButton;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelClient;
		private System.Windows.Forms.Label labelStartLine;
		private System.Windows.Forms.NumericUpDown numericUpDownStartLine;
	}
}
