namespace Cyvovo.Novapoint.Tools.FillClasses {
    partial class FillClassesPropertiesForm {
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

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle columnHeadersCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeadersCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle folderCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle codeCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle quantityTypeCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle unitCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle statusCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.OkButton = new System.Windows.Forms.Button();
            this.CancelButton1 = new System.Windows.Forms.Button();
            this.classesDataGridView = new System.Windows.Forms.DataGridView();
            this.FolderColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CodeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DescriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QuantityTypeColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.UnitColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StatusColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.FillButton = new System.Windows.Forms.Button();
            this.folderCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.classesDataGridView)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OkButton.Location = new System.Drawing.Point(794, 3);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(1074, 43);
            this.OkButton.TabIndex = 5;
            this.OkButton.Text = "Update all Classes";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // CancelButton1
            // 
            this.CancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CancelButton1.Location = new System.Drawing.Point(1874, 3);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new System.Drawing.Size(263, 43);
            this.CancelButton1.TabIndex = 6;
            this.CancelButton1.Text = "Cancel";
            this.CancelButton1.UseVisualStyleBackColor = true;
            this.CancelButton1.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // classesDataGridView
            // 
            this.classesDataGridView.AllowDrop = true;
            this.classesDataGridView.AllowUserToOrderColumns = true;
            columnHeadersCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            columnHeadersCellStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeadersCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            columnHeadersCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeadersCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeadersCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeadersCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.classesDataGridView.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
            this.classesDataGridView.ColumnHeadersHeight = 46;
            this.classesDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FolderColumn,
            this.CodeColumn,
            this.DescriptionColumn,
            this.QuantityTypeColumn,
            this.UnitColumn,
            this.StatusColumn});
            this.classesDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.classesDataGridView.Location = new System.Drawing.Point(3, 3);
            this.classesDataGridView.Name = "classesDataGridView";
            rowHeadersCellStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeadersCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rowHeadersCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeadersCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeadersCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeadersCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.classesDataGridView.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
            this.classesDataGridView.RowHeadersWidth = 82;
            this.classesDataGridView.RowTemplate.Height = 33;
            this.classesDataGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.classesDataGridView.Size = new System.Drawing.Size(2140, 951);
            this.classesDataGridView.StandardTab = true;
            this.classesDataGridView.TabIndex = 4;
            this.classesDataGridView.VirtualMode = true;
            // 
            // FolderColumn
            // 
            this.FolderColumn.DataPropertyName = "Folders";
            folderCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            folderCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            folderCellStyle.NullValue = null;
            folderCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.FolderColumn.DefaultCellStyle = folderCellStyle;
            this.FolderColumn.HeaderText = "Folders";
            this.FolderColumn.MinimumWidth = 825;
            this.FolderColumn.Name = "FolderColumn";
            this.FolderColumn.ReadOnly = true;
            this.FolderColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.FolderColumn.Width = 825;
            // 
            // CodeColumn
            // 
            this.CodeColumn.DataPropertyName = "Code";
            codeCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            codeCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            codeCellStyle.NullValue = null;
            codeCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CodeColumn.DefaultCellStyle = codeCellStyle;
            this.CodeColumn.HeaderText = "Code";
            this.CodeColumn.MinimumWidth = 115;
            this.CodeColumn.Name = "CodeColumn";
            this.CodeColumn.ReadOnly = true;
            this.CodeColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.CodeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CodeColumn.Width = 115;
            // 
            // DescriptionColumn
            // 
            this.DescriptionColumn.DataPropertyName = "Description";
            this.DescriptionColumn.HeaderText = "Description";
            this.DescriptionColumn.MinimumWidth = 532;
            this.DescriptionColumn.Name = "DescriptionColumn";
            this.DescriptionColumn.Width = 532;
            // 
            // QuantityTypeColumn
            // 
            this.QuantityTypeColumn.DataPropertyName = "MeasureType";
            quantityTypeCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.QuantityTypeColumn.DefaultCellStyle = quantityTypeCellStyle;
            this.QuantityTypeColumn.HeaderText = "Type";
            this.QuantityTypeColumn.MinimumWidth = 259;
            this.QuantityTypeColumn.Name = "QuantityTypeColumn";
            this.QuantityTypeColumn.Width = 259;
            // 
            // UnitColumn
            // 
            this.UnitColumn.DataPropertyName = "Unit";
            unitCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            unitCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            unitCellStyle.NullValue = null;
            unitCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.UnitColumn.DefaultCellStyle = unitCellStyle;
            this.UnitColumn.HeaderText = "Unit";
            this.UnitColumn.MinimumWidth = 129;
            this.UnitColumn.Name = "UnitColumn";
            this.UnitColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.UnitColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.UnitColumn.Width = 129;
            // 
            // StatusColumn
            // 
            this.StatusColumn.DataPropertyName = "Status";
            statusCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.StatusColumn.DefaultCellStyle = statusCellStyle;
            this.StatusColumn.HeaderText = "Status";
            this.StatusColumn.MinimumWidth = 135;
            this.StatusColumn.Name = "StatusColumn";
            this.StatusColumn.ReadOnly = true;
            this.StatusColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.StatusColumn.Width = 135;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.classesDataGridView, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(2146, 1012);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 4;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.5F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel3.Controls.Add(this.CancelButton1, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.OkButton, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.FillButton, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.folderCheckBox, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 960);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(2140, 49);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // FillButton
            // 
            this.FillButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FillButton.Location = new System.Drawing.Point(195, 3);
            this.FillButton.Name = "FillButton";
            this.FillButton.Size = new System.Drawing.Size(593, 43);
            this.FillButton.TabIndex = 7;
            this.FillButton.Text = "Autofill from Template";
            this.FillButton.UseVisualStyleBackColor = true;
            this.FillButton.Click += new System.EventHandler(this.FillButton_Click);
            // 
            // folderCheckBox
            // 
            this.folderCheckBox.AutoSize = true;
            this.folderCheckBox.Checked = true;
            this.folderCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.folderCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.folderCheckBox.Location = new System.Drawing.Point(3, 3);
            this.folderCheckBox.Name = "folderCheckBox";
            this.folderCheckBox.Size = new System.Drawing.Size(186, 43);
            this.folderCheckBox.TabIndex = 8;
            this.folderCheckBox.Text = "Show Folders";
            this.folderCheckBox.UseVisualStyleBackColor = true;
            this.folderCheckBox.CheckedChanged += new System.EventHandler(this.folderCheckBox_CheckedChanged);
            // 
            // FillClassesPropertiesForm
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.CancelButton = this.CancelButton1;
            this.ClientSize = new System.Drawing.Size(2146, 1012);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "FillClassesPropertiesForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Properties";
            ((System.ComponentModel.ISupportInitialize)(this.classesDataGridView)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button CancelButton1;
        private System.Windows.Forms.DataGridView classesDataGridView;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button FillButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn FolderColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn CodeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn DescriptionColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn QuantityTypeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn StatusColumn;
        private System.Windows.Forms.CheckBox folderCheckBox;
    }
}
