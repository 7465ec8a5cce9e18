/*
 * Shows the classify-objects tool's functional-system settings: each FunctionalSystemInfo in the
 * options becomes one grid row, with its category, digit counts, default code, type and running
 * number, and a text attribute type that maps the running number. The constructor must fill the
 * attribute type caches before loading rows, because each row's stored attribute type ID is
 * resolved through them. The group combo box is disabled, so the list of attribute types offered
 * in the grid changes only when the master control raises CoClassPropertySetChanged. UpdateToTask
 * writes the grid back into the same options list, replacing its contents.
 */
namespace Cyvovo.Novapoint.Core.NetworkTools
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Cyvovo.Core.UI;
    using Cyvovo.Novapoint.Core.NetworkTools.ClassifyObjects;
    using Cyvovo.Novapoint.Core.NetworkTools.Utils;
    using Resources = Cyvovo.Novapoint.Core.NetworkTools.Resources;

    public partial class CodeClassTagDummyCodeControl : UserControl
    {
        #region fields
        /// <summary>
        /// Holds the options whose FunctionalSystemInfos list is read when the control is built and
        /// replaced by UpdateToTask.
        /// </summary>
        private ClassifyObjectsToolOptions m_options;
        /// <summary>
        /// Text attribute types from every listed group, keyed by attribute ID; when an ID occurs
        /// in several groups, only the first one loaded is kept.
        /// </summary>
        private Dictionary<int, AttributeMappingControl.AttributeType> m_attrTypes;
        /// <summary>
        /// Text attribute types of each listed group, sorted by display text and keyed by group ID;
        /// groups with no text types get no entry.
        /// </summary>
        private Dictionary<int, List<AttributeMappingControl.AttributeType>> m_cachedAttrTypesByGrp;
        #endregion
        #region ctor
        public CodeClassTagDummyCodeControl(ClassifyObjectsToolOptions options, ClassificationMappingControl master)
        {
            m_options = options;
            InitializeComponent();
            // The two combo box columns get DataGridViewComboBoxCellEx templates and typed values,
            // so cells hold Category and AttributeType objects. The digit columns are typed as
            // int, which lets SaveFuncSysInfo cast their values directly.
            m_colCategory.CellTemplate = new DataGridViewComboBoxCellEx();
            m_colCategory.ValueType = typeof(Category);
            m_colRNATypeId.CellTemplate = new DataGridViewComboBoxCellEx();
            m_colRNATypeId.ValueType = typeof(AttributeMappingControl.AttributeType);
            m_colTypeNumberOfDigits.ValueType = typeof(int);
            m_colRNNumberOfDigits.ValueType = typeof(int);
            // Must come before LoadFuncSysInfo, which looks up m_attrTypes to restore each row's
            // mapped attribute type.
            LoadAttributeTypeGroup();
            LoadFuncSysInfo(options.FunctionalSystemInfos);
            master.CoClassPropertySetChanged += this.Master_CoClassPropertySetChanged;
        }
        #endregion
        #region events
        /// <summary>
        /// Selects the group whose Value matches the master's co-class group ID; if none matches,
        /// Find returns null and the combo box selection is cleared. The cast means sender must be
        /// a ClassificationMappingControl.
        /// </summary>
        private void Master_CoClassPropertySetChanged(object sender, EventArgs e)
        {
            var master = (ClassificationMappingControl)sender;
            var boundObj = (List<AttributeMappingControl.AttributeTypeGroup>)((BindingSource)m_cbCoClassATypeGrp.DataSource).DataSource;
            AttributeMappingControl.AttributeTypeGroup group = boundObj.Find(grp => grp.Value == master.CoClassGroup.ID);
            m_cbCoClassATypeGrp.SelectedItem = group;
        }
        #endregion
        #region methods
        public void UpdateToTask()
        {
            SaveFuncSysInfo(m_options.FunctionalSystemInfos);
        }
        #endregion
        #region private methods
        /// <summary>
        /// Matches on Id among the category column's items; with no match it returns a new Category
        /// with no name, whose ToString then shows the raw id.
        /// </summary>
        private Category GetCategory(string id)
        {
            foreach (Category cat in this.m_colCategory.Items)
            {
                if (cat.Id == id)
                {
                    return cat;
                }
            }
            return new Category(id, null);
        }

        /// <summary>
        /// Lists only groups that have at least one text attribute type, sorted by display text.
        /// The group with ID 181301 becomes the initial selection if it is listed, otherwise the
        /// first item does. Setting the selection raises SelectedIndexChanged, whose handler fills
        /// the running-number column's choices.
        /// </summary>
        private void LoadAttributeTypeGroup()
        {
            m_cachedAttrTypesByGrp = new Dictionary<int, List<AttributeMappingControl.AttributeType>>();
            m_attrTypes = new Dictionary<int, AttributeMappingControl.AttributeType>();
            QuadriAttributeTypeGroupCollection attGrps = m_options.CurrentModel.Project.AttributeTypeGroups;
            List<AttributeMappingControl.AttributeTypeGroup> atGrps = new List<AttributeMappingControl.AttributeTypeGroup>(attGrps.Count);
            AttributeMappingControl.AttributeTypeGroup defaultAG = null;
            for (int i = 0; i < attGrps.Count; i++)
            {
                QuadriAttributeTypeGroup atGrp = attGrps[i];
                List<AttributeMappingControl.AttributeType> cachedAtt = LoadAttributeType(atGrp);
                if (cachedAtt != null && cachedAtt.Count > 0)
                {
                    var grp = new AttributeMappingControl.AttributeTypeGroup(atGrp);
                    atGrps.Add(grp);
                    m_cachedAttrTypesByGrp.Add(atGrp.ID, cachedAtt);
                    if (atGrp.ID == 181301)
                    {
                        defaultAG = grp;
                    }
                }
            }
            atGrps.Sort((a, b) => Comparer.Default.Compare(a.Display, b.Display));
            m_cbCoClassATypeGrp.DataSource = new BindingSource(atGrps, null);
            m_cbCoClassATypeGrp.ValueMember = "Value";
            m_cbCoClassATypeGrp.DisplayMember = "Display";
            m_cbCoClassATypeGrp.SelectedItem = defaultAG == null ? m_cbCoClassATypeGrp.Items[0] : defaultAG;
            m_cbCoClassATypeGrp.Enabled = false;
        }

        /// <summary>
        /// Keeps only text-valued types and also records each new ID in m_attrTypes as a side
        /// effect, so calling it for every group builds the lookup used when loading rows.
        /// </summary>
        private List<AttributeMappingControl.AttributeType> LoadAttributeType(QuadriAttributeTypeGroup atGrp)
        {
            QuadriAttributeTypeSet ats = atGrp.AttributeTypes;
            List<AttributeMappingControl.AttributeType> atAs = new List<AttributeMappingControl.AttributeType>(ats.Count);
            for (int i = 0; i < ats.Count; i++)
            {
                QuadriAttributeType at = ats[i];
                // only text types are suitable fields for running number
                if (at.ValueType == QuadriAttributeValueType.VNAttributeValueTypeText)
                {
                    var atType = new AttributeMappingControl.AttributeType(at);
                    atAs.Add(atType);
                    if (!m_attrTypes.ContainsKey(at.Id))
                    {
                        m_attrTypes.Add(at.Id, atType);
                    }
                }
            }
            atAs.Sort((a, b) => Comparer.Default.Compare(a.Display, b.Display));
            return atAs;
        }

        /// <summary>
        /// Adding rows is turned off while filling, so Rows.Add appends ordinary rows instead of
        /// placing them around the new-row placeholder. It is turned back on afterwards so the
        /// placeholder returns, and that row is then locked down by UpdateNewRow.
        /// </summary>
        private void LoadFuncSysInfo(List<FunctionalSystemInfo> funcSysInfos)
        {
            this.m_mappingTable.AllowUserToAddRows = false;
            this.m_mappingTable.SuspendLayout();
            m_mappingTable.Rows.Clear();
            foreach (var info in funcSysInfos)
            {
                Category cat = GetCategory(info.CatId);
                int rIdx = m_mappingTable.Rows.Add();
                var newRow = m_mappingTable.Rows[rIdx];
                DataGridViewCell cell = newRow.Cells[m_colCategory.Index];
                cell.Value = cat;
                cell.ReadOnly = true; // cannot change category
                newRow.Cells[m_colTypeNumberOfDigits.Index].Value = info.NumDigitInType;
                newRow.Cells[m_colRNNumberOfDigits.Index].Value = info.NumDigitInRunningNumber;
                newRow.Cells[m_colDefaultCode.Index].Value = info.DefaultCode;
                newRow.Cells[m_colDefaultType.Index].Value = info.DefaultType;
                newRow.Cells[m_colDefaultRN.Index].Value = info.DefaultRunningNumber;
                DataGridViewCell cell2 = newRow.Cells[m_colRNATypeId.Index];
                // An ID of 0, or one not found among the loaded text types, leaves the cell empty,
                // so the ID is saved as whatever SaveGetId returns for null.
                if (info.MappedRNATypeId != 0 && m_attrTypes.TryGetValue(info.MappedRNATypeId, out var value))
                {
                    cell2.Value = value;
                }
            }
            this.m_mappingTable.AllowUserToAddRows = true;
            this.m_mappingTable.ResumeLayout();
            UpdateNewRow(this.m_mappingTable.Rows[this.m_mappingTable.NewRowIndex]);
        }

        /// <summary>
        /// Rebuilds the list from scratch, skipping the placeholder row and any row without a
        /// category. Empty cells become 0 or an empty string: a row with category "A" and blank
        /// digit cells saves NumDigitInType = 0 and NumDigitInRunningNumber = 0.
        /// </summary>
        private void SaveFuncSysInfo(List<FunctionalSystemInfo> funcSysInfos)
        {
            funcSysInfos.Clear();
            for (int i = 0; i < this.m_mappingTable.RowCount; i++)
            {
                if (i != this.m_mappingTable.NewRowIndex)
                {
                    DataGridViewRow row = this.m_mappingTable.Rows[i];
                    DataGridViewCell cat = row.Cells[m_colCategory.Index];
                    if (cat.Value == null)
                    {
                        continue;
                    }
                    DataGridViewCell numTypeInCode = row.Cells[m_colTypeNumberOfDigits.Index];
                    DataGridViewCell numRNInCode = row.Cells[m_colRNNumberOfDigits.Index];
                    DataGridViewCell defaultCode = row.Cells[m_colDefaultCode.Index];
                    DataGridViewCell defaultType = row.Cells[m_colDefaultType.Index];
                    DataGridViewCell defaultRN = row.Cells[m_colDefaultRN.Index];
                    DataGridViewCell rnAType = row.Cells[m_colRNATypeId.Index];

                    funcSysInfos.Add(new FunctionalSystemInfo
                    {
                        CatId = ((Category)cat.Value).Id,
                        NumDigitInType = Utils.Utils.IsNull(numTypeInCode.Value) ? 0 : (int)numTypeInCode.Value,
                        NumDigitInRunningNumber = Utils.Utils.IsNull(numRNInCode.Value) ? 0 : (int)numRNInCode.Value,
                        DefaultCode = Utils.Utils.IsNull(defaultCode.Value) ? string.Empty : defaultCode.Value.ToString(),
                        DefaultType = Utils.Utils.IsNull(defaultType.Value) ? string.Empty : defaultType.Value.ToString(),
                        DefaultRunningNumber = Utils.Utils.IsNull(defaultRN.Value) ? string.Empty : defaultRN.Value.ToString(),
                        MappedRNATypeId = AttributeMappingControl.AttributeType.SaveGetId(rnAType.Value as AttributeMappingControl.AttributeType)
                    });
                }
            }
        }

        /// <summary>
        /// In the placeholder row only the category cell can be edited, so a category has to be
        /// picked before any other value can be entered.
        /// </summary>
        private void UpdateNewRow(DataGridViewRow row)
        {
            for (int i = 0; i < this.m_mappingTable.ColumnCount; i++)
            {
                row.Cells[i].ReadOnly = i != m_colCategory.Index;
            }
        }

        #endregion
        #region EventHandlers
        private void OnNewRowAdded(object sender, DataGridViewRowEventArgs e)
        {
            UpdateNewRow(e.Row);
        }

        /// <summary>
        /// Reverses the placeholder rule once a category has been committed: the category becomes
        /// read-only and every other cell becomes editable. In a seven-column row, column 0 is
        /// locked and columns 1 to 6 are unlocked.
        /// </summary>
        private void OnEndEditMapping(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == m_colCategory.Index)
            {
                var row = m_mappingTable.Rows[e.RowIndex];
                for (int i = 0; i < this.m_mappingTable.ColumnCount; i++)
                {
                    row.Cells[i].ReadOnly = i == m_colCategory.Index;
                }
            }
        }

        /// <summary>
        /// An index of -1 means nothing is selected, so the current choices are left as they are.
        /// Otherwise the column's choices are rebuilt from the group's text types plus
        /// AttributeType.Empty, which gives users a way to clear a mapping, and the list is sorted
        /// by display text.
        /// </summary>
        private void OnCoClassATGroupChanged(object sender, EventArgs e)
        {
            int idx = m_cbCoClassATypeGrp.SelectedIndex;
            if (idx < 0)
            {
                return;
            }
            AttributeMappingControl.AttributeTypeGroup atGrp = m_cbCoClassATypeGrp.Items[idx] as AttributeMappingControl.AttributeTypeGroup;
            QuadriAttributeTypeSet ats = atGrp.AttributeTypes;
            var atAs = new List<AttributeMappingControl.AttributeType>(ats.Count);
            for (int i = 0; i < ats.Count; i++)
            {
                QuadriAttributeType at = ats[i];
                // only text types are suitable fields for running number
                if (at.ValueType == QuadriAttributeValueType.VNAttributeValueTypeText)
                {
                    var atType = new AttributeMappingControl.AttributeType(at);
                    atAs.Add(atType);
                }
            }
            atAs.Add(AttributeMappingControl.AttributeType.Empty);
            atAs.Sort((a, b) => Comparer.Default.Compare(a.Display, b.Display));
            m_colRNATypeId.Items.Clear();
            m_colRNATypeId.Items.AddRange(atAs.ToArray());
        }

        /// <summary>
        /// Shows the grid's conversion or validation message; errors that come without an exception
        /// are ignored.
        /// </summary>
        private void m_mappingTable_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Exception != null)
            {
                VnMessageBox.Show(e.Exception.Message);
            }
        }

        /// <summary>
        /// NewRowIndex is -1 while adding rows is off. Otherwise it moves to the placeholder's
        /// category cell, begins editing with the text selected, and opens the drop-down if the
        /// editor is a ComboBox.
        /// </summary>
        private void OnAddMapping(object sender, EventArgs e)
        {
            if (m_mappingTable.NewRowIndex < 0)
            {
                return;
            }
            m_mappingTable.CurrentCell = m_mappingTable[m_colCategory.Index, m_mappingTable.NewRowIndex];
            if (m_mappingTable.BeginEdit(true))
            {
                ComboBox cb = m_mappingTable.EditingControl as ComboBox;
                if (cb != null)
                {
                    cb.DroppedDown = true;
                }
            }
        }

        /// <summary>
        /// Turns selected cells into whole-row selections, leaving out the placeholder, then sends
        /// a Delete key press to the grid so that its own key handling removes the selected rows.
        /// </summary>
        private void OnRemoveMapping(object sender, EventArgs e)
        {
            foreach (DataGridViewCell cell in m_mappingTable.SelectedCells)
            {
                if (!cell.OwningRow.IsNewRow)
                {
                    cell.OwningRow.Selected = true;
                }
            }
            Utils.Utils.SendMessage(m_mappingTable.Handle, Utils.Utils.WM_KEYDOWN, new IntPtr(Utils.Utils.VK_DELETE), IntPtr.Zero);
        }

        private void OnGridSizeChanged(object sender, EventArgs e)
        {
            GridUtil.ResizeColumnToFillGrid(m_mappingTable);
        }

        #endregion
        #region model, mapping/configures
        /// <summary>
        /// A category id with an optional display name, stored in the category column's cells and
        /// saved back as CatId.
        /// </summary>
        private class Category
        {
            private string m_id;
            private string m_name;

            public Category(string id, string name)
            {
                m_id = id;
                m_name = name;
            }
            public Category(KeyValuePair<string, string> info) : this(info.Key, info.Value) { }

            public string Id { get { return this.m_id; } }
            public string Name { get { return this.m_name; } }

            /// <summary>
            /// A combo box displays this text, so a category without a name shows its id.
            /// </summary>
            public override string ToString() => string.IsNullOrEmpty(this.m_name) ? this.m_id : this.m_name;

        }

        #endregion
    }
}
