namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
	partial class VolumeSimplifyConversionForm
	{
		private System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Button CancelButton;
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
			this.OkButton = new System.Windows.Forms.Button();
			this.CancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// OkButton
			// 
			this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OkButton.Location = new System.Drawing.Point(633, 525);
			this.OkButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(70, 24);
			this.OkButton.TabIndex = 0;
			this.OkButton.Text = "OkButton";
			this.OkButton.UseVisualStyleBackColor = true;
			// 
			// CancelButton
			// 
			this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CancelButton.Location = new System.Drawing.Point(707, 525);
			this.CancelButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.Size = new System.Drawing.Size(70, 24);
			this.CancelButton.TabIndex = 1;
			this.CancelButton.Text = "CancelButton";
			this.CancelButton.UseVisualStyleBackColor = true;
			// 
			// VolumeSimplifyConversionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(805, 557);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.OkButton);
			this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VolumeSimplifyConversionForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "SimplifyConversion";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
