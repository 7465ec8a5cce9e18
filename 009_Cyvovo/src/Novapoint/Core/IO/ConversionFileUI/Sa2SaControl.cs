/*
 * Edits the SA2SAs table of a conversion set in an upper grid and, in a lower grid, the
 * shape-attribute rows of whichever SA2SA row is current, with ribbon buttons for adding,
 * deleting, duplicate checking, catalog filtering and building rows from F2F rows. InitControl
 * stores the Conversion that the other methods read, then binds the upper grid through
 * PopulateSa2Sas, which first rebuilds four type lists that feed the grid's combo columns. Each
 * move of the current cell reloads the lower grid, and UpdateShapeRow recomputes a shape row's
 * editable cells after loading and after each edit. Validating handlers copy combo choices into
 * sort cells or shape rows, and shape edits mark the parent SA2SA row as modified.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties;
using log4net;
using System.Drawing;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    public partial class Sa2SaControl : UserControl
    {
        /// <summary>
        /// Logger shared by all instances; it receives Debug messages from the catch blocks of the
        /// delete and F2F operations.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public Sa2SaControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read only by InitControl, so it must be set before InitControl is called; changing it
        /// later has no effect until InitControl runs again.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Each side and kind of type has one pair of fields. The list is the DataSource of one
        /// combo column in the upper grid. The dictionary maps each pid in that list to itself, so
        /// membership is tested before an add and each type appears in the list once.
        /// </summary>
        Dictionary<int, int> m_destinationFeatureTypePids;
        List<FeatureCatalog.FeatureTypesRow> m_destinationFeatureTypes;

        Dictionary<int, int> m_destinationSpatialAttributeTypePids;
        List<FeatureCatalog.AttributeTypesRow> m_destinationSpatialAttributeTypes;

        Dictionary<int, int> m_sourceFeatureTypePids;
        List<FeatureCatalog.FeatureTypesRow> m_sourceFeatureTypes;

        Dictionary<int, int> m_sourceSpatialAttributeTypePids;
        List<FeatureCatalog.AttributeTypesRow> m_sourceSpatialAttributeTypes;

        /// <summary>
        /// Set by InitControl and read by almost every method here, so InitControl must run before
        /// any grid event or ribbon click reaches the control.
        /// </summary>
        private Conversion m_conversion;

        public void InitControl(Conversion conversion)
        {
            // Stored first because PopulateSa2Sas reads the conversion set and both catalogs from
            // it.
            m_conversion = conversion;
            PopulateSa2Sas();
            // Applied after PopulateSa2Sas has added the columns, so the read-only setting covers
            // them.
            Common.GridReadOnly(gridSA2SAs, ReadOnly);            
            // Every ribbon item, including the expand/collapse and search items the designer
            // registers, is enabled only when ReadOnly is false.
            for (int i = 0; i < ribbonControl1.Items.Count; i++)
            {
                if (ribbonControl1.Items[i] != null)
                {
                    ribbonControl1.Items[i].Enabled = !ReadOnly;
                }
            }
        }

        private void CheckForDuplicates()
        {
            DataGridViewRow rowToSelect = null;
            // The adapter returns the number of equal rows; the loop then reads each row's EqualNo
            // after that call, so the marks shown come from this check.
            int equalRowCount = ConversionSetAdapter.Sa2SaCheckForDuplicateRows(m_conversion.ConversionSet);
            foreach (DataGridViewRow row in gridSA2SAs.Rows)
            {
                // The grid's placeholder new row has no bound table row and is skipped.
                if (!row.IsNewRow)
                {
                    var rowView = row.DataBoundItem as DataRowView;
                    // A row not bound to an SA2SAsRow ends the whole method at once, so no row is
                    // selected and no message box appears.
                    if (rowView == null) return;
                    var sa2SaRow = rowView.Row as ConversionSet.SA2SAsRow;
                    if (sa2SaRow == null) return;
                    // Only the first marked row in grid order is kept, so the cursor jumps to the
                    // topmost equal row.
                    if (sa2SaRow.EqualNo > 0 && rowToSelect == null)
                    {
                        rowToSelect = row;
                    }
                    // Color.Empty resets the row to the grid default, which clears red left by an
                    // earlier check on rows that are no longer equal.
                    row.DefaultCellStyle.ForeColor = sa2SaRow.EqualNo > 0 ? Color.Red : Color.Empty;
                }
            }
            // The column of the first displayed cell is reused, so the selection moves down to the
            // row while the same column stays in view.
            if (rowToSelect != null && gridSA2SAs.FirstDisplayedCell.ColumnIndex >= 0)
            {
                gridSA2SAs.CurrentCell = rowToSelect.Cells[gridSA2SAs.FirstDisplayedCell.ColumnIndex];
            }
            // A count of 0 shows the none-found message; any other count is formatted into the
            // message, for example 3 gives the text with 3 in its placeholder.
            if (equalRowCount == 0)
            {
                MessageBox.Show(Resources.SA2SAControl_CheckForDuplicates_None_equal_rows_are_found, Resources.SA2SAControl_CheckForDuplicates_Equal_Rows, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(string.Format(Resources.SA2SAControl_CheckForDuplicates_There_are_0_equal_row_s, equalRowCount), Resources.SA2SAControl_CheckForDuplicates_Equal_Rows, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


        private void CreateSpatialTableBasedOnF2F()
        {
            try
            {
                // A cell still being edited loses focus to the grid before the F2F rows change the
                // table.
                if (gridSA2SAs.IsCurrentCellInEditMode) gridSA2SAs.Focus();

                // Each F2F row runs InitSpatialAttribute with the conversion; the grid is then
                // rebuilt by PopulateSa2Sas, which also rebuilds the combo lists, so types
                // referenced by SA2SA rows these calls touch are present in the combos.
                foreach (ConversionSet.F2FRow row in m_conversion.ConversionSet.F2F)
                {
                    row.InitSpatialAttribute(m_conversion);
                }

                PopulateSa2Sas();
            }
            catch (Exception ex)
            {
                // Any exception from the loop or the rebuild is logged and shown to the user with
                // its full text appended to the message.
                m_Log.Debug("Error in Create Spatial Table Based On F2F!\n" + ex);
                MessageBox.Show(Resources.SA2SAControl_GetSpatialAttributes_Error_in_getting_All_Spatial_Attributes + ex, Resources.SA2SAControl_GetSpatialAttributes_Error, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The dialog result is ignored because the destination attribute combo in the shape grid
        /// reads this grid setting each time its editing control opens, so a new filter takes
        /// effect at the next edit.
        /// </summary>
        private void FilterDestinationShapeAttributes()
        {
            ConversionSet.GridSettingsRow gridSettingRow = m_conversion.ConversionSet.GridSettings.GetGridSetting(ConversionSet.GroupTypeEnum.SAShapeAttribute, m_conversion.ConversionSet.SAShapeAttribute.DestinationAttributeTypeIdColumn.ColumnName);
            FilterAttributeTypes frm = new FilterAttributeTypes(m_conversion.ConversionSet, gridSettingRow, m_conversion.DestinationFeatureCatalog);
            frm.ShowDialog();
        }

        /// <summary>
        /// Same pattern for the upper grid's destination spatial attribute column:
        /// SpatialAttributeComboBox reads the grid setting when the combo opens, so nothing is
        /// rebuilt here.
        /// </summary>
        private void FilterDestinationAttributes()
        {
            ConversionSet.GridSettingsRow gridSettingRow = m_conversion.ConversionSet.GridSettings.GetGridSetting(ConversionSet.GroupTypeEnum.Sa2Sa, m_conversion.ConversionSet.SA2SAs.DestinationSpatialAttributeTypeIdColumn.ColumnName);
            FilterAttributeTypes frm = new FilterAttributeTypes(m_conversion.ConversionSet, gridSettingRow, m_conversion.DestinationFeatureCatalog);
            frm.ShowDialog();
        }

        /// <summary>
        /// Feature filters differ from attribute filters: on OK the four type lists are rebuilt,
        /// because the feature combo columns take their items from those lists, and the rebuild
        /// reads the feature grid settings again.
        /// </summary>
        private void FilterDestinationFeatures()
        {
            ConversionSet.GridSettingsRow gridSettingRow = m_conversion.ConversionSet.GridSettings.GetGridSetting(ConversionSet.GroupTypeEnum.Sa2Sa, m_conversion.ConversionSet.SA2SAs.DestinationFeatureTypeIdColumn.ColumnName);
            FilterFeatureTypes frm = new FilterFeatureTypes(m_conversion.ConversionSet, gridSettingRow, m_conversion.DestinationFeatureCatalog);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                GetFeatureAndAttributeTypes();
            }
        }

        /// <summary>
        /// Source-side counterpart of FilterDestinationAttributes, using the source catalog; the
        /// filter applies when the next source attribute combo opens.
        /// </summary>
        private void FilterSourceAttributes()
        {
            ConversionSet.GridSettingsRow gridSettingRow = m_conversion.ConversionSet.GridSettings.GetGridSetting(ConversionSet.GroupTypeEnum.Sa2Sa, m_conversion.ConversionSet.SA2SAs.SourceSpatialAttributeTypeIdColumn.ColumnName);
            FilterAttributeTypes frm = new FilterAttributeTypes(m_conversion.ConversionSet, gridSettingRow, m_conversion.SourceFeatureCatalog);
            frm.ShowDialog();
        }

        private void FilterSourceFeatures()
        {

            // A pending cell edit is committed into the table first, so the rebuilt lists include
            // the type the user has just chosen.
            if (gridSA2SAs.IsCurrentCellInEditMode) gridSA2SAs.CommitEdit(DataGridViewDataErrorContexts.Commit);

            ConversionSet.GridSettingsRow gridSettingRow = m_conversion.ConversionSet.GridSettings.GetGridSetting(ConversionSet.GroupTypeEnum.Sa2Sa, m_conversion.ConversionSet.SA2SAs.SourceFeatureTypeIdColumn.ColumnName);
            FilterFeatureTypes frm = new FilterFeatureTypes(m_conversion.ConversionSet, gridSettingRow, m_conversion.SourceFeatureCatalog);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                GetFeatureAndAttributeTypes();
            }
        }

        /// <summary>
        /// Rebuilds the four type lists in place. They are filled in a fixed order: the pid -1
        /// rows, then the feature types from grid settings, then each type referenced by a live
        /// SA2SA row.
        /// </summary>
        private void GetFeatureAndAttributeTypes()
        {

            // One null test stands for all eight fields, because they are only ever created
            // together in this branch; later calls clear the same instances, so the combo columns
            // that hold them as DataSource keep their objects.
            if (m_sourceFeatureTypePids == null)
            {

                m_sourceFeatureTypePids = new Dictionary<int, int>();
                m_sourceFeatureTypes = new List<FeatureCatalog.FeatureTypesRow>();

                m_sourceSpatialAttributeTypePids = new Dictionary<int, int>();
                m_sourceSpatialAttributeTypes = new List<FeatureCatalog.AttributeTypesRow>();

                m_destinationFeatureTypePids = new Dictionary<int, int>();
                m_destinationFeatureTypes = new List<FeatureCatalog.FeatureTypesRow>();

                m_destinationSpatialAttributeTypePids = new Dictionary<int, int>();
                m_destinationSpatialAttributeTypes = new List<FeatureCatalog.AttributeTypesRow>();

            }
            else
            {
                m_sourceFeatureTypePids.Clear();
                m_sourceFeatureTypes.Clear();

                m_sourceSpatialAttributeTypePids.Clear();
                m_sourceSpatialAttributeTypes.Clear();

                m_destinationFeatureTypePids.Clear();
                m_destinationFeatureTypes.Clear();

                m_destinationSpatialAttributeTypePids.Clear();
                m_destinationSpatialAttributeTypes.Clear();
            }

            // The rows with pid -1 are looked up once in the source catalog and placed first in
            // all four lists, the destination lists included. RowsNew and gridSA2SAs_UserAddedRow
            // write -1 into the spatial attribute columns, so that value always has an item in the
            // combo.
            FeatureCatalog.AttributeTypesRow attributeTypesSpatialNameRow = m_conversion.SourceFeatureCatalog.AttributeTypes.FindByAttributeTypePid(-1);
            FeatureCatalog.FeatureTypesRow featureTypesSpatialNameRow = m_conversion.SourceFeatureCatalog.FeatureTypes.FindByFeatureTypePid(-1);

            m_sourceFeatureTypePids.Add(-1, -1);
            m_sourceFeatureTypes.Add(featureTypesSpatialNameRow);
            m_sourceSpatialAttributeTypePids.Add(-1, -1);
            m_sourceSpatialAttributeTypes.Add(attributeTypesSpatialNameRow);
            m_destinationFeatureTypePids.Add(-1, -1);
            m_destinationFeatureTypes.Add(featureTypesSpatialNameRow);
            m_destinationSpatialAttributeTypePids.Add(-1, -1);
            m_destinationSpatialAttributeTypes.Add(attributeTypesSpatialNameRow);

            // Feature types chosen in the grid settings for each feature column are added; the
            // dictionary is passed along with the list so the loop below finds them already
            // present.
            ConversionSetAdapter.AddDefaultFeatureTypes(m_conversion.ConversionSet.GridSettings.FindByGroupTypeColumnKey(ConversionSet.GroupTypeEnum.Sa2Sa, m_conversion.ConversionSet.SA2SAs.SourceFeatureTypeIdColumn.ColumnName), m_conversion.SourceFeatureCatalog, m_sourceFeatureTypes, m_sourceFeatureTypePids);
            ConversionSetAdapter.AddDefaultFeatureTypes(m_conversion.ConversionSet.GridSettings.FindByGroupTypeColumnKey(ConversionSet.GroupTypeEnum.Sa2Sa, m_conversion.ConversionSet.SA2SAs.DestinationFeatureTypeIdColumn.ColumnName), m_conversion.DestinationFeatureCatalog, m_destinationFeatureTypes, m_destinationFeatureTypePids);

            // Example: live rows with source feature ids 5, 5 and 7 add the rows for 5 and 7 once
            // each after the -1 row and the defaults; a second 5 is skipped by the dictionary
            // test.
            foreach (ConversionSet.SA2SAsRow row in m_conversion.ConversionSet.SA2SAs)
            {
                // Deleted rows stay in the table until changes are accepted, and reading their
                // fields throws DeletedRowInaccessibleException, so they are skipped.
                if ((row.RowState & DataRowState.Deleted) != 0) continue;
                if (!m_sourceFeatureTypePids.ContainsKey(row.SourceFeatureTypeId))
                {
                    FeatureCatalog.FeatureTypesRow attributeTypesRow = m_conversion.SourceFeatureCatalog.FeatureTypes.FindByFeatureTypePid(row.SourceFeatureTypeId);
                    m_sourceFeatureTypes.Add(attributeTypesRow);
                    m_sourceFeatureTypePids.Add(attributeTypesRow.FeatureTypePid, attributeTypesRow.FeatureTypePid);
                }
                if (!m_sourceSpatialAttributeTypePids.ContainsKey(row.SourceSpatialAttributeTypeId))
                {
                    FeatureCatalog.AttributeTypesRow attributeTypesRow = m_conversion.SourceFeatureCatalog.AttributeTypes.FindByAttributeTypePid(row.SourceSpatialAttributeTypeId);
                    m_sourceSpatialAttributeTypes.Add(attributeTypesRow);
                    m_sourceSpatialAttributeTypePids.Add(attributeTypesRow.AttributeTypePid, attributeTypesRow.AttributeTypePid);
                }
                if (!m_destinationFeatureTypePids.ContainsKey(row.DestinationFeatureTypeId))
                {
                    FeatureCatalog.FeatureTypesRow attributeTypesRow = m_conversion.DestinationFeatureCatalog.FeatureTypes.FindByFeatureTypePid(row.DestinationFeatureTypeId);
                    m_destinationFeatureTypes.Add(attributeTypesRow);
                    m_destinationFeatureTypePids.Add(attributeTypesRow.FeatureTypePid, attributeTypesRow.FeatureTypePid);
                }
                if (!m_destinationSpatialAttributeTypePids.ContainsKey(row.DestinationSpatialAttributeTypeId))
                {
                    FeatureCatalog.AttributeTypesRow attributeTypesRow = m_conversion.DestinationFeatureCatalog.AttributeTypes.FindByAttributeTypePid(row.DestinationSpatialAttributeTypeId);
                    m_destinationSpatialAttributeTypes.Add(attributeTypesRow);
                    m_destinationSpatialAttributeTypePids.Add(attributeTypesRow.AttributeTypePid, attributeTypesRow.AttributeTypePid);
                }
            }
        }

        /// <summary>
        /// Called by InitControl and after building from F2F rows; it replaces every column and the
        /// binding, so any column settings made on the grid elsewhere are lost.
        /// </summary>
        private void PopulateSa2Sas()
        {
            // With no conversion set the grid keeps whatever binding and columns it had.
            if (m_conversion.ConversionSet == null) return;
            // The grid is unbound before its columns are rebuilt, so no table rows are bound while
            // columns are replaced; the table is bound again only after all columns exist.
            gridSA2SAs.DataSource = null;
            Common.InitGrid(gridSA2SAs);
            GetFeatureAndAttributeTypes();

            // The id column is kept but hidden; gridSA2SAs_UserAddedRow writes new ids into it by
            // column name.
            Common.AddColumnText(gridSA2SAs, m_conversion.ConversionSet.SA2SAs.Sa2saIdColumn).Visible = false;

            // Each of the four id columns is a combo that shows the type name and stores the pid.
            // Programmatic sort mode keeps a header click from sorting by the pid;
            // gridSA2SAs_ColumnHeaderMouseClick sorts by the paired sort column instead.
            var columnTextSf = Common.AddColumnComboBox(gridSA2SAs, m_conversion.ConversionSet.SA2SAs.SourceFeatureTypeIdColumn, true);
            columnTextSf.HeaderText = Resources.Sa2SaControl_PopulateSa2Sas_Source_Feature;
            columnTextSf.SortMode = DataGridViewColumnSortMode.Programmatic;
            columnTextSf.DisplayMember = m_conversion.SourceFeatureCatalog.FeatureTypes.FeatureTypeNameColumn.ColumnName;
            columnTextSf.ValueMember = m_conversion.SourceFeatureCatalog.FeatureTypes.FeatureTypePidColumn.ColumnName;
            columnTextSf.DataSource = m_sourceFeatureTypes;

            // The sort column carries the table's sort column name, which the header-click handler
            // and the validating handlers use to find it; the validating handlers refresh its text
            // from the chosen type.
            Common.AddColumnText(gridSA2SAs, m_conversion.ConversionSet.SA2SAs.SourceFeatureTypeSortColumn.ColumnName, m_conversion.ConversionSet.SA2SAs.SourceFeatureTypeSortColumn.ColumnName, true, false, DataGridViewTriState.NotSet);

            var columnTextSa = Common.AddColumnComboBox(gridSA2SAs, m_conversion.ConversionSet.SA2SAs.SourceSpatialAttributeTypeIdColumn, true);
            columnTextSa.HeaderText = Resources.Sa2SaControl_PopulateSa2Sas_Source_Spatial_Attribute;
            columnTextSa.SortMode = DataGridViewColumnSortMode.Programmatic;
            columnTextSa.DisplayMember = m_conversion.SourceFeatureCatalog.AttributeTypes.AttributeTypeNameColumn.ColumnName;
            columnTextSa.ValueMember = m_conversion.SourceFeatureCatalog.AttributeTypes.AttributeTypePidColumn.ColumnName;
            columnTextSa.DataSource = m_sourceSpatialAttributeTypes;

            Common.AddColumnText(gridSA2SAs, m_conversion.ConversionSet.SA2SAs.SourceSpatialAttributeTypeSortColumn.ColumnName, m_conversion.ConversionSet.SA2SAs.SourceSpatialAttributeTypeSortColumn.ColumnName, true, false, DataGridViewTriState.NotSet);

            // Destination combos pass false where source combos pass true to AddColumnComboBox;
            // otherwise the four columns are set up alike.
            var columnTextDf = Common.AddColumnComboBox(gridSA2SAs, m_conversion.ConversionSet.SA2SAs.DestinationFeatureTypeIdColumn, false);
            columnTextDf.HeaderText = Resources.Sa2SaControl_PopulateSa2Sas_Destination_Feature;
            columnTextDf.SortMode = DataGridViewColumnSortMode.Programmatic;
            columnTextDf.DisplayMember = m_conversion.DestinationFeatureCatalog.FeatureTypes.FeatureTypeNameColumn.ColumnName;
            columnTextDf.ValueMember = m_conversion.DestinationFeatureCatalog.FeatureTypes.FeatureTypePidColumn.ColumnName;
            columnTextDf.DataSource = m_destinationFeatureTypes;

            Common.AddColumnText(gridSA2SAs, m_conversion.ConversionSet.SA2SAs.DestinationFeatureTypeSortColumn.ColumnName, m_conversion.ConversionSet.SA2SAs.DestinationFeatureTypeSortColumn.ColumnName, true, false, DataGridViewTriState.NotSet);

            var columnTextDa = Common.AddColumnComboBox(gridSA2SAs, m_conversion.ConversionSet.SA2SAs.DestinationSpatialAttributeTypeIdColumn, false);
            columnTextDa.HeaderText = Resources.Sa2SaControl_PopulateSa2Sas_Destination_Spatial_Attribute;
            columnTextDa.SortMode = DataGridViewColumnSortMode.Programmatic;
            columnTextDa.DisplayMember = m_conversion.DestinationFeatureCatalog.AttributeTypes.AttributeTypeNameColumn.ColumnName;
            columnTextDa.ValueMember = m_conversion.DestinationFeatureCatalog.AttributeTypes.AttributeTypePidColumn.ColumnName;
            columnTextDa.DataSource = m_destinationSpatialAttributeTypes;

            Common.AddColumnText(gridSA2SAs, m_conversion.ConversionSet.SA2SAs.DestinationSpatialAttributeTypeSortColumn.ColumnName, m_conversion.ConversionSet.SA2SAs.DestinationSpatialAttributeTypeSortColumn.ColumnName, true, false, DataGridViewTriState.NotSet);

            gridSA2SAs.DataSource = m_conversion.ConversionSet.SA2SAs;
            // Widths are first fitted to all cell contents, then Fill mode stretches the columns
            // across the grid width.
            gridSA2SAs.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            gridSA2SAs.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // The label is refreshed last, after the table is bound, so it counts the new rows.
            UpdateRowCount();
        }

        private void PopulateShapeAttributes()
        {
            var currentRow = gridSA2SAs.CurrentRow;
            // Set on each call so only the designer columns appear; they bind through
            // DataPropertyName to shape row properties.
            gridShapeAttributes.AutoGenerateColumns = false;

            // With no current SA2SA row the lower grid is emptied; a row that is not an SA2SAsRow
            // returns early and leaves the previous shape rows shown.
            if (currentRow == null)
            {
                gridShapeAttributes.DataSource = null;
                return;
            }
            var rowView = currentRow.DataBoundItem as DataRowView;
            if (rowView == null) return;
            var row = rowView.Row as ConversionSet.SA2SAsRow;
            if (row == null) return;

            // InitShapeAttributes runs with the conversion set and both catalogs before the child
            // shape rows are read, and it runs again on every move of the current cell.
            row.InitShapeAttributes(m_conversion.ConversionSet, m_conversion.SourceFeatureCatalog, m_conversion.DestinationFeatureCatalog);

            // Bound as a list snapshot ordered by ShapeType; shape rows added to the table later
            // appear only when the current cell moves again.
            var rows = row.GetSAShapeAttributeRows().OrderBy(s=>s.ShapeType);
            gridShapeAttributes.DataSource = rows.ToList();

            // Read-only state and colors are set per cell, so each row is set up after binding.
            foreach(DataGridViewRow shapeRow in gridShapeAttributes.Rows)
            {
                UpdateShapeRow(shapeRow);
            }
        }

        /// <summary>
        /// Decides for one shape row which cells can be edited and how they look. Format and
        /// mapping buttons are locked at the start of every call and are unlocked only when the
        /// destination-attribute branch finds a use for them.
        /// </summary>
        private void UpdateShapeRow(DataGridViewRow row)
        {
            if (row == null) return;
            DataGridViewCell destinationAttributeCell = row.Cells[colDestinationAttribute.Index];
            DataGridViewCell destinationAttributeNameCell = row.Cells[colDestinationAttributeName.Index];
            DataGridViewCell defaultValueCell = row.Cells[colDefaultValue.Index];
            DataGridViewCell mappingCell = row.Cells[colMapping.Index];
            DataGridViewCell formatCell = row.Cells[colFormat.Index];

            var shapeRow = row.DataBoundItem as ConversionSet.SAShapeAttributeRow;
            
            if (shapeRow == null) return;

            // A row flagged as using a default value locks the destination attribute cell;
            // otherwise the cell becomes an editable combo.
            if(shapeRow.IsDestinationShapeDefaultValue)
            {
                Common.CellReadOnly(destinationAttributeCell, true); 
            }
            else
            {
                Common.CellComboBoxReadOnly(destinationAttributeCell, false, gridShapeAttributes);                
            }

            // The attribute name is editable only when IsDestinationAttributeNameValueList is
            // true.
            Common.CellReadOnly(destinationAttributeNameCell, !shapeRow.IsDestinationAttributeNameValueList);                

            Common.CellReadOnly(formatCell, true);
            Common.CellReadOnly(mappingCell, true);

            // A destination-attribute row locks the default value cell and may unlock mapping and
            // format; any other row gets an editable default value.
            if (shapeRow.IsDestinationAttribute)
            {
                Common.CellReadOnly(defaultValueCell, true);
                if (shapeRow.ShapeAttributeType != null)
                {
                    // Mapping is offered only when the shape attribute type has enum rows; the
                    // button is light green when mapping values exist and window-colored when
                    // there are none.
                    if (shapeRow.ShapeAttributeType.GetEnumsRows().Length > 0)
                    {
                        Common.CellReadOnly(mappingCell, false);
                        mappingCell.Style.BackColor = shapeRow.MappingValues.Count > 0 ? Color.LightGreen : Color.FromKnownColor(KnownColor.Window);
                    }

                    var destAttRow = shapeRow.GetDestinationAttributeType(m_conversion.DestinationFeatureCatalog);
                    if (destAttRow != null)
                    {
                        // Format is offered only when Format.ConversionType finds a conversion
                        // between the shape and destination attribute types; light green marks a
                        // stored format string.
                        if (Format.ConversionType(shapeRow.ShapeAttributeType, destAttRow) == Format.ConversionFormat.Undefined)
                        {
                            Common.CellReadOnly(formatCell, true);
                        }
                        else
                        {
                            Common.CellReadOnly(formatCell, false);
                            formatCell.Style.BackColor = String.IsNullOrEmpty(shapeRow.Format) ? Color.FromKnownColor(KnownColor.Window) : Color.LightGreen;
                        }
                    }
                }
            }
            else
            {
                // Without a shape attribute type the default value is a plain editable cell.
                if (shapeRow.ShapeAttributeType == null)
                {
                    Common.CellReadOnly(defaultValueCell, false);
                }
                else
                {

                    var enumRows = shapeRow.ShapeAttributeType.GetEnumsRows();
                    // Enum-typed defaults get a combo whose first item shows a blank and has an
                    // empty key, followed by the enum rows, so the default can be chosen or left
                    // empty.
                    if (enumRows.Length > 0)
                    {
                        Common.CellComboBoxReadOnly(defaultValueCell, false, gridShapeAttributes);
                        var defaultValueComboBoxCell = row.Cells[colDefaultValue.Index] as DataGridViewComboBoxCell;
                        if (defaultValueComboBoxCell != null)
                        {
                            defaultValueComboBoxCell.Items.Clear();
                            defaultValueComboBoxCell.DisplayMember = "Value";
                            defaultValueComboBoxCell.ValueMember = "key";
                            defaultValueComboBoxCell.Items.Add(new Common.ComboItemString(String.Empty, " "));
                            defaultValueComboBoxCell.Items.AddRange(enumRows);
                        }
                    }
                    else
                    {
                        Common.CellReadOnly(defaultValueCell, false);
                        // Integer and double defaults are right-aligned; other types keep the grid
                        // alignment.
                        if(shapeRow.ShapeAttributeType.AttributeTypeEnum == FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.INTEGER || shapeRow.ShapeAttributeType.AttributeTypeEnum == FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.DOUBLE)
                        {
                            defaultValueCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                        }
                    }
                }
            }
        }

        private void RowsNew()
        {
            // A cell still being edited loses focus to the grid before the new row is added to the
            // table.
            if (gridSA2SAs.IsCurrentCellInEditMode) gridSA2SAs.Focus();
            // The new id starts at the row count and counts up until no row has it. Example: ids
            // 0, 1 and 3 give a count of 3; 3 is taken, so the new row gets 4.
            int id = m_conversion.ConversionSet.SA2SAs.Count;
            while (m_conversion.ConversionSet.SA2SAs.FindBySa2saId(id) != null)
            {
                id++;
            }
            ConversionSet.SA2SAsRow addRow = m_conversion.ConversionSet.SA2SAs.NewSA2SAsRow();
            addRow.Sa2saId = id;
            // -1 matches the item GetFeatureAndAttributeTypes puts first in both spatial attribute
            // lists, so the combos can show the value.
            addRow.SourceSpatialAttributeTypeId = -1;
            addRow.DestinationSpatialAttributeTypeId = -1;
            
            m_conversion.ConversionSet.SA2SAs.AddSA2SAsRow(addRow);
            // The new row is found by id among the grid rows and made current in its source
            // feature column, which also fires gridSA2SAs_CurrentCellChanged and loads its shape
            // rows.
            foreach (DataGridViewRow row in gridSA2SAs.Rows)
            {
                var rowView = row.DataBoundItem as DataRowView;
                if (rowView != null)
                {
                    var sa2SaRow = rowView.Row as ConversionSet.SA2SAsRow;
                    if (sa2SaRow != null && sa2SaRow.Sa2saId == addRow.Sa2saId)
                    {
                        gridSA2SAs.CurrentCell = row.Cells[m_conversion.ConversionSet.SA2SAs.SourceFeatureTypeIdColumn.ColumnName];
                        break;
                    }
                }
            }
        }

        private void RowsDelete()
        {
            // Nothing happens unless whole rows are selected; SelectedRows holds only fully
            // selected rows, not single cells.
            if (gridSA2SAs.Rows.Count <= 0) return;
            if (gridSA2SAs.SelectedRows.Count <= 0) return;
            try
            {
                SuspendLayout();
                string rows = String.Empty;
                // Ids of the selected bound rows are joined, for example 2, 5 and 9 become
                // "2,5,9", and used in a Select filter of the id column name followed by IN
                // (2,5,9).
                foreach (DataGridViewRow row in gridSA2SAs.SelectedRows)
                {
                    if (row.IsNewRow) continue;
                    var rowView = row.DataBoundItem as DataRowView;
                    if (rowView != null)
                    {
                        var rowFeatures = rowView.Row as ConversionSet.SA2SAsRow;
                        if (rowFeatures != null)
                        {
                            if (rows.Length > 0) rows += ",";
                            rows += rowFeatures.Sa2saId;
                        }
                    }
                }
                if (rows.Length > 0)
                {
                    var deleteRows = m_conversion.ConversionSet.SA2SAs.Select(m_conversion.ConversionSet.SA2SAs.Sa2saIdColumn.ColumnName + " IN (" + rows + ")") as ConversionSet.SA2SAsRow[];
                    if (deleteRows != null)
                    {
                        foreach (ConversionSet.SA2SAsRow deleteRow in deleteRows)
                        {
                            // Rows already deleted are skipped, because Delete on such a row
                            // throws.
                            if ((deleteRow.RowState & DataRowState.Deleted) != 0) continue;
                            deleteRow.Delete();
                        }
                    }
                }
            }
            catch
            {
                // Any failure stops deleting with only a debug log entry; rows deleted before it
                // stay deleted.
                m_Log.Debug("Error in SA2SA Row Delete!");
            }
            finally
            {
                ResumeLayout();
            }

            // Runs after the try block, so the count is refreshed even after a failure.
            UpdateRowCount();
        }

        private void RowDeleteAll()
        {
            if (gridSA2SAs.Rows.Count <= 0) return;
            // Rows are deleted only on Yes; any other answer leaves the table as it is.
            if (MessageBox.Show(Resources.Feature2FeatureControl_Feature2FeatureDeleteAll_Do_you_want_to_delete_all_rows, Resources.Feature2FeatureControl_Feature2FeatureDeleteAll_Delete, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            try
            {
                gridSA2SAs.Focus();
                SuspendLayout();
                // The grid is unbound during the loop and bound again afterwards, so it does not
                // react to each single deletion.
                gridSA2SAs.DataSource = null;
                // Runs from the last index down, because Delete on a row added since the last
                // AcceptChanges removes it from the collection at once, which would shift the
                // later indexes of a forward loop.
                for (int lpI = m_conversion.ConversionSet.SA2SAs.Count - 1; lpI >= 0; lpI--)
                {
                    ConversionSet.SA2SAsRow row = m_conversion.ConversionSet.SA2SAs[lpI];
                    if ((row.RowState & DataRowState.Deleted) != 0) continue;
                    row.Delete();
                }
                gridSA2SAs.DataSource = m_conversion.ConversionSet.SA2SAs;
                
            }
            catch
            {
                m_Log.Debug("Error in SA2SA Row Delete All!");
            }
            finally
            {
                ResumeLayout();
            }
            UpdateRowCount();
        }

        private void SpatialAttributeComboBox(ComboBox comboBox, int featureTypeId, int attributeTypeId, string columnName, FeatureCatalog featureCatalog)
        {
            // Looked up with FindByGroupTypeColumnKey for the column the combo edits; the adapter
            // below receives it together with the ids and catalog.
            ConversionSet.GridSettingsRow gridSettingRow = m_conversion.ConversionSet.GridSettings.FindByGroupTypeColumnKey(ConversionSet.GroupTypeEnum.Sa2Sa, columnName);
            comboBox.Tag = columnName;
            // The grid reuses its editing combo box across cells, so the handler is removed before
            // it is added to keep exactly one subscription; Tag tells the handler which column the
            // combo serves.
            comboBox.Validating -= comboBoxAttributeType_Validating;
            comboBox.Validating += comboBoxAttributeType_Validating;

            // The adapter fills the combo from the given catalog for the row's feature type, with
            // the row's current attribute id and the grid setting.
            ConversionSetAdapter.SpatialAttributeComboBox(comboBox, gridSettingRow, attributeTypeId, featureTypeId, featureCatalog);
        }

        private void UpdateRowCount()
        {
            // The count comes from the grid's rows rather than the table and is followed by a
            // localized suffix.
            lblRowCount.Text = gridSA2SAs.Rows.Count + Resources.SA2SAControl_UpdateRowCount_Rows;
        }

        void comboBoxAttributeType_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (gridSA2SAs.CurrentRow == null) return;
            var comboBox = sender as ComboBox;
            if (comboBox == null) return;
            if (comboBox.SelectedValue == null) return;
            var attributeRow = comboBox.SelectedItem as FeatureCatalog.AttributeTypesRow;
            if (attributeRow == null) return;
            if (comboBox.Tag == null) return;
            string columnName = comboBox.Tag.ToString();

            // The chosen type is added to that side's list if absent; the list is the combo
            // column's DataSource, and a combo cell value missing from its items raises DataError
            // when shown.
            if (columnName == m_conversion.ConversionSet.SA2SAs.SourceSpatialAttributeTypeIdColumn.ColumnName)
            {
                if (!m_sourceSpatialAttributeTypePids.ContainsKey(attributeRow.AttributeTypePid))
                {
                    m_sourceSpatialAttributeTypes.Add(attributeRow);
                    m_sourceSpatialAttributeTypePids.Add(attributeRow.AttributeTypePid, attributeRow.AttributeTypePid);
                }
                // The paired sort cell is refreshed from the chosen attribute type so header
                // sorting follows the new choice.
                Common.SortCellAttributeTypeUpdate(gridSA2SAs.CurrentRow.Cells[m_conversion.ConversionSet.SA2SAs.SourceSpatialAttributeTypeSortColumn.ColumnName], attributeRow);
            }
            else if (columnName == m_conversion.ConversionSet.SA2SAs.DestinationSpatialAttributeTypeIdColumn.ColumnName)
            {
                if (!m_destinationSpatialAttributeTypePids.ContainsKey(attributeRow.AttributeTypePid))
                {
                    m_destinationSpatialAttributeTypes.Add(attributeRow);
                    m_destinationSpatialAttributeTypePids.Add(attributeRow.AttributeTypePid, attributeRow.AttributeTypePid);
                }
                Common.SortCellAttributeTypeUpdate(gridSA2SAs.CurrentRow.Cells[m_conversion.ConversionSet.SA2SAs.DestinationSpatialAttributeTypeSortColumn.ColumnName], attributeRow); 
            }
        }

        void comboBoxFeatureType_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (gridSA2SAs.CurrentRow == null) return;
            var comboBox = sender as ComboBox;
            if (comboBox == null) return;
            if (comboBox.SelectedValue == null) return;
            var featureRow = comboBox.SelectedItem as FeatureCatalog.FeatureTypesRow;
            if (featureRow == null) return;
            if (comboBox.Tag == null) return;
            string columnName = comboBox.Tag.ToString();

            // Feature choices only refresh the paired sort cell; the feature lists are not
            // extended here and change only when the lists are rebuilt.
            if (columnName == m_conversion.ConversionSet.SA2SAs.SourceFeatureTypeIdColumn.ColumnName)
            {
                Common.SortCellFeatureTypeUpdate(gridSA2SAs.CurrentRow.Cells[m_conversion.ConversionSet.SA2SAs.SourceFeatureTypeSortColumn.ColumnName], featureRow);
            }
            else if (columnName == m_conversion.ConversionSet.SA2SAs.DestinationFeatureTypeIdColumn.ColumnName)
            {
                Common.SortCellFeatureTypeUpdate(gridSA2SAs.CurrentRow.Cells[m_conversion.ConversionSet.SA2SAs.DestinationFeatureTypeSortColumn.ColumnName], featureRow); 
            }


        }

        private void gridSA2SAs_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicks on the row-header column carry a negative index and are ignored.
            if (e.ColumnIndex < 0) return;
            var column = gridSA2SAs.Columns[e.ColumnIndex];
            DataGridViewColumn sortColumn = null;
            // Each id combo column sorts by its paired sort column; clicks on any other header do
            // nothing here.
            if (column.Name == m_conversion.ConversionSet.SA2SAs.SourceFeatureTypeIdColumn.ColumnName)
            {
                sortColumn = gridSA2SAs.Columns[m_conversion.ConversionSet.SA2SAs.SourceFeatureTypeSortColumn.ColumnName];
            }
            else if (column.Name == m_conversion.ConversionSet.SA2SAs.SourceSpatialAttributeTypeIdColumn.ColumnName)
            {
                sortColumn = gridSA2SAs.Columns[m_conversion.ConversionSet.SA2SAs.SourceSpatialAttributeTypeSortColumn.ColumnName];
            }
            else if (column.Name == m_conversion.ConversionSet.SA2SAs.DestinationFeatureTypeIdColumn.ColumnName)
            {
                sortColumn = gridSA2SAs.Columns[m_conversion.ConversionSet.SA2SAs.DestinationFeatureTypeSortColumn.ColumnName];
            }
            else if (column.Name == m_conversion.ConversionSet.SA2SAs.DestinationSpatialAttributeTypeIdColumn.ColumnName)
            {
                sortColumn = gridSA2SAs.Columns[m_conversion.ConversionSet.SA2SAs.DestinationSpatialAttributeTypeSortColumn.ColumnName];
            }

            if (sortColumn != null)
            {
                Common.GridSort(column, sortColumn, gridSA2SAs);
            }
        }

        private void gridSA2SAs_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            //do nothing so as to prevent exceptions in the framework code when the users type invalid values in the cells.
        }

        private void gridSA2SAs_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (m_conversion.ConversionSet == null) return;
            if (gridSA2SAs.CurrentRow == null) return;
            if (gridSA2SAs.CurrentCell == null) return;

            var column = gridSA2SAs.Columns[gridSA2SAs.CurrentCell.ColumnIndex];
            
            var comboBox = e.Control as ComboBox;
            if (comboBox == null) return;
            var rowView = gridSA2SAs.CurrentRow.DataBoundItem as DataRowView;
            if (rowView == null) return;
            var row = rowView.Row as ConversionSet.SA2SAsRow;
            if (row == null) return;

            // Feature combos only get the validating hook that updates sort cells; their items
            // come from the column DataSource.
            if (column.Name == m_conversion.ConversionSet.SA2SAs.SourceFeatureTypeIdColumn.ColumnName || column.Name == m_conversion.ConversionSet.SA2SAs.DestinationFeatureTypeIdColumn.ColumnName)
            {
                comboBox.Tag = column.Name;
                comboBox.Validating -= comboBoxFeatureType_Validating;
                comboBox.Validating += comboBoxFeatureType_Validating;
            }

            else if (column.Name == m_conversion.ConversionSet.SA2SAs.SourceSpatialAttributeTypeIdColumn.ColumnName)
            {
                // The attribute combo is filled for the feature type on the same side of the
                // current row: source attributes from the source feature type and source catalog,
                // destination attributes from the destination ones.
                var featureTypeId = row.SourceFeatureTypeId;
                SpatialAttributeComboBox(comboBox, featureTypeId, row.SourceSpatialAttributeTypeId, column.Name, m_conversion.SourceFeatureCatalog);
            }
            else if (column.Name == m_conversion.ConversionSet.SA2SAs.DestinationSpatialAttributeTypeIdColumn.ColumnName)
            {
                var featureTypeId = row.DestinationFeatureTypeId;
                SpatialAttributeComboBox(comboBox, featureTypeId, row.DestinationSpatialAttributeTypeId, column.Name, m_conversion.DestinationFeatureCatalog);
            }
        }

        private void gridSA2SAs_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            if (gridSA2SAs.CurrentRow == null) return;
            var addedRow = gridSA2SAs.CurrentRow;
            // Same id rule as RowsNew: the row count upward to the first unused id.
            int id = m_conversion.ConversionSet.SA2SAs.Count;
            while (m_conversion.ConversionSet.SA2SAs.FindBySa2saId(id) != null)
            {
                id++;
            }
            // Values are written through the grid cells by the column names PopulateSa2Sas gave
            // them; both spatial ids get -1, as in RowsNew.
            addedRow.Cells[m_conversion.ConversionSet.SA2SAs.Sa2saIdColumn.ColumnName].Value = id;
            addedRow.Cells[m_conversion.ConversionSet.SA2SAs.SourceSpatialAttributeTypeIdColumn.ColumnName].Value = -1;
            addedRow.Cells[m_conversion.ConversionSet.SA2SAs.DestinationSpatialAttributeTypeIdColumn.ColumnName].Value = -1;
            UpdateRowCount();
        }

        private void btnRowNew_Activate(object sender, EventArgs e)
        {
            RowsNew();
        }

        private void btnRowDelete_Activate(object sender, EventArgs e)
        {
            RowsDelete();
        }

        private void btnRowDeleteAll_Activate(object sender, EventArgs e)
        {
            RowDeleteAll();
        }

        private void btnSourceFeatures_Activate(object sender, EventArgs e)
        {
            FilterSourceFeatures();
        }

        private void btnSourceAttributes_Activate(object sender, EventArgs e)
        {
            FilterSourceAttributes();
        }

        private void btnDestinationFeatures_Activate(object sender, EventArgs e)
        {
            FilterDestinationFeatures();
        }

        private void btnDestinationAttributes_Activate(object sender, EventArgs e)
        {
            FilterDestinationAttributes();
        }

        private void btnDuplicates_Activate(object sender, EventArgs e)
        {
            CheckForDuplicates();
        }

        private void btnMatchSpatialAttributes_Activate(object sender, EventArgs e)
        {
            CreateSpatialTableBasedOnF2F();
        }

        private void gridSA2SAs_CurrentCellChanged(object sender, EventArgs e)
        {
            // Fires for every move of the current cell, also within the same row, so shape rows
            // are reinitialized and rebound each time.
            PopulateShapeAttributes();
        }

        private void gridShapeAttributes_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (gridShapeAttributes.CurrentRow == null) return;
            if (gridShapeAttributes.CurrentCell == null) return;
            if (gridSA2SAs.CurrentRow == null) return;

            var combobox = e.Control as ComboBox;
            if (combobox == null) return;

            var shapeRow = gridShapeAttributes.CurrentRow.DataBoundItem as ConversionSet.SAShapeAttributeRow;
            if (shapeRow == null) return;
            var rowView = gridSA2SAs.CurrentRow.DataBoundItem as DataRowView;
            if (rowView == null) return;
            var row = rowView.Row as ConversionSet.SA2SAsRow;
            if (row == null) return;

            // Only the destination attribute column gets the custom item list; other combos keep
            // their cell items.
            if (gridShapeAttributes.CurrentCell.ColumnIndex != colDestinationAttribute.Index) return;

        
            ConversionSet.GridSettingsRow gridSettingRow = m_conversion.ConversionSet.GridSettings.FindByGroupTypeColumnKey(ConversionSet.GroupTypeEnum.SAShapeAttribute, m_conversion.ConversionSet.SAShapeAttribute.DestinationAttributeTypeIdColumn.ColumnName);
            
            // Tag holds the DestinationAttributeType column name, which
            // comboBoxShapeAttributeType_Validating checks before writing anything.
            combobox.Tag = m_conversion.ConversionSet.SAShapeAttribute.DestinationAttributeTypeColumn.ColumnName;
            combobox.Validating -= comboBoxShapeAttributeType_Validating;
            combobox.Validating += comboBoxShapeAttributeType_Validating;

            // Sorting is turned off so the items stay in the order the adapter returns them.
            combobox.Sorted = false;

            // Items are built for the current SA2SA row's destination feature type, the shape
            // row's current attribute id and the grid setting, from the destination catalog.
            var attributeComboItems = ConversionSetAdapter.GetAttributeComboItems(row.DestinationFeatureTypeId, shapeRow.DestinationAttributeTypeId, gridSettingRow, m_conversion.DestinationFeatureCatalog, false, false);
            combobox.DataSource = attributeComboItems;

            // An item is preselected only when all five id parts match the shape row, so items
            // sharing the first id but differing in a later part are told apart.
            foreach (ConversionSetAdapter.AttributeComboItem item in attributeComboItems)
            {
                if (item.Id == shapeRow.DestinationAttributeTypeId && item.Id2 == shapeRow.DestinationAttributeType2Id && item.Id3 == shapeRow.DestinationAttributeType3Id && item.Id4 == shapeRow.DestinationAttributeType4Id && item.Id5 == shapeRow.DestinationAttributeType5Id)
                {
                    combobox.SelectedItem = item;
                    break;
                }
            }
        }

        void comboBoxShapeAttributeType_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox == null) return;
            if (comboBox.SelectedValue == null) return;
            if (comboBox.Tag == null) return;
            if (gridShapeAttributes.CurrentRow == null) return;
            if (gridShapeAttributes.CurrentCell == null) return;
            var attributeComboItem = comboBox.SelectedItem as ConversionSetAdapter.AttributeComboItem;
            if (attributeComboItem == null) return;

            string columnName = comboBox.Tag.ToString();

            var attributeRow = gridShapeAttributes.CurrentRow.DataBoundItem as ConversionSet.SAShapeAttributeRow;
            if (attributeRow == null) return;
            if (columnName == m_conversion.ConversionSet.SAShapeAttribute.DestinationAttributeTypeColumn.ColumnName)
            {
                // All five id parts are copied from the chosen item into the shape row, then the
                // cell shows the item's full name.
                attributeRow.DestinationAttributeTypeId = attributeComboItem.Id;
                attributeRow.DestinationAttributeType2Id = attributeComboItem.Id2;
                attributeRow.DestinationAttributeType3Id = attributeComboItem.Id3;
                attributeRow.DestinationAttributeType4Id = attributeComboItem.Id4;
                attributeRow.DestinationAttributeType5Id = attributeComboItem.Id5;

                gridShapeAttributes.CurrentCell.Value = attributeComboItem.AttributeFullName;

                // SetModified throws unless the row is Unchanged, so it is called only then; it
                // marks the parent SA2SA row as changed, since edits to its shape rows leave its
                // own state untouched.
                if (attributeRow.SA2SAsRow.RowState == DataRowState.Unchanged) attributeRow.SA2SAsRow.SetModified();

                // A new destination attribute can unlock or lock mapping and format, so the row's
                // cells are set up again.
                UpdateShapeRow(gridShapeAttributes.CurrentRow);
                
            }
        }

        private void btnDestinationShapeAttributeTypes_Activate(object sender, EventArgs e)
        {
            FilterDestinationShapeAttributes();
        }

	    /// <summary>
	    /// The ribbon handlers below, wired in the designer, call the same row and filter actions.
	    /// </summary>
	    private void barButtonItem_NewRule_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
	    {
		    RowsNew();
	    }

	    private void barButtonItem_DeleteRule_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
	    {
		    RowsDelete();
	    }

	    private void barButtonItem_DeleteAllRules_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
	    {
		    RowDeleteAll();
	    }

	    private void barButtonItem_CheckForDuplicates_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
	    {
		    CheckForDuplicates();
	    }

	    private void barButtonItem_SourceFeatures_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
	    {
		    FilterSourceFeatures();
	    }

	    private void barButtonItem_SourceAttributes_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
	    {
		    FilterSourceAttributes();
	    }

	    private void barButtonItem_DestinationFeatures_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
	    {
		    FilterDestinationFeatures();
	    }

	    private void barButtonItem_DestinationAttributes_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
	    {
		    FilterDestinationAttributes();
	    }

	    private void barButtonItem_DestinationShapeAttributes_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
	    {
		    FilterDestinationShapeAttributes();
	    }

	    private void barButtonItem_MatchStatialAttributes_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
	    {
		    CreateSpatialTableBasedOnF2F();
	    }

		/// <summary>
		/// Empty handler: data errors in the shape grid are swallowed, so DataGridView shows no
		/// error dialog of its own.
		/// </summary>
		private void gridShapeAttributes_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{

		}

		private void gridShapeAttributes_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// Only the destination attribute column is handled, and only when its cell is editable
			// and a combo cell.
			if (e.ColumnIndex != colDestinationAttribute.Index) return;
			var cell = gridShapeAttributes[e.ColumnIndex, e.RowIndex];
			if (cell.ReadOnly) return;
			// The formatted text the user picked or typed is the value to keep.
			var repositoryValue = e.FormattedValue.ToString();

			var comboCell = cell as DataGridViewComboBoxCell;
			if (comboCell == null) return;

			// A combo cell whose value is missing from Items raises DataError, so the text is
			// added first; a dirty cell is then committed.
			if (!comboCell.Items.Contains(repositoryValue))
			{
				comboCell.Items.Add(repositoryValue);

				if (gridShapeAttributes.IsCurrentCellDirty)
					gridShapeAttributes.CommitEdit(DataGridViewDataErrorContexts.Commit);

			}

			comboCell.Value = repositoryValue;
		}

		private void gridShapeAttributes_CellValidated(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0) return;
			// Only the name and default value columns are handled here; the destination attribute
			// column is written by comboBoxShapeAttributeType_Validating.
			if (e.ColumnIndex != colDestinationAttributeName.Index && e.ColumnIndex != colDefaultValue.Index) return;
			if (gridShapeAttributes[e.ColumnIndex, e.RowIndex].ReadOnly) return;
			var rowFeature = gridShapeAttributes.Rows[e.RowIndex].DataBoundItem as ConversionSet.SAShapeAttributeRow;
			if (rowFeature == null) return;
			// Same Unchanged guard as for attribute choices: SetModified is valid only on an
			// Unchanged row, and it flags the parent SA2SA row.
			if (rowFeature.SA2SAsRow.RowState == DataRowState.Unchanged) rowFeature.SA2SAsRow.SetModified();

			UpdateShapeRow(gridShapeAttributes.CurrentRow);
		}

		private void gridShapeAttributes_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0) return;
			if (gridShapeAttributes.CurrentRow == null) return;
			if (gridSA2SAs.CurrentRow == null) return;

			// Only the format and mapping button columns react, and only when UpdateShapeRow has
			// left the cell editable.
			if (e.ColumnIndex != colMapping.Index && e.ColumnIndex != colFormat.Index) return;
			var cell = gridShapeAttributes[e.ColumnIndex, e.RowIndex];
			if (cell == null) return;
			if (cell.ReadOnly) return;
			var shapeRow = gridShapeAttributes.Rows[e.RowIndex].DataBoundItem as ConversionSet.SAShapeAttributeRow;
			if (shapeRow == null) return;
			if (shapeRow.ShapeAttributeType == null) return;


			var rowView = gridSA2SAs.CurrentRow.DataBoundItem as DataRowView;
			if (rowView == null) return;
			var sa2SaRow = rowView.Row as ConversionSet.SA2SAsRow;
			if (sa2SaRow == null) return;

			var destinationAttributeRow = shapeRow.GetDestinationAttributeType(m_conversion.DestinationFeatureCatalog);
			// Without a destination attribute type neither editor can run, so the click does
			// nothing.
			if (destinationAttributeRow == null) return;

			if (e.ColumnIndex == colMapping.Index)
			{
				// The mapping editor is constructed with the shape row and the destination
				// attribute type; the instance is not stored.
				new Sa2SaMapping(shapeRow, destinationAttributeRow);
			}
			else
			{
				var format = shapeRow.Format;
				// Format.ShowFormat receives the current format string and returns the one stored
				// back on the shape row; RefreshEdit then redraws the edited cell.
				format = Format.ShowFormat(format, null, shapeRow.ShapeAttributeType, m_conversion.SourceModel, destinationAttributeRow, DestinationValueType.Value, DestinationValueType.Value);
				shapeRow.Format = format;
				gridShapeAttributes.RefreshEdit();
			}

			// The parent SA2SA row is marked modified whenever either editor was opened, whether
			// or not a value changed.
			if (sa2SaRow.RowState == DataRowState.Unchanged) sa2SaRow.SetModified();

			// The row is set up again so the button turns light green or back to window color
			// after the new mapping or format.
			UpdateShapeRow(gridShapeAttributes.CurrentRow);
		}
    }
}
