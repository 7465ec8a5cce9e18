namespace Cyvovo.Novapoint.Forms
{
    partial class ImportFeatureTypesFromCsvForm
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
            if (disposing)
            {
                components?.Dispose();
                m_QcClient?.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.browseAndRunButton = new System.Windows.Forms.Button();
            this.browseCsvOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.infoLabel = new System.Windows.Forms.Label();
            this.selectFcLabel = new System.Windows.Forms.Label();
            this.featureCatalogsComboBox = new System.Windows.Forms.ComboBox();
            this.browseRowTable = new System.Windows.Forms.TableLayoutPanel();
            this.statusMsgLabel = new System.Windows.Forms.Label();
            this.FeatureTypesDataGridView = new System.Windows.Forms.DataGridView();
            this.IdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DescColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FeatureTypeGroupsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            this.browseRowTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FeatureTypesDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // browseAndRunButton
            // 
            this.browseAndRunButton.AutoSize = true;
            this.browseAndRunButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.browseAndRunButton.Enabled = false;
            this.browseAndRunButton.Location = new System.Drawing.Point(260, 3);
            this.browseAndRunButton.Name = "browseAndRunButton";
            this.browseAndRunButton.Padding = new System.Windows.Forms.Padding(2);
            this.browseAndRunButton.Size = new System.Drawing.Size(101, 27);
            this.browseAndRunButton.TabIndex = 1;
            this.browseAndRunButton.Text = "Import csv file...";
            this.browseAndRunButton.UseVisualStyleBackColor = true;
            this.browseAndRunButton.Click += new System.EventHandler(this.browseAndRunButton_Click);
            // 
            // browseCsvOpenFileDialog
            // 
            this.browseCsvOpenFileDialog.Filter = "CSV Files (*.csv)|*.csv";
            this.browseCsvOpenFileDialog.Title = "Read csv file with custom Feature Types";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.infoLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.selectFcLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.featureCatalogsComboBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.browseRowTable, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.statusMsgLabel, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.FeatureTypesDataGridView, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(627, 441);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // infoLabel
            // 
            this.infoLabel.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.infoLabel, 2);
            this.infoLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoLabel.Location = new System.Drawing.Point(3, 0);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Padding = new System.Windows.Forms.Padding(3);
            this.infoLabel.Size = new System.Drawing.Size(621, 19);
            this.infoLabel.TabIndex = 1;
            this.infoLabel.Text = "Import Feature Types into custom Feature Catalog";
            // 
            // selectFcLabel
            // 
            this.selectFcLabel.AutoSize = true;
            this.selectFcLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.selectFcLabel.Location = new System.Drawing.Point(3, 19);
            this.selectFcLabel.Name = "selectFcLabel";
            this.selectFcLabel.Padding = new System.Windows.Forms.Padding(3);
            this.selectFcLabel.Size = new System.Drawing.Size(131, 41);
            this.selectFcLabel.TabIndex = 2;
            this.selectFcLabel.Text = "Select Feature Catalog:";
            this.selectFcLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // featureCatalogsComboBox
            // 
            this.featureCatalogsComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.featureCatalogsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.featureCatalogsComboBox.FormattingEnabled = true;
            this.featureCatalogsComboBox.Location = new System.Drawing.Point(140, 29);
            this.featureCatalogsComboBox.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.featureCatalogsComboBox.Name = "featureCatalogsComboBox";
            this.featureCatalogsComboBox.Size = new System.Drawing.Size(484, 21);
            this.featureCatalogsComboBox.TabIndex = 3;
            this.featureCatalogsComboBox.SelectedIndexChanged += new System.EventHandler(this.featureCatalogsComboBox_SelectedIndexChanged);
            // 
            // browseRowTable
            // 
            this.browseRowTable.AutoSize = true;
            this.browseRowTable.ColumnCount = 3;
            this.tableLayoutPanel1.SetColumnSpan(this.browseRowTable, 2);
            this.browseRowTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.browseRowTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.browseRowTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.browseRowTable.Controls.Add(this.browseAndRunButton, 1, 0);
            this.browseRowTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browseRowTable.Location = new System.Drawing.Point(3, 63);
            this.browseRowTable.Name = "browseRowTable";
            this.browseRowTable.RowCount = 1;
            this.browseRowTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.browseRowTable.Size = new System.Drawing.Size(621, 33);
            this.browseRowTable.TabIndex = 4;
            // 
            // statusMsgLabel
            // 
            this.statusMsgLabel.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.statusMsgLabel, 2);
            this.statusMsgLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusMsgLabel.Location = new System.Drawing.Point(3, 419);
            this.statusMsgLabel.Margin = new System.Windows.Forms.Padding(3);
            this.statusMsgLabel.Name = "statusMsgLabel";
            this.statusMsgLabel.Padding = new System.Windows.Forms.Padding(3);
            this.statusMsgLabel.Size = new System.Drawing.Size(621, 19);
            this.statusMsgLabel.TabIndex = 5;
            this.statusMsgLabel.Text = "Retrieving feature catalogs...";
            // 
            // FeatureTypesDataGridView
            // 
            this.FeatureTypesDataGridView.AllowUserToAddRows = false;
            this.FeatureTypesDataGridView.AllowUserToDeleteRows = false;
            this.FeatureTypesDataGridView.AllowUserToResizeRows = false;
            this.FeatureTypesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.FeatureTypesDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IdColumn,
            this.NameColumn,
            this.DescColumn,
            this.FeatureTypeGroupsColumn});
            this.tableLayoutPanel1.SetColumnSpan(this.FeatureTypesDataGridView, 2);
            this.FeatureTypesDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FeatureTypesDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.FeatureTypesDataGridView.Location = new System.Drawing.Point(3, 102);
            this.FeatureTypesDataGridView.Name = "FeatureTypesDataGridView";
            this.FeatureTypesDataGridView.ReadOnly = true;
            this.FeatureTypesDataGridView.Size = new System.Drawing.Size(621, 311);
            this.FeatureTypesDataGridView.TabIndex = 6;
            this.FeatureTypesDataGridView.VirtualMode = true;
            this.FeatureTypesDataGridView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.FeatureTypesDataGridView_CellValueNeeded);
            // 
            // IdColumn
            // 
            this.IdColumn.HeaderText = "ID";
            this.IdColumn.Name = "IdColumn";
            this.IdColumn.ReadOnly = true;
            this.IdColumn.Width = 80;
            // 
            // NameColumn
            // 
            this.NameColumn.HeaderText = "Name";
            this.NameColumn.Name = "NameColumn";
            this.NameColumn.ReadOnly = true;
            // 
            // DescColumn
            // 
            this.DescColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DescColumn.HeaderText = "Description";
            this.DescColumn.Name = "DescColumn";
            this.DescColumn.ReadOnly = true;
            // 
            // FeatureTypeGroupsColumn
            // 
            this.FeatureTypeGroupsColumn.HeaderText = "Feature Type Groups";
            this.FeatureTypeGroupsColumn.Name = "FeatureTypeGroupsColumn";
            this.FeatureTypeGroupsColumn.ReadOnly = true;
            this.FeatureTypeGroupsColumn.Width = 200;
            // 
            // ImportFeatureTypesFromCsvForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(627, 441);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportFeatureTypesFromCsvForm";
            this.ShowIcon = false;
            this.Text = "CSV import of Feature Types";
            this.Shown += new System.EventHandler(this.ImportFeatureTypesFromCsvForm_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.browseRowTable.ResumeLayout(false);
            this.browseRowTable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FeatureTypesDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button browseAndRunButton;
        private System.Windows.Forms.OpenFileDialog browseCsvOpenFileDialog;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.Label selectFcLabel;
        private System.Windows.Forms.ComboBox featureCatalogsComboBox;
        private System.Windows.Forms.TableLayoutPanel browseRowTable;
        private System.Windows.Forms.Label statusMsgLabel;
        private System.Windows.Forms.DataGridView FeatureTypesDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn NameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn DescColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn FeatureTypeGroupsColumn;
    }
}
