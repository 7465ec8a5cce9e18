/*
 * Builds the F2F (feature-to-feature) mapping grid's per-row editors and row operations on the
 * shared m_Conversion.ConversionSet tables. The destination combo box is filtered by shape
 * compatibility: the source type's spatial attribute types are widened to their counterparts,
 * matched against the destination catalog, and used to drop incompatible destination types. The
 * reference-link combo box depends on the row's topology level. Row add, move, copy and split all
 * draw fresh keys from GenerateNewF2FId, which probes the F2F table until a key is free. Grid rows
 * and F2F table rows are matched by index or by bound DataRowView, so the grid is expected to
 * mirror the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using log4net;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using static Cyvovo.Novapoint.Core.IO.ConversionFileDomain.FeatureCatalog;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain.MappingTables;
using Cyvovo.Novapoint.Core.IO.ConversionModel;
using Cyvovo.Novapoint.Core.IO.ConversionUI;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using AttributeTypesEnum = Cyvovo.Novapoint.Core.IO.ConversionFileDomain.FeatureCatalog.AttributeTypesRow.AttributeTypesEnum;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    public partial class Feature2FeatureControl : UserControl
    {
        /// <summary>
        /// Fills the destination-combobox with attributes if it belongs to the right group
        /// </summary>
        /// <param name="comboBox"></param>
        /// <param name="f2F"></param>
        private void DestinationFeatureComboBox(ComboBox comboBox, ConversionSet.F2FRow f2F)
        {
            // Filtering only runs while the match-spatials toggle is on; otherwise the combo box
            // keeps whatever data source it already had.
            if (!barCheckItem_MatchSpatials.Checked)
            {
                return;
            }

            // Every early return inside this try still passes through finally, so the wait cursor
            // is always reset. The return above happens before the cursor changes.
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                List<AttributeTypesEnum> searchAttributeTypesEnum = new List<AttributeTypesEnum>();

                // A mapping without a positive source feature type has no shapes to match, so the
                // combo box is left untouched.
                if (f2F.IsSourceFeatureTypeIdNull() || f2F.SourceFeatureTypeId <= 0)
                {
                    return;
                }

                FeatureCatalog.FeatureTypesRow sourceFeatureType = m_Conversion.SourceFeatureCatalog.FeatureTypes.FindByFeatureTypePid(f2F.SourceFeatureTypeId);

                if (sourceFeatureType == null)
                {
                    return;
                }

                // Collects each distinct spatial type of the source feature type, then widens the
                // set so a destination type can match through a related type.
                foreach (FeatureCatalog.AttributeTypesRow spatialAttributeType in sourceFeatureType.GetSpatialAttributeTypes().Where(attributeType => attributeType.IsSpatialAttribute))
                {
                    if (!searchAttributeTypesEnum.Contains(spatialAttributeType.AttributeTypeEnum))
                    {
                        searchAttributeTypesEnum.Add(spatialAttributeType.AttributeTypeEnum);
                    }

                    switch (spatialAttributeType.AttributeTypeEnum) // Make sure we find all other shape attributes
                    {
                        case AttributeTypesEnum.Spatial_Point_2D:
                            if (!searchAttributeTypesEnum.Contains(AttributeTypesEnum.Auto_Spatial_Point_2D))
                            {
                                searchAttributeTypesEnum.Add(AttributeTypesEnum.Auto_Spatial_Point_2D);
                            }
                            break;

                        case AttributeTypesEnum.Auto_Spatial_Point_2D:
                            if (!searchAttributeTypesEnum.Contains(AttributeTypesEnum.Spatial_Point_2D))
                            {
                                searchAttributeTypesEnum.Add(AttributeTypesEnum.Spatial_Point_2D);
                            }
                            break;

                        case AttributeTypesEnum.Spatial_Point_3D:
                            if (!searchAttributeTypesEnum.Contains(AttributeTypesEnum.Auto_Spatial_Point_3D))
                            {
                                searchAttributeTypesEnum.Add(AttributeTypesEnum.Auto_Spatial_Point_3D);
                            }
                            break;

                        case AttributeTypesEnum.Auto_Spatial_Point_3D:
                            if (!searchAttributeTypesEnum.Contains(AttributeTypesEnum.Spatial_Point_3D))
                            {
                                searchAttributeTypesEnum.Add(AttributeTypesEnum.Spatial_Point_3D);
                            }
                            break;

                        case AttributeTypesEnum.Spatial_Line_2D:
                            if (!searchAttributeTypesEnum.Contains(AttributeTypesEnum.Auto_Spatial_Line_2D))
                            {
                                searchAttributeTypesEnum.Add(AttributeTypesEnum.Auto_Spatial_Line_2D);
                            }
                            break;

                        case AttributeTypesEnum.Auto_Spatial_Line_2D:
                            if (!searchAttributeTypesEnum.Contains(AttributeTypesEnum.Spatial_Line_2D))
                            {
                                searchAttributeTypesEnum.Add(AttributeTypesEnum.Spatial_Line_2D);
                            }
                            break;

                        case AttributeTypesEnum.Spatial_Line_3D:
                            if (!searchAttributeTypesEnum.Contains(AttributeTypesEnum.Spatial_Point_2D))
                            {
                                searchAttributeTypesEnum.Add(AttributeTypesEnum.Spatial_Point_2D);
                            }

                            if (!searchAttributeTypesEnum.Contains(AttributeTypesEnum.Spatial_Line_2D))
                            {
                                searchAttributeTypesEnum.Add(AttributeTypesEnum.Spatial_Line_2D);
                            }

                            if (!searchAttributeTypesEnum.Contains(AttributeTypesEnum.Spatial_Point_3D))
                            {
                                searchAttributeTypesEnum.Add(AttributeTypesEnum.Spatial_Point_3D);
                            }
                            break;
                    }
                }

                // With no spatial attributes on the source there is nothing to match against, so
                // the list is not rebuilt.
                if (searchAttributeTypesEnum.Count <= 0)
                {
                    return;
                }

                string searchString = string.Empty;

                // Joins the enum values as integers into a comma list for the DataTable filter.
                // For example, values 3 and 7 give "3,7", and the filter becomes "AttributeType IN
                // (3,7)".
                foreach (AttributeTypesEnum attributesTypeEnum in searchAttributeTypesEnum)
                {
                    if (searchString.Length > 0)
                    {
                        searchString += ",";
                    }

                    searchString += ((int)attributesTypeEnum).ToString();
                }

                DataRow[] attributeTypeRows = m_Conversion.DestinationFeatureCatalog.AttributeTypes.Select("AttributeType IN (" + searchString + ")");

                if (!(attributeTypeRows is FeatureCatalog.AttributeTypesRow[]))
                {
                    return;
                }

                // This is slow - so we remove groups ... 
                Dictionary<int, int> groupDictionary = new Dictionary<int, int>();
                // The keys compare case-insensitively, so names differing only in case collide.
                // The empty key used for the no-selection row sorts before every name, which keeps
                // it first in the list.
                SortedList<string, FeatureCatalog.FeatureTypesRow> destinationFeatureTypes = new SortedList<string, FeatureCatalog.FeatureTypesRow>(StringComparer.OrdinalIgnoreCase);
                // The -1 entry is seeded before the dictionary is handed to AddDefaultFeatureTypes
                // together with the sorted list.
                groupDictionary.Add(-1, -1);

                FeatureCatalog.FeatureTypesRow noSelectionRow = m_Conversion.DestinationFeatureCatalog.FeatureTypes.FindByFeatureTypePid(-1);
                destinationFeatureTypes.Add(string.Empty, noSelectionRow);

                //Add default featuretypes that not are spatial based (Ingrid, Ellipsis . whatever)
                ConversionSetAdapter.AddDefaultFeatureTypes(m_Conversion.ConversionSet.GridSettings.FindByGroupTypeColumnKey(ConversionSet.GroupTypeEnum.F2F, m_Conversion.ConversionSet.F2F.DestinationFeatureTypeIdColumn.ColumnName), m_Conversion.ConversionSet, destinationFeatureTypes, groupDictionary, m_Conversion.DestinationFeatureCatalog);

                FeatureCatalog.FeatureTypesRow preferredDestinationFeatureType = null;

                // Walks backwards because RemoveAt shifts the later entries; a forward loop would
                // skip the entry that follows each removal.
                for (int i = destinationFeatureTypes.Count - 1; i >= 0; i--)
                {
                    FeatureCatalog.FeatureTypesRow destinationFeatureType = destinationFeatureTypes.Values[i];

                    // Entries with a negative pid, such as the no-selection row found by pid -1,
                    // are never filtered out.
                    if (destinationFeatureType.FeatureTypePid >= 0)
                    {
                        List<FeatureCatalog.AttributeTypesRow> spatialAttributeTypes = destinationFeatureType.GetSpatialAttributeTypes();
                        bool valid = false;

                        foreach (FeatureCatalog.AttributeTypesRow spatialAttributeType in spatialAttributeTypes)
                        {
                            // A destination type is kept if at least one of its spatial attribute
                            // types is in the widened search set.
                            if (searchAttributeTypesEnum.Any(attributeTypesEnum => spatialAttributeType.AttributeTypeEnum == attributeTypesEnum))
                            {
                                valid = true;
                            }
                        }

                        if (!valid)
                        {
                            destinationFeatureTypes.RemoveAt(i);
                        }

                        // Records the row whose pid equals the mapping's current destination id,
                        // so it can be reselected after rebinding.
                        if (!f2F.IsDestinationFeatureTypeIdNull() && f2F.DestinationFeatureTypeId == destinationFeatureType.FeatureTypePid)
                        {
                            preferredDestinationFeatureType = destinationFeatureType;
                        }
                    }
                }

                // A BindingSource is used instead of binding the values list directly, so a single
                // extra row can be appended later without touching the sorted list.
                BindingSource bs = new BindingSource(destinationFeatureTypes.Values, null);
                comboBox.DataSource = bs;

                if (preferredDestinationFeatureType != null)
                {
                    comboBox.SelectedItem = preferredDestinationFeatureType;
                }
                else if (f2F.IsDestinationFeatureTypeIdNull() || f2F.DestinationFeatureTypeId <= 0)
                {
                    comboBox.SelectedItem = noSelectionRow;
                }
                else
                {
                    // The saved destination id is positive but was never among the candidates. It
                    // is looked up in the full catalog and appended, so the existing choice still
                    // displays.
                    FeatureCatalog.FeatureTypesRow missingFeatureTypeRow = m_Conversion.DestinationFeatureCatalog.FeatureTypes.FindByFeatureTypePid(f2F.DestinationFeatureTypeId);

                    if (missingFeatureTypeRow != null)
                    {
                        bs.Add(missingFeatureTypeRow);
                        comboBox.SelectedItem = missingFeatureTypeRow;
                    }
                    else
                    {
                        comboBox.SelectedItem = noSelectionRow;
                    }
                }
            }
            catch
            {
                // Any exception is swallowed after a debug log line, leaving the combo box in
                // whatever state it reached.
                m_Log.Debug("Error in populating Destination Feature Combo Box!");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Populates rows in the RefLinkTypeComboBox
        /// </summary>
        /// <param name="comboBox"></param>
        /// <param name="f2F"></param>
        private void RefLinkTypeComboBox(ComboBox comboBox, ConversionSet.F2FRow f2F)
        {
            // Builds the reference-link-part choices for one row from its topology level and
            // selects the row's stored value.
            ConversionSet.GridSettingsRow gridSettingsRow = m_Conversion.ConversionSet.GridSettings.FindByGroupTypeColumnKey(ConversionSet.GroupTypeEnum.F2F, COL_REF_LINK_PART_TYPE);

            // Tags the combo box with the column key, so the shared editor records which column it
            // is serving.
            comboBox.Tag = COL_REF_LINK_PART_TYPE;
            // Removing every known Validating handler first (a no-op where none is attached)
            // leaves exactly one handler, the ref-link one. It also prevents repeated calls from
            // stacking duplicate handlers.
            comboBox.Validating -= comboBoxAttributeType_Validating;
            comboBox.Validating -= comboBoxRelativeAssociation_Validating;
            comboBox.Validating -= comboBoxRelativeStart_Validating;
            comboBox.Validating -= comboBoxAbsoluteStart_Validating;
            comboBox.Validating -= comboBoxRelativeEnd_Validating;
            comboBox.Validating -= comboBoxAbsoluteEnd_Validating;
            comboBox.Validating -= comboBoxRefLinkType_Validating;
            comboBox.Validating += comboBoxRefLinkType_Validating;
            comboBox.Sorted = false;
            // DataSource must be cleared before Items.Clear, because WinForms throws when Items is
            // modified on a data-bound ComboBox.
            comboBox.DataSource = null;
            comboBox.Items.Clear();

            List<ComboItem> comboItems = new List<ComboItem>();

            int topologyLevel = f2F.NetElementTopologyLevel;

            // A throwaway ComboBox serves only as an item collection to bind as the data source.
            ComboBox tempComboBox = new ComboBox();

            // Level 0 offers only the main parts, and levels 1 and 2 offer only the detailed
            // parts. Any other level, including negative ones, offers all four.
            if (topologyLevel == 0)
            {
                tempComboBox.Items.Add(FeatureCatalog.getRefLinkPartPresentation("mainRefLinkPart"));
                tempComboBox.Items.Add(FeatureCatalog.getRefLinkPartPresentation("mainConnectionRefLinkPart"));
            }
            else if (topologyLevel == 1 || topologyLevel == 2)
            {
                tempComboBox.Items.Add(FeatureCatalog.getRefLinkPartPresentation("detailedRefLinkPart"));
                tempComboBox.Items.Add(FeatureCatalog.getRefLinkPartPresentation("detailedConnectionRefLinkPart"));
            }
            else
            {
                tempComboBox.Items.Add(FeatureCatalog.getRefLinkPartPresentation("mainRefLinkPart"));
                tempComboBox.Items.Add(FeatureCatalog.getRefLinkPartPresentation("mainConnectionRefLinkPart"));
                tempComboBox.Items.Add(FeatureCatalog.getRefLinkPartPresentation("detailedRefLinkPart"));
                tempComboBox.Items.Add(FeatureCatalog.getRefLinkPartPresentation("detailedConnectionRefLinkPart"));
            }
            comboBox.DataSource = tempComboBox.Items;

            string refLinkPartType = f2F.RefLinkPartType;

            // Matching ignores case. The loop does not stop, so the last match wins. A null stored
            // value selects nothing, and the binding's default item stays.
            foreach (object item in comboBox.Items)
            {
                if (refLinkPartType != null
                    && item.ToString().ToLower() == refLinkPartType.ToLower())
                {
                    comboBox.SelectedItem = item;
                }
            }
        }

        /// <summary>
        /// Checks rows for equals
        /// </summary>
        private void CheckForDuplicates()
        {
            // Refreshes every grid row after the adapter recounts duplicates, moves focus to the
            // first duplicate, and reports the count.
            DataGridViewRow firstDuplicateRow = null;
            int numberOfDuplicates = ConversionSetAdapter.F2FCheckForDuplicateRows(m_Conversion.ConversionSet);

            foreach (DataGridViewRow row in gridFeatures.Rows)
            {
                // Rows with EqualNo above zero are treated as duplicates. The first one in grid
                // order is remembered for focusing.
                if (!row.IsNewRow)
                {
                    DataRowView rowView = row.DataBoundItem as DataRowView;

                    // An unbound row ends the whole method, skipping both the focus change and the
                    // message box.
                    if (rowView == null)
                    {
                        return;
                    }

                    ConversionSet.F2FRow f2F = rowView.Row as ConversionSet.F2FRow;

                    if (f2F == null)
                    {
                        return;
                    }

                    if (f2F.EqualNo > 0 && firstDuplicateRow == null)
                    {
                        firstDuplicateRow = row;
                    }

                    // Each row is refreshed so its display reflects the EqualNo values just
                    // recomputed.
                    UpdateRowValues(row);
                }
            }

            // Focus keeps the current horizontal scroll by choosing the first displayed column of
            // the duplicate row.
            if (firstDuplicateRow != null && gridFeatures.FirstDisplayedCell.ColumnIndex >= 0)
            {
                gridFeatures.CurrentCell = firstDuplicateRow.Cells[(gridFeatures.FirstDisplayedCell.ColumnIndex)];
            }

            if (numberOfDuplicates == 0)
            {
                MessageBox.Show(Properties.Resources.Feature2FeatureControl_CheckForDuplicates_None_equal_rows_are_found, Properties.Resources.Feature2FeatureControl_CheckForDuplicates_Equal_Rows, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(string.Format(Properties.Resources.Feature2FeatureControl_CheckForDuplicates_There_are_n_equal_row_s, numberOfDuplicates), Properties.Resources.Feature2FeatureControl_CheckForDuplicates_Equal_Rows, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Generates new ID for new row
        /// </summary>
        /// <param name="start"></param>
        /// <returns></returns>
        private int GenerateNewF2FId(int start = -1)
        {
            // The default start is the grid's row count. The loop then steps upward past taken
            // keys. For example, with 5 grid rows and ids 5 and 6 already used, it returns 7.
            if (start < 0)
            {
                start = gridFeatures.Rows.Count;
            }

            // Only the F2F table is checked, so a value returned but not yet stored can be
            // returned again. Callers needing two ids pass the first plus one as the next start.
            while (m_Conversion.ConversionSet.F2F.FindByF2FId(start) != null)
            {
                start++;
            }

            return start;
        }

        /// <summary>
        /// Create a new row
        /// </summary>
        /// <returns></returns>
        private ConversionSet.F2FRow CreateDefaultF2FRow()
        {
            // The row is created but not added to the table. The caller adds it, and the id stays
            // free only until then.
            int id = GenerateNewF2FId(-1);
            ConversionSet.F2FRow newF2F = m_Conversion.ConversionSet.F2F.NewF2FRow();
            newF2F.F2FId = id;
            newF2F.Active = true;
            newF2F.MakeLocationalAttributes = false;
            newF2F.CreateNetElement = false;
            return newF2F;
        }

        /// <summary>
        /// Open a window with a filter based on the FeatureTypes that are in the filter
        /// </summary>
        private void FeatureSourceFilter()
        {
            ConversionSet.GridSettingsRow gridSetting = m_Conversion.ConversionSet.GridSettings.GetGridSetting(ConversionSet.GroupTypeEnum.F2F, m_Conversion.ConversionSet.F2F.SourceFeatureTypeIdColumn.ColumnName);
            FilterFeatureTypes filterFeatureTypes = new FilterFeatureTypes(m_Conversion.ConversionSet, gridSetting, m_Conversion.SourceFeatureCatalog);

            // The source types are reloaded and the source column rebound only when the dialog
            // ends with OK.
            if (filterFeatureTypes.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            GetFeatureAndAttributeTypes();

            if (gridFeatures.Columns[m_Conversion.ConversionSet.F2F.SourceFeatureTypeIdColumn.ColumnName] is DataGridViewComboBoxColumn gridColumn)
            {
                // Rebinding the grid column is what makes the reloaded m_SourceFeatureTypes
                // visible in the source drop-downs.
                gridColumn.DataSource = new BindingSource(m_SourceFeatureTypes.Values, null);
            }
        }

        /// <summary>
        /// Open a window with a filter based on the FeatureTypes that are in the filter
        /// </summary>
        private void FeatureDestinationFilter()
        {
            ConversionSet.GridSettingsRow gridSetting = m_Conversion.ConversionSet.GridSettings.GetGridSetting(ConversionSet.GroupTypeEnum.F2F, m_Conversion.ConversionSet.F2F.DestinationFeatureTypeIdColumn.ColumnName);
            FilterFeatureTypes filterFeatureTypes = new FilterFeatureTypes(m_Conversion.ConversionSet, gridSetting, m_Conversion.DestinationFeatureCatalog);
            // The dialog result is ignored here, and no destination list is reloaded.
            filterFeatureTypes.ShowDialog();
        }

        /// <summary>
        /// Adds a new F2F Row
        /// </summary>
        private void Feature2FeatureAdd()
        {
            ConversionSet.F2FRow newF2F = CreateDefaultF2FRow();

            // The row enters the table first, so the grid shows a bound row for it before the
            // search below.
            m_Conversion.ConversionSet.F2F.AddF2FRow(newF2F);

            foreach (DataGridViewRow row in gridFeatures.Rows)
            {
                if (!row.IsNewRow)
                {
                    DataRowView rowView = row.DataBoundItem as DataRowView;

                    if (rowView == null)
                    {
                        return;
                    }

                    ConversionSet.F2FRow f2F = rowView.Row as ConversionSet.F2FRow;

                    if (f2F == null)
                    {
                        return;
                    }

                    // DataRow does not override Equals, so this is a reference match on the row
                    // just added.
                    if (f2F.Equals(newF2F))
                    {
                        // Moves focus to the new row and refreshes its cells, then stops
                        // searching.
                        gridFeatures.CurrentCell = row.Cells[(gridFeatures.FirstDisplayedCell.ColumnIndex)];
                        UpdateRowValues(row);
                        break;
                    }
                }
            }

            // This is not reached when an unbound grid row triggers an early return above.
            UpdateRowCount();
        }

        /// <summary>
        /// Move current selected row up or down
        /// </summary>
        /// <param name="isUp"></param>
        private void Feature2FeatureMoveRow(bool isUp)
        {
            // Only a single current row can be moved. With several selected rows, nothing happens.
            if (gridFeatures.SelectedRows.Count > 1)
            {
                return;
            }

            // The grid index is used directly as an index into the F2F table, so moving relies on
            // grid order matching table order.
            DataGridViewRow row = gridFeatures.CurrentRow;
            int fromRow = gridFeatures.CurrentRow.Index;
            int toRow = -1;

            foreach (DataGridViewCell cell in gridFeatures.CurrentRow.Cells)
            {
                // A combo cell still in edit mode would lose or disturb its pending value, so the
                // move is refused.
                if (cell.GetType() == typeof(DataGridViewComboBoxCell))
                {
                    DataGridViewComboBoxCell comboBoxCell = cell as DataGridViewComboBoxCell;

                    if (comboBoxCell.IsInEditMode)
                    {
                        m_Log.Debug("Row has cells in Edit mode - cannot move");
                        return;
                    }
                }
            }

            // Up needs a row above, and down needs a row below within the F2F table. At either
            // end, nothing moves.
            if (isUp && fromRow > 0)
            {
                toRow = gridFeatures.CurrentRow.Index - 1;
            }
            else if (!isUp && fromRow < m_Conversion.ConversionSet.F2F.Rows.Count - 1)
            {
                toRow = gridFeatures.CurrentRow.Index + 1;
            }
            else
            {
                m_Log.Debug("Cannot move row");
                return;
            }

            // Marks that the table order was changed by a move.
            m_IsReordered = true;

            // Create a copy of the selected row
            ConversionSet.F2FRow toRowCopy = m_Conversion.ConversionSet.F2F.NewF2FRow();
            toRowCopy.CopyEverythingFrom(m_Conversion.ConversionSet.F2F[toRow]);
            int toRowOriginalId = m_Conversion.ConversionSet.F2F[toRow].F2FId;
            ConversionSet.F2FSourceRow toRowSourceCopy = m_Conversion.ConversionSet.F2FSource.FindByF2FSourceId(toRowOriginalId);

            // Create a copy of the selected row to move
            ConversionSet.F2FRow fromRowCopy = m_Conversion.ConversionSet.F2F.NewF2FRow();
            fromRowCopy.CopyEverythingFrom(m_Conversion.ConversionSet.F2F[fromRow]);
            int fromRowOriginalId = m_Conversion.ConversionSet.F2F[fromRow].F2FId;
            ConversionSet.F2FSourceRow fromRowSourceCopy = m_Conversion.ConversionSet.F2FSource.FindByF2FSourceId(fromRowOriginalId);

            int numberOfMainTableRows = m_Conversion.ConversionSet.F2F.Rows.Count;
            int fromRowId = m_Conversion.ConversionSet.F2F[fromRow].F2FId;
            int toRowId = m_Conversion.ConversionSet.F2F[toRow].F2FId;

            // Two distinct fresh keys are taken. The second starts past the first, because the
            // first is not yet stored. For example, with 4 grid rows and ids 0 to 3 used, they are
            // 4 and 5.
            int generatedId01 = GenerateNewF2FId(-1);
            int generatedId02 = GenerateNewF2FId(generatedId01 + 1);

            // Both rows get fresh, unused ids before contents are exchanged, so no two rows share
            // an F2FId at any step of the swap.
            m_Conversion.ConversionSet.F2F[fromRow].F2FId = generatedId01;
            m_Conversion.ConversionSet.F2F[toRow].F2FId = generatedId02;

            // Each row takes the other's contents from the snapshots made before either was
            // changed.
            m_Conversion.ConversionSet.F2F[fromRow].CopyEverythingFrom(toRowCopy);
            m_Conversion.ConversionSet.F2F[toRow].CopyEverythingFrom(fromRowCopy);

            // The selection follows the moved row to its new position.
            gridFeatures.Rows[toRow].Selected = true;
            gridFeatures.CurrentCell = gridFeatures.Rows[toRow].Cells[1];

            // AcceptChanges resets both rows to Unchanged. SetModified only works on Unchanged
            // rows, so this order is required for both rows to end up marked Modified.
            m_Conversion.ConversionSet.F2F.AcceptChanges();
            m_Conversion.ConversionSet.F2F[fromRow].SetModified();
            m_Conversion.ConversionSet.F2F[toRow].SetModified();
        }

        /// <summary>
        /// Replace F2FSource Id with newId
        /// </summary>
        /// <param name="oldId"></param>
        /// <param name="newId"></param>
        private void ReplaceF2FSourceIds(int oldId, int newId)
        {
            // Every source row pointing at oldId is repointed, and its own F2FSourceId is also set
            // to newId.
            for (int i = 0; i < m_Conversion.ConversionSet.F2FSource.Count; i++)
            {
                if (m_Conversion.ConversionSet.F2FSource[i].F2FId == oldId)
                {
                    m_Conversion.ConversionSet.F2FSource[i].F2FId = newId;
                    m_Conversion.ConversionSet.F2FSource[i].F2FSourceId = newId;
                }
            }
        }

        /// <summary>
        /// Debug function to print the IDs of rows in the F2F table of the ConversionSet
        /// </summary>
        private void DebugF2FRows()
        {
            // Logs each F2F row's position and key, in table order.
            for (int i = 0; i < m_Conversion.ConversionSet.F2F.Count; i++)
            {
                ConversionSet.F2FRow f2F = m_Conversion.ConversionSet.F2F[i];

                if (f2F != null)
                {
                    m_Log.Debug("m_Conversion.ConversionSet.F2F[" + i + "] - F2F = " + f2F.F2FId);
                }
            }
        }

        /// <summary>
        /// Debug function to print the values of rows in the F2FSource table of the ConversionSet
        /// </summary>
        private void DebugF2FSource()
        {
            for (int i = 0; i < m_Conversion.ConversionSet.F2FSource.Count; i++)
            {
                // The loop counter is used as a key, so only source rows whose F2FSourceId lies
                // between 0 and Count - 1 are logged.
                ConversionSet.F2FSourceRow f2FSource = m_Conversion.ConversionSet.F2FSource.FindByF2FSourceId(i);

                if (f2FSource != null)
                {
                    m_Log.Debug("m_Conversion.ConversionSet.F2FSource.FindByF2FSourceId(" + i + ") - F2FId = " + f2FSource.F2FId + " - F2FSourceId = " + f2FSource.F2FSourceId);
                }
            }
        }

        /// <summary>
        /// Creates a copy of the selected original
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        public ConversionSet.F2FRow CopyFromOriginal(ConversionSet.F2FRow original)
        {
            // Builds a replacement for original under a new key, moves its source rows to the
            // replacement, and removes the original from the table.
            ConversionSet.F2FRow newCopiedRow = m_Conversion.ConversionSet.F2F.NewF2FRow();

            // id becomes the new row's key, and originalId a second fresh value used as the
            // F2FSourceId of the recreated source rows.
            int id = GenerateNewF2FId(-1);
            int originalId = GenerateNewF2FId(id + 1);

            newCopiedRow.F2FId = id;
            newCopiedRow.Active = original.Active;
            newCopiedRow.MakeLocationalAttributes = original.MakeLocationalAttributes;
            newCopiedRow.AttributeForAbsoluteStart = original.AttributeForAbsoluteStart;
            newCopiedRow.AttributeForAbsoluteEnd = original.AttributeForAbsoluteEnd;
            newCopiedRow.AttributeForRelativeStart = original.AttributeForRelativeStart;
            newCopiedRow.AttributeForRelativeEnd = original.AttributeForRelativeEnd;
            newCopiedRow.AttributeForRelativeAssociation = original.AttributeForRelativeAssociation;
            newCopiedRow.CreateNetElement = original.CreateNetElement;
            newCopiedRow.NetElementTopologyLevel = original.NetElementTopologyLevel;
            newCopiedRow.RefLinkPartType = original.RefLinkPartType;
            newCopiedRow.SourceFeatureTypeId = original.SourceFeatureTypeId;
            newCopiedRow.SourceFeatureTypeSort = original.SourceFeatureTypeSort;
            newCopiedRow.SourceShapeAttributeName = original.SourceShapeAttributeName;
            newCopiedRow.SourceShapeAttributeValue = original.SourceShapeAttributeValue;
            newCopiedRow.DestinationFeatureTypeId = original.DestinationFeatureTypeId;
            newCopiedRow.DestinationFeatureTypeSort = original.DestinationFeatureTypeSort;
            newCopiedRow.AttributeForRelativeStart = original.AttributeForRelativeStart;
            newCopiedRow.AttributeForAbsoluteStart = original.AttributeForAbsoluteStart;
            newCopiedRow.AttributeForRelativeEnd = original.AttributeForRelativeEnd;
            newCopiedRow.AttributeForAbsoluteEnd = original.AttributeForAbsoluteEnd;
            newCopiedRow.AttributeForRelativeAssociation = original.AttributeForRelativeAssociation;
            newCopiedRow.MakeLocationalAttributes = original.MakeLocationalAttributes;
            newCopiedRow.SourceAttributeType = original.SourceAttributeType;
            newCopiedRow.SourceAttributeName = original.SourceAttributeName;
            newCopiedRow.SourceAttributeValue = original.SourceAttributeValue;
            newCopiedRow.EqualNo = original.EqualNo;
            newCopiedRow.FeatureClassifications = original.FeatureClassifications;

            // Each source row of the original is recreated under the new id. The original source
            // row is then removed by its own F2FSourceId.
            foreach (ConversionSet.F2FSourceRow originalSourceRow in original.GetF2FSourceRows())
            {
                ConversionSet.F2FSourceRow newSourceRow = m_Conversion.ConversionSet.F2FSource.NewF2FSourceRow();
                newSourceRow.F2FId = id;
                newSourceRow.F2FSourceId = originalId;
                newSourceRow.AttributeTypeId = originalSourceRow.AttributeTypeId;
                newSourceRow.AttributeType2Id = originalSourceRow.AttributeType2Id;
                newSourceRow.AttributeType3Id = originalSourceRow.AttributeType3Id;
                newSourceRow.AttributeType4Id = originalSourceRow.AttributeType4Id;
                newSourceRow.AttributeType5Id = originalSourceRow.AttributeType5Id;
                newSourceRow.AttributeName = originalSourceRow.AttributeName;
                newSourceRow.AttributeValue = originalSourceRow.AttributeValue;
                newSourceRow.IsExpression = originalSourceRow.IsExpression;
                m_Conversion.ConversionSet.F2FSource.AddF2FSourceRow(newSourceRow);

                ConversionSet.F2FSourceRow tempSourceRow = m_Conversion.ConversionSet.F2FSource.FindByF2FSourceId(originalSourceRow.F2FSourceId);
                if (tempSourceRow != null)
                {
                    m_Conversion.ConversionSet.F2FSource.RemoveF2FSourceRow(tempSourceRow);
                }
            }

            // The original F2F row is removed. The returned row is not added to the table, so the
            // caller must add it.
            ConversionSet.F2FRow removeRow = m_Conversion.ConversionSet.F2F.FindByF2FId(original.F2FId);

            if (removeRow != null)
            {
                m_Conversion.ConversionSet.F2F.RemoveF2FRow(removeRow);
            }

            return newCopiedRow;
        }

        /// <summary>
        /// Makes it possible to split a row - run in separate thread to not halt the running window
        /// </summary>
        private void InsertUniqueRows(ConversionSet.F2FRow f2FRow, ConversionSet.F2FSourceRow sourceRow)
        {
            // Without an attribute type there is nothing to split on, so the original row is kept.
            if (sourceRow.IsAttributeTypeIdNull())
            {
                return;
            }

            // -1 is passed when the mapping has no source feature type.
            int sourceFeatureTypeId = -1;

            if (!f2FRow.IsSourceFeatureTypeIdNull())
            {
                sourceFeatureTypeId = f2FRow.SourceFeatureTypeId;
            }

            List<string> attributeValues;

            // Name/value-list attributes fetch values for the named attribute. Other attributes
            // fetch values across all the source row's attribute type ids, with an empty name.
            if (ConversionSetAdapter.IsAttributeNameValueList(sourceRow.AttributeTypeId))
            {
                attributeValues = GetAttributeNameValues(m_Conversion.SourceFeatureCatalog.PersistentID, sourceFeatureTypeId, sourceRow.AttributeTypeId, sourceRow.AttributeName);
            }
            else
            {
                attributeValues = GetAttributeValues(m_Conversion.SourceFeatureCatalog.PersistentID, sourceFeatureTypeId, sourceRow.AttributeTypeIds, "");
            }

            // One new mapping is added per distinct value, through the three-argument
            // Feature2FeatureAdd.
            foreach (string attributeValue in attributeValues)
            {
                Feature2FeatureAdd(f2FRow, sourceRow, attributeValue);
            }

            // BeginInvoke posts the deletion to the control's UI thread and returns at once, so
            // the original row is removed after the added rows.
            this.BeginInvoke(new Action(() =>
            {
                RemoveRow(f2FRow);
            }));
        }

        /// <summary>
        /// Remove f2F
        /// </summary>
        /// <param name="f2FRow"></param>
        private void RemoveRow(ConversionSet.F2FRow f2FRow)
        {
            // Delete on an Added row removes it outright. On any other row, it marks the row
            // Deleted until changes are accepted.
            f2FRow.Delete();
        }
    }
}
