/*
 * Maintains the feature-to-feature rules of the conversion set behind the gridFeatures grid, and
 * fills the editing combo boxes for their source attributes. Adding clones an F2F row, with its
 * live source and destination child rows, under fresh ids. The delete paths detach the grid, mark
 * child rows deleted before their parent, and bind the grid to the F2F table again.
 * GetFeatureAndAttributeTypes rebuilds the source feature-type lookups from defaults plus the
 * types the rows already use. The three Populate methods choose between attribute names, values
 * under a named attribute, enum rows or free values, and read their lists through caches so the
 * source model is asked once per key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using System.Linq;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI {

    public partial class Feature2FeatureControl : UserControl {

        #region Event Handlers

        private void OnConversionKeyValueChanged(object sender, EventArgs e) {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clones currentF2FRow into a new F2F row and copies each non-deleted source and
        /// destination child to the new parent. The copied source row that Equal matches against
        /// currentF2FSourceRow gets newValue as its AttributeValue. The grid row bound to the clone
        /// is then made current and refreshed, and the row count is updated.
        /// </summary>
        private void Feature2FeatureAdd(
            ConversionFileDomain.ConversionSet.F2FRow currentF2FRow,
            ConversionFileDomain.ConversionSet.F2FSourceRow currentF2FSourceRow,
            string newValue) {

            ConversionFileDomain.ConversionSet.F2FRow newF2FRow = CreateDefaultF2FRow();

            newF2FRow.CopyFrom(currentF2FRow);
            m_Conversion.ConversionSet.F2F.AddF2FRow(newF2FRow);

            // Candidate ids start at the table's row count and are bumped past any id already
            // taken. Example: with count 5 and ids 0 to 3 and 7 in use, the first copy gets 5 and
            // the next gets 6. A third copy would skip 7 and take 8.
            int newF2FSourceId = m_Conversion.ConversionSet.F2FSource.Count;
            foreach (ConversionFileDomain.ConversionSet.F2FSourceRow dr in currentF2FRow.GetF2FSourceRows()) {
                // Deleted child rows are left out, so the clone carries only rules that are still
                // in effect.
                if ((dr.RowState & DataRowState.Deleted) == DataRowState.Deleted) {
                    continue;
                }
                while (m_Conversion.ConversionSet.F2FSource.FindByF2FSourceId(newF2FSourceId) != null) {
                    newF2FSourceId++;
                }
                ConversionFileDomain.ConversionSet.F2FSourceRow newF2FSourceRow = m_Conversion.ConversionSet.F2FSource.NewF2FSourceRow();
                newF2FSourceRow.F2FId = newF2FRow.F2FId;
                newF2FSourceRow.F2FSourceId = newF2FSourceId;
                newF2FSourceRow.CopyFrom(dr);
                // The comparison runs after CopyFrom, so it sees the copied fields rather than a
                // blank row.
                if (currentF2FSourceRow.Equal(newF2FSourceRow)) {
                    newF2FSourceRow.AttributeValue = newValue;
                }
                m_Conversion.ConversionSet.F2FSource.AddF2FSourceRow(newF2FSourceRow);
                // Step past the id just used, so the next child starts its search above it.
                newF2FSourceId++;
            }

            int newF2FDestinationId = m_Conversion.ConversionSet.F2FDestination.Count;
            foreach (ConversionFileDomain.ConversionSet.F2FDestinationRow dr in currentF2FRow.GetF2FDestinationRows()) {
                if ((dr.RowState & DataRowState.Deleted) == DataRowState.Deleted) {
                    continue;
                }
                while (m_Conversion.ConversionSet.F2FDestination.FindByF2FDestinationId(newF2FDestinationId) != null) {
                    newF2FDestinationId++;
                }
                ConversionFileDomain.ConversionSet.F2FDestinationRow newF2FDestinationRow = m_Conversion.ConversionSet.F2FDestination.NewF2FDestinationRow();
                newF2FDestinationRow.F2FId = newF2FRow.F2FId;
                newF2FDestinationRow.F2FDestinationId = newF2FDestinationId;
                newF2FDestinationRow.CopyFrom(dr);
                m_Conversion.ConversionSet.F2FDestination.AddF2FDestinationRow(newF2FDestinationRow);
                newF2FDestinationId++;
            }

            // Looks for the grid row bound to the new rule. A row without a DataRowView or F2FRow
            // behind it ends the method at once, before the row count is updated.
            foreach (DataGridViewRow row in gridFeatures.Rows) {
                if (!row.IsNewRow) {

                    DataRowView drv = row.DataBoundItem as DataRowView;
                    if (drv == null) {
                        return;
                    }

                    ConversionFileDomain.ConversionSet.F2FRow f2fRow = drv.Row as ConversionFileDomain.ConversionSet.F2FRow;
                    if (f2fRow == null) {
                        return;
                    }

                    if (f2fRow.F2FId == newF2FRow.F2FId) {
                        // Keeps the column of the first displayed cell, so selecting the new row
                        // leaves the horizontal view where it is.
                        gridFeatures.CurrentCell = row.Cells[gridFeatures.FirstDisplayedCell.ColumnIndex];
                        UpdateRowValues(row);
                        break;
                    }
                }
            }
            UpdateRowCount();
        }

        /// <summary>
        /// Deletes the rules selected in the grid together with their source and destination rows,
        /// then refreshes the row count. Nothing happens when the grid is empty or nothing is
        /// selected.
        /// </summary>
        private void Feature2FeatureDelete() {
            if (gridFeatures.Rows.Count <= 0) {
                return;
            }
            if (gridFeatures.SelectedRows.Count <= 0) {
                return;
            }
            try {
                // The selected rule ids are joined into a comma list for a Select filter. Example:
                // selected ids 3 and 7 give "3,7", and the filter becomes the id column name
                // followed by "IN (3,7)".
                string keys = string.Empty;
                foreach (DataGridViewRow row in gridFeatures.SelectedRows) {
                    DataRowView drv = row.DataBoundItem as DataRowView;
                    if (drv == null) {
                        return;
                    }
                    ConversionFileDomain.ConversionSet.F2FRow f2fRow = drv.Row as ConversionFileDomain.ConversionSet.F2FRow;
                    if (f2fRow != null) {
                        if (keys.Length > 0) {
                            keys += ",";
                        }
                        keys += f2fRow.F2FId;
                    }
                }

                // Detaching the grid keeps it from reacting to each row deleted below. It is bound
                // to the F2F table again once the deletes are done.
                gridFeatures.DataSource = null;

                ConversionFileDomain.ConversionSet.F2FRow[] f2fRows = ((DataTable)m_Conversion.ConversionSet.F2F).Select(m_Conversion.ConversionSet.F2F.F2FIdColumn.ColumnName + " IN (" + keys + ")") as ConversionFileDomain.ConversionSet.F2FRow[];

                if (f2fRows != null) {
                    foreach (ConversionFileDomain.ConversionSet.F2FRow f2fRow in f2fRows) {
                        // Rows already marked deleted are skipped, and each rule's children are
                        // deleted before the rule itself.
                        if ((f2fRow.RowState & DataRowState.Deleted) != DataRowState.Deleted) {
                            foreach (ConversionFileDomain.ConversionSet.F2FSourceRow sourceRow in f2fRow.GetF2FSourceRows()) {
                                if ((sourceRow.RowState & DataRowState.Deleted) != DataRowState.Deleted) {
                                    sourceRow.Delete();
                                }
                            }
                            foreach (ConversionFileDomain.ConversionSet.F2FDestinationRow destinationRow in f2fRow.GetF2FDestinationRows()) {
                                if ((destinationRow.RowState & DataRowState.Deleted) != DataRowState.Deleted) {
                                    destinationRow.Delete();
                                }
                            }
                            f2fRow.Delete();
                        }
                    }
                }
                gridFeatures.DataSource = m_Conversion.ConversionSet.F2F;
            } catch {
                m_Log.Debug("Error in F2F Delete!");
            } finally {
                this.ResumeLayout();
            }

            UpdateRowCount();
        }

        /// <summary>
        /// Deletes every rule and its child rows once the user confirms. The question is asked only
        /// when the grid shows rows; with an empty grid the loop runs without asking.
        /// </summary>
        private void Feature2FeatureDeleteAll() {
            try {
                if (gridFeatures.Rows.Count > 0 &&
                    MessageBox.Show(ConversionFileUI.Properties.Resources.Feature2FeatureControl_Feature2FeatureDeleteAll_Do_you_want_to_delete_all_rows, ConversionFileUI.Properties.Resources.Feature2FeatureControl_Feature2FeatureDeleteAll_Delete, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes) {
                    return;
                }
                this.SuspendLayout();

                gridFeatures.DataSource = null;

                // Walks the table from the end because Delete removes rows that were added and
                // never accepted from the collection. In a forward walk, that would shift the
                // indexes of the rows still to visit.
                for (int index = m_Conversion.ConversionSet.F2F.Count - 1; index >= 0; index--) {
                    ConversionFileDomain.ConversionSet.F2FRow f2fRow = m_Conversion.ConversionSet.F2F[index];
                    if ((f2fRow.RowState & DataRowState.Deleted) != DataRowState.Deleted) {
                        foreach (ConversionFileDomain.ConversionSet.F2FSourceRow sourceRow in f2fRow.GetF2FSourceRows()) {
                            if ((sourceRow.RowState & DataRowState.Deleted) != DataRowState.Deleted) {
                                sourceRow.Delete();
                            }
                        }
                        foreach (ConversionFileDomain.ConversionSet.F2FDestinationRow destinationRow in f2fRow.GetF2FDestinationRows()) {
                            if ((destinationRow.RowState & DataRowState.Deleted) != DataRowState.Deleted) {
                                destinationRow.Delete();
                            }
                        }
                        f2fRow.Delete();
                    }
                }

                gridFeatures.DataSource = m_Conversion.ConversionSet.F2F;
            } catch {
                m_Log.Debug("Error in F2F Delete All!");
            } finally {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Rebuilds the source feature-type lookups: m_SourceFeatureTypePids keyed by pid, and
        /// m_SourceFeatureTypes sorted by SortKey ignoring case. Pid -1 is seeded under an empty
        /// key, and defaults come from the F2F source feature type grid setting. After that, each
        /// type used by a live rule is added once.
        /// </summary>
        private void GetFeatureAndAttributeTypes() {
            m_SourceFeatureTypePids = new Dictionary<int, int>();
            m_SourceFeatureTypes = new SortedList<string, FeatureCatalog.FeatureTypesRow>(StringComparer.OrdinalIgnoreCase);

            FeatureCatalog.FeatureTypesRow row = m_Conversion.SourceFeatureCatalog.FeatureTypes.FindByFeatureTypePid(-1);
            m_SourceFeatureTypePids.Add(-1, -1);
            m_SourceFeatureTypes.Add(string.Empty, row);

            ConversionSetAdapter.AddDefaultFeatureTypes(
                m_Conversion.ConversionSet.GridSettings.FindByGroupTypeColumnKey(ConversionSet.GroupTypeEnum.F2F, m_Conversion.ConversionSet.F2F.SourceFeatureTypeIdColumn.ColumnName),
                m_Conversion.ConversionSet,
                m_SourceFeatureTypes,
                m_SourceFeatureTypePids,
                m_Conversion.SourceFeatureCatalog);

            foreach (ConversionFileDomain.ConversionSet.F2FRow currentRow in m_Conversion.ConversionSet.F2F) {
                if ((currentRow.RowState & DataRowState.Deleted) != DataRowState.Deleted) {
                    if (!currentRow.IsSourceFeatureTypeIdNull()) {
                        // Whether a type is new is tested by pid. The SortKey of each added type
                        // must also be unused, ignoring case, because SortedList.Add throws on a
                        // duplicate key.
                        if (!m_SourceFeatureTypePids.ContainsKey(currentRow.SourceFeatureTypeId)) {
                            m_SourceFeatureTypePids.Add(currentRow.SourceFeatureTypeId, currentRow.SourceFeatureTypeId);
                            FeatureCatalog.FeatureTypesRow sourceFeatureTypesRow = m_Conversion.SourceFeatureCatalog.FeatureTypes.FindByFeatureTypePid(currentRow.SourceFeatureTypeId);
                            m_SourceFeatureTypes.Add(sourceFeatureTypesRow.SortKey, sourceFeatureTypesRow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Offers attribute names from the source model in an editable combo box. The style is set
        /// before the guards, so the box is editable even when no names apply. Names are read only
        /// for a name-value list attribute type of 0 or more, on a rule that has a source feature
        /// type. New names are appended to the existing items without duplicates, and errors are
        /// logged and swallowed.
        /// </summary>
        private void PopulateAttributeNamesFromModel(System.Windows.Forms.ComboBox comboBox, ConversionFileDomain.ConversionSet.F2FSourceRow f2FSource) {
            try {
                comboBox.DropDownStyle = ComboBoxStyle.DropDown;

                if (f2FSource.IsAttributeTypeIdNull()) {
                    return;
                }
                if (f2FSource.AttributeTypeId < 0) {
                    return;
                }
                if (!ConversionSetAdapter.IsAttributeNameValueList(f2FSource.AttributeTypeId)) {
                    return;
                }

                if (f2FSource.F2FRow == null) {
                    return;
                }
                if (f2FSource.F2FRow.IsSourceFeatureTypeIdNull()) {
                    return;
                }

                List<string> attributeNames = GetAttributeNames(m_Conversion.SourceFeatureCatalog.PersistentID, f2FSource.F2FRow.SourceFeatureTypeId, f2FSource.AttributeTypeId);
                foreach (string a in attributeNames) {
                    if (!comboBox.Items.Contains(a)) {
                        comboBox.Items.Add(a);
                    }
                }
                // Tag records which column the list was built for.
                comboBox.Tag = COL_SOURCE_ATTRIBUTE_NAME;
            } catch {
                m_Log.Debug("Error in Populate Attribute Names From Model!");
            }
        }

        /// <summary>
        /// Cached per catalog, feature type and attribute type. Example: catalog 12, type 5 and
        /// attribute 3 give the key "12|5|3". The cached list object itself is returned, so every
        /// caller shares it.
        /// </summary>
        private List<string> GetAttributeNames(int featureCatalogPersistentId, int featureTypeId, int attributeTypeId) {
            string key = featureCatalogPersistentId.ToString() + "|" + featureTypeId.ToString() + "|" + attributeTypeId.ToString();
            if (m_AttributeNames.ContainsKey(key)) {
                return m_AttributeNames[key];
            } else {
                List<string> result = ModelAdapter.GetAttributeNames(this.m_Conversion.SourceModel, featureTypeId, attributeTypeId);
                m_AttributeNames.Add(key, result);
                return result;
            }
        }

        /// <summary>
        /// Same caching as GetAttributeNames with the attribute name appended, e.g.
        /// "12|5|3|Height", so each name gets its own entry.
        /// </summary>
        private List<string> GetAttributeNameValues(int featureCatalogPersistentId, int featureTypeId, int attributeTypeId, string attributeName) {
            string key = featureCatalogPersistentId.ToString() + "|" + featureTypeId.ToString() + "|" + attributeTypeId.ToString() + "|" + attributeName;
            if (m_AttributeNameValues.ContainsKey(key)) {
                return m_AttributeNameValues[key];
            } else {
                List<string> result = ModelAdapter.GetAttributeNameValues(this.m_Conversion.SourceModel, featureTypeId, attributeTypeId, attributeName);
                m_AttributeNameValues.Add(key, result);
                return result;
            }
        }

        /// <summary>
        /// Ids are appended in list order, so ids [3, 8] give "12|5|3|8" while [8, 3] give a
        /// different key; a source attribute name adds one more part. With a name, the name-values
        /// of each attribute type are concatenated. Without one, the model is asked once for the
        /// whole id list.
        /// </summary>
        private List<string> GetAttributeValues(int featureCatalogPersistentId, int featureTypeId, List<int> attributeTypeIds, string srcAttributeName = "") {
            string attrbutesKey = string.Empty;
            attrbutesKey = attributeTypeIds.Aggregate(attrbutesKey, (current, i) => current + ("|" + i));
            string key = featureCatalogPersistentId.ToString() + "|" + featureTypeId.ToString() + attrbutesKey;
            if (!string.IsNullOrEmpty(srcAttributeName)) {
                key += "|" + srcAttributeName;
            }
            if (m_AttributeValues.ContainsKey(key)) {
                return m_AttributeValues[key];
            }

            List<string> result = null;
            if (!string.IsNullOrEmpty(srcAttributeName)) {
                result = new List<string>();
                foreach (int i in attributeTypeIds) {
                    result.AddRange(ModelAdapter.GetAttributeNameValues(this.m_Conversion.SourceModel, featureTypeId, i, srcAttributeName));
                }
            } else {
                result = ModelAdapter.GetAttributeValues(this.m_Conversion.SourceModel, featureTypeId, attributeTypeIds);
            }
            m_AttributeValues.Add(key, result);
            return result;
        }

        /// <summary>
        /// Fills an editable list with the values the source model holds under the rule's attribute
        /// name. Only a name-value list attribute type with a non-empty name, on a rule with a
        /// source feature type of 0 or more, gets a list. The previous AttributeValue selection is
        /// kept, and appended if the model no longer lists it.
        /// </summary>
        private void PopulateAttributeNameValuesFromModel(System.Windows.Forms.ComboBox comboBox, ConversionFileDomain.ConversionSet.F2FSourceRow f2FSource) {
            comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;

            if (f2FSource.IsAttributeTypeIdNull()) {
                return;
            }
            if (f2FSource.AttributeTypeId < 0) {
                return;
            }
            if (!ConversionSetAdapter.IsAttributeNameValueList(f2FSource.AttributeTypeId)) {
                return;
            }

            if (f2FSource.F2FRow == null) {
                return;
            }
            if (f2FSource.F2FRow.IsSourceFeatureTypeIdNull()) {
                return;
            }

            if (f2FSource.IsAttributeNameNull()) {
                return;
            }
            if (f2FSource.AttributeName.Length <= 0) {
                return;
            }
            if (f2FSource.F2FRow.SourceFeatureTypeId < 0) {
                return;
            }

            List<string> attributeValues = GetAttributeNameValues(m_Conversion.SourceFeatureCatalog.PersistentID, f2FSource.F2FRow.SourceFeatureTypeId, f2FSource.AttributeTypeId, f2FSource.AttributeName);

            // The current selection is read before clearing, because Items.Clear drops it.
            AttributeValue value = comboBox.SelectedItem as AttributeValue;
            comboBox.DataSource = null;
            comboBox.Items.Clear();
            // The list starts with the empty value and EDIT_VALUE, then the distinct model values,
            // then UNIQUE. Duplicates are judged by AttributeValue's own equality through
            // Items.Contains.
            comboBox.Items.Add(AttributeValue.Empty);
            comboBox.Items.Add(EDIT_VALUE);
            foreach (string av in attributeValues) {
                AttributeValue attributeValue = new AttributeValue(av);
                if (!comboBox.Items.Contains(attributeValue)) {
                    comboBox.Items.Add(attributeValue);
                }
            }
            if (comboBox.Items.Count > 1 && !comboBox.Items.Contains(UNIQUE)) {
                comboBox.Items.Add(UNIQUE);
            }

            if (!AttributeValue.IsEmpty(value)) {
                if (!comboBox.Items.Contains(value)) {
                    comboBox.Items.Add(value);
                }
                comboBox.SelectedItem = value;
            }

            comboBox.Tag = COL_SOURCE_ATTRIBUTE_VALUE;
        }

        /// <summary>
        /// Fills the value list for attribute types that are not name-value lists;
        /// PopulateAttributeNameValuesFromModel covers those. The last id in AttributeTypeIds picks
        /// the catalog attribute type. If that type has enum rows the box lists them; otherwise it
        /// lists free values from the model.
        /// </summary>
        private void PopulateAttributeValuesFromModel(System.Windows.Forms.ComboBox comboBox, ConversionFileDomain.ConversionSet.F2FSourceRow f2FSource) {
            if (ConversionSetAdapter.IsAttributeNameValueList(f2FSource.AttributeTypeId)) {
                return;
            }

            List<Int32> attributeTypeIds = f2FSource.AttributeTypeIds;
            if (attributeTypeIds.Count == 0) {
                return;
            }

            FeatureCatalog.AttributeTypesRow value = this.m_Conversion.SourceFeatureCatalog.AttributeTypes.FindByAttributeTypePid(attributeTypeIds[attributeTypeIds.Count - 1]);
            if (value == null) {
                return;
            }

            FeatureCatalog.EnumsRow[] enumrows = value.GetEnumsRows();

            if (enumrows.Length > 0) {
                // The text is saved first and afterwards matched against each enum's EnumPid or
                // Key. Text matching neither is kept as a plain string item, so the entered value
                // is not lost.
                string selectedItem = comboBox.Text;
                comboBox.DataSource = null;
                comboBox.Items.Clear();
                comboBox.Items.Add(string.Empty);
                comboBox.DisplayMember = "Value";
                comboBox.ValueMember = "EnumPid";
                comboBox.FlatStyle = FlatStyle.Flat;
                comboBox.Sorted = true;

                foreach (FeatureCatalog.EnumsRow enumValue in enumrows) {
                    comboBox.Items.Add(enumValue);
                }
                if (!string.IsNullOrEmpty(selectedItem)) {
                    bool validRow = false;
                    foreach (FeatureCatalog.EnumsRow enumValue in enumrows) {
                        if (enumValue.EnumPid == selectedItem || enumValue.Key == selectedItem) {
                            comboBox.SelectedItem = enumValue;
                            validRow = true;
                            break;
                        }
                    }
                    if (!validRow) {
                        if (!comboBox.Items.Contains(selectedItem)) {
                            comboBox.Items.Add(selectedItem);
                        }
                        comboBox.SelectedItem = selectedItem;
                    }
                }
                comboBox.Tag = COL_SOURCE_ATTRIBUTE_VALUE_ENUMS;
            } else {
                AttributeValue value2 = comboBox.SelectedItem as AttributeValue;
                comboBox.DataSource = null;
                comboBox.Items.Clear();
                comboBox.Items.Add(AttributeValue.Empty);
                comboBox.Items.Add(EDIT_VALUE);
                comboBox.DropDownStyle = ComboBoxStyle.DropDown;
                // A rule with no parent row or no source feature type queries with -1. Passing an
                // empty name selects the single combined lookup in GetAttributeValues.
                Int32 srcFeatureTypeId = -1;
                ConversionFileDomain.ConversionSet.F2FRow f2f = f2FSource.F2FRow;
                if (f2f != null) {
                    srcFeatureTypeId = f2f.IsSourceFeatureTypeIdNull() ? -1 : f2f.SourceFeatureTypeId;
                }
                List<string> attributeValues = GetAttributeValues(m_Conversion.SourceFeatureCatalog.PersistentID, srcFeatureTypeId, attributeTypeIds, string.Empty);
                foreach (string av in attributeValues) {
                    AttributeValue attributeValue = new AttributeValue(av);
                    if (!comboBox.Items.Contains(attributeValue)) {
                        comboBox.Items.Add(attributeValue);
                    }
                }
                // The empty value and EDIT_VALUE are always present, so a count above 2 means the
                // model supplied at least one value before UNIQUE is offered.
                if (comboBox.Items.Count > 2 && !comboBox.Items.Contains(UNIQUE)) {
                    comboBox.Items.Add(UNIQUE);
                }

                if (!AttributeValue.IsEmpty(value2)) {
                    if (!comboBox.Items.Contains(value2)) {
                        comboBox.Items.Add(value2);
                    }
                    comboBox.SelectedItem = value2;
                }
                comboBox.Tag = COL_SOURCE_ATTRIBUTE_VALUE;
            }
        }

        #endregion

    }
}
