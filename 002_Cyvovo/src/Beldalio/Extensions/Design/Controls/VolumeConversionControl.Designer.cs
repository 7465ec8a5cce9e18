namespace Cyvovo.Beldalio.Extensions.Design.Controls
{
    partial class VolumeConversionControl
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
            this.topDecisionRadioButton = new System.Windows.Forms.RadioButton();
            this.bottomDecisionRadioButton = new System.Windows.Forms.RadioButton();
            this.solidDecisionGroupBox = new System.Windows.Forms.GroupBox();
            this.displayByComboBox = new System.Windows.Forms.ComboBox();
            this.displayByLabel = new System.Windows.Forms.Label();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ConversionPanelLayout = new System.Windows.Forms.TableLayoutPanel();
            this.solidDecisionGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.ConversionPanelLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // topDecisionRadioButton
            // 
            this.topDecisionRadioButton.AutoSize = true;
            this.topDecisionRadioButton.Location = new System.Drawing.Point(6, 19);
            this.topDecisionRadioButton.Name = "topDecisionRadioButton";
            this.topDecisionRadioButton.Size = new System.Drawing.Size(140, 17);
            this.topDecisionRadioButton.TabIndex = 0;
            this.topDecisionRadioButton.TabStop = true;
            this.topDecisionRadioButton.Text = "topDecisionRadioButton";
            this.topDecisionRadioButton.UseVisualStyleBackColor = true;
            // 
            // bottomDecisionRadioButton
            // 
            this.bottomDecisionRadioButton.AutoSize = true;
            this.bottomDecisionRadioButton.Location = new System.Drawing.Point(6, 42);
            this.bottomDecisionRadioButton.Name = "bottomDecisionRadioButton";
            this.bottomDecisionRadioButton.Size = new System.Drawing.Size(157, 17);
            this.bottomDecisionRadioButton.TabIndex = 1;
            this.bottomDecisionRadioButton.TabStop = true;
            this.bottomDecisionRadioButton.Text = "bottomDecisionRadioButton";
            this.bottomDecisionRadioButton.UseVisualStyleBackColor = true;
            // 
            // solidDecisionGroupBox
            // 
            this.solidDecisionGroupBox.Controls.Add(this.topDecisionRadioButton);
            this.solidDecisionGroupBox.Controls.Add(this.bottomDecisionRadioButton);
            this.solidDecisionGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.solidDecisionGroupBox.Location = new System.Drawing.Point(3, 3);
            this.solidDecisionGroupBox.Name = "solidDecisionGroupBox";
            this.solidDecisionGroupBox.Size = new System.Drawing.Size(763, 77);
            this.solidDecisionGroupBox.TabIndex = 2;
            this.solidDecisionGroupBox.TabStop = false;
            // 
            // displayByComboBox
            // 
            this.displayByComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.displayByComboBox.FormattingEnabled = true;
            this.displayByComboBox.Location = new System.Drawing.Point(112, 2);
            this.displayByComboBox.Margin = new System.Windows.Forms.Padding(2);
            this.displayByComboBox.Name = "displayByComboBox";
            this.displayByComboBox.Size = new System.Drawing.Size(107, 21);
            this.displayByComboBox.TabIndex = 4;
            this.displayByComboBox.SelectedValueChanged += new System.EventHandler(this.displayByComboBox_SelectedValueChanged);
            // 
            // displayByLabel
            // 
            this.displayByLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.displayByLabel.AutoSize = true;
            this.displayByLabel.Location = new System.Drawing.Point(16, 5);
            this.displayByLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.displayByLabel.Name = "displayByLabel";
            this.displayByLabel.Size = new System.Drawing.Size(77, 13);
            this.displayByLabel.TabIndex = 5;
            this.displayByLabel.Text = "displayByLabel";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.displayByLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.displayByComboBox, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 86);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(221, 24);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // ConversionPanelLayout
            // 
            this.ConversionPanelLayout.ColumnCount = 1;
            this.ConversionPanelLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ConversionPanelLayout.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.ConversionPanelLayout.Controls.Add(this.solidDecisionGroupBox, 0, 0);
            this.ConversionPanelLayout.Location = new System.Drawing.Point(36, 17);
            this.ConversionPanelLayout.Name = "ConversionPanelLayout";
            this.ConversionPanelLayout.RowCount = 3;
            this.ConversionPanelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 73.45132F));
            this.ConversionPanelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 26.54867F));
            this.ConversionPanelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 352F));
            this.ConversionPanelLayout.Size = new System.Drawing.Size(769, 466);
            this.ConversionPanelLayout.TabIndex = 7;
            // 
            // VolumeConversionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.ConversionPanelLayout);
            this.Name = "VolumeConversionControl";
            this.Size = new System.Drawing.Size(859, 552);
            this.solidDecisionGroupBox.ResumeLayout(false);
            this.solidDecisionGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ConversionPanelLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.RadioButton topDecisionRadioButton;
        private System.Windows.Forms.RadioButton bottomDecisionRadioButton;
        private System.Windows.Forms.GroupBox solidDecisionGroupBox;
        private System.Windows.Forms.ComboBox displayByComboBox;
        private System.Windows.Forms.Label displayByLabel;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel ConversionPanelLayout;
    }
}
