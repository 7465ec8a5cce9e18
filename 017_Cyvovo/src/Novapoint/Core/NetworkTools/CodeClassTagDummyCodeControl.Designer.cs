namespace Cyvovo.Novapoint.Core.NetworkTools
{
    partial class CodeClassTagDummyCodeControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CodeClassTagDummyCodeControl));
            this.m_txtDummyComponentCode = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.m_txtDummySpace = new System.Windows.Forms.TextBox();
            this.m_txtDummyConstructiveCode = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.m_txtDummyEntity = new System.Windows.Forms.TextBox();
            this.m_txtDummyFuncCode = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.m_txtDummyZone = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.m_txtDummyComplex = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_txtDummyArea = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_mappingTable = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.m_cbCoClassATypeGrp = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_toolBar = new System.Windows.Forms.ToolStrip();
            this.m_btnRemove = new System.Windows.Forms.ToolStripButton();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.m_colCategory = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.m_colTypeNumberOfDigits = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_colRNNumberOfDigits = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_colDefaultCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_colDefaultType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_colDefaultRN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_colRNATypeId = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_mappingTable)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.m_toolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtDummyComponentCode
            // 
            resources.ApplyResources(this.m_txtDummyComponentCode, "m_txtDummyComponentCode");
            this.m_txtDummyComponentCode.Name = "m_txtDummyComponentCode";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.ForeColor = System.Drawing.Color.ForestGreen;
            this.label9.Name = "label9";
            // 
            // m_txtDummySpace
            // 
            resources.ApplyResources(this.m_txtDummySpace, "m_txtDummySpace");
            this.m_txtDummySpace.Name = "m_txtDummySpace";
            // 
            // m_txtDummyConstructiveCode
            // 
            resources.ApplyResources(this.m_txtDummyConstructiveCode, "m_txtDummyConstructiveCode");
            this.m_txtDummyConstructiveCode.Name = "m_txtDummyConstructiveCode";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Name = "label6";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.ForeColor = System.Drawing.Color.ForestGreen;
            this.label8.Name = "label8";
            // 
            // m_txtDummyEntity
            // 
            resources.ApplyResources(this.m_txtDummyEntity, "m_txtDummyEntity");
            this.m_txtDummyEntity.Name = "m_txtDummyEntity";
            // 
            // m_txtDummyFuncCode
            // 
            resources.ApplyResources(this.m_txtDummyFuncCode, "m_txtDummyFuncCode");
            this.m_txtDummyFuncCode.Name = "m_txtDummyFuncCode";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.ForeColor = System.Drawing.Color.Red;
            this.label5.Name = "label5";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.ForeColor = System.Drawing.Color.ForestGreen;
            this.label7.Name = "label7";
            // 
            // m_txtDummyZone
            // 
            resources.ApplyResources(this.m_txtDummyZone, "m_txtDummyZone");
            this.m_txtDummyZone.Name = "m_txtDummyZone";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Name = "label4";
            // 
            // m_txtDummyComplex
            // 
            resources.ApplyResources(this.m_txtDummyComplex, "m_txtDummyComplex");
            this.m_txtDummyComplex.Name = "m_txtDummyComplex";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Name = "label3";
            // 
            // m_txtDummyArea
            // 
            resources.ApplyResources(this.m_txtDummyArea, "m_txtDummyArea");
            this.m_txtDummyArea.Name = "m_txtDummyArea";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Name = "label2";
            // 
            // m_mappingTable
            // 
            this.m_mappingTable.AllowUserToAddRows = false;
            resources.ApplyResources(this.m_mappingTable, "m_mappingTable");
            this.m_mappingTable.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
            this.m_mappingTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_mappingTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_colCategory,
            this.m_colTypeNumberOfDigits,
            this.m_colRNNumberOfDigits,
            this.m_colDefaultCode,
            this.m_colDefaultType,
            this.m_colDefaultRN,
            this.m_colRNATypeId});
            this.m_mappingTable.Name = "m_mappingTable";
            this.m_mappingTable.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnEndEditMapping);
            this.m_mappingTable.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.m_mappingTable_DataError);
            this.m_mappingTable.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.OnNewRowAdded);
            this.m_mappingTable.SizeChanged += new System.EventHandler(this.OnGridSizeChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_cbCoClassATypeGrp
            // 
            this.m_cbCoClassATypeGrp.FormattingEnabled = true;
            resources.ApplyResources(this.m_cbCoClassATypeGrp, "m_cbCoClassATypeGrp");
            this.m_cbCoClassATypeGrp.Name = "m_cbCoClassATypeGrp";
            this.m_cbCoClassATypeGrp.SelectedIndexChanged += new System.EventHandler(this.OnCoClassATGroupChanged);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_toolBar, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_mappingTable, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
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
            this.m_btnRemove.Image = Cyvovo.Novapoint.Core.NetworkTools.Resources.Minu_16;
            resources.ApplyResources(this.m_btnRemove, "m_btnRemove");
            this.m_btnRemove.Name = "m_btnRemove";
            this.m_btnRemove.Click += new System.EventHandler(this.OnRemoveMapping);
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            // 
            // dataGridViewComboBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewComboBoxColumn2, "dataGridViewComboBoxColumn2");
            this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
            // 
            // m_colCategory
            // 
            this.m_colCategory.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.m_colCategory, "m_colCategory");
            this.m_colCategory.Name = "m_colCategory";
            // 
            // m_colTypeNumberOfDigits
            // 
            resources.ApplyResources(this.m_colTypeNumberOfDigits, "m_colTypeNumberOfDigits");
            this.m_colTypeNumberOfDigits.Name = "m_colTypeNumberOfDigits";
            // 
            // m_colRNNumberOfDigits
            // 
            resources.ApplyResources(this.m_colRNNumberOfDigits, "m_colRNNumberOfDigits");
            this.m_colRNNumberOfDigits.Name = "m_colRNNumberOfDigits";
            // 
            // m_colDefaultCode
            // 
            resources.ApplyResources(this.m_colDefaultCode, "m_colDefaultCode");
            this.m_colDefaultCode.Name = "m_colDefaultCode";
            this.m_colDefaultCode.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.m_colDefaultCode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_colDefaultType
            // 
            resources.ApplyResources(this.m_colDefaultType, "m_colDefaultType");
            this.m_colDefaultType.Name = "m_colDefaultType";
            // 
            // m_colDefaultRN
            // 
            resources.ApplyResources(this.m_colDefaultRN, "m_colDefaultRN");
            this.m_colDefaultRN.Name = "m_colDefaultRN";
            // 
            // m_colRNATypeId
            // 
            resources.ApplyResources(this.m_colRNATypeId, "m_colRNATypeId");
            this.m_colRNATypeId.Name = "m_colRNATypeId";
            // 
            // CodeClassTagDummyCodeControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.m_cbCoClassATypeGrp);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_txtDummyComponentCode);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.m_txtDummySpace);
            this.Controls.Add(this.m_txtDummyConstructiveCode);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.m_txtDummyEntity);
            this.Controls.Add(this.m_txtDummyFuncCode);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.m_txtDummyZone);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.m_txtDummyComplex);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_txtDummyArea);
            this.Controls.Add(this.label2);
            this.Name = "CodeClassTagDummyCodeControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_mappingTable)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.m_toolBar.ResumeLayout(false);
            this.m_toolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox m_txtDummyComponentCode;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox m_txtDummySpace;
        private System.Windows.Forms.TextBox m_txtDummyConstructiveCode;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox m_txtDummyEntity;
        private System.Windows.Forms.TextBox m_txtDummyFuncCode;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox m_txtDummyZone;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox m_txtDummyComplex;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox m_txtDummyArea;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView m_mappingTable;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox m_cbCoClassATypeGrp;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStrip m_toolBar;
        private System.Windows.Forms.ToolStripButton m_btnRemove;
        private System.Windows.Forms.DataGridViewComboBoxColumn m_colCategory;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_colTypeNumberOfDigits;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_colRNNumberOfDigits;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_colDefaultCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_colDefaultType;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_colDefaultRN;
        private System.Windows.Forms.DataGridViewComboBoxColumn m_colRNATypeId;
    }
}
