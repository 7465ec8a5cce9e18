/*
 * Edits a grid that maps attribute-type group IDs (first column) to attribute types (second
 * column). SetCachedAttrTypes must run first: it stores the per-group attribute type lists and
 * binds the group list to the first column. LoadMapping turns a list of (group ID, AttributeId)
 * pairs into rows, and Save2Mapping reads the rows back into such a list. While editing, a new row
 * allows only a group choice. Choosing a group locks it and unlocks the attribute cell, whose
 * combo items are then refilled from the cache for that row's group.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public class AttributeMappingControl : UserControl
    {
        /// <summary>
        /// For combobox binding in grid
        /// </summary>
        public class FeatureType
        {
            /// <summary>
            /// Wraps a QuadriFeatureTypeItem for combo binding. Value returns the wrapped item
            /// itself rather than an ID, and ToString gives the name so an unbound combo still
            /// shows text.
            /// </summary>
            public FeatureType(QuadriFeatureTypeItem fType)
            {
                m_fType = fType;
            }

            public QuadriAttributeTypeSet AttributeTypes
            {
                get { return m_fType.AttributeTypes; }
            }

            public QuadriFeatureTypeItem Value
            {
                get { return m_fType; }
            }

            public string Display
            {
                get { return m_fType.Name; }
            }

            public override string ToString()
            {
                return Display;
            }

            private QuadriFeatureTypeItem m_fType;
        }

        /// <summary>
        /// Binding item for the group column. SetCachedAttrTypes binds a list of these with
        /// ValueMember "Value", so each cell stores the group's int ID and shows its Name.
        /// </summary>
        public class AttributeTypeGroup
        {
            public AttributeTypeGroup(QuadriAttributeTypeGroup atGrp)
            {
                m_atGrp = atGrp;
            }

            public QuadriAttributeTypeSet AttributeTypes
            {
                get { return m_atGrp.AttributeTypes; }
            }

            public int Value
            {
                get { return m_atGrp.ID; }
            }

            public string Display
            {
                get { return m_atGrp.Name; }
            }

            private QuadriAttributeTypeGroup m_atGrp;
        }

        public class AttributeType
        {
            public AttributeType(QuadriAttributeType aType)
            {
                m_aType = aType;
            }

            /// <summary>
            /// A null wrapped type reports ID 0 and empty text, which is how Empty shows as a blank
            /// choice.
            /// </summary>
            public int Value
            {
                get { return m_aType == null ? 0 : m_aType.Id; }
            }

            public string Display
            {
                get { return m_aType == null ? string.Empty : m_aType.Name; }
            }

            public override string ToString()
            {
                return Display;
            }

            /// <summary>
            /// Returns 0 for null or the shared Empty instance. The Empty check is by reference, so
            /// any other wrapper around null returns its Value, which is also 0.
            /// </summary>
            public static int SaveGetId(AttributeType at)
            {
                if (at == null || at == Empty)
                    return 0;

                return at.Value;
            }

            QuadriAttributeType m_aType;

            public static readonly AttributeType Empty = new AttributeType(null);
        }

        public AttributeMappingControl()
        {
            InitializeComponent();
            // The column's values are declared to be AttributeType objects, so LoadMapping can
            // store wrappers directly in cells and Save2Mapping can read them back with an
            // as-cast.
            m_colAttrType.CellTemplate = new DataGridViewComboBoxCellEx();
            m_colAttrType.ValueType = typeof(AttributeType);
        }

        public void EqualAllColumns()
        {
            // Splits the grid width, minus a 40-pixel allowance, evenly between the two columns. A
            // 440-pixel grid gives each column 200.
            int width = m_feature2AttributeMapping.Width - 40;
            m_colAttrType.Width = width / 2;
            m_colFeatureTYpe.Width = width / 2;
        }

        /// <summary>
        /// Must run before LoadMapping or any attribute edit, because FindAttributeType and
        /// OnCellBeginEdit read m_cachedAttrTypes, which stays null until this assigns it. The
        /// dictionary keys must be the same IDs that AttributeTypeGroup.Value exposes.
        /// </summary>
        public void SetCachedAttrTypes(Dictionary<int, List<AttributeType>> indexedAtByGrp, List<AttributeTypeGroup> atGrps)
        {
            m_cachedAttrTypes = indexedAtByGrp;

            m_colFeatureTYpe.DataSource = new BindingSource(atGrps, null);
            m_colFeatureTYpe.ValueMember = "Value";
            m_colFeatureTYpe.ValueType = typeof(int);
            m_colFeatureTYpe.DisplayMember = "Display";

        }

        private AttributeType FindAttributeType(int fTypeId, AttributeId aTypeId)
        {

            List<AttributeType> attrByType;
            // Returns null when the group ID has no cached list, or when that list holds no type
            // with a matching ID.
            if (m_cachedAttrTypes.TryGetValue(fTypeId, out attrByType))
                return attrByType.Find(item => item.Value == aTypeId.Id);

            return null;
        }

        public void LoadMapping(List<KeyValuePair<int, AttributeId>> atGrp2AT)
        {
            try
            {
                // The placeholder row is switched off while rows are created, so RowCount covers
                // exactly the pairs and index i lines up with each pair. The finally block
                // switches it back on even if filling throws.
                m_feature2AttributeMapping.AllowUserToAddRows = false;
                m_feature2AttributeMapping.SuspendLayout();

                m_feature2AttributeMapping.Rows.Clear();

                if (atGrp2AT.Count > 0)
                {
                    // Setting RowCount creates all rows at once. For example, three pairs give
                    // rows 0 to 2, which are filled in order through i.
                    m_feature2AttributeMapping.RowCount = atGrp2AT.Count;

                    int i = 0;
                    foreach (KeyValuePair<int, AttributeId> pair in atGrp2AT)
                    {
                        DataGridViewRow tmp = m_feature2AttributeMapping.Rows[i++];

                        int key = pair.Key;
                        AttributeId val = pair.Value;

                        AttributeType aType = FindAttributeType(key, val);

                        // A pair whose type is not cached still gets a row, but both cells stay
                        // empty. Save2Mapping skips such a row because its group value is not an
                        // int.
                        if (aType != null)
                        {
                            tmp.Cells[m_colFeatureTYpe.Index].Value = key;
                            // Locking the group cell of a loaded row leaves only its attribute
                            // type editable.
                            tmp.Cells[m_colFeatureTYpe.Index].ReadOnly = true;

                            tmp.Cells[m_colAttrType.Index].Value = aType;
                        }
                    }
                }

                m_feature2AttributeMapping.ResumeLayout();
            }
            finally
            {
                m_feature2AttributeMapping.AllowUserToAddRows = true;
            }

            // Once the placeholder row is back, its attribute cell is locked so that a group has
            // to be chosen first.
            if (m_feature2AttributeMapping.NewRowIndex >= 0)
                m_feature2AttributeMapping.Rows[m_feature2AttributeMapping.NewRowIndex].Cells[m_colAttrType.Index].ReadOnly = true;
        }

        /// <summary>
        /// Adds one pair for each row whose group cell holds a nonzero int and whose attribute cell
        /// holds an AttributeType. The placeholder row is skipped. When clearBeforeUpdate is false,
        /// pairs are appended to the existing entries without any duplicate filtering.
        /// </summary>
        public void Save2Mapping(List<KeyValuePair<int, AttributeId>> group2AT, bool clearBeforeUpdate = true)
        {
            if (clearBeforeUpdate)
                group2AT.Clear();

            for (int i = 0; i < m_feature2AttributeMapping.RowCount; ++i)
            {
                if (i == m_feature2AttributeMapping.NewRowIndex)
                    continue;

                DataGridViewRow tmp = m_feature2AttributeMapping.Rows[i];

                object fTypeObj = tmp.Cells[m_colFeatureTYpe.Index].Value;
                int fTypeVal = fTypeObj is int ? (int)fTypeObj : 0;

                if (fTypeVal == 0)
                    continue;

                AttributeType aType = tmp.Cells[m_colAttrType.Index].Value as AttributeType;

                if (aType != null)
                {
                    // Only the Id is carried into the new AttributeId. A wrapper around null is
                    // saved with Id 0.
                    group2AT.Add(new KeyValuePair<int, AttributeId>(fTypeVal, new AttributeId() {Id = aType.Value }));
                }
            }
        }

        //filter attribute types on the selected feature type
        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Before the attribute combo opens, its item list is rebuilt from the cached types of
            // this row's group. The cast requires the group cell to hold an int, and the indexer
            // throws if that ID is not a cache key.
            if (e.ColumnIndex == m_colAttrType.Index)
            {
                int fTypeVal = (int)m_feature2AttributeMapping.Rows[e.RowIndex].Cells[m_colFeatureTYpe.Index].Value;

                // Items belongs to the column rather than the cell, so this list is shared by
                // every row. That is why it is rebuilt each time an edit starts.
                m_colAttrType.Items.Clear();

                foreach (AttributeType aType in m_cachedAttrTypes[fTypeVal])
                    m_colAttrType.Items.Add(aType);
            }
        }

        //enable attribute type combo box when feature type has a value
        private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == m_colFeatureTYpe.Index)
            {
                DataGridViewRow tmp = m_feature2AttributeMapping.Rows[e.RowIndex];

                // Enforces the order "group first, then attribute type". An edit that ends with no
                // group value leaves both locks as they were.
                if (tmp.Cells[m_colFeatureTYpe.Index].Value != null)
                {
                    tmp.Cells[m_colFeatureTYpe.Index].ReadOnly = true;
                    tmp.Cells[m_colAttrType.Index].ReadOnly = false;
                }
            }
        }

        //make all columns but the feature column readonly when a new row is added
        private void OnNewRowAdded(object sender, DataGridViewRowEventArgs e)
        {
            DataGridViewRow tmp = e.Row;

            for (int i = 0; i < m_feature2AttributeMapping.ColumnCount; ++i)
                tmp.Cells[i].ReadOnly = (i == m_colFeatureTYpe.Index) ? false : true;
        }

        private void OnRemove(object sender, EventArgs e)
        {
            // Each selected cell's row is selected in full, except the placeholder row. A Delete
            // key press is then posted to the grid, so the grid's own Delete handling acts on
            // those rows.
            foreach (DataGridViewCell cell in m_feature2AttributeMapping.SelectedCells)
            {
                if (cell.OwningRow.IsNewRow == false)
                    cell.OwningRow.Selected = true;
            }

            Utils.Utils.SendMessage(m_feature2AttributeMapping.Handle, Utils.Utils.WM_KEYDOWN, (IntPtr)Keys.Delete, IntPtr.Zero);
        }

        private void OnAdd(object sender, EventArgs e)
        {
            // Does nothing when the grid has no placeholder row. Otherwise it moves to the
            // placeholder's group cell, starts editing with the text selected, and opens the combo
            // list so a group can be picked at once.
            if (m_feature2AttributeMapping.NewRowIndex < 0)
                return;

            this.m_feature2AttributeMapping.CurrentCell = this.m_feature2AttributeMapping[this.m_colFeatureTYpe.Index, this.m_feature2AttributeMapping.NewRowIndex];

            if (this.m_feature2AttributeMapping.BeginEdit(true))
            {
                ComboBox combo = m_feature2AttributeMapping.EditingControl as ComboBox;

                if (combo != null)
                    combo.DroppedDown = true;
            }
        }

        private void OnEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Only the group column's combo switches to DropDown style, which lets text be typed
            // as well as picked. The attribute column keeps the combo's default style.
            if (m_feature2AttributeMapping.CurrentCell.ColumnIndex == m_colFeatureTYpe.Index)
            {
                ComboBox combo = (e.Control as ComboBox);
                if (combo != null)
                    combo.DropDownStyle = ComboBoxStyle.DropDown;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Holds the attribute types for each group ID. Only SetCachedAttrTypes assigns it, and
        /// FindAttributeType and OnCellBeginEdit look types up in it.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<AttributeType>> m_cachedAttrTypes;
        private System.ComponentModel.IContainer components;
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttributeMappingControl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_feature2AttributeMapping = new System.Windows.Forms.DataGridView();
            this.m_toolBar = new System.Windows.Forms.ToolStrip();
            this.m_btnRemove = new System.Windows.Forms.ToolStripButton();
            this.m_toolBarBtnAdd = new System.Windows.Forms.ToolStripButton();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.m_colFeatureTYpe = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.m_colAttrType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_feature2AttributeMapping)).BeginInit();
            this.m_toolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_toolBar, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_feature2AttributeMapping, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_feature2AttributeMapping
            // 
            this.m_feature2AttributeMapping.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
            this.m_feature2AttributeMapping.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_feature2AttributeMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_feature2AttributeMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_colFeatureTYpe,
            this.m_colAttrType});
            resources.ApplyResources(this.m_feature2AttributeMapping, "m_feature2AttributeMapping");
            this.m_feature2AttributeMapping.Name = "m_feature2AttributeMapping";
            this.m_feature2AttributeMapping.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.OnCellBeginEdit);
            this.m_feature2AttributeMapping.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnCellEndEdit);
            this.m_feature2AttributeMapping.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.OnEditingControlShowing);
            this.m_feature2AttributeMapping.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.OnNewRowAdded);
            // 
            // m_toolBar
            // 
            this.m_toolBar.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            resources.ApplyResources(this.m_toolBar, "m_toolBar");
            this.m_toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolBarBtnAdd,
            this.m_btnRemove});
            this.m_toolBar.Name = "m_toolBar";
            // 
            // m_btnRemove
            // 
            this.m_btnRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnRemove.Image = global::Cyvovo.Novapoint.Core.NetworkTools.Resources.Minu_16;
            resources.ApplyResources(this.m_btnRemove, "m_btnRemove");
            this.m_btnRemove.Name = "m_btnRemove";
            this.m_btnRemove.Click += new System.EventHandler(this.OnRemove);
            // 
            // m_toolBarBtnAdd
            // 
            this.m_toolBarBtnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_toolBarBtnAdd.Image = global::Cyvovo.Novapoint.Core.NetworkTools.Resources.Add_16;
            resources.ApplyResources(this.m_toolBarBtnAdd, "m_toolBarBtnAdd");
            this.m_toolBarBtnAdd.Name = "m_toolBarBtnAdd";
            this.m_toolBarBtnAdd.Click += new System.EventHandler(this.OnAdd);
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
            this.dataGridViewComboBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // m_colFeatureTYpe
            // 
            this.m_colFeatureTYpe.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.m_colFeatureTYpe, "m_colFeatureTYpe");
            this.m_colFeatureTYpe.Name = "m_colFeatureTYpe";
            this.m_colFeatureTYpe.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.m_colFeatureTYpe.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // m_colAttrType
            // 
            this.m_colAttrType.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.m_colAttrType, "m_colAttrType");
            this.m_colAttrType.Name = "m_colAttrType";
            this.m_colAttrType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // AttributeMappingControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AttributeMappingControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_feature2AttributeMapping)).EndInit();
            this.m_toolBar.ResumeLayout(false);
            this.m_toolBar.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private TableLayoutPanel tableLayoutPanel1;
        private DataGridView m_feature2AttributeMapping;
        private DataGridViewComboBoxColumn m_colFeatureTYpe;
        private DataGridViewComboBoxColumn m_colAttrType;
        private ToolStrip m_toolBar;
        private ToolStripButton m_toolBarBtnAdd;
        private ToolStripButton m_btnRemove;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
    }

}
