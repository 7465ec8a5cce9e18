namespace Cyvovo.Novapoint.Forms.ObjectSizeWindow
{
    partial class ObjectSizeWindow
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectSizeWindow));
            this.m_DataGridView = new System.Windows.Forms.DataGridView();
            this.m_ModifiedObjectsRadioButton = new System.Windows.Forms.RadioButton();
            this.m_AllObjectsRadioButton = new System.Windows.Forms.RadioButton();
            this.m_CountLabel = new System.Windows.Forms.Label();
            this.m_SizeLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_FilterLabel = new System.Windows.Forms.Label();
            this.m_FilterTextBox = new System.Windows.Forms.TextBox();
            this.m_FilterButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_DataGridView)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_DataGridView
            // 
            this.m_DataGridView.AllowUserToAddRows = false;
            this.m_DataGridView.AllowUserToDeleteRows = false;
            this.m_DataGridView.AllowUserToOrderColumns = true;
            this.m_DataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.m_DataGridView, "m_DataGridView");
            this.m_DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_DataGridView.Name = "m_DataGridView";
            this.m_DataGridView.RowHeadersVisible = false;
            this.m_DataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_DataGridView.SelectionChanged += new System.EventHandler(this.m_DataGridView_SelectionChanged);
            // 
            // m_ModifiedObjectsRadioButton
            // 
            resources.ApplyResources(this.m_ModifiedObjectsRadioButton, "m_ModifiedObjectsRadioButton");
            this.m_ModifiedObjectsRadioButton.Checked = true;
            this.m_ModifiedObjectsRadioButton.Name = "m_ModifiedObjectsRadioButton";
            this.m_ModifiedObjectsRadioButton.TabStop = true;
            this.m_ModifiedObjectsRadioButton.UseVisualStyleBackColor = true;
            this.m_ModifiedObjectsRadioButton.CheckedChanged += new System.EventHandler(this.m_ModifiedObjectsRadioButton_CheckedChanged);
            // 
            // m_AllObjectsRadioButton
            // 
            resources.ApplyResources(this.m_AllObjectsRadioButton, "m_AllObjectsRadioButton");
            this.m_AllObjectsRadioButton.Name = "m_AllObjectsRadioButton";
            this.m_AllObjectsRadioButton.TabStop = true;
            this.m_AllObjectsRadioButton.UseVisualStyleBackColor = true;
            this.m_AllObjectsRadioButton.CheckedChanged += new System.EventHandler(this.m_AllObjectsRadioButton_CheckedChanged);
            // 
            // m_CountLabel
            // 
            resources.ApplyResources(this.m_CountLabel, "m_CountLabel");
            this.m_CountLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_CountLabel.Name = "m_CountLabel";
            // 
            // m_SizeLabel
            // 
            resources.ApplyResources(this.m_SizeLabel, "m_SizeLabel");
            this.m_SizeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_SizeLabel.Name = "m_SizeLabel";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_FilterLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_FilterTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_FilterButton, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_FilterLabel
            // 
            resources.ApplyResources(this.m_FilterLabel, "m_FilterLabel");
            this.m_FilterLabel.Name = "m_FilterLabel";
            // 
            // m_FilterTextBox
            // 
            resources.ApplyResources(this.m_FilterTextBox, "m_FilterTextBox");
            this.m_FilterTextBox.Name = "m_FilterTextBox";
            this.m_FilterTextBox.TextChanged += new System.EventHandler(this.m_FilterTextBox_TextChanged);
            this.m_FilterTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_FilterTextBox_KeyDown);
            // 
            // m_FilterButton
            // 
            resources.ApplyResources(this.m_FilterButton, "m_FilterButton");
            this.m_FilterButton.Name = "m_FilterButton";
            this.m_FilterButton.UseVisualStyleBackColor = true;
            this.m_FilterButton.Click += new System.EventHandler(this.m_ApplyFilterButton_Click);
            // 
            // ObjectSizeWindow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.m_SizeLabel);
            this.Controls.Add(this.m_CountLabel);
            this.Controls.Add(this.m_AllObjectsRadioButton);
            this.Controls.Add(this.m_ModifiedObjectsRadioButton);
            this.Controls.Add(this.m_DataGridView);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ObjectSizeWindow";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.ChangeSetWindow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_DataGridView)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DataGridView m_DataGridView;
        private System.Windows.Forms.RadioButton m_ModifiedObjectsRadioButton;
        private System.Windows.Forms.RadioButton m_AllObjectsRadioButton;
        private System.Windows.Forms.Label m_CountLabel;
        private System.Windows.Forms.Label m_SizeLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label m_FilterLabel;
        private System.Windows.Forms.TextBox m_FilterTextBox;
        private System.Windows.Forms.Button m_FilterButton;
    }
}
