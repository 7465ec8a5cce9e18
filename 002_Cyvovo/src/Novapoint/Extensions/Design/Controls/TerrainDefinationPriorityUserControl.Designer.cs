namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
    partial class TerrainDefinationPriorityUserControl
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_OverlappingTinModelLabel = new System.Windows.Forms.Label();
            this.m_LowestSurfaceRadioButton = new System.Windows.Forms.RadioButton();
            this.m_HighestSurfaceRadioButton = new System.Windows.Forms.RadioButton();
            this.m_BestQualityRadioButton = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.m_OverlappingTinModelLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 76F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(947, 811);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // m_OverlappingTinModelLabel
            // 
            this.m_OverlappingTinModelLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_OverlappingTinModelLabel.AutoSize = true;
            this.m_OverlappingTinModelLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.m_OverlappingTinModelLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_OverlappingTinModelLabel.Location = new System.Drawing.Point(4, 5);
            this.m_OverlappingTinModelLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_OverlappingTinModelLabel.Name = "m_OverlappingTinModelLabel";
            this.m_OverlappingTinModelLabel.Size = new System.Drawing.Size(266, 30);
            this.m_OverlappingTinModelLabel.TabIndex = 105;
            this.m_OverlappingTinModelLabel.Text = "Overlapping TIN models";
            this.m_OverlappingTinModelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LowestSurfaceRadioButton
            // 
            this.m_LowestSurfaceRadioButton.AutoSize = true;
            this.m_LowestSurfaceRadioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_LowestSurfaceRadioButton.Location = new System.Drawing.Point(11, 16);
            this.m_LowestSurfaceRadioButton.Margin = new System.Windows.Forms.Padding(4);
            this.m_LowestSurfaceRadioButton.Name = "m_LowestSurfaceRadioButton";
            this.m_LowestSurfaceRadioButton.Size = new System.Drawing.Size(247, 29);
            this.m_LowestSurfaceRadioButton.TabIndex = 101;
            this.m_LowestSurfaceRadioButton.Text = "Select lowest surface";
            this.m_LowestSurfaceRadioButton.UseVisualStyleBackColor = true;
            this.m_LowestSurfaceRadioButton.Click += new System.EventHandler(this.m_LowestSurfaceRadioButton_Click);
            // 
            // m_HighestSurfaceRadioButton
            // 
            this.m_HighestSurfaceRadioButton.AutoSize = true;
            this.m_HighestSurfaceRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_HighestSurfaceRadioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_HighestSurfaceRadioButton.Location = new System.Drawing.Point(11, 53);
            this.m_HighestSurfaceRadioButton.Margin = new System.Windows.Forms.Padding(4);
            this.m_HighestSurfaceRadioButton.Name = "m_HighestSurfaceRadioButton";
            this.m_HighestSurfaceRadioButton.Size = new System.Drawing.Size(256, 29);
            this.m_HighestSurfaceRadioButton.TabIndex = 102;
            this.m_HighestSurfaceRadioButton.Text = "Select highest surface";
            this.m_HighestSurfaceRadioButton.UseVisualStyleBackColor = true;
            this.m_HighestSurfaceRadioButton.Click += new System.EventHandler(this.m_HighestSurfaceRadioButton_Click);
            // 
            // m_BestQualityRadioButton
            // 
            this.m_BestQualityRadioButton.AutoSize = true;
            this.m_BestQualityRadioButton.Checked = true;
            this.m_BestQualityRadioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_BestQualityRadioButton.Location = new System.Drawing.Point(11, 94);
            this.m_BestQualityRadioButton.Margin = new System.Windows.Forms.Padding(4);
            this.m_BestQualityRadioButton.Name = "m_BestQualityRadioButton";
            this.m_BestQualityRadioButton.Size = new System.Drawing.Size(340, 29);
            this.m_BestQualityRadioButton.TabIndex = 103;
            this.m_BestQualityRadioButton.TabStop = true;
            this.m_BestQualityRadioButton.Text = "Select surface with best quality";
            this.m_BestQualityRadioButton.UseVisualStyleBackColor = true;
            this.m_BestQualityRadioButton.Click += new System.EventHandler(this.m_BestQualityRadioButton_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.m_LowestSurfaceRadioButton);
            this.panel1.Controls.Add(this.m_HighestSurfaceRadioButton);
            this.panel1.Controls.Add(this.m_BestQualityRadioButton);
            this.panel1.Location = new System.Drawing.Point(4, 44);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(939, 137);
            this.panel1.TabIndex = 106;
            // 
            // TerrainDefinationPriorityUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "TerrainDefinationPriorityUserControl";
            this.Size = new System.Drawing.Size(947, 811);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label m_OverlappingTinModelLabel;
        private System.Windows.Forms.RadioButton m_LowestSurfaceRadioButton;
        private System.Windows.Forms.RadioButton m_HighestSurfaceRadioButton;
        private System.Windows.Forms.RadioButton m_BestQualityRadioButton;
        private System.Windows.Forms.Panel panel1;
    }
}
