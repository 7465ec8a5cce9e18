namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
    partial class TinVolumeTaskWizardPage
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
            layoutPanelVolume = new System.Windows.Forms.TableLayoutPanel();
            labelGridSize = new System.Windows.Forms.Label();
            comboBoxGridSize = new System.Windows.Forms.ComboBox();
            labelCalMethod = new System.Windows.Forms.Label();
            comboBoxCalMethod = new System.Windows.Forms.ComboBox();
            buttonSurface2 = new System.Windows.Forms.Button();
            labelSurface1 = new System.Windows.Forms.Label();
            labelSurface2 = new System.Windows.Forms.Label();
            buttonSurface1 = new System.Windows.Forms.Button();
            labelSurf1Over2 = new System.Windows.Forms.Label();
            labelSurf2Over1 = new System.Windows.Forms.Label();
            comboBoxVolumeTypeSurf1 = new System.Windows.Forms.ComboBox();
            comboBoxFeatureIDSurf1 = new System.Windows.Forms.ComboBox();
            comboBoxVolumeTypeSurf2 = new System.Windows.Forms.ComboBox();
            comboBoxFeatureIDSurf2 = new System.Windows.Forms.ComboBox();
            groupBoxInputSurface = new System.Windows.Forms.GroupBox();
            layoutPanelInputSurface = new System.Windows.Forms.TableLayoutPanel();
            groupBoxOutputVolume = new System.Windows.Forms.GroupBox();
            layoutPanelOutputVolume = new System.Windows.Forms.TableLayoutPanel();
            groupBoxVolume = new System.Windows.Forms.GroupBox();
            layoutPanelVolume.SuspendLayout();
            groupBoxInputSurface.SuspendLayout();
            layoutPanelInputSurface.SuspendLayout();
            groupBoxOutputVolume.SuspendLayout();
            layoutPanelOutputVolume.SuspendLayout();
            groupBoxVolume.SuspendLayout();
            SuspendLayout();
            // 
            // layoutPanelVolume
            // 
            layoutPanelVolume.ColumnCount = 4;
            layoutPanelVolume.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 111F));
            layoutPanelVolume.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 143F));
            layoutPanelVolume.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 111F));
            layoutPanelVolume.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 154F));
            layoutPanelVolume.Controls.Add(labelGridSize, 2, 0);
            layoutPanelVolume.Controls.Add(comboBoxGridSize, 3, 0);
            layoutPanelVolume.Controls.Add(labelCalMethod, 0, 0);
            layoutPanelVolume.Controls.Add(comboBoxCalMethod, 1, 0);
            layoutPanelVolume.Location = new System.Drawing.Point(7, 19);
            layoutPanelVolume.Name = "layoutPanelVolume";
            layoutPanelVolume.RowCount = 1;
            layoutPanelVolume.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            layoutPanelVolume.Size = new System.Drawing.Size(507, 33);
            layoutPanelVolume.TabIndex = 15;
            // 
            // labelGridSize
            // 
            labelGridSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelGridSize.AutoSize = true;
            labelGridSize.Location = new System.Drawing.Point(257, 11);
            labelGridSize.Name = "labelGridSize";
            labelGridSize.Size = new System.Drawing.Size(75, 13);
            labelGridSize.TabIndex = 18;
            labelGridSize.Text = "Grid Size (cm):";
            // 
            // comboBoxGridSize
            // 
            comboBoxGridSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxGridSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxGridSize.FormattingEnabled = true;
            comboBoxGridSize.Location = new System.Drawing.Point(368, 7);
            comboBoxGridSize.Name = "comboBoxGridSize";
            comboBoxGridSize.Size = new System.Drawing.Size(136, 21);
            comboBoxGridSize.TabIndex = 19;
            comboBoxGridSize.SelectedIndexChanged += GridSizeChanged;
            // 
            // labelCalMethod
            // 
            labelCalMethod.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelCalMethod.AutoSize = true;
            labelCalMethod.Location = new System.Drawing.Point(3, 11);
            labelCalMethod.Name = "labelCalMethod";
            labelCalMethod.Size = new System.Drawing.Size(101, 13);
            labelCalMethod.TabIndex = 16;
            labelCalMethod.Text = "Calculation Method:";
            // 
            // comboBoxCalMethod
            // 
            comboBoxCalMethod.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxCalMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxCalMethod.FormattingEnabled = true;
            comboBoxCalMethod.Location = new System.Drawing.Point(114, 7);
            comboBoxCalMethod.Name = "comboBoxCalMethod";
            comboBoxCalMethod.Size = new System.Drawing.Size(128, 21);
            comboBoxCalMethod.TabIndex = 17;
            comboBoxCalMethod.SelectedIndexChanged += CalculationMethodChanged;
            // 
            // buttonSurface2
            // 
            buttonSurface2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            buttonSurface2.Image = Properties.Resources.SelectFeature;
            buttonSurface2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            buttonSurface2.Location = new System.Drawing.Point(113, 38);
            buttonSurface2.Name = "buttonSurface2";
            buttonSurface2.Size = new System.Drawing.Size(390, 25);
            buttonSurface2.TabIndex = 5;
            buttonSurface2.Text = "FeatureQueryTool(0)";
            buttonSurface2.UseVisualStyleBackColor = true;
            // 
            // labelSurface1
            // 
            labelSurface1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelSurface1.AutoSize = true;
            labelSurface1.Location = new System.Drawing.Point(3, 10);
            labelSurface1.Name = "labelSurface1";
            labelSurface1.Size = new System.Drawing.Size(56, 13);
            labelSurface1.TabIndex = 2;
            labelSurface1.Text = "Surface 1:";
            // 
            // labelSurface2
            // 
            labelSurface2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelSurface2.AutoSize = true;
            labelSurface2.Location = new System.Drawing.Point(3, 44);
            labelSurface2.Name = "labelSurface2";
            labelSurface2.Size = new System.Drawing.Size(56, 13);
            labelSurface2.TabIndex = 4;
            labelSurface2.Text = "Surface 2:";
            // 
            // buttonSurface1
            // 
            buttonSurface1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            buttonSurface1.Image = Properties.Resources.SelectFeature;
            buttonSurface1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            buttonSurface1.Location = new System.Drawing.Point(113, 4);
            buttonSurface1.Name = "buttonSurface1";
            buttonSurface1.Size = new System.Drawing.Size(390, 25);
            buttonSurface1.TabIndex = 3;
            buttonSurface1.Text = "FeatureQueryTool(0)";
            buttonSurface1.UseVisualStyleBackColor = true;
            // 
            // labelSurf1Over2
            // 
            labelSurf1Over2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelSurf1Over2.AutoSize = true;
            labelSurf1Over2.Location = new System.Drawing.Point(3, 9);
            labelSurf1Over2.Name = "labelSurf1Over2";
            labelSurf1Over2.Size = new System.Drawing.Size(91, 13);
            labelSurf1Over2.TabIndex = 8;
            labelSurf1Over2.Text = "Surface 1 Over 2:";
            // 
            // labelSurf2Over1
            // 
            labelSurf2Over1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelSurf2Over1.AutoSize = true;
            labelSurf2Over1.Location = new System.Drawing.Point(3, 40);
            labelSurf2Over1.Name = "labelSurf2Over1";
            labelSurf2Over1.Size = new System.Drawing.Size(91, 13);
            labelSurf2Over1.TabIndex = 11;
            labelSurf2Over1.Text = "Surface 2 Over 1:";
            // 
            // comboBoxVolumeTypeSurf1
            // 
            comboBoxVolumeTypeSurf1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxVolumeTypeSurf1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxVolumeTypeSurf1.FormattingEnabled = true;
            comboBoxVolumeTypeSurf1.Location = new System.Drawing.Point(113, 5);
            comboBoxVolumeTypeSurf1.Name = "comboBoxVolumeTypeSurf1";
            comboBoxVolumeTypeSurf1.Size = new System.Drawing.Size(128, 21);
            comboBoxVolumeTypeSurf1.TabIndex = 9;
            comboBoxVolumeTypeSurf1.TabStop = false;
            // 
            // comboBoxFeatureIDSurf1
            // 
            comboBoxFeatureIDSurf1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxFeatureIDSurf1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxFeatureIDSurf1.FormattingEnabled = true;
            comboBoxFeatureIDSurf1.Location = new System.Drawing.Point(256, 5);
            comboBoxFeatureIDSurf1.Name = "comboBoxFeatureIDSurf1";
            comboBoxFeatureIDSurf1.Size = new System.Drawing.Size(245, 21);
            comboBoxFeatureIDSurf1.TabIndex = 10;
            // 
            // comboBoxVolumeTypeSurf2
            // 
            comboBoxVolumeTypeSurf2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxVolumeTypeSurf2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxVolumeTypeSurf2.FormattingEnabled = true;
            comboBoxVolumeTypeSurf2.Location = new System.Drawing.Point(113, 36);
            comboBoxVolumeTypeSurf2.Name = "comboBoxVolumeTypeSurf2";
            comboBoxVolumeTypeSurf2.Size = new System.Drawing.Size(128, 21);
            comboBoxVolumeTypeSurf2.TabIndex = 12;
            // 
            // comboBoxFeatureIDSurf2
            // 
            comboBoxFeatureIDSurf2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            comboBoxFeatureIDSurf2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxFeatureIDSurf2.FormattingEnabled = true;
            comboBoxFeatureIDSurf2.Location = new System.Drawing.Point(256, 36);
            comboBoxFeatureIDSurf2.Name = "comboBoxFeatureIDSurf2";
            comboBoxFeatureIDSurf2.Size = new System.Drawing.Size(245, 21);
            comboBoxFeatureIDSurf2.TabIndex = 13;
            // 
            // groupBoxInputSurface
            // 
            groupBoxInputSurface.Controls.Add(layoutPanelInputSurface);
            groupBoxInputSurface.Location = new System.Drawing.Point(4, 3);
            groupBoxInputSurface.Name = "groupBoxInputSurface";
            groupBoxInputSurface.Size = new System.Drawing.Size(519, 97);
            groupBoxInputSurface.TabIndex = 0;
            groupBoxInputSurface.TabStop = false;
            groupBoxInputSurface.Text = "Input Surface:";
            // 
            // layoutPanelInputSurface
            // 
            layoutPanelInputSurface.ColumnCount = 2;
            layoutPanelInputSurface.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.89349F));
            layoutPanelInputSurface.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 78.10651F));
            layoutPanelInputSurface.Controls.Add(labelSurface1, 0, 0);
            layoutPanelInputSurface.Controls.Add(buttonSurface1, 1, 0);
            layoutPanelInputSurface.Controls.Add(labelSurface2, 0, 1);
            layoutPanelInputSurface.Controls.Add(buttonSurface2, 1, 1);
            layoutPanelInputSurface.Location = new System.Drawing.Point(6, 20);
            layoutPanelInputSurface.Name = "layoutPanelInputSurface";
            layoutPanelInputSurface.RowCount = 2;
            layoutPanelInputSurface.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            layoutPanelInputSurface.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            layoutPanelInputSurface.Size = new System.Drawing.Size(507, 68);
            layoutPanelInputSurface.TabIndex = 1;
            // 
            // groupBoxOutputVolume
            // 
            groupBoxOutputVolume.Controls.Add(layoutPanelOutputVolume);
            groupBoxOutputVolume.Location = new System.Drawing.Point(4, 106);
            groupBoxOutputVolume.Name = "groupBoxOutputVolume";
            groupBoxOutputVolume.Size = new System.Drawing.Size(519, 95);
            groupBoxOutputVolume.TabIndex = 6;
            groupBoxOutputVolume.TabStop = false;
            groupBoxOutputVolume.Text = "Output Volume:";
            // 
            // layoutPanelOutputVolume
            // 
            layoutPanelOutputVolume.ColumnCount = 3;
            layoutPanelOutputVolume.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43.35938F));
            layoutPanelOutputVolume.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 56.64063F));
            layoutPanelOutputVolume.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 253F));
            layoutPanelOutputVolume.Controls.Add(labelSurf2Over1, 0, 1);
            layoutPanelOutputVolume.Controls.Add(comboBoxFeatureIDSurf1, 2, 0);
            layoutPanelOutputVolume.Controls.Add(labelSurf1Over2, 0, 0);
            layoutPanelOutputVolume.Controls.Add(comboBoxVolumeTypeSurf2, 1, 1);
            layoutPanelOutputVolume.Controls.Add(comboBoxVolumeTypeSurf1, 1, 0);
            layoutPanelOutputVolume.Controls.Add(comboBoxFeatureIDSurf2, 2, 1);
            layoutPanelOutputVolume.Location = new System.Drawing.Point(6, 20);
            layoutPanelOutputVolume.Name = "layoutPanelOutputVolume";
            layoutPanelOutputVolume.RowCount = 2;
            layoutPanelOutputVolume.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            layoutPanelOutputVolume.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            layoutPanelOutputVolume.Size = new System.Drawing.Size(507, 63);
            layoutPanelOutputVolume.TabIndex = 7;
            // 
            // groupBoxVolume
            // 
            groupBoxVolume.Controls.Add(layoutPanelVolume);
            groupBoxVolume.Location = new System.Drawing.Point(3, 207);
            groupBoxVolume.Name = "groupBoxVolume";
            groupBoxVolume.Size = new System.Drawing.Size(519, 60);
            groupBoxVolume.TabIndex = 14;
            groupBoxVolume.TabStop = false;
            groupBoxVolume.Text = "Volume:";
            // 
            // TinVolumeTaskWizardPage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(groupBoxVolume);
            Controls.Add(groupBoxOutputVolume);
            Controls.Add(groupBoxInputSurface);
            Name = "TinVolumeTaskWizardPage";
            Size = new System.Drawing.Size(526, 284);
            layoutPanelVolume.ResumeLayout(false);
            layoutPanelVolume.PerformLayout();
            groupBoxInputSurface.ResumeLayout(false);
            layoutPanelInputSurface.ResumeLayout(false);
            layoutPanelInputSurface.PerformLayout();
            groupBoxOutputVolume.ResumeLayout(false);
            layoutPanelOutputVolume.ResumeLayout(false);
            layoutPanelOutputVolume.PerformLayout();
            groupBoxVolume.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.TableLayoutPanel layoutPanelVolume;
        private System.Windows.Forms.Button buttonSurface2;
        private System.Windows.Forms.Label labelSurface1;
        private System.Windows.Forms.Label labelSurface2;
        private System.Windows.Forms.Button buttonSurface1;
        private System.Windows.Forms.Label labelGridSize;
        private System.Windows.Forms.Label labelCalMethod;
        private System.Windows.Forms.Label labelSurf1Over2;
        private System.Windows.Forms.Label labelSurf2Over1;
        private System.Windows.Forms.ComboBox comboBoxCalMethod;
        private System.Windows.Forms.ComboBox comboBoxGridSize;
        private System.Windows.Forms.ComboBox comboBoxVolumeTypeSurf1;
        private System.Windows.Forms.ComboBox comboBoxFeatureIDSurf1;
        private System.Windows.Forms.ComboBox comboBoxVolumeTypeSurf2;
        private System.Windows.Forms.ComboBox comboBoxFeatureIDSurf2;
        private System.Windows.Forms.GroupBox groupBoxInputSurface;
        private System.Windows.Forms.TableLayoutPanel layoutPanelInputSurface;
        private System.Windows.Forms.GroupBox groupBoxOutputVolume;
        private System.Windows.Forms.TableLayoutPanel layoutPanelOutputVolume;
        private System.Windows.Forms.GroupBox groupBoxVolume;
    }
}
