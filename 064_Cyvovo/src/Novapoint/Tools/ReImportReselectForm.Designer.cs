namespace Cyvovo.Novapoint.Tools
{
    partial class ReImportReselectForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReImportReselectForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_InverseAllButton = new System.Windows.Forms.Button();
            this.m_UnselectAllButton = new System.Windows.Forms.Button();
            this.m_SelectAllButton = new System.Windows.Forms.Button();
            this.m_checkBox_SelectAll = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.m_dataGridView_Files = new System.Windows.Forms.DataGridView();
            this.m_Select = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.m_FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_Location = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_buttonRelocate = new System.Windows.Forms.Button();
            this.m_textBoxSelected = new System.Windows.Forms.TextBox();
            this.m_labelLocationType = new System.Windows.Forms.Label();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_buttonOk = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridView_Files)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.m_InverseAllButton);
            this.panel1.Controls.Add(this.m_UnselectAllButton);
            this.panel1.Controls.Add(this.m_SelectAllButton);
            this.panel1.Controls.Add(this.m_checkBox_SelectAll);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.m_dataGridView_Files);
            this.panel1.Name = "panel1";
            // 
            // m_InverseAllButton
            // 
            resources.ApplyResources(this.m_InverseAllButton, "m_InverseAllButton");
            this.m_InverseAllButton.FlatAppearance.BorderSize = 0;
            this.m_InverseAllButton.Name = "m_InverseAllButton";
            this.m_InverseAllButton.UseVisualStyleBackColor = true;
            this.m_InverseAllButton.Click += new System.EventHandler(this.m_InverseAllButton_Click);
            // 
            // m_UnselectAllButton
            // 
            resources.ApplyResources(this.m_UnselectAllButton, "m_UnselectAllButton");
            this.m_UnselectAllButton.FlatAppearance.BorderSize = 0;
            this.m_UnselectAllButton.Name = "m_UnselectAllButton";
            this.m_UnselectAllButton.UseVisualStyleBackColor = true;
            this.m_UnselectAllButton.Click += new System.EventHandler(this.m_UnselectAllButton_Click);
            // 
            // m_SelectAllButton
            // 
            resources.ApplyResources(this.m_SelectAllButton, "m_SelectAllButton");
            this.m_SelectAllButton.FlatAppearance.BorderSize = 0;
            this.m_SelectAllButton.Name = "m_SelectAllButton";
            this.m_SelectAllButton.UseVisualStyleBackColor = true;
            this.m_SelectAllButton.Click += new System.EventHandler(this.m_SelectAllButton_Click);
            // 
            // m_checkBox_SelectAll
            // 
            resources.ApplyResources(this.m_checkBox_SelectAll, "m_checkBox_SelectAll");
            this.m_checkBox_SelectAll.Name = "m_checkBox_SelectAll";
            this.m_checkBox_SelectAll.UseVisualStyleBackColor = true;
            this.m_checkBox_SelectAll.CheckedChanged += new System.EventHandler(this.m_checkBox_SelectAll_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_dataGridView_Files
            // 
            this.m_dataGridView_Files.AllowUserToAddRows = false;
            this.m_dataGridView_Files.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.m_dataGridView_Files, "m_dataGridView_Files");
            this.m_dataGridView_Files.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridView_Files.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_Select,
            this.m_FileName,
            this.m_Location,
            this.m_Status});
            this.m_dataGridView_Files.Name = "m_dataGridView_Files";
            this.m_dataGridView_Files.ReadOnly = true;
            this.m_dataGridView_Files.RowHeadersVisible = false;
            this.m_dataGridView_Files.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_dataGridView_Files_CellClick);
            this.m_dataGridView_Files.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_dataGridView_Files_CellContentClick);
            this.m_dataGridView_Files.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_dataGridView_Files_CellValueChanged);
            // 
            // m_Select
            // 
            resources.ApplyResources(this.m_Select, "m_Select");
            this.m_Select.Name = "m_Select";
            this.m_Select.ReadOnly = true;
            // 
            // m_FileName
            // 
            resources.ApplyResources(this.m_FileName, "m_FileName");
            this.m_FileName.Name = "m_FileName";
            this.m_FileName.ReadOnly = true;
            // 
            // m_Location
            // 
            this.m_Location.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.m_Location, "m_Location");
            this.m_Location.Name = "m_Location";
            this.m_Location.ReadOnly = true;
            // 
            // m_Status
            // 
            resources.ApplyResources(this.m_Status, "m_Status");
            this.m_Status.Name = "m_Status";
            this.m_Status.ReadOnly = true;
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.m_buttonRelocate);
            this.panel2.Controls.Add(this.m_textBoxSelected);
            this.panel2.Controls.Add(this.m_labelLocationType);
            this.panel2.Name = "panel2";
            // 
            // m_buttonRelocate
            // 
            resources.ApplyResources(this.m_buttonRelocate, "m_buttonRelocate");
            this.m_buttonRelocate.Name = "m_buttonRelocate";
            this.m_buttonRelocate.UseVisualStyleBackColor = true;
            this.m_buttonRelocate.Click += new System.EventHandler(this.m_buttonRelocate_Click);
            // 
            // m_textBoxSelected
            // 
            resources.ApplyResources(this.m_textBoxSelected, "m_textBoxSelected");
            this.m_textBoxSelected.Name = "m_textBoxSelected";
            this.m_textBoxSelected.ReadOnly = true;
            this.m_textBoxSelected.TextChanged += new System.EventHandler(this.m_textBoxSelected_TextChanged);
            // 
            // m_labelLocationType
            // 
            resources.ApplyResources(this.m_labelLocationType, "m_labelLocationType");
            this.m_labelLocationType.Name = "m_labelLocationType";
            // 
            // m_buttonCancel
            // 
            resources.ApplyResources(this.m_buttonCancel, "m_buttonCancel");
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
            // 
            // m_buttonOk
            // 
            resources.ApplyResources(this.m_buttonOk, "m_buttonOk");
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.UseVisualStyleBackColor = true;
            this.m_buttonOk.Click += new System.EventHandler(this.m_buttonOk_Click);
            // 
            // ReImportReselectForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_buttonOk);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.HelpButton = true;
            this.Name = "ReImportReselectForm";
            this.ShowIcon = false;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridView_Files)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView m_dataGridView_Files;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button m_buttonCancel;
        private System.Windows.Forms.Button m_buttonRelocate;
        private System.Windows.Forms.TextBox m_textBoxSelected;
        private System.Windows.Forms.Label m_labelLocationType;
        private System.Windows.Forms.Button m_buttonOk;
        private System.Windows.Forms.CheckBox m_checkBox_SelectAll;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_FileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_Status;
        private System.Windows.Forms.Button m_InverseAllButton;
        private System.Windows.Forms.Button m_UnselectAllButton;
        private System.Windows.Forms.Button m_SelectAllButton;
        private System.Windows.Forms.DataGridViewCheckBoxColumn m_Select;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_Location;
    }
}
