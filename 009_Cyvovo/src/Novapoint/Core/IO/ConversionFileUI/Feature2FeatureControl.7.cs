/*
 * Handles editing of feature-to-feature conversion rules through WinForms grids and DevExpress bar
 * items. It adds attribute mapping rows and enables add-row buttons from the current row. Cell
 * validation writes combo-box input back to a rule's first source row and may insert unique rows.
 * Other handlers bulk-toggle rule activation, open attribute dialogs and then rebuild the sub
 * view, switch views, and save the data set. Shared fields tie the handlers together:
 * m_GridEdited, m_ReOrderModeEnabled and m_ShowModeIndex gate reorder mode, and
 * gridFeatures_CellMouseDown stores the selection in m_bMultiSel and m_listRowSel, which
 * gridFeatures_CellContentClick uses afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using log4net;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    public partial class Feature2FeatureControl : UserControl
    {
        #region Attribute2Attribute
        /// <summary>
        /// Creates a new attribute mapping that copies the destination attribute types of the
        /// current gridAttributes row, adds it to m_CurrentFeatureAttributes, then finds the grid
        /// row bound to it and focuses it. If there is no current row, or the row is not bound to a
        /// FeatureAttribute2Attribute, nothing is added.
        /// </summary>
        private void Attribute2AttributeRowNew()
        {
            if (gridAttributes.CurrentRow == null)
                return;

            #region Verify DataBindItem
            FeatureAttribute2Attribute attr2Attr = gridAttributes.CurrentRow.DataBoundItem as FeatureAttribute2Attribute;
            if (attr2Attr == null)
                return;
            #endregion

            // The primary destination type is always looked up. The four further ids are looked up
            // only when greater than zero, so an id of zero or below leaves that argument null.
            FeatureCatalog.AttributeTypesRow dsrc = m_Conversion.DestinationFeatureCatalog.AttributeTypes.FindByAttributeTypePid(attr2Attr.DestinationAttributeTypeId);
            FeatureCatalog.AttributeTypesRow drelNear = null;
            if (attr2Attr.DestinationAttributeTypeId2 > 0)
            {
                drelNear = m_Conversion.DestinationFeatureCatalog.AttributeTypes.FindByAttributeTypePid(attr2Attr.DestinationAttributeTypeId2);
            }

            FeatureCatalog.AttributeTypesRow dnearDist = null;
            if (attr2Attr.DestinationAttributeTypeId3 > 0)
            {
                dnearDist = m_Conversion.DestinationFeatureCatalog.AttributeTypes.FindByAttributeTypePid(attr2Attr.DestinationAttributeTypeId3);
            }

            FeatureCatalog.AttributeTypesRow daddUnits = null;
            if (attr2Attr.DestinationAttributeTypeId4 > 0)
            {
                daddUnits = m_Conversion.DestinationFeatureCatalog.AttributeTypes.FindByAttributeTypePid(attr2Attr.DestinationAttributeTypeId4);
            }

            FeatureCatalog.AttributeTypesRow drelFar = null;
            if (attr2Attr.DestinationAttributeTypeId5 > 0)
            {
                drelFar = m_Conversion.DestinationFeatureCatalog.AttributeTypes.FindByAttributeTypePid(attr2Attr.DestinationAttributeTypeId5);
            }

            // The five rows go to the constructor in the same order as the id properties they came
            // from (Id, Id2, Id3, Id4, Id5).
            FeatureAttribute2Attribute featAttrMap = new FeatureAttribute2Attribute(dsrc, drelNear, dnearDist, daddUnits, drelFar);
            m_CurrentFeatureAttributes.Add(featAttrMap);

            #region Set Focus on New Row

            // Rows are matched by reference to the object just added. If the grid does not show
            // that item, the loop finds no match and focus stays where it was.
            foreach (DataGridViewRow row in gridAttributes.Rows)
            {
                FeatureAttribute2Attribute fatr2atr = row.DataBoundItem as FeatureAttribute2Attribute;

                if (fatr2atr == null)
                    continue;

                if (featAttrMap == fatr2atr)
                {
                    // The matching row is refreshed and its source attribute type cell becomes
                    // current. The return stops the scan at the first match.
                    UpdateAttributeRowValues(row);
                    gridAttributes.CurrentCell = row.Cells[COL_SOURCE_ATTRIBUTE_TYPE];
                    return;
                }
            }
            #endregion
        }
        #endregion Attribute2Attribute

        #region Multiple Attribute Changed
        /// <summary>
        /// The add-row button for multiple attributes is enabled only when the control is not
        /// read-only and the current row is bound to a FeatureMultipleAttribute whose
        /// IsAttributeNameValueList is true. Every other case disables it.
        /// </summary>
        private void MultipleAttributeRowChanged()
        {
            if (ReadOnly)
            {
                btnMultipleAddRow.Enabled = false;
                return;
            }

            if (gridMultipleAttributes.CurrentRow == null)
            {
                btnMultipleAddRow.Enabled = false;
                return;
            }
            FeatureMultipleAttribute featAttr = gridMultipleAttributes.CurrentRow.DataBoundItem as FeatureMultipleAttribute;
            if (featAttr == null)
            {
                btnMultipleAddRow.Enabled = false;
                return;
            }
            if (featAttr.IsAttributeNameValueList)
            {
                btnMultipleAddRow.Enabled = true;
            }
            else
            {
                btnMultipleAddRow.Enabled = false;
            }
        }
        #endregion

        #region Attribute2Attribute Row Changed
        /// <summary>
        /// Same gating as MultipleAttributeRowChanged, but for gridAttributes, driven by
        /// IsDestinationAttributeNameValueList of the bound FeatureAttribute2Attribute.
        /// </summary>
        private void Attribute2AttributeRowChanged()
        {
            if (ReadOnly)
            {
                btnAttribute2AttributeAddRow.Enabled = false;
                return;
            }

            if (gridAttributes.CurrentRow == null)
            {
                btnAttribute2AttributeAddRow.Enabled = false;
                return;
            }

            FeatureAttribute2Attribute featAttr = gridAttributes.CurrentRow.DataBoundItem as FeatureAttribute2Attribute;
            if (featAttr == null)
            {
                btnAttribute2AttributeAddRow.Enabled = false;
                return;
            }

            btnAttribute2AttributeAddRow.Enabled = featAttr.IsDestinationAttributeNameValueList;
        }
        #endregion

        #region Event Handler
        private void btnMultipleAddRow_Click(object sender, EventArgs e)
        {
            MultipleAttributeRowAdd();
        }

        /// <summary>
        /// Runs on every current-cell change, so the add-row button state follows the selection in
        /// gridMultipleAttributes.
        /// </summary>
        private void gridMultipleAttributes_CurrentCellChanged(object sender, EventArgs e)
        {
            MultipleAttributeRowChanged();
        }

        /// <summary>
        /// Validates edits in the source attribute name and value columns of gridFeatures and
        /// writes the chosen value into the rule's first F2FSourceRow.
        /// </summary>
        private void gridFeatures_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // While this flag is set, any nested call arriving during the work below returns at
            // once.
            if (m_disable_grid_feature_cell_validating)
                return;

            // Negative indexes belong to header cells, which carry no rule data.
            if (e.ColumnIndex < 0)
                return;
            if (e.RowIndex < 0)
                return;

            m_disable_grid_feature_cell_validating = true;
            // AutoResetFlag is given a setter for the same flag that was raised just before.
            using (new AutoResetFlag(v => m_disable_grid_feature_cell_validating = v))
            {
                try
                {
                    DataGridViewColumn col = gridFeatures.Columns[e.ColumnIndex];

                    // Only these two columns are handled. The cell must also be an editable
                    // combo-box cell bound through a DataRowView to an F2FRow, or the handler
                    // leaves without changes.
                    if (col.Name != COL_SOURCE_ATTRIBUTE_NAME &&
                        col.Name != COL_SOURCE_ATTRIBUTE_VALUE)
                        return;

                    DataGridViewCell cell = gridFeatures[e.ColumnIndex, e.RowIndex];
                    if (cell.ReadOnly)
                        return;

                    DataGridViewComboBoxCell comboBoxCell = cell as DataGridViewComboBoxCell;
                    if (comboBoxCell == null)
                        return;

                    DataRowView rowView = gridFeatures.Rows[e.RowIndex].DataBoundItem as DataRowView;
                    if (rowView == null)
                        return;


                    ConversionFileDomain.ConversionSet.F2FRow f2fRow = rowView.Row as ConversionFileDomain.ConversionSet.F2FRow;
                    if (f2fRow == null)
                        return;

                    var f2fSourceRows = f2fRow.GetF2FSourceRows();

                    if (f2fSourceRows == null)
                        return;

                    object value = e.FormattedValue;

                    // A value not yet in the combo box's Items is added first, so the assignment
                    // below sets one of the cell's own items. A pending edit is committed after
                    // the item is added.
                    if (!comboBoxCell.Items.Contains(value))
                    {
                        comboBoxCell.Items.Add(value);
                        if (gridFeatures.IsCurrentCellDirty)
                            gridFeatures.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    }

                    comboBoxCell.Value = value;
                    // The value is read back from the cell, and the code below uses what the cell
                    // now holds, which the switches treat as either an AttributeValue or plain
                    // text.
                    value = comboBoxCell.Value;

                    // Only the first source row of the rule receives the edit. A rule with no
                    // source rows still gets the combo item, but nothing is stored.
                    if (f2fSourceRows.Length > 0)
                    {
                        ConversionFileDomain.ConversionSet.F2FSourceRow sourceRow = f2fSourceRows[0];
                        switch (col.Name)
                        {
                            case COL_SOURCE_ATTRIBUTE_NAME:

                                // An AttributeValue brings its own expression flag. Any other
                                // object is stored through ToString with IsExpression cleared.
                                if (value is AttributeValue attributeValue)
                                {
                                    sourceRow.AttributeName = attributeValue.Value;
                                    sourceRow.IsExpression = attributeValue.IsExpression;
                                }
                                else
                                {
                                    sourceRow.AttributeName = value.ToString();
                                    sourceRow.IsExpression = false;
                                }
                                break;
                            case COL_SOURCE_ATTRIBUTE_VALUE:
                                {
                                    // The last id in the source row's AttributeTypeIds decides
                                    // whether the value is stored.
                                    List<int> filterListLine = sourceRow.AttributeTypeIds;
                                    string temp = null;
                                    bool isExpression = false;

                                    switch (value)
                                    {
                                        case AttributeValue attrValue:
                                            temp = attrValue.Value;
                                            isExpression = attrValue.IsExpression;
                                            break;
                                        default:
                                            temp = value.ToString();
                                            break;
                                    }
                                    // If the id resolves in the source catalog to a type that has
                                    // enum rows, the value is not stored and only the combo cell
                                    // changes. An unknown id, a type without enums, or an empty id
                                    // list stores the value and its flag. Example: ids [5, 12]
                                    // where type 12 has three enum rows leaves AttributeValue
                                    // unchanged.
                                    if (filterListLine.Count > 0)
                                    {
                                        FeatureCatalog.AttributeTypesRow dsrc =
                                            m_Conversion.SourceFeatureCatalog.AttributeTypes.
                                                FindByAttributeTypePid(filterListLine.Last());

                                        if (dsrc != null)
                                        {
                                            if (dsrc.GetEnumsRows().Length == 0)
                                            {
                                                sourceRow.AttributeValue = temp;
                                                sourceRow.IsExpression = isExpression;
                                            }
                                        }
                                        else
                                        {
                                            sourceRow.AttributeValue = temp;
                                            sourceRow.IsExpression = isExpression;
                                        }
                                    }
                                    else
                                    {
                                        sourceRow.AttributeValue = temp;
                                        sourceRow.IsExpression = isExpression;
                                    }

                                    // IsInsertUnique is checked with the text and the column name,
                                    // even when the enum branch above skipped storing. When it
                                    // returns true, InsertUniqueRows adds rows to the rule.
                                    if (IsInsertUnique(temp, col.Name))
                                        InsertUniqueRows(f2fRow, sourceRow);
                                }
                                break;


                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures are only logged at debug level. e.Cancel is never set, so
                    // validation always lets the edit through.
                    m_Log.Debug("Error in Grid Features Cell Validating", ex);
                }
            }
        }

        /// <summary>
        /// Validates name and value edits in gridMultipleAttributes. The owning F2FRow is taken
        /// from gridFeatures.CurrentRow rather than from the edited grid, so a current feature row
        /// is required. This handler only keeps the combo items in step and may call
        /// InsertUniqueRows; it does not write to the source row itself.
        /// </summary>
        private void gridMultipleAttributes_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (gridFeatures.CurrentRow == null)
                return;
            if (e.RowIndex < 0)
                return;
            if (e.ColumnIndex < 0)
                return;
            try
            {
                DataGridViewColumn col = gridMultipleAttributes.Columns[e.ColumnIndex];
                if (col.Name != COL_SOURCE_ATTRIBUTE_VALUE && col.Name != COL_SOURCE_ATTRIBUTE_NAME)
                    return;
                DataGridViewCell cell = gridMultipleAttributes[e.ColumnIndex, e.RowIndex];
                if (cell.ReadOnly)
                    return;

                // The formatted value becomes a string first, so any combo items added here are
                // strings.
                string value = e.FormattedValue.ToString();

                DataGridViewComboBoxCell comboBoxCell = cell as DataGridViewComboBoxCell;
                if (comboBoxCell == null)
                    return;

                if (!comboBoxCell.Items.Contains(value))
                {
                    comboBoxCell.Items.Add(value);
                    if (gridMultipleAttributes.IsCurrentCellDirty)
                        gridMultipleAttributes.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }

                comboBoxCell.Value = value;

                // The bound FeatureMultipleAttribute supplies the source row. A missing link
                // anywhere in this chain ends the handler without inserting.
                if (IsInsertUnique(value, col.Name))
                {
                    FeatureMultipleAttribute featMultAttr = gridMultipleAttributes.Rows[e.RowIndex].DataBoundItem as FeatureMultipleAttribute;
                    if (featMultAttr == null)
                        return;

                    if (featMultAttr.F2FSourceRow == null)
                        return;

                    DataRowView rowView = gridFeatures.CurrentRow.DataBoundItem as DataRowView;
                    if (rowView == null)
                        return;

                    ConversionSet.F2FRow f2fRow = rowView.Row as ConversionSet.F2FRow;
                    if (f2fRow == null)
                        return;

                    InsertUniqueRows(f2fRow, featMultAttr.F2FSourceRow);
                }
            }
            catch
            {
                m_Log.Debug("Error in Grid Multiple Attributes Cell Validating!");
            }
        }

        /// <summary>
        /// A Ctrl+click on the row-count label toggles the visibility of the shape attribute name
        /// and value columns; a plain click does nothing. Columns are found by the data table's
        /// column names, and a column that is not found is skipped by the null checks.
        /// </summary>
        private void lblRowCount_Click(object sender, EventArgs e)
        {
            try
            {
                if ((ModifierKeys & Keys.Control) != Keys.Control)
                    return;

                DataGridViewColumn col = gridFeatures.Columns[m_Conversion.ConversionSet.F2F.SourceShapeAttributeNameColumn.ColumnName];
                if (col != null)
                    col.Visible = !col.Visible;
                col = gridFeatures.Columns[m_Conversion.ConversionSet.F2F.SourceShapeAttributeValueColumn.ColumnName];
                if (col != null)
                    col.Visible = !col.Visible;
            }
            catch
            {
                m_Log.Debug("Error in Label Row Count Click!");
            }
        }

        private void btnSelectColumns_Click(object sender, EventArgs e)
        {
            SelectVisibleColumns();
        }

        /// <summary>
        /// Ends a pending edit in gridAttributes by switching to programmatic edit mode and calling
        /// EndEdit. It then opens the attribute-to-attribute dialog modally on m_Conversion and
        /// rebuilds the sub view after it closes.
        /// </summary>
        private void btnA2A_Click(object sender, EventArgs e)
        {
            if (gridAttributes.IsCurrentCellInEditMode)
            {
                gridAttributes.EditMode = DataGridViewEditMode.EditProgrammatically;
                gridAttributes.EndEdit();
            }
            using (A2AForm form = new A2AForm(m_Conversion, ReadOnly))
            {
                form.ShowDialog();
            }
            PopulateSubView();
        }

        /// <summary>
        /// Same sequence as btnA2A_Click, but opens the spatial attribute dialog.
        /// </summary>
        private void btnSa2Sa_Click(object sender, EventArgs e)
        {
            if (gridAttributes.IsCurrentCellInEditMode)
            {
                gridAttributes.EditMode = DataGridViewEditMode.EditProgrammatically;
                gridAttributes.EndEdit();
            }
            using (Sa2SaForm form = new Sa2SaForm(m_Conversion, ReadOnly))
            {
                form.ShowDialog();
            }
            PopulateSubView();
        }

        /// <summary>
        /// Only checks the single-keys view item. The other view items and m_ShowModeIndex are not
        /// touched here.
        /// </summary>
        private void Feature2FeatureControl_Load(object sender, EventArgs e)
        {
            barCheckItem_ViewSingleConversionKeysPerRule.Checked = true;
        }
        #endregion

        #region Valid capital R0X080
        /// <summary>
        /// Collects every source row of every F2F rule that is not flagged as an expression but
        /// whose AttributeValue passes IsRegEx(true). When any are found, a FixExpressionFlag
        /// dialog lists them. On OK, only the pairs in SelectedExps get IsExpression set to true;
        /// any other result changes nothing. Rows already flagged are never offered.
        /// </summary>
        void ValidConversion()
        {
            List<Tuple<ConversionSet.F2FSourceRow, AttributeValue>> listExpressionCasse = new List<Tuple<ConversionSet.F2FSourceRow, AttributeValue>>();
            foreach (ConversionSet.F2FRow sourceRow in m_Conversion.ConversionSet.F2F)
            {
                var arrayF2FSourceRows = sourceRow.GetF2FSourceRows();
                if (arrayF2FSourceRows != null)
                {
                    foreach (ConversionSet.F2FSourceRow ssourceRow in arrayF2FSourceRows)
                    {
                        if (ssourceRow.IsExpression == false)
                        {
                            AttributeValue attributeValues = new AttributeValue(ssourceRow.AttributeValue);
                            if (attributeValues.IsRegEx(true))
                            {
                                listExpressionCasse.Add(new Tuple<ConversionSet.F2FSourceRow, AttributeValue>(ssourceRow, attributeValues));
                            }
                        }
                    }
                }
            }

            if (listExpressionCasse.Count > 0)
            {
                FixExpressionFlag dialog = new FixExpressionFlag(listExpressionCasse);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (Tuple<ConversionSet.F2FSourceRow, AttributeValue> pair in dialog.SelectedExps)
                    {
                        pair.Item1.IsExpression = true;
                    }
                }
            }
        }
        #endregion Valid

        #region Event Handler
        /// <summary>
        /// Marks the grid as edited, which disables the reorder item. A cell still in edit mode is
        /// committed, every row bound to an F2FRow is set Active and refreshed through
        /// UpdateRowValues, and the previous edit mode is restored at the end.
        /// </summary>
        private void m_btnSelectAllRows_Click(object sender, EventArgs e)
        {
            setGridEdited(true);

            //Disable Edit
            DataGridViewEditMode prevEditMode = gridFeatures.EditMode;
            gridFeatures.EditMode = DataGridViewEditMode.EditProgrammatically;

            if (gridFeatures.IsCurrentCellInEditMode)
                gridFeatures.EndEdit(DataGridViewDataErrorContexts.Commit);

            gridFeatures.SuspendLayout();
            foreach (DataGridViewRow gridRow in gridFeatures.Rows)
            {
                DataRowView rowView = gridRow.DataBoundItem as DataRowView;
                if (rowView == null)
                    continue;
                ConversionFileDomain.ConversionSet.F2FRow f2fRow = rowView.Row as ConversionFileDomain.ConversionSet.F2FRow;
                if (f2fRow == null)
                    continue;
                f2fRow.Active = true;
                UpdateRowValues(gridRow);
            }
            gridFeatures.ResumeLayout();

            gridFeatures.EditMode = prevEditMode;
        }

        /// <summary>
        /// Same sequence as the select-all handler, but clears Active on every bound F2FRow.
        /// </summary>
        private void m_bntSelectNoneRows_Click(object sender, EventArgs e)
        {
            setGridEdited(true);

            //Disable Edit
            DataGridViewEditMode prevEditMode = gridFeatures.EditMode;
            gridFeatures.EditMode = DataGridViewEditMode.EditProgrammatically;

            if (gridFeatures.IsCurrentCellInEditMode)
                gridFeatures.EndEdit(DataGridViewDataErrorContexts.Commit);

            gridFeatures.SuspendLayout();
            foreach (DataGridViewRow gridRow in gridFeatures.Rows)
            {
                DataRowView rowView = gridRow.DataBoundItem as DataRowView;
                if (rowView == null)
                    continue;
                ConversionFileDomain.ConversionSet.F2FRow f2fRow = rowView.Row as ConversionFileDomain.ConversionSet.F2FRow;
                if (f2fRow == null)
                    continue;

                f2fRow.Active = false;
                UpdateRowValues(gridRow);
            }
            gridFeatures.ResumeLayout();

            gridFeatures.EditMode = prevEditMode;
        }

        /// <summary>
        /// Same sequence again, but flips Active per row. Rows not bound to an F2FRow are skipped
        /// and keep their state.
        /// </summary>
        private void m_btnSelectInvertRows_Click(object sender, EventArgs e)
        {
            setGridEdited(true);

            //Disable Edit
            DataGridViewEditMode prevEditMode = gridFeatures.EditMode;
            gridFeatures.EditMode = DataGridViewEditMode.EditProgrammatically;

            if (gridFeatures.IsCurrentCellInEditMode)
                gridFeatures.EndEdit(DataGridViewDataErrorContexts.Commit);

            gridFeatures.SuspendLayout();
            foreach (DataGridViewRow gridRow in gridFeatures.Rows)
            {
                DataRowView rowView = gridRow.DataBoundItem as DataRowView;
                if (rowView == null)
                    continue;
                ConversionFileDomain.ConversionSet.F2FRow f2fRow = rowView.Row as ConversionFileDomain.ConversionSet.F2FRow;
                if (f2fRow == null)
                    continue;
                f2fRow.Active = !f2fRow.Active;
                UpdateRowValues(gridRow);
            }
            gridFeatures.ResumeLayout();

            gridFeatures.EditMode = prevEditMode;
        }

        private void OnMatchSpatialAttributeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// After an edit in gridAttributes, only the default value column triggers a refresh of the
        /// current row. Nothing happens while no ConversionSet is loaded.
        /// </summary>
        private void gridAttributes_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (m_Conversion.ConversionSet == null)
                return;
            if (gridAttributes.CurrentRow == null)
                return;
            if (gridAttributes.CurrentCell == null)
                return;

            if (gridAttributes.Columns[gridAttributes.CurrentCell.ColumnIndex].Name == COL_DEFAULT_VALUE)
            {
                UpdateAttributeRowValues(gridAttributes.CurrentRow);
            }
        }

        /// <summary>
        /// A click on a data row selects it. It also marks the grid edited only when reorder mode
        /// is off.
        /// </summary>
        private void gridFeatures_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            setGridEdited(!m_ReOrderModeEnabled);
            gridFeatures.Rows[e.RowIndex].Selected = true;

            // In reorder mode the move buttons are enabled only for rows below the first one. A
            // click on row 0 leaves them as they were.
            if (m_ReOrderModeEnabled && e.RowIndex > 0)
            {
                barButtonItem_MoveUp.Enabled = true;
                barButtonItem_MoveDown.Enabled = true;
            }
        }
        #endregion Event Handler


        /// <summary>
        /// Keeps m_GridEdited and the reorder item's Enabled state inverse, so once rules are
        /// edited the reorder toggle is unavailable. SetDevExEditOrReorderMode also reads
        /// m_GridEdited.
        /// </summary>
        private void setGridEdited(bool isEdited)
        {
            m_GridEdited = isEdited;
            barCheckItem_ReOrder.Enabled = !isEdited;
        }

        /// <summary>
        /// Loads the destination catalog from m_Conversion's own ConversionFileInfo, not from the
        /// parameter, and passes it with IsReordered to the adapter. The parameters are handed on
        /// to ConversionSetAdapter.SaveDataSet.
        /// </summary>
        public void SaveDataSet(ConversionFile conversionFile, ConversionFileInfo conversionFileInfo)
        {
            FeatureCatalog dataSetFeatureCatalogDestination = Common.GetDestinationFeatureCatalog(m_Conversion.ConversionFileInfo);

            ConversionSetAdapter.SaveDataSet(m_Conversion.ConversionSet, conversionFile, conversionFileInfo, dataSetFeatureCatalogDestination, IsReordered);
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void barButtonItem_NewRule_ItemClick(object sender, ItemClickEventArgs e)
        {
            Feature2FeatureAdd();
        }

        private void barButtonItem_DeleteRule_ItemClick(object sender, ItemClickEventArgs e)
        {
            Feature2FeatureDelete();
        }

        private void barButtonItem_DeleteAllRules_ItemClick(object sender, ItemClickEventArgs e)
        {
            Feature2FeatureDeleteAll();
        }

        private void barButtonItem_CheckForDuplicates_ItemClick(object sender, ItemClickEventArgs e)
        {
            CheckForDuplicates();
        }

        private void barCheckItem_ReOrder_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            SetDevExEditOrReorderMode();
        }

        /// <summary>
        /// Enters reorder mode only when it is off, the grid is unedited and the single-keys view
        /// (index 0) is shown. Otherwise edit mode is set unless IsReordered. The flag is flipped
        /// in every case. Example: flag false and m_GridEdited true skips the first branch, may
        /// call SetEditMode, and leaves the flag true.
        /// </summary>
        void SetDevExEditOrReorderMode()
        {
            if (!m_ReOrderModeEnabled && !m_GridEdited && m_ShowModeIndex == 0)
            {
                SetReorderMode();
            }
            else if (!IsReordered)
            {
                SetEditMode();
            }
            m_ReOrderModeEnabled = !m_ReOrderModeEnabled;
        }

        private void barButtonItem_MoveUp_ItemClick(object sender, ItemClickEventArgs e)
        {
            Feature2FeatureMoveRow(true);
        }

        private void barButtonItem_MoveDown_ItemClick(object sender, ItemClickEventArgs e)
        {
            Feature2FeatureMoveRow(false);
        }

        private void barButtonItem_CreateRulesFromPreviewModel_ItemClick(object sender, ItemClickEventArgs e)
        {
            ImportModel();
        }

        private void barButtonItem_CreateRulesFromTxtFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            ImportTextfile();
        }

        private void barCheckItem_MatchSpatials_CheckedChanged(object sender, ItemClickEventArgs e)
        {
        }

        private void barButtonItem_SourceFeature_ItemClick(object sender, ItemClickEventArgs e)
        {
            FeatureSourceFilter();
        }

        private void barButtonItem_DestinationFeature_ItemClick(object sender, ItemClickEventArgs e)
        {
            FeatureDestinationFilter();
        }

        /// <summary>
        /// The three view items act as a radio group with exactly one checked. The single-keys view
        /// (index 0) re-enables the reorder item, and Feature2FeatureDisplayMode then redraws for
        /// the new m_ShowModeIndex.
        /// </summary>
        private void barCheckItem_ViewSingleConversionKeysPerRule_ItemClick(object sender, ItemClickEventArgs e)
        {
            barCheckItem_ViewSingleConversionKeysPerRule.Checked = true;
            barCheckItem_ViewMultipleConversionKeysPerRule.Checked = false;
            barCheckItem_ViewAttributesConversionPerFeature.Checked = false;

            m_ShowModeIndex = 0;
            barCheckItem_ReOrder.Enabled = true;

            Feature2FeatureDisplayMode();
        }

        /// <summary>
        /// The views at index 1 and 2 switch reorder mode off and disable its toggle.
        /// </summary>
        private void barCheckItem_ViewMultipleConversionKeysPerRule_ItemClick(object sender, ItemClickEventArgs e)
        {
            barCheckItem_ViewSingleConversionKeysPerRule.Checked = false;
            barCheckItem_ViewMultipleConversionKeysPerRule.Checked = true;
            barCheckItem_ViewAttributesConversionPerFeature.Checked = false;

            m_ShowModeIndex = 1;
            m_ReOrderModeEnabled = false;
            barCheckItem_ReOrder.Enabled = false;

            Feature2FeatureDisplayMode();
        }

        private void barCheckItem_ViewAttributesConversionPerFeature_ItemClick(object sender, ItemClickEventArgs e)
        {
            barCheckItem_ViewSingleConversionKeysPerRule.Checked = false;
            barCheckItem_ViewMultipleConversionKeysPerRule.Checked = false;
            barCheckItem_ViewAttributesConversionPerFeature.Checked = true;

            m_ShowModeIndex = 2;
            m_ReOrderModeEnabled = false;
            barCheckItem_ReOrder.Enabled = false;

            Feature2FeatureDisplayMode();
        }

        /// <summary>
        /// Same sequence as btnA2A_Click, reached from the bar menu.
        /// </summary>
        private void barButtonItem_AttributeView_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (gridAttributes.IsCurrentCellInEditMode)
            {
                gridAttributes.EditMode = DataGridViewEditMode.EditProgrammatically;
                gridAttributes.EndEdit();
            }

            using (A2AForm form = new A2AForm(m_Conversion, ReadOnly))
            {
                form.ShowDialog();
            }

            PopulateSubView();
        }

        /// <summary>
        /// Same sequence as btnSa2Sa_Click, reached from the bar menu.
        /// </summary>
        private void barButtonItem_SpatialAttributeView_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (gridAttributes.IsCurrentCellInEditMode)
            {
                gridAttributes.EditMode = DataGridViewEditMode.EditProgrammatically;
                gridAttributes.EndEdit();
            }

            using (Sa2SaForm form = new Sa2SaForm(m_Conversion, ReadOnly))
            {
                form.ShowDialog();
            }

            PopulateSubView();
        }

        /// <summary>
        /// Each ToggleColumnDisplayed call flips one of the six locational columns, so a second
        /// click restores them. UpdateFormTable runs after all six.
        /// </summary>
        private void barCheckItem_LocateFeaturesToNetwork_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ToggleColumnDisplayed(COL_MAKE_LOCATIONAL_ATTRIBUTES);
            ToggleColumnDisplayed(COL_ATTRIBUTE_FOR_RELATIVE_ASSOCIATION);
            ToggleColumnDisplayed(COL_ATTRIBUTE_FOR_RELATIVE_START);
            ToggleColumnDisplayed(COL_ATTRIBUTE_FOR_ABSOLUTE_START);
            ToggleColumnDisplayed(COL_ATTRIBUTE_FOR_RELATIVE_END);
            ToggleColumnDisplayed(COL_ATTRIBUTE_FOR_ABSOLUTE_END);
            UpdateFormTable();
        }

        /// <summary>
        /// Toggles the net-element columns: one named by a constant and two named after F2F table
        /// columns. UpdateFormTable runs afterwards.
        /// </summary>
        private void barCheckItem_CreateNetElements_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            ConversionSet.F2FDataTable tbl = m_Conversion.ConversionSet.F2F;
            ToggleColumnDisplayed(COL_CREATE_NET_ELEMENTS);
            ToggleColumnDisplayed(tbl.NetElementTopologyLevelColumn.ColumnName);
            ToggleColumnDisplayed(tbl.RefLinkPartTypeColumn.ColumnName);

            UpdateFormTable();
        }

        /// <summary>
        /// Runs before the click handlers and records the current multi-selection. m_bMultiSel and
        /// m_listRowSel are reset on every press. The row indexes are stored only when the press is
        /// on the column-1 checkbox cell and more than one row is selected.
        /// </summary>
        private void gridFeatures_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            m_bMultiSel = false;
            m_listRowSel.Clear();

            if (e.ColumnIndex == 1)
            {
                if (gridFeatures.Rows[e.RowIndex].Cells[1] is DataGridViewCheckBoxCell)
                {
                    int iRowsSelected = gridFeatures.Rows.GetRowCount(DataGridViewElementStates.Selected);
                    if (iRowsSelected > 1)
                    {
                        m_bMultiSel = true;
                        for (int i = 0; i < iRowsSelected; i++)
                        {
                            m_listRowSel.Add(gridFeatures.SelectedRows[i].Index);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When a multi-selection was recorded, every recorded row's checkbox gets the negation of
        /// the clicked cell's current Value (Convert.ToBoolean turns null into false). Example:
        /// three rows recorded and the clicked Value false sets all three to true. The list is then
        /// cleared, so later single clicks do not spread.
        /// </summary>
        private void gridFeatures_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                DataGridViewCheckBoxCell dgvCell = gridFeatures.Rows[e.RowIndex].Cells[1] as DataGridViewCheckBoxCell;
                bool booVal = System.Convert.ToBoolean(dgvCell.Value);
                if (dgvCell != null && m_bMultiSel == true && m_listRowSel.Count > 1)
                {
                    for (int i = 0; i < m_listRowSel.Count; i++)
                    {
                        (gridFeatures.Rows[m_listRowSel[i]].Cells[1] as DataGridViewCheckBoxCell).Value = !booVal;
                    }
                    m_listRowSel.Clear();
                }
            }
        }

        /// <summary>
        /// Disposes the designer component container when disposing managed resources, then defers
        /// to the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
