/*
 * Handles the editing events of the feature-to-feature mapping grid, gridFeatures. When a cell
 * editor opens, gridFeatures_EditingControlShowing picks the combo box setup by column name and
 * attaches Validating and SelectionChangeCommitted handlers. Those handlers either write a chosen
 * enum back into the bound ConversionSet rows or, for the special edit entry, open the value-list
 * dialog and commit the result. CellValueChanged sets m_Dirty and CellValidated pushes the row
 * through UpdateRowValues only while m_Populated is set, then clears the flag. A header click
 * disables barCheckItem_ReOrder, and gridFeatures_Sorted reads that flag to skip rewriting row
 * values after a header sort.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Cyvovo.Novapoint.Core.QuadriModel;
using Cyvovo.Novapoint.Resources.IO;

// ReSharper disable InconsistentNaming
namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    public partial class Feature2FeatureControl : UserControl
    {
        /// <summary>
        /// Exposes the conversion this control edits; the handlers below read its ConversionSet
        /// tables and SourceFeatureCatalog.
        /// </summary>
        public Conversion conversion { get { return m_Conversion; } }

        /// <summary>
        /// Runs when the user commits a choice in a combo editor. The special EDIT_VALUE entry
        /// opens a dialog; any other entry is copied into the editor's formatted value. Both paths
        /// then end the edit at once, so the choice is committed without the user leaving the cell.
        /// Only a cancelled dialog skips EndEdit.
        /// </summary>
        private void comboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Any other sender is skipped, and the edit is still ended below.
            DataGridViewComboBoxEditingControl comboBoxEditControl = sender as DataGridViewComboBoxEditingControl;
            if (comboBoxEditControl != null)
            {
                // create a special entry to deal with editing of value lists
                if (comboBoxEditControl.SelectedItem == EDIT_VALUE)
                {
                    // Stays null when the row has no usable source attribute, so the dialog then
                    // opens with no list of existing values.
                    List<string> attributeNameValues = null;

                    // when the cell has a list, list editor will be called with 'existing' values from source
                    // if the list is empty, EditAttributeValue will open form to add new values and put them in the combo
                    DataGridViewComboBoxCell cell = gridFeatures.CurrentCell as DataGridViewComboBoxCell;
                    if (cell != null)
                    {
                        // Walks from the grid cell to its bound row, then to that row's first
                        // F2FSource child, which holds the source attribute type the value belongs
                        // to.
                        var dataRowView = gridFeatures.Rows[cell.RowIndex].DataBoundItem as DataRowView;
                        if (dataRowView != null)
                        {
                            var f2fRows = dataRowView.Row as ConversionSet.F2FRow;
                            if (f2fRows != null)
                            {
                                ConversionSet.F2FSourceRow[] f2fsourceRows = f2fRows.GetF2FSourceRows();
                                if (f2fsourceRows != null)
                                {
                                    if (f2fsourceRows.Count() > 0)
                                    {
                                        ConversionSet.F2FSourceRow f2fSourceRow = f2fsourceRows[0];

                                        if (!f2fSourceRow.IsAttributeTypeIdNull())
                                        {
                                            // A name-value list attribute is looked up by its
                                            // single type id and attribute name. Other attributes
                                            // are looked up by the combined AttributeTypeIds with
                                            // an empty string as the last argument.
                                            if (ConversionSetAdapter.IsAttributeNameValueList(f2fSourceRow.AttributeTypeId))
                                            {
                                                attributeNameValues = GetAttributeNameValues(m_Conversion.SourceFeatureCatalog.PersistentID,
                                                                                             f2fSourceRow.F2FRow.SourceFeatureTypeId,
                                                                                             f2fSourceRow.AttributeTypeId,
                                                                                             f2fSourceRow.AttributeName);
                                            }
                                            else
                                            {
                                                // A missing source feature type is passed on as -1.
                                                int sourceFeatureTypeId = f2fRows.IsSourceFeatureTypeIdNull() ? -1 : f2fRows.SourceFeatureTypeId;

                                                attributeNameValues = GetAttributeValues(m_Conversion.SourceFeatureCatalog.PersistentID,
                                                                                         sourceFeatureTypeId,
                                                                                         f2fSourceRow.AttributeTypeIds,
                                                                                         "");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // A DBNull cell starts the dialog from AttributeValue.Empty; otherwise the
                    // cell must already hold an AttributeValue, or the cast fails.
                    AttributeValue currentValue = AttributeValue.Empty;
                    if (cell.Value.GetType() != typeof(DBNull))
                    {
                        currentValue = (AttributeValue)cell.Value;
                    }
                    EditAttributeValue editAttributeValue = cell != null
                            ? new EditAttributeValue(attributeNameValues, currentValue)
                            : new EditAttributeValue(attributeNameValues, AttributeValue.Empty);

                    // The dialog is modal and owned by this control, so the grid waits until it
                    // closes.
                    if (editAttributeValue.ShowDialog(this) == DialogResult.OK)
                    {
                        AttributeValue newValue = editAttributeValue.EditedValue;
                        // The edited value is written to the editor's formatted value before any
                        // item is selected.
                        comboBoxEditControl.EditingControlFormattedValue = newValue;

                        // An edited value that is not the current item is added to the list if
                        // missing, so it can be selected; duplicates are avoided through
                        // Items.Contains.
                        if (!newValue.Equals(comboBoxEditControl.SelectedItem))
                        {
                            if (!comboBoxEditControl.Items.Contains(newValue))
                            {
                                comboBoxEditControl.Items.Add(newValue);
                            }
                            comboBoxEditControl.SelectedItem = newValue;
                        }
                    }
                    else
                    {
                        // On cancel the editor selects its formatted value again, so the
                        // EDIT_VALUE entry is not left selected. Cancelling the grid edit keeps
                        // the cell's old value, and the early return skips EndEdit.
                        comboBoxEditControl.SelectedItem = comboBoxEditControl.EditingControlFormattedValue;
                        gridFeatures.CancelEdit();
                        return;
                    }
                }
                else
                {
                    comboBoxEditControl.EditingControlFormattedValue = comboBoxEditControl.SelectedItem;
                }
            }
            gridFeatures.EndEdit();
        }

        /// <summary>
        /// Pushes an edited row into the model once the cell has been validated. Header cells
        /// (index -1) are ignored. Nothing happens before the grid is populated or when no value
        /// changed since the last push.
        /// </summary>
        private void gridFeatures_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            if (e.ColumnIndex < 0)
            {
                return;
            }
            if (!m_Populated)
            {
                return;
            }
            if (!m_Dirty)
            {
                return;
            }

            var dataGridViewRow = gridFeatures.Rows[e.RowIndex];

            // UpdateRowValues receives the whole grid row, not just the edited cell.
            UpdateRowValues(dataGridViewRow);

            // clear dirty flag so this won't be called again if user switches tabs
            // without hitting save
            m_Dirty = false;
        }

        /// <summary>
        /// Marks the grid dirty on every value change and refreshes the attribute sub view for show
        /// modes 1 and 2. It then lets DisableCreateNetElements re-check the changed row. The range
        /// check skips header changes (-1) and indexes past the last row.
        /// </summary>
        private void gridFeatures_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            m_Dirty = true;

            switch (m_ShowModeIndex)
            {
                case 1:
                    PopulateMultipleAttributes();
                    break;
                case 2:
                    PopulateCurrentAttributes();
                    break;
            }

            if (e.RowIndex >= 0 && e.RowIndex < gridFeatures.Rows.Count)
            {
                DataGridViewRow dataGridViewRow = gridFeatures.Rows[e.RowIndex];
                DisableCreateNetElements(dataGridViewRow);
            }
        }

        /// <summary>
        /// Sorts the two feature-type columns through companion sort columns, so rows are not
        /// ordered by the raw id stored in the cell. For example, a click on the source feature
        /// type id header sorts by SourceFeatureTypeSortColumn. Clicks on any other header leave
        /// sortColumn null and do not sort.
        /// </summary>
        private void gridFeatures_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex < 0)
            {
                return;
            }
            // Set before the column check, so any header click turns reordering off.
            // gridFeatures_Sorted then finds the item disabled and does not rewrite row values.
            barCheckItem_ReOrder.Enabled = false;

            DataGridViewColumn column = gridFeatures.Columns[e.ColumnIndex];
            DataGridViewColumn sortColumn = null;

            if (column.Name == m_Conversion.ConversionSet.F2F.SourceFeatureTypeIdColumn.ColumnName)
            {
                sortColumn = gridFeatures.Columns[m_Conversion.ConversionSet.F2F.SourceFeatureTypeSortColumn.ColumnName];
            }
            else if (column.Name == m_Conversion.ConversionSet.F2F.DestinationFeatureTypeIdColumn.ColumnName)
            {
                sortColumn = gridFeatures.Columns[m_Conversion.ConversionSet.F2F.DestinationFeatureTypeSortColumn.ColumnName];
            }

            if (sortColumn != null)
            {
                Common.GridSort(column, sortColumn, gridFeatures);
            }
        }

        /// <summary>
        /// Keeps the attribute sub view in step with the selected cell.
        /// </summary>
        private void gridFeatures_CurrentCellChanged(object sender, EventArgs e)
        {
            PopulateSubView();
        }

        /// <summary>
        /// Show mode 1 lists attributes across several rows and mode 2 lists the current row's
        /// attributes; any other mode leaves the sub view as it is.
        /// </summary>
        private void PopulateSubView()
        {
            switch (m_ShowModeIndex)
            {
                case 1:
                    PopulateMultipleAttributes();
                    return;
                case 2:
                    PopulateCurrentAttributes();
                    return;                    
            }
        }

        /// <summary>
        /// Handles grid data errors with an empty body.
        /// </summary>
        private void gridFeatures_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Prepares the combo box editor for the cell about to be edited. The branch is chosen by
        /// the column name, and the setup works from the bound F2FRow. Each handler is removed
        /// before it is added because the grid reuses editing controls, so repeated calls leave
        /// exactly one subscription. Editors that are not combo boxes, and rows not bound to an
        /// F2FRow, are left untouched.
        /// </summary>
        private void gridFeatures_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (m_Conversion.ConversionSet == null)
            {
                return;
            }

            if (gridFeatures.CurrentCell == null)
            {
                return;
            }

            if (gridFeatures.CurrentRow == null)
            {
                return;
            }

            ComboBox comboBox = e.Control as ComboBox;

            if (comboBox == null)
            {
                return;
            }

            DataGridViewColumn column = gridFeatures.Columns[gridFeatures.CurrentCell.ColumnIndex];

            var dataRowView = gridFeatures.CurrentRow.DataBoundItem as DataRowView;

            if (dataRowView == null)
            {
                return;
            }

            var f2fRow = dataRowView.Row as ConversionSet.F2FRow;

            if (f2fRow == null)
            {
                return;
            }

            // The Tag records which column the editor belongs to, so the shared Validating handler
            // can tell feature type columns apart.
            if (column.Name == m_Conversion.ConversionSet.F2F.SourceFeatureTypeIdColumn.ColumnName)
            {
                comboBox.Tag = column.Name;
                comboBox.Validating -= comboBoxFeatureType_Validating;
                comboBox.Validating += comboBoxFeatureType_Validating;
                return;
            }

            // The destination column also gets the commit handler above, so a selection is applied
            // as soon as it is made.
            if (column.Name == m_Conversion.ConversionSet.F2F.DestinationFeatureTypeIdColumn.ColumnName)
            {
                comboBox.Tag = column.Name;
                comboBox.SelectionChangeCommitted -= comboBox_SelectionChangeCommitted;
                comboBox.SelectionChangeCommitted += comboBox_SelectionChangeCommitted;
                comboBox.Validating -= comboBoxFeatureType_Validating;
                comboBox.Validating += comboBoxFeatureType_Validating;

                DestinationFeatureComboBox(comboBox, f2fRow);
                return;
            }

            // Collects up to five source attribute type ids, each -1 when absent. They are read in
            // a chain: a later id is read only if every earlier one is set. For example, if
            // AttributeType2Id is null, typeId2 through typeId5 all stay -1 even when
            // AttributeType3Id has a value.
            if (column.Name == COL_SOURCE_ATTRIBUTE_TYPE)
            {
                int sourceFeatureTypeId = -1;
                if (!f2fRow.IsSourceFeatureTypeIdNull())
                {
                    sourceFeatureTypeId = f2fRow.SourceFeatureTypeId;
                }

                int typeId = -1;
                int typeId2 = -1;
                int typeId3 = -1;
                int typeId4 = -1;
                int typeId5 = -1;

                // Only the first F2FSource child row is used; any further rows are ignored here.
                ConversionSet.F2FSourceRow[] f2fSourceRows = f2fRow.GetF2FSourceRows();
                if (f2fSourceRows.Count() > 0)
                {
                    ConversionSet.F2FSourceRow f2fSourceRow = f2fSourceRows[0];
                    if (!f2fSourceRow.IsAttributeTypeIdNull())
                    {
                        typeId = f2fSourceRow.AttributeTypeId;

                        if (!f2fSourceRow.IsAttributeType2IdNull())
                        {
                            typeId2 = f2fSourceRow.AttributeType2Id;

                            if (!f2fSourceRow.IsAttributeType3IdNull())
                            {
                                typeId3 = f2fSourceRow.AttributeType3Id;

                                if (!f2fSourceRow.IsAttributeType4IdNull())
                                {
                                    typeId4 = f2fSourceRow.AttributeType4Id;

                                    if (!f2fSourceRow.IsAttributeType5IdNull())
                                    {
                                        typeId5 = f2fSourceRow.AttributeType5Id;
                                    }
                                }
                            }
                        }
                    }
                }

                string columnName = m_Conversion.ConversionSet.F2FSource.AttributeTypeIdColumn.ColumnName;
                // The F2FSource attribute type id column name is passed so the helper knows which
                // model column the selection belongs to.
                AttributeComboBox(comboBox, sourceFeatureTypeId, typeId, typeId2, typeId3, typeId4, typeId5,
                                  columnName, m_Conversion.SourceFeatureCatalog);

                return;
            }

            // The relative association, relative start, absolute start, relative end and absolute
            // end branches all follow one pattern. Each reads the first child row of its table and
            // takes up to two attribute type ids, the second only when the first is set. It then
            // passes them with the source feature type id (-1 when null) to that table's combo
            // helper.
            if (column.Name == COL_ATTRIBUTE_FOR_RELATIVE_ASSOCIATION)
            {
                int sourceFeatureTypeId = -1;
                if (!f2fRow.IsSourceFeatureTypeIdNull())
                {
                    sourceFeatureTypeId = f2fRow.SourceFeatureTypeId;
                }
                int typeId = -1;
                int typeId2 = -1;

                ConversionSet.RelativeAssociationsRow[] relativeAssociationsRows = f2fRow.GetRelativeAssociationsRows();
                if (relativeAssociationsRows.Count() > 0)
                {
                    ConversionSet.RelativeAssociationsRow relativeAssociationsRow = relativeAssociationsRows[0];
                    if (!relativeAssociationsRow.IsAttributeTypeIdNull())
                    {
                        typeId = relativeAssociationsRow.AttributeTypeId;

                        if (!relativeAssociationsRow.IsAttributeType2IdNull())
                        {
                            typeId2 = relativeAssociationsRow.AttributeType2Id;
                        }
                    }
                }

                string columnName = m_Conversion.ConversionSet.RelativeAssociations.AttributeTypeIdColumn.ColumnName;

                RelativeAssociationComboBox(comboBox, sourceFeatureTypeId, typeId, typeId2, columnName, m_Conversion.SourceFeatureCatalog);
                return;
            }

            if (column.Name == COL_ATTRIBUTE_FOR_RELATIVE_START)
            {
                int sourceFeatureTypeId = -1;
                if (!f2fRow.IsSourceFeatureTypeIdNull())
                {
                    sourceFeatureTypeId = f2fRow.SourceFeatureTypeId;
                }
                int typeId = -1;
                int typeId2 = -1;

                ConversionSet.RelativeStartRow[] relativeStartRows = f2fRow.GetRelativeStartRows();
                if (relativeStartRows.Count() > 0)
                {
                    ConversionSet.RelativeStartRow relativeStartRow = relativeStartRows[0];
                    if (!relativeStartRow.IsAttributeTypeIdNull())
                    {
                        typeId = relativeStartRow.AttributeTypeId;

                        if (!relativeStartRow.IsAttributeType2IdNull())
                        {
                            typeId2 = relativeStartRow.AttributeType2Id;
                        }
                    }
                }

                string columnName = m_Conversion.ConversionSet.RelativeStart.AttributeTypeIdColumn.ColumnName;

                RelativeStartComboBox(comboBox, sourceFeatureTypeId, typeId, typeId2, columnName, m_Conversion.SourceFeatureCatalog);
                return;
            }

            if (column.Name == COL_ATTRIBUTE_FOR_ABSOLUTE_START)
            {
                int sourceFeatureTypeId = -1;
                if (!f2fRow.IsSourceFeatureTypeIdNull())
                {
                    sourceFeatureTypeId = f2fRow.SourceFeatureTypeId;
                }
                int typeId = -1;
                int typeId2 = -1;

                ConversionSet.AbsoluteStartRow[] absoluteStartRows = f2fRow.GetAbsoluteStartRows();
                if (absoluteStartRows.Count() > 0)
                {
                    ConversionSet.AbsoluteStartRow absoluteStartRow = absoluteStartRows[0];
                    if (!absoluteStartRow.IsAttributeTypeIdNull())
                    {
                        typeId = absoluteStartRow.AttributeTypeId;

                        if (!absoluteStartRow.IsAttributeType2IdNull())
                        {
                            typeId2 = absoluteStartRow.AttributeType2Id;
                        }
                    }
                }

                string columnName = m_Conversion.ConversionSet.AbsoluteStart.AttributeTypeIdColumn.ColumnName;

                AbsoluteStartComboBox(comboBox, sourceFeatureTypeId, typeId, typeId2, columnName, m_Conversion.SourceFeatureCatalog);
                return;
            }

            if (column.Name == COL_ATTRIBUTE_FOR_RELATIVE_END)
            {
                int sourceFeatureTypeId = -1;
                if (!f2fRow.IsSourceFeatureTypeIdNull())
                {
                    sourceFeatureTypeId = f2fRow.SourceFeatureTypeId;
                }
                int typeId = -1;
                int typeId2 = -1;

                ConversionSet.RelativeEndRow[] relativeEndRows = f2fRow.GetRelativeEndRows();
                if (relativeEndRows.Count() > 0)
                {
                    ConversionSet.RelativeEndRow relativeEndRow = relativeEndRows[0];
                    if (!relativeEndRow.IsAttributeTypeIdNull())
                    {
                        typeId = relativeEndRow.AttributeTypeId;

                        if (!relativeEndRow.IsAttributeType2IdNull())
                        {
                            typeId2 = relativeEndRow.AttributeType2Id;
                        }
                    }
                }

                string columnName = m_Conversion.ConversionSet.RelativeEnd.AttributeTypeIdColumn.ColumnName;

                RelativeEndComboBox(comboBox, sourceFeatureTypeId, typeId, typeId2, columnName, m_Conversion.SourceFeatureCatalog);
                return;
            }

            if (column.Name == COL_ATTRIBUTE_FOR_ABSOLUTE_END)
            {
                int sourceFeatureTypeId = -1;
                if (!f2fRow.IsSourceFeatureTypeIdNull())
                {
                    sourceFeatureTypeId = f2fRow.SourceFeatureTypeId;
                }
                int typeId = -1;
                int typeId2 = -1;

                ConversionSet.AbsoluteEndRow[] absoluteEndRows = f2fRow.GetAbsoluteEndRows();
                if (absoluteEndRows.Count() > 0)
                {
                    ConversionSet.AbsoluteEndRow absoluteEndRow = absoluteEndRows[0];
                    if (!absoluteEndRow.IsAttributeTypeIdNull())
                    {
                        typeId = absoluteEndRow.AttributeTypeId;

                        if (!absoluteEndRow.IsAttributeType2IdNull())
                        {
                            typeId2 = absoluteEndRow.AttributeType2Id;
                        }
                    }
                }

                string columnName = m_Conversion.ConversionSet.AbsoluteEnd.AttributeTypeIdColumn.ColumnName;

                AbsoluteEndComboBox(comboBox, sourceFeatureTypeId, typeId, typeId2, columnName, m_Conversion.SourceFeatureCatalog);
                return;
            }

            // The name and value editors need a first source row with an attribute type id.
            // Without one the combo box is left as the grid supplied it.
            if (column.Name == COL_SOURCE_ATTRIBUTE_NAME)
            {
                ConversionSet.F2FSourceRow[] src_rows = f2fRow.GetF2FSourceRows();
                if (src_rows == null) { return; }
                if (src_rows.Length == 0) { return; }

                ConversionSet.F2FSourceRow src_row = src_rows[0];
                if (src_row.IsAttributeTypeIdNull()) { return; }

                PopulateAttributeNamesFromModel(comboBox, src_row);
                return;
            }

            if (column.Name == COL_SOURCE_ATTRIBUTE_VALUE)
            {
                ConversionSet.F2FSourceRow[] src_rows = f2fRow.GetF2FSourceRows();
                if (src_rows == null) { return; }
                if (src_rows.Length == 0) { return; }

                ConversionSet.F2FSourceRow src_row = src_rows[0];
                if (src_row.IsAttributeTypeIdNull()) { return; }

                // Name-value list attributes and plain attributes fill the value list from
                // different parts of the model.
                if (ConversionSetAdapter.IsAttributeNameValueList(src_row.AttributeTypeId))
                {
                    PopulateAttributeNameValuesFromModel(comboBox, src_row);
                }
                else
                {
                    PopulateAttributeValuesFromModel(comboBox, src_row);
                }

                // The value editor gets both the enum Validating handler and the commit handler,
                // so the EDIT_VALUE entry and plain selections work on this column.
                comboBox.Validating -= ComboBoxValue_Validating;
                comboBox.Validating += ComboBoxValue_Validating;
                comboBox.SelectionChangeCommitted -= comboBox_SelectionChangeCommitted;
                comboBox.SelectionChangeCommitted += comboBox_SelectionChangeCommitted;
                
                return;
            }

            // The topology type column only gets the Tag and a Validating handler; its items come
            // from the grid column itself.
            if (column.Name == COL_NET_ELEMENT_TOPOLOGY_TYPE)
            {
                comboBox.Tag = column.Name;
                comboBox.Validating -= comboBoxTopologyLevel_Validating;
                comboBox.Validating += comboBoxTopologyLevel_Validating;

                return;
            }

            // No Validating handler is attached here; the ref link part type editor only receives
            // its Tag and items.
            if (column.Name == COL_REF_LINK_PART_TYPE)
            {
                comboBox.Tag = column.Name;
                RefLinkTypeComboBox(comboBox, f2fRow);
            }
        }

        /// <summary>
        /// Copies a chosen enum into the model when a value editor tagged
        /// COL_SOURCE_ATTRIBUTE_VALUE_ENUMS loses focus. The enum's EnumPid goes to the first
        /// F2FSource row and its Value to the F2F row's SourceAttributeValue. Any failed check
        /// simply returns, and the event is never cancelled, so validation always lets focus move
        /// on.
        /// </summary>
        private void ComboBoxValue_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            if (comboBox == null) 
            {
                return; 
            }

            if (comboBox.Tag == null)
            {
                return;
            }

            // The Tag must already name the enum value column; editors tagged for other columns do
            // nothing here.
            if (comboBox.Tag.ToString() != COL_SOURCE_ATTRIBUTE_VALUE_ENUMS)
            {
                return;
            }

            if (gridFeatures.CurrentRow == null)
            {
                return;
            }
            
            // A selected item that is not an EnumsRow, such as the EDIT_VALUE entry or a typed
            // value, gives null and writes nothing.
            var sourceRow = comboBox.SelectedItem as FeatureCatalog.EnumsRow;

            if (sourceRow == null)
            {
                return;
            }

            var dataRowView = gridFeatures.CurrentRow.DataBoundItem as DataRowView;

            if (dataRowView == null)
            {
                return;
            }

            var f2fRow = dataRowView.Row as ConversionSet.F2FRow;

            if (f2fRow == null)
            {
                return;
            }

            ConversionSet.F2FSourceRow[] src_rows = f2fRow.GetF2FSourceRows();

            if (src_rows == null) 
            { 
                return; 
            }

            if (src_rows.Length == 0) 
            { 
                return; 
            }

            src_rows[0].AttributeValue = sourceRow.EnumPid; 
            f2fRow.SourceAttributeValue = new AttributeValue(sourceRow.Value);
        }

        /// <summary>
        /// After a sort with reordering enabled, writes every row back through UpdateRowValues so
        /// the model picks up the new row order. Header-click sorts turn reordering off first, so
        /// they only change the display.
        /// </summary>
        private void gridFeatures_Sorted(object sender, EventArgs e)
        {
            if (!barCheckItem_ReOrder.Enabled)
            {
                return;
            }
            foreach (DataGridViewRow row in gridFeatures.Rows)
            {
                UpdateRowValues(row);
            }
        }

        /// <summary>
        /// Plain auto-property with no logic of its own here.
        /// </summary>
        public bool ReadOnly
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only view of m_IsReordered.
        /// </summary>
        public bool IsReordered
        {
            get
            {
                return m_IsReordered;
            }
        }

        /// <summary>
        /// Handles attribute grid data errors with an empty body.
        /// </summary>
        private void gridAttributes_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }
    }
}
