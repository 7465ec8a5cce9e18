namespace Cyvovo.Beldalio.Extensions.Design.Controls
{
    partial class VolumeConversionSettingControl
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

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SimplifyConversionButton = new System.Windows.Forms.Button();
            this.SimplifyLabel = new System.Windows.Forms.Label();
            this.FullConversionEditorButton = new System.Windows.Forms.Button();
            this.FullLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.SimplifyDescriptionLabel = new System.Windows.Forms.Label();
            this.FullDescriptionLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SimplifyConversionButton
            // 
            this.SimplifyConversionButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.SimplifyConversionButton.Location = new System.Drawing.Point(3, 104);
            this.SimplifyConversionButton.Name = "SimplifyConversionButton";
            this.SimplifyConversionButton.Size = new System.Drawing.Size(193, 56);
            this.SimplifyConversionButton.TabIndex = 0;
            this.SimplifyConversionButton.Text = "SimplifyConversionButton";
            this.SimplifyConversionButton.UseVisualStyleBackColor = true;
            // 
            // SimplifyLabel
            // 
            this.SimplifyLabel.AutoSize = true;
            this.SimplifyLabel.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.SimplifyLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SimplifyLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SimplifyLabel.ForeColor = System.Drawing.Color.DarkBlue;
            this.SimplifyLabel.Location = new System.Drawing.Point(3, 24);
            this.SimplifyLabel.Name = "SimplifyLabel";
            this.SimplifyLabel.Size = new System.Drawing.Size(794, 37);
            this.SimplifyLabel.TabIndex = 2;
            this.SimplifyLabel.Text = "SimplifyLabel";
            this.SimplifyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SimplifyLabel.Click += new System.EventHandler(this.SimplifyLabel_Click);
            // 
            // FullConversionEditorButton
            // 
            this.FullConversionEditorButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.FullConversionEditorButton.Location = new System.Drawing.Point(3, 268);
            this.FullConversionEditorButton.Name = "FullConversionEditorButton";
            this.FullConversionEditorButton.Size = new System.Drawing.Size(193, 59);
            this.FullConversionEditorButton.TabIndex = 1;
            this.FullConversionEditorButton.Text = "FullConversionEditorButton";
            this.FullConversionEditorButton.UseVisualStyleBackColor = true;
            // 
            // FullLabel
            // 
            this.FullLabel.AutoSize = true;
            this.FullLabel.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.FullLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FullLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FullLabel.ForeColor = System.Drawing.Color.DarkBlue;
            this.FullLabel.Location = new System.Drawing.Point(3, 189);
            this.FullLabel.Name = "FullLabel";
            this.FullLabel.Size = new System.Drawing.Size(794, 35);
            this.FullLabel.TabIndex = 3;
            this.FullLabel.Text = "FullLabel";
            this.FullLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.FullConversionEditorButton, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.FullDescriptionLabel, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.FullLabel, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.SimplifyConversionButton, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.SimplifyDescriptionLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.SimplifyLabel, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 9;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 39.43662F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60.56338F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 62F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 182F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(800, 513);
            this.tableLayoutPanel1.TabIndex = 4;
            this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
            // 
            // SimplifyDescriptionLabel
            // 
            this.SimplifyDescriptionLabel.AutoSize = true;
            this.SimplifyDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.SimplifyDescriptionLabel.Location = new System.Drawing.Point(3, 61);
            this.SimplifyDescriptionLabel.Name = "SimplifyDescriptionLabel";
            this.SimplifyDescriptionLabel.Size = new System.Drawing.Size(121, 40);
            this.SimplifyDescriptionLabel.TabIndex = 4;
            this.SimplifyDescriptionLabel.Text = "SimplifyDescriptionLabel";
            this.SimplifyDescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FullDescriptionLabel
            // 
            this.FullDescriptionLabel.AutoSize = true;
            this.FullDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.FullDescriptionLabel.Location = new System.Drawing.Point(3, 224);
            this.FullDescriptionLabel.Name = "FullDescriptionLabel";
            this.FullDescriptionLabel.Size = new System.Drawing.Size(102, 41);
            this.FullDescriptionLabel.TabIndex = 5;
            this.FullDescriptionLabel.Text = "FullDescriptionLabel";
            this.FullDescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // VolumeConversionSettingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "VolumeConversionSettingControl";
            this.Size = new System.Drawing.Size(800, 513);
            this.Load += new System.EventHandler(this.VolumeConversionSettingControl_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Button SimplifyConversionButton;
        private System.Windows.Forms.Label SimplifyLabel;
        private System.Windows.Forms.Button FullConversionEditorButton;
        private System.Windows.Forms.Label FullLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label SimplifyDescriptionLabel;
        private System.Windows.Forms.Label FullDescriptionLabel;
    }
}
