/*
 * These are event handlers for the two attribute grids of a feature-to-feature conversion editor.
 * The EditingControlShowing handlers fill the combo box used to edit the current cell. The choices
 * come from the F2FRow selected in gridFeatures and from the mapping object bound to the attribute
 * row. They also attach comboBoxFeatureAttributeType_Validating, which writes the chosen or typed
 * value back to the bound FeatureAttribute2Attribute. Clicks on the pre-convert, format and
 * mapping columns open editors, and afterwards the row is refreshed through
 * UpdateAttributeRowValues. Every path reads the source and destination catalogs from m_Conversion
 * and returns quietly when a row, cell or bound item is missing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    public partial class Feature2FeatureControl : UserControl
    {
        /// <summary>
        /// Picks the dropdown contents by the name of the current column. It returns without
        /// changing anything when there is no conversion set, no current row or cell, no ComboBox
        /// editor, or when the bound attribute or feature row is not of the expected type.
        /// </summary>
        private void gridAttributes_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (m_Conversion.ConversionSet == null)
                return;

            if (gridAttributes.CurrentRow == null)
                return;

            if (gridAttributes.CurrentCell == null)
                return;

            DataGridViewColumn col = gridAttributes.Columns[gridAttributes.CurrentCell.ColumnIndex];

            // COL_DEFAULT_VALUE passes this filter, but the switch below has no case for it, so it
            // leaves through the default branch without touching the combo.
            if (col.Name != COL_DESTINATION_ATTRIBUTE_NAME && col.Name != COL_SOURCE_ATTRIBUTE_TYPE &&
                col.Name != COL_SOURCE_ATTRIBUTE_NAME && col.Name != COL_DEFAULT_VALUE)
                return;

            // The DataGridView can hand the same ComboBox instance to later cells, so each branch
            // below resets its list and re-hooks its handler instead of assuming a fresh control.
            ComboBox combo = e.Control as ComboBox;
            if (combo == null)
                return;

            FeatureAttribute2Attribute attribute = gridAttributes.CurrentRow.DataBoundItem as FeatureAttribute2Attribute;
            if (attribute == null)
                return;

            if (gridFeatures.CurrentRow == null)
                return;

            DataRowView row = gridFeatures.CurrentRow.DataBoundItem as DataRowView;
            if (row == null)
                return;

            // The feature mapping row behind the selected feature is needed because the name
            // lookups are keyed by its source or destination feature type id.
            ConversionSet.F2FRow f2f = row.Row as ConversionSet.F2FRow;
            if (f2f == null)
                return;

            switch (col.Name)
            {
                case COL_DESTINATION_ATTRIBUTE_NAME:

                    // With no destination feature type there is nothing to look up attribute names
                    // under.
                    if (f2f.IsDestinationFeatureTypeIdNull())
                        return;

                    // Only destination attributes whose names form a value list get a name
                    // dropdown; other attributes keep whatever the editor already holds.
                    if (!attribute.IsDestinationAttributeNameValueList)
                        return;

                    string attributeName = attribute.DestinationAttributeName;

                    List<string> destAttributeNames = GetAttributeNames(m_Conversion.DestinationFeatureCatalog.PersistentID,
                                                                        f2f.DestinationFeatureTypeId,
                                                                        attribute.DestinationAttributeTypeId);

                    // Items cannot be changed directly while a DataSource is bound, so the binding
                    // from a previous source-type edit is dropped first.
                    combo.DataSource = null;
                    combo.Items.Clear();
                    // The empty first entry lets the user clear the name. Because it always holds
                    // index 0, a missing current name is inserted at index 1.
                    combo.Items.Add(String.Empty);
                    if (destAttributeNames.Count > 0)
                    {
                        foreach (string name in destAttributeNames)
                            combo.Items.Add(name);
                    }
                    // Unsorted keeps the empty entry and the inserted name where they were placed.
                    // DropDown lets the user type a name that is not in the list; the Validating
                    // handler then stores it.
                    combo.Sorted = false;
                    combo.DropDownStyle = ComboBoxStyle.DropDown;
                    combo.AutoCompleteMode = AutoCompleteMode.None;

                    // For example, with the stored name "X" and catalog names "A" and "B", the
                    // items become "", "X", "A", "B", and "X" is selected.
                    if (!String.IsNullOrEmpty(attributeName))
                    {
                        // ADD to list if does not exist
                        if (!combo.Items.Contains(attributeName))
                            combo.Items.Insert(1, attributeName);

                        combo.SelectedItem = attributeName;
                    }
                    combo.Tag = COL_DESTINATION_ATTRIBUTE_NAME;
                    // Removing before adding keeps exactly one subscription when the same control
                    // is shown again. Otherwise the handler would run once per earlier showing.
                    combo.Validating -= comboBoxFeatureAttributeType_Validating;
                    combo.Validating += comboBoxFeatureAttributeType_Validating;
                    break;
                case COL_SOURCE_ATTRIBUTE_TYPE:   // Combo with types if possible

                    if (f2f.IsSourceFeatureTypeIdNull())
                        return;

                    // -1 marks an unused type id slot. The selection loop further down compares
                    // all five slots against each combo item.
                    Int32 attributeTypeId = -1;
                    Int32 attributeTypeId2 = -1;
                    Int32 attributeTypeId3 = -1;
                    Int32 attributeTypeId4 = -1;
                    Int32 attributeTypeId5 = -1;
                    // A spatial id is taken first. The Fa2Fa branch below can still overwrite it
                    // when Fa2Fa exists and the attribute is not locational.
                    if (attribute.IsSpatial && attribute.Sa2Sa != null)
                    {
                        attributeTypeId = attribute.Sa2Sa.SourceSpatialAttributeTypeId;
                    }
                    // A locational attribute takes its id from La2La only. Otherwise Fa2Fa
                    // supplies up to five ids, and each one stays -1 when its column is null.
                    if (attribute.IsLocational)
                    {
                        if (attribute.La2La != null)
                            attributeTypeId = attribute.La2La.SourceLocationalAttributeTypeId;
                    }
                    else if (attribute.Fa2Fa != null)
                    {
                        if (!attribute.Fa2Fa.IsSourceAttributeTypeIdNull())
                            attributeTypeId = attribute.Fa2Fa.SourceAttributeTypeId;
                        if (!attribute.Fa2Fa.IsSourceAttributeType2IdNull())
                            attributeTypeId2 = attribute.Fa2Fa.SourceAttributeType2Id;
                        if (!attribute.Fa2Fa.IsSourceAttributeType3IdNull())
                            attributeTypeId3 = attribute.Fa2Fa.SourceAttributeType3Id;
                        if (!attribute.Fa2Fa.IsSourceAttributeType4IdNull())
                            attributeTypeId4 = attribute.Fa2Fa.SourceAttributeType4Id;
                        if (!attribute.Fa2Fa.IsSourceAttributeType5IdNull())
                            attributeTypeId5 = attribute.Fa2Fa.SourceAttributeType5Id;
                    }

                    combo.Tag = COL_SOURCE_ATTRIBUTE_TYPE;
                    combo.Validating -= comboBoxFeatureAttributeType_Validating;
                    combo.Validating += comboBoxFeatureAttributeType_Validating;
                    combo.Sorted = false;
                    // Builds the base list for the source feature type from the adapter. Position
                    // 0 is treated as the current single type, and the special entries below are
                    // inserted right after it.
                    List<ConversionSetAdapter.AttributeComboItem> attributeComboItemList =
                        ConversionSetAdapter.GetAttributeComboItems(
                            f2f.SourceFeatureTypeId, attributeTypeId, null,
                            m_Conversion.SourceFeatureCatalog, attribute.IsSpatial, attribute.IsLocational);

                    // numSingleTypes is both the next insertion index and the position recorded
                    // for each entry. For a SINGLE, non-spatial, non-locational destination that
                    // also passes isValidDestShape, MERGE lands at 1, FLATTEN at 2, DISSOLVE at 3
                    // and Classification at 4, leaving numSingleTypes at 5.
                    Int32 numSingleTypes = 1; // Selected source/dest type first. Need to start with 1 here for offset below.
                    Int32 mergeIndex = -1;
                    Int32 flattenIndex = -1;
                    Int32 dissolveIndex = -1;
                    Int32 classificationIndex = -1;


                    // Single destination value, so offer the combined source value types.
                    if (attribute.DestinationShapeType == DestinationValueType.SINGLE && !attribute.IsSpatial && !attribute.IsLocational)
                    {
                        mergeIndex = numSingleTypes;
                        attributeComboItemList.Insert(numSingleTypes, new ConversionSetAdapter.AttributeComboItem(DestinationValueType.MERGE, m_Conversion.SourceFeatureCatalog, m_Conversion.DestinationFeatureCatalog));
                        ++numSingleTypes;

                        flattenIndex = numSingleTypes;
                        attributeComboItemList.Insert(numSingleTypes, new ConversionSetAdapter.AttributeComboItem(DestinationValueType.FLATTEN, m_Conversion.SourceFeatureCatalog, m_Conversion.DestinationFeatureCatalog));
                        ++numSingleTypes;

                        dissolveIndex = numSingleTypes;
                        attributeComboItemList.Insert(numSingleTypes, new ConversionSetAdapter.AttributeComboItem(DestinationValueType.DISSOLVE, m_Conversion.SourceFeatureCatalog, m_Conversion.DestinationFeatureCatalog));
                        ++numSingleTypes;
                    }

                    // Classification is offered for SINGLE destinations or supported shape
                    // attributes, but never for locational attributes.
                    Boolean isValidDestShape = ((attribute.DestinationShapeType == DestinationValueType.SINGLE ||
                                                 FeatureAttribute2Attribute.IsSupportedShapeAttr(attribute.DestinationShapeType)) &&
                                                 !attribute.IsLocational);

                    if (isValidDestShape)
                    {
                        classificationIndex = numSingleTypes;
                        attributeComboItemList.Insert(numSingleTypes, new ConversionSetAdapter.AttributeComboItem(DestinationValueTypeEx.Classification, m_Conversion.SourceFeatureCatalog, m_Conversion.DestinationFeatureCatalog));
                        ++numSingleTypes;
                    }

                    // SINGLE and FLATTEN are distinct switch labels below, so this FLATTEN entry
                    // and the one in the SINGLE block are never both added.
                    if (attribute.DestinationShapeType == DestinationValueType.FLATTEN)
                    {
                        flattenIndex = numSingleTypes;
                        attributeComboItemList.Insert(numSingleTypes, new ConversionSetAdapter.AttributeComboItem(DestinationValueType.FLATTEN, m_Conversion.SourceFeatureCatalog, m_Conversion.DestinationFeatureCatalog));
                        ++numSingleTypes;
                    }

                    // Binding happens after every insertion, so the indices recorded above match
                    // the combo positions.
                    combo.DataSource = attributeComboItemList;

                    // The selection follows the stored source shape type. An index still at -1,
                    // meaning that entry was not offered, sets SelectedIndex to -1, which leaves
                    // the combo with no selection.
                    switch (attribute.SourceShapeType)
                    {
                        case DestinationValueType.SINGLE:
                            // A classification mapping selects the Classification entry rather
                            // than searching by ids.
                            if (attribute.Fa2Fa != null && attribute.Fa2Fa.IsClassification)
                            {
                                combo.SelectedIndex = classificationIndex;
                            }
                            else
                            {
                                // Try to find matching typeid(s) and select corresponding combo item
                                foreach (ConversionSetAdapter.AttributeComboItem item in attributeComboItemList)
                                {
                                    // The first item whose five ids all match the stored ones is
                                    // selected. Unused slots match only items that also carry -1
                                    // there.
                                    if (item.Id == attributeTypeId && item.Id2 == attributeTypeId2 && item.Id3 == attributeTypeId3 &&
                                        item.Id4 == attributeTypeId4 && item.Id5 == attributeTypeId5)
                                    {
                                        combo.SelectedItem = item;
                                        break;
                                    }
                                }
                            }
                            break;
                        case DestinationValueType.MERGE:
                            combo.SelectedIndex = mergeIndex;
                            break;
                        case DestinationValueType.FLATTEN:
                            combo.SelectedIndex = flattenIndex;
                            break;
                        case DestinationValueType.DISSOLVE:
                            combo.SelectedIndex = dissolveIndex;
                            break;
                        default:
                            // Classification is not one of the switch labels, so it is checked
                            // here in the default branch.
                            if (attribute.SourceShapeType == DestinationValueTypeEx.Classification)
                                combo.SelectedIndex = classificationIndex;
                            break;
                    }
                    break;
                case COL_SOURCE_ATTRIBUTE_NAME: // Combo with attributenames if possible

                    // A source name dropdown is built only when the feature has a source type, the
                    // attribute has an Fa2Fa mapping and its source attribute type is a name value
                    // list.
                    if (f2f.IsSourceFeatureTypeIdNull())
                        return;

                    if (attribute.Fa2Fa == null)
                        return;

                    if (!ConversionSetAdapter.IsAttributeNameValueList(attribute.Fa2Fa.SourceAttributeTypeId))
                        return;

                    // A null name column is read as empty, so the Length check below needs no null
                    // test.
                    string sourceAttrName = attribute.Fa2Fa.IsSourceAttributeNameNull()
                                                ? String.Empty
                                                : attribute.Fa2Fa.SourceAttributeName;

                    List<string> sourceAttributeNames = GetAttributeNames(m_Conversion.SourceFeatureCatalog.PersistentID,
                                                                          f2f.SourceFeatureTypeId,
                                                                          attribute.Fa2Fa.SourceAttributeTypeId);

                    // This follows the same reset, empty-first, insert-at-1 pattern as the
                    // destination branch, so the current name is always selectable even when the
                    // catalog does not list it.
                    combo.DataSource = null;
                    combo.Items.Clear();
                    combo.Items.Add(String.Empty);
                    if (sourceAttributeNames.Count > 0)
                    {
                        foreach (string name in sourceAttributeNames)
                            combo.Items.Add(name);
                    }
                    combo.Sorted = false;
                    combo.DropDownStyle = ComboBoxStyle.DropDown;
                    if (sourceAttrName.Length > 0)
                    {
                        // ADD to list if does not exist
                        if (!combo.Items.Contains(sourceAttrName))
                            combo.Items.Insert(1, sourceAttrName);

                        combo.SelectedItem = sourceAttrName;
                    }
                    combo.Tag = COL_SOURCE_ATTRIBUTE_NAME;
                    combo.Validating -= comboBoxFeatureAttributeType_Validating;
                    combo.Validating += comboBoxFeatureAttributeType_Validating;
                    break;
                default:
                    return;
            }

        }
        /// <summary>
        /// Runs when the combo set up above is validated. It branches on the column of the current
        /// cell, not on the combo's Tag, and writes into the attribute bound to the current row.
        /// </summary>
        private void comboBoxFeatureAttributeType_Validating(object sender, CancelEventArgs e)
        {
            if (gridAttributes.CurrentCell == null)
                return;

            if (gridAttributes.CurrentRow == null)
                return;

            ComboBox combo = sender as ComboBox;
            if (combo == null)
                return;

            FeatureAttribute2Attribute attribute = gridAttributes.CurrentRow.DataBoundItem as FeatureAttribute2Attribute;
            if (attribute == null)
                return;

            // FormattedValue is the cell's committed value. It may be null, hence the
            // null-conditional call.
            string cellValue = gridAttributes.CurrentCell.FormattedValue?.ToString();

            switch (gridAttributes.CurrentCell.OwningColumn.Name)
            {
                // The source type is taken from the selected combo item, not from the cell text.
                // With no selection, for example after SelectedIndex was set to -1, the attribute
                // is left unchanged.
                case COL_SOURCE_ATTRIBUTE_TYPE:
                    ConversionSetAdapter.AttributeComboItem item =
                        combo.SelectedItem as ConversionSetAdapter.AttributeComboItem;
                    if (item == null)
                        return;
                    attribute.SetAttributeComboItem(item);
                    UpdateAttributeRowValues(gridAttributes.CurrentRow);
                    break;

                case COL_SOURCE_ATTRIBUTE_NAME:
                    // The attribute receives the committed value at this point. The fallback below
                    // only updates the grid cell and its item list.
                    attribute.SourceAttributeName = cellValue;
                    var sourceCmb = gridAttributes.CurrentCell as DataGridViewComboBoxCell;
                    if (sourceCmb == null)
                        return;

                    // An empty committed value means the text typed in the editor has not reached
                    // the cell yet, so the editor's EditedFormattedValue is copied into the cell.
                    if (cellValue == null || cellValue.Length == 0)
                    {
                        // If a value is not in the dropdaw list, the editing is current value not the new value
                        // Update editing value on the fly.
                        cellValue = sourceCmb.EditedFormattedValue.ToString();
                        gridAttributes.CurrentCell.Value = cellValue;
                    }

                    // If user has typed in a custom value, add to list
                    if (!sourceCmb.Items.Contains(cellValue))
                            sourceCmb.Items.Add(cellValue);
                    break;

                case COL_DESTINATION_ATTRIBUTE_NAME:
                    // This mirrors the source-name case: the attribute gets the committed value,
                    // and the cell is patched from the editor text when that value is empty.
                    attribute.DestinationAttributeName = cellValue;
                    var destCmb = gridAttributes.CurrentCell as DataGridViewComboBoxCell;
                    if (destCmb == null)
                        return;
                    if (cellValue == null || cellValue.Length == 0)
                    {
                        // If a value is not in the dropdaw list, the editing is current value not the new value
                        // Update editing value on the fly.
                        cellValue = destCmb.EditedFormattedValue.ToString();
                        gridAttributes.CurrentCell.Value = cellValue;
                    }

                    // If user has typed in a custom value, add to list
                    if (!destCmb.Items.Contains(cellValue))
                        destCmb.Items.Add(cellValue);

                    break;
            }

        }

        /// <summary>
        /// Header clicks arrive with index -1 and are ignored, as is the new-row placeholder. Each
        /// of the three handled columns opens an editor only when its cell is not read-only.
        /// </summary>
        private void gridAttributes_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            if (e.ColumnIndex < 0)
                return;

            if (gridAttributes.CurrentRow == null)
                return;

            if (gridAttributes.CurrentRow.IsNewRow)
                return;

            DataGridViewColumn col = gridAttributes.Columns[e.ColumnIndex];

            // For COL_PRECONVERT, this edits the Fa2Fa source attribute value and its format in an
            // EditAttributeValue dialog.
            if (col.Name == COL_PRECONVERT)
            {
                DataGridViewCell cell = gridAttributes[e.ColumnIndex, e.RowIndex];
                if (cell == null)
                    return;

                if (cell.ReadOnly)
                    return;

                FeatureAttribute2Attribute attribute = gridAttributes.CurrentRow.DataBoundItem as FeatureAttribute2Attribute;
                if (attribute == null)
                    return;

                if (attribute.Fa2Fa == null)
                    return;
                // Stops when the source attribute type cannot be found in the source catalog.
                FeatureCatalog.AttributeTypesRow attribType = attribute.Fa2Fa.SourceAttributeTypeRow(m_Conversion.SourceFeatureCatalog);
                if (attribType == null)
                    return;

                // When the source type is a name value list, the type it refers to is resolved
                // through GetAttributeValue, and nothing happens if that type is missing.
                if (ConversionSetAdapter.IsAttributeNameValueList(attribType.AttributeTypePid))
                {
                    attribType = m_Conversion.SourceFeatureCatalog.AttributeTypes.FindByAttributeTypePid(ConversionSetAdapter.GetAttributeValue(attribType.AttributeTypePid));
                    if (attribType == null)
                        return;
                }

                String formatValue = attribute.Format;

                List<string> attributeValues = null;

                // Value suggestions are loaded only when the selected feature mapping has source
                // rows and the first one has an attribute type id. Otherwise attributeValues stays
                // null and the dialog receives null.
                DataRowView drowView = gridFeatures.Rows[gridFeatures.CurrentRow.Index].DataBoundItem as DataRowView;
                if (drowView != null)
                {
                    ConversionSet.F2FRow f2fRow = drowView.Row as ConversionSet.F2FRow;
                    if (f2fRow != null)
                    {
                        ConversionSet.F2FSourceRow[] f2fsRowArray = f2fRow.GetF2FSourceRows();
                        if (f2fsRowArray != null && f2fsRowArray.Length > 0)
                        {
                            if (!f2fsRowArray[0].IsAttributeTypeIdNull())
                            {
                                // -1 stands in the lookup for a mapping without a source feature
                                // type.
                                int sourceFeatureTypeId = f2fRow.IsSourceFeatureTypeIdNull() ? -1 : f2fRow.SourceFeatureTypeId;

                                attributeValues = GetAttributeValues(m_Conversion.SourceFeatureCatalog.PersistentID, sourceFeatureTypeId,
                                                                     attribute.Fa2Fa.SourceAttributeTypeIds, attribute.SourceAttributeName);
                            }
                        }
                    }

                }

                string sourceformat = string.Empty;
                if (!attribute.Fa2Fa.IsSourceAttributeValueFormatNull())
                    sourceformat = attribute.Fa2Fa.SourceAttributeValueFormat;

                // The dialog is seeded with the stored value and format, using an empty format
                // when the column is null.
                EditAttributeValue frmEditValue = new EditAttributeValue(attributeValues, new AttributeValue(attribute.Fa2Fa.SourceAttributeValue, sourceformat));

                // Only OK writes back. RefreshEdit and UpdateAttributeRowValues then show the new
                // value and format in the row.
                if (frmEditValue.ShowDialog() == DialogResult.OK)
                {
                    AttributeValue attribValue = frmEditValue.EditedValue;
                    attribute.Fa2Fa.SourceAttributeValue = attribValue.Value;
                    attribute.Fa2Fa.SourceAttributeValueFormat = attribValue.Format;
                    gridAttributes.RefreshEdit();
                    UpdateAttributeRowValues(gridAttributes.CurrentRow);
                }
                return;
            }
            // For COL_FORMAT, this opens Format.ShowFormat with the resolved source and
            // destination attribute types and stores the returned format.
            if (col.Name == COL_FORMAT)
            {
                DataGridViewCell cell = gridAttributes[e.ColumnIndex, e.RowIndex];
                if (cell == null)
                    return;

                if (cell.ReadOnly)
                    return;

                FeatureAttribute2Attribute attribute = gridAttributes.CurrentRow.DataBoundItem as FeatureAttribute2Attribute;
                if (attribute == null)
                    return;

                string formatValue = attribute.Format;

                // Without an Fa2Fa mapping, the editor opens only for a FLATTEN source or
                // destination. In every other case formatValue keeps the current format, which is
                // written back unchanged below.
                if (attribute.Fa2Fa == null)
                {
                    if (attribute.SourceShapeType == DestinationValueType.FLATTEN || attribute.DestinationShapeType == DestinationValueType.FLATTEN)
                    {
                        FeatureCatalog.AttributeTypesRow destAttribType = attribute.DestinationAttributeTypeRow;
                        // A missing destination type is tolerated only for a FLATTEN destination,
                        // and null is then passed on to ShowFormat.
                        if (destAttribType == null && attribute.DestinationShapeType != DestinationValueType.FLATTEN)
                            return;

                        // Name-value-list types are resolved to the type they point to before
                        // formatting, just as in the pre-convert branch.
                        if (destAttribType != null && ConversionSetAdapter.IsAttributeNameValueList(destAttribType.AttributeTypePid))
                        {
                            destAttribType = m_Conversion.DestinationFeatureCatalog.AttributeTypes.FindByAttributeTypePid(ConversionSetAdapter.GetAttributeValue(destAttribType.AttributeTypePid));
                            if (destAttribType == null)
                                return;
                        }

                        formatValue = Format.ShowFormat(formatValue,
                            attribute.F2F, null, m_Conversion.SourceModel, destAttribType,
                            attribute.SourceShapeType, attribute.DestinationShapeType);
                    }
                }
                else
                {
                    // A missing source type is tolerated only for a FLATTEN source.
                    FeatureCatalog.AttributeTypesRow attribType = attribute.Fa2Fa.SourceAttributeTypeRow(m_Conversion.SourceFeatureCatalog);
                    if (attribType == null && attribute.SourceShapeType != DestinationValueType.FLATTEN)
                        return;

                    if (attribType != null && ConversionSetAdapter.IsAttributeNameValueList(attribType.AttributeTypePid))
                    {
                        attribType = m_Conversion.SourceFeatureCatalog.AttributeTypes.FindByAttributeTypePid(ConversionSetAdapter.GetAttributeValue(attribType.AttributeTypePid));
                        if (attribType == null)
                            return;
                    }

                    FeatureCatalog.AttributeTypesRow destAttribType = attribute.DestinationAttributeTypeRow;
                    // The same rule applies to the destination type: it may be null only when the
                    // destination shape is FLATTEN.
                    if (destAttribType == null && attribute.DestinationShapeType != DestinationValueType.FLATTEN)
                        return;

                    if (destAttribType != null && ConversionSetAdapter.IsAttributeNameValueList(destAttribType.AttributeTypePid))
                    {
                        destAttribType = m_Conversion.DestinationFeatureCatalog.AttributeTypes.FindByAttributeTypePid(ConversionSetAdapter.GetAttributeValue(destAttribType.AttributeTypePid));
                        if (destAttribType == null)
                            return;
                    }

                    formatValue = Format.ShowFormat(formatValue,
                        attribute.F2F, attribType, m_Conversion.SourceModel, destAttribType,
                        attribute.SourceShapeType, attribute.DestinationShapeType);
                }

                // The result of ShowFormat is stored; when the editor was skipped, the existing
                // format is reassigned.
                attribute.Format = formatValue;

                gridAttributes.RefreshEdit();
                UpdateAttributeRowValues(gridAttributes.CurrentRow);
                return;
            }

            // For COL_MAPPING, this requires an Fa2Fa mapping plus both source and destination
            // type rows. Unlike the format branch, name-value-list types are not resolved here.
            if (col.Name == COL_MAPPING)
            {
                DataGridViewCell cell = gridAttributes[e.ColumnIndex, e.RowIndex];
                if (cell == null)
                    return;

                if (cell.ReadOnly)
                    return;

                FeatureAttribute2Attribute attribute = gridAttributes.CurrentRow.DataBoundItem as FeatureAttribute2Attribute;
                if (attribute == null)
                    return;

                if (attribute.Fa2Fa == null)
                    return;

                FeatureCatalog.AttributeTypesRow attribType = attribute.Fa2Fa.SourceAttributeTypeRow(m_Conversion.SourceFeatureCatalog);
                if (attribType == null)
                    return;

                FeatureCatalog.AttributeTypesRow destAttribType = attribute.DestinationAttributeTypeRow;
                if (destAttribType == null)
                    return;

                // A Fa2FaMapping is constructed and the instance is not kept. The row is refreshed
                // afterwards so it reflects the Fa2Fa mapping passed in.
                new Fa2FaMapping(attribType, destAttribType, attribute.Fa2Fa, m_Conversion.SourceModel);

                UpdateAttributeRowValues(gridAttributes.CurrentRow);
            }
        }

        /// <summary>
        /// Fills the combo for the multiple-attributes grid from the feature mapping selected in
        /// gridFeatures. It does not hook a Validating handler.
        /// </summary>
        private void gridMultipleAttributes_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {

            if (gridMultipleAttributes.CurrentRow == null)
                return;

            if (gridMultipleAttributes.CurrentCell == null)
                return;

            if (m_Conversion.ConversionSet == null)
                return;

            ComboBox combo = e.Control as ComboBox;
            if (combo == null)
                return;

            DataGridViewColumn col = gridMultipleAttributes.Columns[gridMultipleAttributes.CurrentCell.ColumnIndex];

            FeatureMultipleAttribute attribute = gridMultipleAttributes.CurrentRow.DataBoundItem as FeatureMultipleAttribute;
            if (attribute == null)
                return;

            DataGridViewRow row = gridFeatures.CurrentRow;
            if (row == null)
                return;

            DataRowView drv = row.DataBoundItem as DataRowView;
            if (drv == null)
                return;

            ConversionSet.F2FRow f2f = drv.Row as ConversionSet.F2FRow;
            if (f2f == null)
                return;


            switch (col.Name)
            {
                case COL_SOURCE_ATTRIBUTE_NAME:  // Combo with attributenames
                    // DropDown is set before the checks below, so typing stays possible even when
                    // no name list gets loaded.
                    combo.DropDownStyle = ComboBoxStyle.DropDown;
                    if (attribute.SourceAttributeType == null)
                        return;

                    if (!attribute.IsAttributeNameValueList)
                        return;

                    if (f2f.IsSourceFeatureTypeIdNull())
                        return;

                    List<string> attribValues = GetAttributeNames(m_Conversion.SourceFeatureCatalog.PersistentID,
                                                                                        f2f.SourceFeatureTypeId, attribute.SourceAttributeType.AttributeTypePid);

                    // Items are not cleared first, so the Contains check keeps repeated showings
                    // from adding the same name twice.
                    foreach (string value in attribValues)
                    {
                        if (!combo.Items.Contains(value))
                            combo.Items.Add(value);
                    }
                    combo.Tag = COL_SOURCE_ATTRIBUTE_NAME;

                    break;

                case COL_SOURCE_ATTRIBUTE_VALUE: // Combo with attributevalues

                    ConversionSet.F2FSourceRow f2fsRow;
                    // Without a stored source row, a new typed row is made from NewF2FSourceRow.
                    // It is not added to the F2FSource table here and only carries the five type
                    // ids and the F2FId for the populate helpers.
                    if (attribute.F2FSourceRow == null)
                    {
                        f2fsRow = m_Conversion.ConversionSet.F2FSource.NewF2FSourceRow();
                        f2fsRow.AttributeTypeId = attribute.SourceAttributeTypeId;
                        f2fsRow.AttributeType2Id = attribute.SourceAttributeTypeId2;
                        f2fsRow.AttributeType3Id = attribute.SourceAttributeTypeId3;
                        f2fsRow.AttributeType4Id = attribute.SourceAttributeTypeId4;
                        f2fsRow.AttributeType5Id = attribute.SourceAttributeTypeId5;
                        f2fsRow.F2FId = f2f.F2FId;
                    }
                    else
                    {
                        f2fsRow = attribute.F2FSourceRow;
                    }

                    // Name-value-list attributes are filled from the name values; other attributes
                    // are filled from the plain attribute values.
                    if (attribute.IsAttributeNameValueList)
                        PopulateAttributeNameValuesFromModel(combo, f2fsRow);
                    else
                        PopulateAttributeValuesFromModel(combo, f2fsRow);
                    // Removes the EDIT_VALUE entry if the populate helper added it; Remove does
                    // nothing when the item is absent.
                    combo.Items.Remove(EDIT_VALUE);
                    break;
            }


        }

        #region MultipleAttributes events


        /// <summary>
        /// After a multiple-attribute row is validated, the selected feature row is recomputed so
        /// it reflects the edited attributes.
        /// </summary>
        private void gridMultipleAttributes_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (gridFeatures.CurrentRow == null)
                return;

            UpdateRowValues(gridFeatures.CurrentRow);
        }
        #endregion

        /// <summary>
        /// Delegates to Attribute2AttributeRowNew.
        /// </summary>
        private void btnAttribute2AttributeAddRow_Click(object sender, EventArgs e)
        {
            Attribute2AttributeRowNew();
        }

        /// <summary>
        /// Every current-cell change in the attributes grid is forwarded to
        /// Attribute2AttributeRowChanged.
        /// </summary>
        private void gridAttributes_CurrentCellChanged(object sender, EventArgs e)
        {
            Attribute2AttributeRowChanged();
        }

        /// <summary>
        /// Adds a new multiple-attribute entry with the same source attribute types as the current
        /// row. It does nothing when there is no current row or the bound item is not a
        /// FeatureMultipleAttribute.
        /// </summary>
        private void MultipleAttributeRowAdd()
        {
            if (gridMultipleAttributes.CurrentRow == null)
                return;

            FeatureMultipleAttribute multipleAttribute = gridMultipleAttributes.CurrentRow.DataBoundItem as FeatureMultipleAttribute;
            if (multipleAttribute == null)
                return;

            // The first type id is always looked up. Ids 2 to 5 are looked up only when positive,
            // otherwise their row stays null.
            FeatureCatalog.AttributeTypesRow attribType1Row =
                m_Conversion.SourceFeatureCatalog.AttributeTypes.FindByAttributeTypePid(multipleAttribute.SourceAttributeTypeId);
            FeatureCatalog.AttributeTypesRow attribType2Row = null;
            if (multipleAttribute.SourceAttributeTypeId2 > 0)
            {
                attribType2Row = m_Conversion.SourceFeatureCatalog.AttributeTypes.FindByAttributeTypePid(multipleAttribute.SourceAttributeTypeId2);
            }
            FeatureCatalog.AttributeTypesRow attribType3Row = null;
            if (multipleAttribute.SourceAttributeTypeId3 > 0)
            {
                attribType3Row = m_Conversion.SourceFeatureCatalog.AttributeTypes.FindByAttributeTypePid(multipleAttribute.SourceAttributeTypeId3);
            }
            FeatureCatalog.AttributeTypesRow attribType4Row = null;
            if (multipleAttribute.SourceAttributeTypeId4 > 0)
            {
                attribType4Row = m_Conversion.SourceFeatureCatalog.AttributeTypes.FindByAttributeTypePid(multipleAttribute.SourceAttributeTypeId4);
            }
            FeatureCatalog.AttributeTypesRow attribType5Row = null;
            if (multipleAttribute.SourceAttributeTypeId5 > 0)
            {
                attribType5Row = m_Conversion.SourceFeatureCatalog.AttributeTypes.FindByAttributeTypePid(multipleAttribute.SourceAttributeTypeId5);
            }
            FeatureMultipleAttribute attributeNew = new FeatureMultipleAttribute(attribType1Row, attribType2Row, attribType3Row, attribType4Row, attribType5Row);

            // The grid rows are then searched for this exact instance. If no row is bound to it,
            // the method ends without refreshing or moving the selection.
            m_CurrentMultipleAttributes.Add(attributeNew);

            foreach (DataGridViewRow row in gridMultipleAttributes.Rows)
            {
                FeatureMultipleAttribute attr = row.DataBoundItem as FeatureMultipleAttribute;
                if (attr != null)
                {
                    // Reference equality picks the new object itself, not an existing entry with
                    // equal types.
                    if (ReferenceEquals(attributeNew, attr))
                    {
                        UpdateMultipleAttributeRow(row);
                        // Moving the current cell to the type column of the new row puts the
                        // selection on the added entry.
                        gridMultipleAttributes.CurrentCell = row.Cells[COL_SOURCE_ATTRIBUTE_TYPE];
                        return;
                    }
                }
            }

        }

    }
}
