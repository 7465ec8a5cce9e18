namespace Cyvovo.Novapoint.Core.PresentAs
{
    partial class LayerMappingEditor
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_gridLayerTable = new Divelements.SandGrid.SandGrid();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_chkShowOnlyLayersWithData = new System.Windows.Forms.CheckBox();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.m_btnExportCSV = new System.Windows.Forms.Button();
            this.m_btnDelete = new System.Windows.Forms.Button();
            this.m_btnImportCSV = new System.Windows.Forms.Button();
            this.m_btnNew = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.m_btnUpdate = new System.Windows.Forms.Button();
            this.m_txtSchemaName = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_gridLayerTable
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.m_gridLayerTable, 3);
            this.m_gridLayerTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gridLayerTable.GridLines = Divelements.SandGrid.GridLinesDisplayType.Both;
            this.m_gridLayerTable.KeyboardEditMode = Divelements.SandGrid.KeyboardEditMode.Key_Up | Divelements.SandGrid.KeyboardEditMode.Key_Down;
            this.m_gridLayerTable.Location = new System.Drawing.Point(3, 34);
            this.m_gridLayerTable.MouseEditMode = Divelements.SandGrid.MouseEditMode.Click;
            this.m_gridLayerTable.Name = "m_gridLayerTable";
            this.m_gridLayerTable.NullRepresentation = "";
            this.m_gridLayerTable.Renderer = new Divelements.SandGrid.Rendering.WindowsXPRenderer();
            this.m_gridLayerTable.RowEditMode = Divelements.SandGrid.RowEditMode.Keyboard;
            this.m_gridLayerTable.SelectionGranularity = Divelements.SandGrid.SelectionGranularity.Cells;
            this.m_gridLayerTable.Size = new System.Drawing.Size(1095, 538);
            this.m_gridLayerTable.TabIndex = 0;
            this.m_gridLayerTable.SelectionChanged += new Divelements.SandGrid.SelectionChangedEventHandler(this.OnCellSelectionChanged);
            this.m_gridLayerTable.BeforeEdit += new Divelements.SandGrid.GridBeforeEditEventHandler(this.OnBeforeCellEdit);
            this.m_gridLayerTable.AfterEdit += new Divelements.SandGrid.GridAfterEditEventHandler(this.OnAfterCellEdit);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 175F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_gridLayerTable, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_btnUpdate, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_txtSchemaName, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1101, 618);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // panel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 3);
            this.panel1.Controls.Add(this.m_btnCancel);
            this.panel1.Controls.Add(this.m_chkShowOnlyLayersWithData);
            this.panel1.Controls.Add(this.m_btnOk);
            this.panel1.Controls.Add(this.m_btnExportCSV);
            this.panel1.Controls.Add(this.m_btnDelete);
            this.panel1.Controls.Add(this.m_btnImportCSV);
            this.panel1.Controls.Add(this.m_btnNew);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 578);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1095, 37);
            this.panel1.TabIndex = 2;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(1011, 2);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 0;
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_chkShowOnlyLayersWithData
            // 
            this.m_chkShowOnlyLayersWithData.AutoSize = true;
            this.m_chkShowOnlyLayersWithData.Location = new System.Drawing.Point(3, 6);
            this.m_chkShowOnlyLayersWithData.Name = "m_chkShowOnlyLayersWithData";
            this.m_chkShowOnlyLayersWithData.Size = new System.Drawing.Size(151, 17);
            this.m_chkShowOnlyLayersWithData.TabIndex = 1;
            this.m_chkShowOnlyLayersWithData.Text = "Show only layers with data";
            this.m_chkShowOnlyLayersWithData.UseVisualStyleBackColor = true;
            this.m_chkShowOnlyLayersWithData.CheckedChanged += new System.EventHandler(this.OnShowOnlyLayersWithDataChanged);
            // 
            // m_btnOk
            // 
            this.m_btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOk.Location = new System.Drawing.Point(930, 2);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(75, 23);
            this.m_btnOk.TabIndex = 0;
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler(this.OnOK);
            // 
            // m_btnExportCSV
            // 
            this.m_btnExportCSV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnExportCSV.Location = new System.Drawing.Point(402, 2);
            this.m_btnExportCSV.Name = "m_btnExportCSV";
            this.m_btnExportCSV.Size = new System.Drawing.Size(126, 23);
            this.m_btnExportCSV.TabIndex = 0;
            this.m_btnExportCSV.UseVisualStyleBackColor = true;
            this.m_btnExportCSV.Click += new System.EventHandler(this.OnExport);
            // 
            // m_btnDelete
            // 
            this.m_btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnDelete.Location = new System.Drawing.Point(798, 2);
            this.m_btnDelete.Name = "m_btnDelete";
            this.m_btnDelete.Size = new System.Drawing.Size(126, 23);
            this.m_btnDelete.TabIndex = 0;
            this.m_btnDelete.UseVisualStyleBackColor = true;
            this.m_btnDelete.Click += new System.EventHandler(this.OnDelNameSchema);
            // 
            // m_btnImportCSV
            // 
            this.m_btnImportCSV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnImportCSV.Location = new System.Drawing.Point(534, 2);
            this.m_btnImportCSV.Name = "m_btnImportCSV";
            this.m_btnImportCSV.Size = new System.Drawing.Size(126, 23);
            this.m_btnImportCSV.TabIndex = 0;
            this.m_btnImportCSV.UseVisualStyleBackColor = true;
            this.m_btnImportCSV.Click += new System.EventHandler(this.OnImport);
            // 
            // m_btnNew
            // 
            this.m_btnNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnNew.Location = new System.Drawing.Point(666, 2);
            this.m_btnNew.Name = "m_btnNew";
            this.m_btnNew.Size = new System.Drawing.Size(126, 23);
            this.m_btnNew.TabIndex = 0;
            this.m_btnNew.UseVisualStyleBackColor = true;
            this.m_btnNew.Click += new System.EventHandler(this.OnNewNameSchema);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 31);
            this.label1.TabIndex = 2;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_btnUpdate
            // 
            this.m_btnUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btnUpdate.Location = new System.Drawing.Point(929, 3);
            this.m_btnUpdate.Name = "m_btnUpdate";
            this.m_btnUpdate.Size = new System.Drawing.Size(169, 25);
            this.m_btnUpdate.TabIndex = 3;
            this.m_btnUpdate.UseVisualStyleBackColor = true;
            this.m_btnUpdate.Click += new System.EventHandler(this.OnUpdateNameSchema);
            // 
            // m_txtSchemaName
            // 
            this.m_txtSchemaName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtSchemaName.Location = new System.Drawing.Point(120, 6);
            this.m_txtSchemaName.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.m_txtSchemaName.Name = "m_txtSchemaName";
            this.m_txtSchemaName.Size = new System.Drawing.Size(803, 20);
            this.m_txtSchemaName.TabIndex = 4;
            this.m_txtSchemaName.TextChanged += new System.EventHandler(this.OnSchemaNameChanged);
            // 
            // LayerMappingEditor
            // 
            this.AcceptButton = this.m_btnOk;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(1101, 618);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "LayerMappingEditor";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Divelements.SandGrid.SandGrid m_gridLayerTable;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnOk;
        private System.Windows.Forms.Button m_btnDelete;
        private System.Windows.Forms.Button m_btnNew;
        private System.Windows.Forms.Button m_btnImportCSV;
        private System.Windows.Forms.Button m_btnExportCSV;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button m_btnUpdate;
        private System.Windows.Forms.TextBox m_txtSchemaName;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox m_chkShowOnlyLayersWithData;
        protected int m_curSelCol;
    }
}
