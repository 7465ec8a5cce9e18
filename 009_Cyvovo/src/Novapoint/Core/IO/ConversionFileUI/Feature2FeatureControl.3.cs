/*
 * Builds and refreshes the grid that edits feature-to-feature conversion rules, and controls which
 * of its columns the user sees. PopulateFeature2Feature rebuilds every column for the current
 * conversion set, registers the user-selectable ones in m_Columns, binds the F2F table, and then
 * applies per-row formatting and column visibility. The import and column-selection dialogs each
 * change shared state (the bound data or m_Columns) and then rerun the same row refresh or
 * visibility pass. UpdateFormTable, ShouldBeDisplayed and ToggleColumnDisplayed all read or change
 * m_Columns by column name, so grid column names and view-model names must match exactly.
 */
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.CommonTools.Environment;
using Cyvovo.Novapoint.Core.CommonTools.Helpers;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain.DataSets;
using Cyvovo.Novapoint.Core.IO.ConversionFileInfo.Dialogs;
using Cyvovo.Novapoint.Core.IO.ConversionFileInfo.KeyBindings;
using Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties;
using Cyvovo.Novapoint.Core.IO.TaskSerializers.F2F;
using Cyvovo.Novapoint.Core.Resources;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    public partial class Feature2FeatureControl : UserControl
    {
        /// <summary>
        /// Rebuilds the grid from nothing on each call: the data source is cleared, columns are
        /// added in the order they appear below, the F2F table is bound, and then rows are
        /// formatted. Column order in the grid follows the order of these blocks, so moving a block
        /// moves the column on screen.
        /// </summary>
        private void PopulateFeature2Feature()
        {
            // Do not run when we are loading new startup...
            if (m_Conversion.ConversionSet == null)
                return;

            // The data source is detached before InitGrid and the new columns so the grid does not
            // try to bind rows while its columns are being rebuilt.
            gridFeatures.DataSource = null;
            Common.InitGrid(gridFeatures);
            gridFeatures.MultiSelect = true;
            gridFeatures.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            var FeatureDataTable = m_Conversion.ConversionSet.F2F;
            // Runs before any combo box column is bound, because the source feature column below
            // binds to m_SourceFeatureTypes.Values.
            GetFeatureAndAttributeTypes();
            // The rule id column is added but never registered in m_Columns, so UpdateFormTable
            // hides it: ShouldBeDisplayed returns false for any name it cannot find.
            Common.AddColumnText(gridFeatures, FeatureDataTable.F2FIdColumn.ColumnName,
                FeatureDataTable.F2FIdColumn.ColumnName, true, false, DataGridViewTriState.NotSet);


            #region ColActive

            // The check box column is created only once and cached in the field; later rebuilds
            // add the same instance back to the grid instead of making a new one.
            if (m_activeFeatureRuleCol == null)
                m_activeFeatureRuleCol = new DataGridViewCheckBoxColumn
                {
                    HeaderText = Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_Active,
                    Name = COL_ACTIVE,
                    DataPropertyName = m_Conversion.ConversionSet.F2F.ActiveColumn.ColumnName,
                    Width = 60,
                    MinimumWidth = 60,
                    AutoSizeMode = DataGridViewAutoSizeColumnMode.None
                };
            gridFeatures.Columns.Add(m_activeFeatureRuleCol);
            // Registering the column here is what makes UpdateFormTable show it and lets the
            // column selection dialog offer it; a grid column with no entry stays hidden.
            m_Columns.Add(new CfeColumnViewModel(COL_ACTIVE,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_Active, true, true));

            #endregion ColActive


            #region SourceFeatureType

            var sourceFeatureColumn = Common.AddColumnComboBox(gridFeatures, FeatureDataTable.SourceFeatureTypeIdColumn, true);
            sourceFeatureColumn.HeaderText = Properties.Resources
                .Feature2FeatureControl_PopulateFeature2Feature_Source_Feature;
            // Programmatic sort mode means a header click does not sort the column automatically;
            // any sorting has to be done by code.
            sourceFeatureColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            sourceFeatureColumn.DisplayMember = m_Conversion.SourceFeatureCatalog.FeatureTypes.FeatureTypeNameColumn
                .ColumnName;
            sourceFeatureColumn.ValueMember =
                m_Conversion.SourceFeatureCatalog.FeatureTypes.FeatureTypePidColumn.ColumnName;
            // The combo box values are the feature type pids and the displayed text is the type
            // name, so the bound F2F cell stores a pid while the user sees a name.
            sourceFeatureColumn.DataSource = new BindingSource(m_SourceFeatureTypes.Values, null);
            m_Columns.Add(new CfeColumnViewModel(FeatureDataTable.SourceFeatureTypeIdColumn.ColumnName,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_Source_Feature, true, true));

            #endregion SourceFeatureType


            #region SourceFeatureTypeSort

            // A sort helper column for the source feature type; it is not registered in m_Columns,
            // so it is always hidden.
            Common.AddColumnText(gridFeatures, FeatureDataTable.SourceFeatureTypeSortColumn.ColumnName,
                FeatureDataTable.SourceFeatureTypeSortColumn.ColumnName, true, false, DataGridViewTriState.NotSet);

            #endregion SourceFeatureTypeSort


            #region SourceAttributeType

            // The three source attribute columns have no data table column behind them; their
            // cells are filled per row, for example by UpdateMultipleAttributeRow through the
            // column names COL_SOURCE_ATTRIBUTE_TYPE, _NAME and _VALUE.
            Common.AddColumnText(gridFeatures, COL_SOURCE_ATTRIBUTE_TYPE,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_Source_Attribute, false, true,
                DataGridViewTriState.True);
            m_Columns.Add(new CfeColumnViewModel(COL_SOURCE_ATTRIBUTE_TYPE,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_Source_Attribute, true, true));

            #endregion SourceAttributeType


            #region SourceAttributeName

            Common.AddColumnText(gridFeatures, COL_SOURCE_ATTRIBUTE_NAME,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_Name, false, true,
                DataGridViewTriState.True);
            m_Columns.Add(new CfeColumnViewModel(COL_SOURCE_ATTRIBUTE_NAME,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_Name, true, true));

            #endregion SourceAttributeName


            #region SourceAttributeValue

            Common.AddColumnText(gridFeatures, COL_SOURCE_ATTRIBUTE_VALUE,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_Value, false, true,
                DataGridViewTriState.True);
            m_Columns.Add(new CfeColumnViewModel(COL_SOURCE_ATTRIBUTE_VALUE,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_Value, true, true));

            #endregion SourceAttributeValue


            #region SourceShapeAttributeName

            // The shape attribute name and value columns are not registered in m_Columns either,
            // so UpdateFormTable keeps them hidden.
            Common.AddColumnText(gridFeatures, FeatureDataTable.SourceShapeAttributeNameColumn, false);

            #endregion SourceShapeAttributeName


            #region SourceShapeAttributeValue

            Common.AddColumnText(gridFeatures, FeatureDataTable.SourceShapeAttributeValueColumn, false);

            #endregion SourceShapeAttributeValue


            #region DestinationFeatureTypeId

            var destinationFeatureColumn = Common.AddColumnComboBox(gridFeatures,
                m_Conversion.ConversionSet.F2F.DestinationFeatureTypeIdColumn, false);
            destinationFeatureColumn.HeaderText = Properties.Resources
                .Feature2FeatureControl_PopulateFeature2Feature_Destination_Feature;
            destinationFeatureColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            destinationFeatureColumn.DisplayMember =
                m_Conversion.DestinationFeatureCatalog.FeatureTypes.FeatureTypeNameColumn.ColumnName;
            destinationFeatureColumn.ValueMember =
                m_Conversion.DestinationFeatureCatalog.FeatureTypes.FeatureTypePidColumn.ColumnName;

            // The catalog rows are copied into a new list before sorting, so the catalog table
            // keeps its own row order.
            var destFeatures = new List<FeatureCatalog.FeatureTypesRow>();
            destFeatures.AddRange(m_Conversion.DestinationFeatureCatalog.FeatureTypes.ToArray());
            // string.Compare here is culture-sensitive. For example, types named "Road" and
            // "Bridge" appear in the drop-down as Bridge, then Road.
            destFeatures.Sort((ft1, ft2) => { return string.Compare(ft1.FeatureTypeName, ft2.FeatureTypeName); });
            destinationFeatureColumn.DataSource = destFeatures;
            m_Columns.Add(new CfeColumnViewModel(m_Conversion.ConversionSet.F2F.DestinationFeatureTypeIdColumn.ColumnName,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_Destination_Feature, true, true));

            #endregion DestinationFeatureTypeId


            #region MakeLocAttrFeatureRuleCol

            if (m_makeLocAttrFeatureRuleCol == null)
            {
                // Cached in the field like the active column, so it is built only on the first
                // populate and added again on each later rebuild.
                m_makeLocAttrFeatureRuleCol = new DataGridViewCheckBoxColumn
                {
                    HeaderText = Properties.Resources
                        .Feature2FeatureControl_PopulateFeature2Feature_MakeLocationalAttributes,
                    Name = COL_MAKE_LOCATIONAL_ATTRIBUTES,
                    DataPropertyName = m_Conversion.ConversionSet.F2F.MakeLocationalAttributesColumn.ColumnName,
                    Width = 60,
                    MinimumWidth = 60,
                    AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                };

                // The header colour marks this as one of the locational attribute columns; the
                // four attribute start and end columns below get the same colour so they read as
                // one group.
                m_makeLocAttrFeatureRuleCol.HeaderCell.Style.BackColor =
                    Common.GetColor(Common.ColumnType.LocationalAttribute);
            }

            gridFeatures.Columns.Add(m_makeLocAttrFeatureRuleCol);
            // The last constructor argument is false here and for every later column, but true for
            // the columns above.
            m_Columns.Add(new CfeColumnViewModel(COL_MAKE_LOCATIONAL_ATTRIBUTES,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_MakeLocationalAttributes, true,
                false));

            #endregion MakeLocAttrFeatureRuleCol


            #region AttributeForRelativeAssociation

            DataGridViewColumn colAttributeForRelativeAssociation = Common.AddColumnText(gridFeatures,
                COL_ATTRIBUTE_FOR_RELATIVE_ASSOCIATION,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_AttributeForRelativeAssociation,
                false, true, DataGridViewTriState.True);
            // This column and the start and end attribute columns are unbound text columns added
            // by name; their header style is set on the column object that AddColumnText returns.
            colAttributeForRelativeAssociation.HeaderCell.Style.BackColor =
                Common.GetColor(Common.ColumnType.LocationalAttribute);
            m_Columns.Add(new CfeColumnViewModel(COL_ATTRIBUTE_FOR_RELATIVE_ASSOCIATION,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_AttributeForRelativeAssociation,
                true, false));

            #endregion AttributeForRelativeAssociation


            #region AttributeForRelativeStart

            var colAttributeForRelativeStart = Common.AddColumnText(gridFeatures, COL_ATTRIBUTE_FOR_RELATIVE_START,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_AttributeForRelativeStart, false,
                true, DataGridViewTriState.True);
            colAttributeForRelativeStart.HeaderCell.Style.BackColor =
                Common.GetColor(Common.ColumnType.LocationalAttribute);
            m_Columns.Add(new CfeColumnViewModel(COL_ATTRIBUTE_FOR_RELATIVE_START,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_AttributeForRelativeStart, true,
                false));

            #endregion AttributeForRelativeStart


            #region AttributeForAbsoluteStart

            var colAttributeForAbsoluteStart = Common.AddColumnText(gridFeatures, COL_ATTRIBUTE_FOR_ABSOLUTE_START,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_AttributeForAbsoluteStart, false,
                true, DataGridViewTriState.True);
            colAttributeForAbsoluteStart.HeaderCell.Style.BackColor =
                Common.GetColor(Common.ColumnType.LocationalAttribute);
            m_Columns.Add(new CfeColumnViewModel(COL_ATTRIBUTE_FOR_ABSOLUTE_START,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_AttributeForAbsoluteStart, true,
                false));

            #endregion AttributeForAbsoluteStart


            #region AttributeForRelativeEnd

            var colAttributeForRelativeEnd = Common.AddColumnText(gridFeatures, COL_ATTRIBUTE_FOR_RELATIVE_END,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_AttributeForRelativeEnd, false,
                true, DataGridViewTriState.True);
            colAttributeForRelativeEnd.HeaderCell.Style.BackColor =
                Common.GetColor(Common.ColumnType.LocationalAttribute);
            m_Columns.Add(new CfeColumnViewModel(COL_ATTRIBUTE_FOR_RELATIVE_END,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_AttributeForRelativeEnd, true,
                false));

            #endregion AttributeForRelativeEnd


            #region AttributeForAbsoluteEnd

            var colAttributeForAbsoluteEnd = Common.AddColumnText(gridFeatures, COL_ATTRIBUTE_FOR_ABSOLUTE_END,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_AttributeForAbsoluteEnd, false,
                true, DataGridViewTriState.True);
            colAttributeForAbsoluteEnd.HeaderCell.Style.BackColor =
                Common.GetColor(Common.ColumnType.LocationalAttribute);
            m_Columns.Add(new CfeColumnViewModel(COL_ATTRIBUTE_FOR_ABSOLUTE_END,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_AttributeForAbsoluteEnd, true,
                false));

            #endregion AttributeForAbsoluteEnd


            #region CreateNetElementRuleCol

            // Built once and then reused, in the same way as the other two cached check box
            // columns.
            if (m_createNetElementRuleCol == null)
            {
                m_createNetElementRuleCol = new DataGridViewCheckBoxColumn
                {
                    HeaderText = Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_CreateNetElement,
                    Name = COL_CREATE_NET_ELEMENTS,
                    DataPropertyName = m_Conversion.ConversionSet.F2F.CreateNetElementColumn.ColumnName,
                    Width = 60,
                    MinimumWidth = 60,
                    AutoSizeMode = DataGridViewAutoSizeColumnMode.None
                };
                // The RefLink header colour groups this check box with the topology level and part
                // type combo boxes that follow.
                m_createNetElementRuleCol.HeaderCell.Style.BackColor = Common.GetColor(Common.ColumnType.RefLink);
            }

            gridFeatures.Columns.Add(m_createNetElementRuleCol);
            m_Columns.Add(new CfeColumnViewModel(COL_CREATE_NET_ELEMENTS,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_CreateNetElement, true, false));

            #endregion CreateNetElementRuleCol


            #region NetElementTopologyLevel

            // The RefLink column type overload of AddColumnComboBox is used here, unlike the
            // source and destination feature columns, which pass a boolean.
            var colNetElementTopologyLevel = Common.AddColumnComboBox(gridFeatures,
                FeatureDataTable.NetElementTopologyLevelColumn, Common.ColumnType.RefLink);
            colNetElementTopologyLevel.HeaderText = Properties.Resources
                .Feature2FeatureControl_PopulateFeature2Feature_NetElementTopologyLevel;
            colNetElementTopologyLevel.SortMode = DataGridViewColumnSortMode.Programmatic;
            // The value saved in the F2F row is the TopologyLevelToSave column, while the
            // drop-down shows the presentation column.
            colNetElementTopologyLevel.DisplayMember =
                m_Conversion.SourceFeatureCatalog.TopologyLevel.TopologyLevelPresentationColumn.ColumnName;
            colNetElementTopologyLevel.ValueMember = m_Conversion.SourceFeatureCatalog.TopologyLevel
                .TopologyLevelToSaveColumn.ColumnName;

            colNetElementTopologyLevel.DataSource =
                new BindingSource(m_Conversion.SourceFeatureCatalog.TopologyLevel, null);

            m_Columns.Add(new CfeColumnViewModel(FeatureDataTable.NetElementTopologyLevelColumn.ColumnName,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_NetElementTopologyLevel, true,
                false));

            #endregion NetElementTopologyLevel


            #region RefLinkPartType

            var colRefLinkPartType = Common.AddColumnComboBox(gridFeatures, FeatureDataTable.RefLinkPartTypeColumn,
                Common.ColumnType.RefLink);
            colRefLinkPartType.HeaderText =
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_RefLinkPartType;
            colRefLinkPartType.SortMode = DataGridViewColumnSortMode.Programmatic;
            colRefLinkPartType.DisplayMember =
                m_Conversion.SourceFeatureCatalog.RefLinkPartType.RefLinkPartTypePresentationColumn.ColumnName;
            colRefLinkPartType.ValueMember = m_Conversion.SourceFeatureCatalog.RefLinkPartType
                .RefLinkPartTypeToSaveColumn.ColumnName;
            // Unlike the topology level column, this combo box binds straight to the catalog table
            // instead of going through a BindingSource.
            colRefLinkPartType.DataSource = m_Conversion.SourceFeatureCatalog.RefLinkPartType;

            m_Columns.Add(new CfeColumnViewModel(FeatureDataTable.RefLinkPartTypeColumn.ColumnName,
                Properties.Resources.Feature2FeatureControl_PopulateFeature2Feature_RefLinkPartType, true, false));

            #endregion RefLinkPartType


            #region DestinationFeatureTypeSort

            // A hidden sort helper column for the destination feature type, matching the one added
            // for the source side.
            Common.AddColumnText(gridFeatures, FeatureDataTable.DestinationFeatureTypeSortColumn.ColumnName,
                FeatureDataTable.DestinationFeatureTypeSortColumn.ColumnName, true, false, DataGridViewTriState.NotSet);

            #endregion DestinationFeatureTypeSort


            // Runs after every column exists and before the table is bound.
            ValidConversion();

            // Binding happens only after all columns are defined; columns whose DataPropertyName
            // matches a table column pick up their values from the F2F rows.
            gridFeatures.DataSource = m_Conversion.ConversionSet.F2F;

            // Layout is suspended while the display mode and per-row updates run, so the grid does
            // not redraw for each row.
            gridFeatures.SuspendLayout();
            Feature2FeatureDisplayMode();
            foreach (DataGridViewRow row in gridFeatures.Rows)
                UpdateRowValues(row);
            // Columns are first sized to their content and then switched to Fill mode, so the
            // content widths act as the starting point when the grid spreads the spare width.
            gridFeatures.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            gridFeatures.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            gridFeatures.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
            gridFeatures.ResumeLayout();
            UpdateRowCount();
            // Visibility is applied last, after binding, because it walks the grid's final column
            // list and hides every column without a visible entry in m_Columns.
            UpdateFormTable();

            // After a rebuild both move buttons start disabled.
            barButtonItem_MoveUp.Enabled = false;
            barButtonItem_MoveDown.Enabled = false;
        }

        /// <summary>
        /// A cancelled dialog leaves the grid as it was; only on OK are the rows reformatted and
        /// the count refreshed.
        /// </summary>
        private void ImportTextfile()
        {
            // The dialog receives m_Conversion itself, so any imported rules go into the bound
            // data and the grid shows them without being rebound.
            var dialog = new F2FImportFileForm(m_Conversion);
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;

            foreach (DataGridViewRow row in gridFeatures.Rows)
                UpdateRowValues(row);
            UpdateRowCount();
        }

        private void ImportModel()
        {
            // Works like ImportTextfile, and also resizes row heights because the imported rows
            // may need more height.
            var dialog = new F2FImportModel(m_Conversion);
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;

            foreach (DataGridViewRow row in gridFeatures.Rows)
                UpdateRowValues(row);

            gridFeatures.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
            UpdateRowCount();
        }

        private void SelectVisibleColumns()
        {
            var dialog = new SelectColumnsForm(m_Columns);
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;
            // The dialog's list replaces m_Columns entirely, and UpdateFormTable then applies the
            // new visibility flags to the grid.
            m_Columns = dialog.GetList();
            UpdateFormTable();
        }

        /// <summary>
        /// Visits every grid column, including hidden helper columns, and sets its visibility from
        /// m_Columns by matching the column's Name.
        /// </summary>
        private void UpdateFormTable()
        {
            for (var i = 0; i < gridFeatures.Columns.Count; i++)
            {
                var columnName = gridFeatures.Columns[i].Name;
                gridFeatures.Columns[i].Visible = ShouldBeDisplayed(columnName);
            }
        }

        /// <summary>
        /// Linear search by exact, case-sensitive name. The first match decides, and a name that is
        /// not in the list counts as not visible.
        /// </summary>
        private bool ShouldBeDisplayed(string columnName)
        {
            var count = 0;
            foreach (var inList in m_Columns)
            {
                // count tracks the loop position, so m_Columns[count] is the same entry as inList.
                if (inList.ColumnName == columnName)
                    return m_Columns[count].IsVisible;
                count++;
            }

            return false;
        }

        /// <summary>
        /// Flips the first entry whose name matches and does nothing when no name matches. It
        /// changes only m_Columns, so UpdateFormTable must run afterwards before the grid shows the
        /// change.
        /// </summary>
        private void ToggleColumnDisplayed(string columnName)
        {
            var count = 0;
            foreach (var inList in m_Columns)
            {
                if (inList.ColumnName == columnName)
                {
                    m_Columns[count].IsVisible = !m_Columns[count].IsVisible;
                    return;
                }

                count++;
            }
        }

        /// <summary>
        /// Rows.Count includes the blank new-row placeholder when the grid allows users to add
        /// rows.
        /// </summary>
        private void UpdateRowCount()
        {
            lblRowCount.Text = string.Format(Properties.Resources.Feature2FeatureControl_UpdateRowCount_0_rows,
                gridFeatures.Rows.Count);
        }

        /// <summary>
        /// Formats the three source attribute cells of a row bound to a FeatureMultipleAttribute;
        /// rows bound to anything else are left untouched.
        /// </summary>
        private void UpdateMultipleAttributeRow(DataGridViewRow row)
        {
            var multipleAttribute = row.DataBoundItem as FeatureMultipleAttribute;
            if (multipleAttribute == null)
                return;

            var typeCell = row.Cells[COL_SOURCE_ATTRIBUTE_TYPE];
            var nameCell = row.Cells[COL_SOURCE_ATTRIBUTE_NAME];
            var valueCell = row.Cells[COL_SOURCE_ATTRIBUTE_VALUE];

            // Group rows get a bold type cell and locked name and value cells. The bold font is
            // derived from gridAttributes' default cell font.
            if (multipleAttribute.IsGroup)
            {
                var originalFont = new Font(gridAttributes.DefaultCellStyle.Font, FontStyle.Bold);
                typeCell.Style.Font = originalFont;
                Common.CellReadOnly(nameCell, true);
                Common.CellReadOnly(valueCell, true);
            }
            else if (multipleAttribute.IsPrimitiv)
            {
                // For a primitive attribute, the name cell becomes an editable combo box only when
                // the attribute has a name and value list; otherwise it stays read-only.
                if (multipleAttribute.IsAttributeNameValueList)
                    Common.CellComboBoxReadOnly(nameCell, false, gridMultipleAttributes);
                else
                    Common.CellReadOnly(nameCell, true);
                // valueCell is passed by ref, so CellValue can replace the local cell reference,
                // using the attribute's source type together with gridMultipleAttributes.
                Common.CellValue(ref valueCell, multipleAttribute.SourceAttributeType, gridMultipleAttributes);
            }
            else
            {
                // Attributes that are neither groups nor primitives get read-only name and value
                // cells, the same as groups, but no bold type cell.
                Common.CellReadOnly(nameCell, true);
                Common.CellReadOnly(valueCell, true);
            }
        }
    }
}
