namespace Cyvovo.Novapoint.Core.NetworkTools
{
    partial class CoClassTagAttributeMappingControl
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CoClassTagAttributeMappingControl));
			this.m_mappingTable = new System.Windows.Forms.DataGridView();
			this.m_colLocationFeatureType = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.m_colLocFTypeCodeAType = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.m_colLocFTypeCodeNumberAType = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.m_colRunningNumberDigits = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_colMappedCodeAType = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.m_colMappedCodeNumberAType = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.m_colDefValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_colDefRN = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.m_cbCoClassFTypeGrp = new System.Windows.Forms.ComboBox();
			this.m_cbCoClassATypeGrp = new System.Windows.Forms.ComboBox();
			this.m_toolBar = new System.Windows.Forms.ToolStrip();
			this.m_btnRemove = new System.Windows.Forms.ToolStripButton();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.dataGridViewComboBoxColumn3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.dataGridViewComboBoxColumn4 = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.dataGridViewComboBoxColumn5 = new System.Windows.Forms.DataGridViewComboBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.m_mappingTable)).BeginInit();
			this.m_toolBar.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_mappingTable
			// 
			this.m_mappingTable.AllowUserToAddRows = false;
			this.m_mappingTable.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
			this.m_mappingTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_mappingTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_colLocationFeatureType,
            this.m_colLocFTypeCodeAType,
            this.m_colLocFTypeCodeNumberAType,
            this.m_colRunningNumberDigits,
            this.m_colMappedCodeAType,
            this.m_colMappedCodeNumberAType,
            this.m_colDefValue,
            this.m_colDefRN});
			resources.ApplyResources(this.m_mappingTable, "m_mappingTable");
			this.m_mappingTable.Name = "m_mappingTable";
			this.m_mappingTable.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.OnBeginEditMapping);
			this.m_mappingTable.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnEndEditMapping);
			this.m_mappingTable.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.OnDataError);
			this.m_mappingTable.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.OnNewRowAdded);
			this.m_mappingTable.SizeChanged += new System.EventHandler(this.OnGridSizeChanged);
			// 
			// m_colLocationFeatureType
			// 
			this.m_colLocationFeatureType.DisplayStyleForCurrentCellOnly = true;
			resources.ApplyResources(this.m_colLocationFeatureType, "m_colLocationFeatureType");
			this.m_colLocationFeatureType.Name = "m_colLocationFeatureType";
			this.m_colLocationFeatureType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.m_colLocationFeatureType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// m_colLocFTypeCodeAType
			// 
			this.m_colLocFTypeCodeAType.DisplayStyleForCurrentCellOnly = true;
			resources.ApplyResources(this.m_colLocFTypeCodeAType, "m_colLocFTypeCodeAType");
			this.m_colLocFTypeCodeAType.Name = "m_colLocFTypeCodeAType";
			this.m_colLocFTypeCodeAType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.m_colLocFTypeCodeAType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// m_colLocFTypeCodeNumberAType
			// 
			this.m_colLocFTypeCodeNumberAType.DisplayStyleForCurrentCellOnly = true;
			resources.ApplyResources(this.m_colLocFTypeCodeNumberAType, "m_colLocFTypeCodeNumberAType");
			this.m_colLocFTypeCodeNumberAType.Name = "m_colLocFTypeCodeNumberAType";
			// 
			// m_colRunningNumberDigits
			// 
			resources.ApplyResources(this.m_colRunningNumberDigits, "m_colRunningNumberDigits");
			this.m_colRunningNumberDigits.MaxInputLength = 4;
			this.m_colRunningNumberDigits.Name = "m_colRunningNumberDigits";
			// 
			// m_colMappedCodeAType
			// 
			this.m_colMappedCodeAType.DisplayStyleForCurrentCellOnly = true;
			resources.ApplyResources(this.m_colMappedCodeAType, "m_colMappedCodeAType");
			this.m_colMappedCodeAType.Name = "m_colMappedCodeAType";
			// 
			// m_colMappedCodeNumberAType
			// 
			this.m_colMappedCodeNumberAType.DisplayStyleForCurrentCellOnly = true;
			resources.ApplyResources(this.m_colMappedCodeNumberAType, "m_colMappedCodeNumberAType");
			this.m_colMappedCodeNumberAType.Name = "m_colMappedCodeNumberAType";
			// 
			// m_colDefValue
			// 
			resources.ApplyResources(this.m_colDefValue, "m_colDefValue");
			this.m_colDefValue.Name = "m_colDefValue";
			// 
			// m_colDefRN
			// 
			resources.ApplyResources(this.m_colDefRN, "m_colDefRN");
			this.m_colDefRN.Name = "m_colDefRN";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// m_cbCoClassFTypeGrp
			// 
			this.m_cbCoClassFTypeGrp.FormattingEnabled = true;
			resources.ApplyResources(this.m_cbCoClassFTypeGrp, "m_cbCoClassFTypeGrp");
			this.m_cbCoClassFTypeGrp.Name = "m_cbCoClassFTypeGrp";
			this.m_cbCoClassFTypeGrp.SelectedIndexChanged += new System.EventHandler(this.OnSelectedFeatureTypeGroupChanged);
			// 
			// m_cbCoClassATypeGrp
			// 
			this.m_cbCoClassATypeGrp.FormattingEnabled = true;
			resources.ApplyResources(this.m_cbCoClassATypeGrp, "m_cbCoClassATypeGrp");
			this.m_cbCoClassATypeGrp.Name = "m_cbCoClassATypeGrp";
			this.m_cbCoClassATypeGrp.SelectedIndexChanged += new System.EventHandler(this.OnCoClassAttrTypeGroupChanged);
			// 
			// m_toolBar
			// 
			this.m_toolBar.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			resources.ApplyResources(this.m_toolBar, "m_toolBar");
			this.m_toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_btnRemove});
			this.m_toolBar.Name = "m_toolBar";
			// 
			// m_btnRemove
			// 
			this.m_btnRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_btnRemove.Image = global::Cyvovo.Novapoint.Core.NetworkTools.Resources.Minu_16;
			resources.ApplyResources(this.m_btnRemove, "m_btnRemove");
			this.m_btnRemove.Name = "m_btnRemove";
			this.m_btnRemove.Click += new System.EventHandler(this.OnRemoveMapping);
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.m_toolBar, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_mappingTable, 0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// dataGridViewComboBoxColumn1
			// 
			this.dataGridViewComboBoxColumn1.DisplayStyleForCurrentCellOnly = true;
			resources.ApplyResources(this.dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
			this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
			this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewComboBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// dataGridViewComboBoxColumn2
			// 
			this.dataGridViewComboBoxColumn2.DisplayStyleForCurrentCellOnly = true;
			resources.ApplyResources(this.dataGridViewComboBoxColumn2, "dataGridViewComboBoxColumn2");
			this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
			this.dataGridViewComboBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewComboBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// dataGridViewComboBoxColumn3
			// 
			this.dataGridViewComboBoxColumn3.DisplayStyleForCurrentCellOnly = true;
			resources.ApplyResources(this.dataGridViewComboBoxColumn3, "dataGridViewComboBoxColumn3");
			this.dataGridViewComboBoxColumn3.Name = "dataGridViewComboBoxColumn3";
			// 
			// dataGridViewComboBoxColumn4
			// 
			this.dataGridViewComboBoxColumn4.DisplayStyleForCurrentCellOnly = true;
			resources.ApplyResources(this.dataGridViewComboBoxColumn4, "dataGridViewComboBoxColumn4");
			this.dataGridViewComboBoxColumn4.Name = "dataGridViewComboBoxColumn4";
			// 
			// dataGridViewComboBoxColumn5
			// 
			this.dataGridViewComboBoxColumn5.DisplayStyleForCurrentCellOnly = true;
			resources.ApplyResources(this.dataGridViewComboBoxColumn5, "dataGridViewComboBoxColumn5");
			this.dataGridViewComboBoxColumn5.Name = "dataGridViewComboBoxColumn5";
			// 
			// CoClassTagAttributeMappingControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.Controls.Add(this.m_cbCoClassATypeGrp);
			this.Controls.Add(this.m_cbCoClassFTypeGrp);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "CoClassTagAttributeMappingControl";
			((System.ComponentModel.ISupportInitialize)(this.m_mappingTable)).EndInit();
			this.m_toolBar.ResumeLayout(false);
			this.m_toolBar.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

        private ClassifyObjectsToolOptions m_options;
        private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<AttributeMappingControl.AttributeType>> m_cachedAttrTypesByGrp;
        private System.Collections.Generic.Dictionary<int, AttributeMappingControl.AttributeType> m_attrTypes;
        private System.Windows.Forms.DataGridView m_mappingTable;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox m_cbCoClassFTypeGrp;
        private System.Windows.Forms.ComboBox m_cbCoClassATypeGrp;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn3;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn4;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn5;
        private System.Windows.Forms.ToolStrip m_toolBar;
        private System.Windows.Forms.ToolStripButton m_btnRemove;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DataGridViewComboBoxColumn m_colLocationFeatureType;
        private System.Windows.Forms.DataGridViewComboBoxColumn m_colLocFTypeCodeAType;
        private System.Windows.Forms.DataGridViewComboBoxColumn m_colLocFTypeCodeNumberAType;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_colRunningNumberDigits;
        private System.Windows.Forms.DataGridViewComboBoxColumn m_colMappedCodeAType;
        private System.Windows.Forms.DataGridViewComboBoxColumn m_colMappedCodeNumberAType;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_colDefValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_colDefRN;
    }
}
