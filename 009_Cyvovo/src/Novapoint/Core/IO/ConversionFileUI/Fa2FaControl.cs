/*
 * Edits the attribute-to-attribute conversion rules held in the FA2FAs table of a Conversion's
 * ConversionSet, through a DataGridView and a ribbon of commands. InitControl has to run first: it
 * stores the conversion, resets the static name and value caches, and calls PopulateFa2Fas, which
 * builds the columns, fills the feature type combo lists and binds the table. UpdateRowValue works
 * out each cell's read-only state and colour from its bound row, so every handler that changes
 * data, sorts or rebinds calls it again for the lines it touched. The grid's editing events fill
 * the shared combo editor on demand and write the chosen ids back into the row. Cell clicks open
 * the value, format and mapping editors, and the ribbon runs add, delete, duplicate check and
 * filter dialogs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    /// <summary>
    /// A UserControl whose data is m_conversion's FA2FAs table and whose view state is the grid.
    /// Most handlers read m_conversion without checking it, so InitControl must have run before the
    /// grid raises events.
    /// </summary>
    public class Fa2FaControl : UserControl
    {
        /// <summary>
        /// Grid column name used for the mapping column. Unlike the other columns, it is not taken
        /// from the FA2FAs table. UpdateRowValue sets its cell text, and clicking it opens
        /// Fa2FaMapping.
        /// </summary>
        private const string COL_MAPPING = "ColMapping";
        /// <summary>
        /// Marker entry offered in the source attribute name combo when at least two names exist.
        /// When a cell is validated with this value, gridFA2FAs_CellValidated replaces the rule
        /// with one copy per known name.
        /// </summary>
        private const string INSERT_UNIQUE = "*";
        private const string COL_PRECONVERT = "PRECONVERT";
        /// <summary>
        /// Set of the PIDs already in m_sourceFeatureTypes, with each PID as both key and value.
        /// GetFeatureAndAttributeTypes uses it to add each feature type only once.
        /// </summary>
        private Dictionary<int, int> m_sourceFeatureTypePids;
        /// <summary>
        /// DataSource of the source feature type combo column. Position 0 holds the catalog row for
        /// PID -1, followed by the default types from the grid settings and then the types used by
        /// existing rules.
        /// </summary>
        private List<FeatureCatalog.FeatureTypesRow> m_sourceFeatureTypes;
        /// <summary>
        /// Destination counterpart of m_sourceFeatureTypePids, rebuilt together with it.
        /// </summary>
        private Dictionary<int, int> m_destinationFeatureTypePids;
        /// <summary>
        /// DataSource of the destination feature type combo column. It starts with the same PID -1
        /// row object that begins the source list.
        /// </summary>
        private List<FeatureCatalog.FeatureTypesRow> m_destinationFeatureTypes;
        /// <summary>
        /// Cache for GetAttributeNames, keyed by catalog id, feature type id and attribute type id.
        /// It is static, so all instances share it, and every InitControl call replaces it with an
        /// empty dictionary.
        /// </summary>
        private static Dictionary<string, List<string>> m_attributeNames;
        private Conversion m_conversion;
        /// <summary>
        /// Set by every CellValidating call and cleared at the end of CellValidated, so
        /// CellValidated only acts after a validation pass has run.
        /// </summary>
        private bool m_dirty;
        /// <summary>
        /// Stays false until InitControl completes, so CellValidated ignores the validation events
        /// raised while the grid is being built and bound.
        /// </summary>
        private bool m_populated;
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Read only in InitControl, where it locks the grid and enables or disables the ribbon
        /// items. It must therefore be set before InitControl is called, and changing it later does
        /// not update the grid.
        /// </summary>
        public bool ReadOnly { get; set; }

        public Fa2FaControl()
        {
            // Creates the child controls and wires the grid and ribbon events. No data is bound
            // until InitControl runs.
            InitializeComponent();
        }

        /// <summary>
        /// Initialize the Fa2Fa User Control
        /// </summary>
        /// <param name="conversion"></param>
        internal void InitControl(Conversion conversion)
        {
            // Both caches are static, so new dictionaries here drop the names and values read for
            // any earlier conversion, including those read by other instances of this control.
            m_attributeNames = new Dictionary<string, List<string>>();
            m_attributeValues = new Dictionary<string, List<string>>();

            // Stored before PopulateFa2Fas, which builds nothing when the conversion is null.
            m_conversion = conversion;

            PopulateFa2Fas();
            // Applied after population, so the lock covers the columns that PopulateFa2Fas has
            // just created.
            Common.GridReadOnly(gridFA2FAs, ReadOnly);
            // ReadOnly
            // Buttons
            for (int i = 0; i < ribbonControl1.Items.Count; i++)
            {
                // The ribbon's Items collection also holds its built-in expand/collapse and search
                // items, so those are toggled as well as the rule buttons.
                if (ribbonControl1.Items[i] != null)
                {
                    ribbonControl1.Items[i].Enabled = !ReadOnly;
                }
            }

            // From this point on, CellValidated does its work. Validation events raised during the
            // binding above are ignored.
            m_populated = true;
        }

       

        /// <summary>
        /// Cache for GetAttributeValues, keyed by catalog id, feature type id and every attribute
        /// type id, each joined with '|'. Like m_attributeNames, it is static, so all instances
        /// share it.
        /// </summary>
        private static Dictionary<string, List<string>> m_attributeValues;

        /// <summary>
        /// Populate Fa2Fa Grid
        /// </summary>
        private void PopulateFa2Fas()
        {
            // Without a conversion, the grid is left unbound and has no columns.
            if (m_conversion == null)
            {
                return;
            }

            // The grid is unbound before its columns are rebuilt, so no row is shown against a
            // half-built column set.
            gridFA2FAs.DataSource = null;

            Common.InitGrid(gridFA2FAs);

            // Fills the lists that the two feature type combo columns below use as DataSource, so
            // this call must come before those columns are created.
            GetFeatureAndAttributeTypes();

            Common.AddColumnText(gridFA2FAs, m_conversion.ConversionSet.FA2FAs.Fa2faIdColumn.ColumnName,
                m_conversion.ConversionSet.FA2FAs.Fa2faIdColumn.ColumnName, true, false, DataGridViewTriState.NotSet);

            // Source Feature
            var comboColumn = Common.AddColumnComboBox(gridFA2FAs, m_conversion.ConversionSet.FA2FAs.SourceFeatureTypeIdColumn, true);
            // Programmatic sort mode lets gridFA2FAs_ColumnHeaderMouseClick sort this column by
            // its text sort column instead of by PID.
            comboColumn.HeaderText = Properties.Resources.FA2FAControl_PopulateFa2Fas_Source_Feature_Type;
            comboColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            // Cells store the PID (ValueMember) and display the type name. The list therefore has
            // to contain the PID of every existing rule, which GetFeatureAndAttributeTypes
            // ensures.
            comboColumn.DisplayMember = m_conversion.SourceFeatureCatalog.FeatureTypes.FeatureTypeNameColumn.ColumnName;
            comboColumn.ValueMember = m_conversion.SourceFeatureCatalog.FeatureTypes.FeatureTypePidColumn.ColumnName;
            comboColumn.DataSource = m_sourceFeatureTypes;

            // Sort key for the source feature type. comboBoxFeatureType_Validating keeps it in
            // step with the combo through Common.SortCellFeatureTypeUpdate.
            Common.AddColumnText(gridFA2FAs, m_conversion.ConversionSet.FA2FAs.SourceFeatureTypeSortColumn.ColumnName,
                m_conversion.ConversionSet.FA2FAs.SourceFeatureTypeSortColumn.ColumnName, true, false, DataGridViewTriState.NotSet); // Hidden Sort Column

            // Attribute
            Common.AddColumnText(gridFA2FAs, m_conversion.ConversionSet.FA2FAs.SourceAttributeTypeColumn.ColumnName,
                Properties.Resources.FA2FAControl_PopulateFa2Fas_Attribute_Type, false, true, DataGridViewTriState.True); // Attribute Path
            // The source attribute name cell becomes a combo only for attribute types that have a
            // name value list. UpdateRowValue decides this for each row.
            Common.AddColumnText(gridFA2FAs, m_conversion.ConversionSet.FA2FAs.SourceAttributeNameColumn.ColumnName,
                Properties.Resources.FA2FAControl_PopulateFa2Fas_Name, false, true, DataGridViewTriState.True); // Atttribute Name

            // Destination Feature
            comboColumn = Common.AddColumnComboBox(gridFA2FAs, m_conversion.ConversionSet.FA2FAs.DestinationFeatureTypeIdColumn, false);
            // Built like the source combo, but from the destination catalog and
            // m_destinationFeatureTypes.
            comboColumn.HeaderText = Properties.Resources.FA2FAControl_PopulateFa2Fas_Destination_Feature_Type;
            comboColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            comboColumn.DisplayMember = m_conversion.DestinationFeatureCatalog.FeatureTypes.FeatureTypeNameColumn.ColumnName;
            comboColumn.ValueMember =  m_conversion.DestinationFeatureCatalog.FeatureTypes.FeatureTypePidColumn.ColumnName;
            comboColumn.DataSource = m_destinationFeatureTypes;

            // Sort key for the destination feature type, updated by the same validating handler as
            // the source sort key.
            Common.AddColumnText(gridFA2FAs, m_conversion.ConversionSet.FA2FAs.DestinationFeatureTypeSortColumn.ColumnName,
                m_conversion.ConversionSet.FA2FAs.DestinationFeatureTypeSortColumn.ColumnName, true, false, DataGridViewTriState.NotSet); // Hidden Sort Column

            // Attribute
            Common.AddColumnText(gridFA2FAs, m_conversion.ConversionSet.FA2FAs.DestinationAttributeTypeColumn.ColumnName,
                Properties.Resources.FA2FAControl_PopulateFa2Fas_Destination_Attribute_Type, false, true, DataGridViewTriState.False); // Attribute Path
            Common.AddColumnText(gridFA2FAs, m_conversion.ConversionSet.FA2FAs.DestinationAttributeNameColumn.ColumnName,
                Properties.Resources.FA2FAControl_PopulateFa2Fas_Destination_Name, false, true, DataGridViewTriState.False); // Atttribute Name

            // Fixed source value. The cell is not typed into; gridFA2FAs_CellClick edits it
            // through the EditAttributeValue dialog.
            Common.AddColumnText(gridFA2FAs, m_conversion.ConversionSet.FA2FAs.SourceAttributeValueColumn.ColumnName,
                Properties.Resources.Feature2FeatureControl_PopulateCurrentAttributes_ExtractValue, false, true, DataGridViewTriState.False);

            // Format
            Common.AddColumnText(gridFA2FAs, m_conversion.ConversionSet.FA2FAs.FormatColumn.ColumnName,
                Properties.Resources.FA2FAControl_PopulateFa2Fas_Format, false, true, DataGridViewTriState.False); // Format

            // Mapping
            Common.AddColumnText(gridFA2FAs, COL_MAPPING, Properties.Resources.FA2FAControl_PopulateFa2Fas_Mapping, false, true, DataGridViewTriState.NotSet); // Convert between Enumeration and Text

            // Plugin column. UpdateRowValue opens or locks it depending on whether a destination
            // attribute is chosen.
            Common.AddColumnText(gridFA2FAs, m_conversion.ConversionSet.FA2FAs.PluginColumn, false); // Plugin DLL

            // Bound only once every column exists. The rows that appear are then styled one by one
            // below.
            gridFA2FAs.DataSource = m_conversion.ConversionSet.FA2FAs;

            // Layout stays suspended while every line is styled and the columns are resized, so
            // the grid lays out once at ResumeLayout.
            gridFA2FAs.SuspendLayout();

            foreach (DataGridViewRow row in gridFA2FAs.Rows)
            {
                UpdateRowValue(row);
            }
            AutoSizeFa2FaGrid();

            gridFA2FAs.ResumeLayout();

            // The label shows Rows.Count. In a grid that lets users add rows, this count also
            // includes the blank new-row line.
            UpdateRowCount();
        }

        /// <summary>
        /// Sizes every column to its widest cell, then switches the grid to Fill mode so the
        /// columns stretch to its width. Any failure is logged at debug level and ignored, and
        /// layout is always resumed.
        /// </summary>
        private void AutoSizeFa2FaGrid()
        {
            try
            {
                this.gridFA2FAs.SuspendLayout();
                this.gridFA2FAs.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
                this.gridFA2FAs.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            }
            catch
            {
                m_Log.Debug("Error in Resize FA2FA Columns");
            }
            finally { this.gridFA2FAs.ResumeLayout(); }
        }

        /// <summary>
        /// Update Cell Values and Cell Readonly Status in a row
        /// </summary>
        /// <param name="row"></param>
        private void UpdateRowValue(DataGridViewRow row)
        {
            // Cells are found by column name, so every column added in PopulateFa2Fas must exist
            // before this method runs.
            var colSourceAttributeType = row.Cells[m_conversion.ConversionSet.FA2FAs.SourceAttributeTypeColumn.ColumnName];
            var colSourceAttributeName = row.Cells[m_conversion.ConversionSet.FA2FAs.SourceAttributeNameColumn.ColumnName];
            var colDestationFeatureType = row.Cells[m_conversion.ConversionSet.FA2FAs.DestinationFeatureTypeIdColumn.ColumnName];
            var colDestinationAttributeType = row.Cells[m_conversion.ConversionSet.FA2FAs.DestinationAttributeTypeColumn.ColumnName];
            var colDestinationAttributeName = row.Cells[m_conversion.ConversionSet.FA2FAs.DestinationAttributeNameColumn.ColumnName];
            var colSourceAttributeValue = row.Cells[m_conversion.ConversionSet.FA2FAs.SourceAttributeValueColumn.ColumnName];
            var colFormat = row.Cells[m_conversion.ConversionSet.FA2FAs.FormatColumn.ColumnName];
            var colMapping = row.Cells[COL_MAPPING];
            var colPlugin = row.Cells[m_conversion.ConversionSet.FA2FAs.PluginColumn.ColumnName];

            // The source attribute type combo is editable on every line, whether it is a new line
            // or a bound one.
            Common.CellComboBoxReadOnly(colSourceAttributeType, false, gridFA2FAs);

            // The blank new-row line has no data row yet. Of the cells set here, only the
            // destination feature type, the destination attribute type and the plugin are left
            // editable.
            if (row.IsNewRow)
            {
                Common.CellReadOnly(colSourceAttributeName, true);

                Common.CellReadOnly(colDestationFeatureType, false);
                Common.CellComboBoxReadOnly(colDestinationAttributeType, false, gridFA2FAs);
                Common.CellReadOnly(colDestinationAttributeName, true);

                Common.CellReadOnly(colSourceAttributeValue, true);

                Common.CellReadOnly(colFormat, true);

                Common.CellReadOnly(colMapping, true);

                Common.CellReadOnly(colPlugin, false);

                return;
            }

            // A line not bound to an FA2FAsRow keeps whatever state it already had.
            if (!(row.DataBoundItem is DataRowView data))
            {
                return;
            }

            if (!(data.Row is ConversionSet.FA2FAsRow dataRow))
            {
                return;
            }

            // CheckForDuplicates reads EqualNo after
            // ConversionSetAdapter.Fa2FaCheckForDuplicateRows runs. Any value above zero colours
            // the whole line red; zero or less resets it to the default colour.
            row.DefaultCellStyle.ForeColor = dataRow.EqualNo > 0 ? Color.Red : Color.Empty;

            // Source Feature
            if (dataRow.IsSourceAttributeTypeIdNull() || dataRow.SourceAttributeTypeId < 0)
            {
                // A missing or negative source attribute type id means no attribute is chosen, so
                // the name cell is locked.
                Common.CellReadOnly(colSourceAttributeName, true);
            }
            else
            {
                // The name becomes a pickable combo only when
                // ConversionSetAdapter.IsAttributeNameValueList accepts the type.
                // gridFA2FAs_EditingControlShowing fills its entries.
                if (ConversionSetAdapter.IsAttributeNameValueList(dataRow.SourceAttributeTypeId))
                {
                    Common.CellComboBoxReadOnly(colSourceAttributeName, false, gridFA2FAs);
                }
                else
                {
                    Common.CellReadOnly(colSourceAttributeName, true);
                }
            }

            // Destination Feature
            Common.CellReadOnly(colDestationFeatureType, false);

            // The destination attribute type stays editable only when the row's destination value
            // type is GEOMETRY_VALUE. Otherwise it is locked and painted in the button-face
            // colour.
            if (dataRow.DestinationShapeTypeEnum == DestinationValueType.GEOMETRY_VALUE)
            {
                Common.CellComboBoxReadOnly(colDestinationAttributeType, false, gridFA2FAs);
            }
            else
            {
                colDestinationAttributeType.ReadOnly = true;
                colDestinationAttributeType.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
            }

            // Plugin and destination attribute name are set together. A non-empty plugin keeps the
            // plugin open and locks the name. Without a plugin, a chosen destination attribute
            // locks the plugin and may open the name combo. With neither, the plugin is open and
            // the name is locked.
            if (dataRow.IsPluginNull() || dataRow.Plugin.Length <= 0)
            {
                if (dataRow.IsDestinationAttributeTypeIdNull() || dataRow.DestinationAttributeTypeId < 0)
                {
                    Common.CellReadOnly(colPlugin, false);
                    Common.CellReadOnly(colDestinationAttributeName, true);
                }
                else
                {
                    Common.CellReadOnly(colPlugin, true);
                    if (ConversionSetAdapter.IsAttributeNameValueList(dataRow.DestinationAttributeTypeId))
                    {
                        Common.CellComboBoxReadOnly(colDestinationAttributeName, false, gridFA2FAs);
                    }
                    else
                    {
                        Common.CellReadOnly(colDestinationAttributeName, true);
                    }
                }
            }
            else
            {
                Common.CellReadOnly(colPlugin, false);
                Common.CellReadOnly(colDestinationAttributeName, true);
            }

            // Resolves the catalog attribute type rows for both sides. If either one is missing,
            // the value and mapping cells are locked, and the format cell keeps its earlier state
            // unless a format is already stored.
            var rowSourceAttributeType = dataRow.SourceAttributeTypeRow(m_conversion.SourceFeatureCatalog);
            var rowDestinationAttributeType = dataRow.DestinationAttributeTypeRow(m_conversion.DestinationFeatureCatalog);

            if (rowSourceAttributeType == null || rowDestinationAttributeType == null)
            {
                Common.CellReadOnly(colSourceAttributeValue, true);

                Common.CellReadOnly(colMapping, true);
            }
            else
            {
                // Format is editable when Format.ConversionType defines a conversion between the
                // two types. If none is defined, it is editable only when either side is an
                // ExternalIdentifier.
                if (Format.ConversionType(rowSourceAttributeType, rowDestinationAttributeType) ==
                    Format.ConversionFormat.Undefined)
                {
                    if (rowSourceAttributeType.AttributeTypeEnum ==
                        FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.ExternalIdentifier
                        || rowDestinationAttributeType.AttributeTypeEnum ==
                        FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.ExternalIdentifier)
                    {
                        Common.CellReadOnly(colFormat, false);
                    }
                    else
                    {
                        Common.CellReadOnly(colFormat, true);
                    }
                }
                else
                {
                    Common.CellReadOnly(colFormat, false);
                }

                // A fixed source value can be entered only for ExternalIdentifier sources. A light
                // green background shows that a value is stored; otherwise the cell uses the
                // window colour.
                if (rowSourceAttributeType.AttributeTypeEnum ==
                    FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.ExternalIdentifier)
                {
                    Common.CellReadOnly(colSourceAttributeValue, false);
                    colSourceAttributeValue.Style.BackColor = string.IsNullOrEmpty(dataRow.SourceAttributeValue)
                        ? Color.FromKnownColor(KnownColor.Window)
                        : Color.LightGreen;
                }
                else
                {
                    Common.CellReadOnly(colSourceAttributeValue, true);
                }

                // Mapping opens when the destination is an ExternalIdentifier, or when the
                // destination is an Enumeration and the source is an Enumeration or
                // ExternalIdentifier. For example, Enumeration to ExternalIdentifier opens it, and
                // ExternalIdentifier to Enumeration opens it. A destination of any other type
                // locks it.
                if (((rowSourceAttributeType.AttributeTypeEnum ==
                    FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Enumeration ||
                    rowSourceAttributeType.AttributeTypeEnum ==
                    FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.ExternalIdentifier) &&
                    rowDestinationAttributeType.AttributeTypeEnum ==
                    FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Enumeration) ||
                    rowDestinationAttributeType.AttributeTypeEnum ==
                    FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.ExternalIdentifier)
                {
                    Common.CellReadOnly(colMapping, false);
                }
                else
                {
                    Common.CellReadOnly(colMapping, true);
                }

                // When the row has at least one mapping value, the mapping cell shows the
                // ValuesAdded resource text.
                if (dataRow.MappingValues.Count > 0)
                {
                    colMapping.Value = Properties.Resources.ValuesAdded;
                }
            }

            // A stored format is shown in light green. The check that follows always reopens the
            // format cell when a format is stored, overriding any lock set above, so the format
            // can still be changed.
            colFormat.Style.BackColor = !string.IsNullOrEmpty(dataRow.Format)
                ? Color.LightGreen
                : Color.FromKnownColor(KnownColor.Window);

            if (!string.IsNullOrEmpty(dataRow.Format))
            {
                Common.CellReadOnly(colFormat, false);
            }
        }

        /// <summary>
        /// Fill List of Feature and Attribute Types for Feature Type and Attribute Type columns
        /// </summary>
        private void GetFeatureAndAttributeTypes()
        {
            // Rebuilds all four collections as new objects. PopulateFa2Fas calls this, and so do
            // the feature filter methods once their dialog returns OK.
            m_sourceFeatureTypePids = new Dictionary<int, int>();
            m_sourceFeatureTypes = new List<FeatureCatalog.FeatureTypesRow>();
            m_destinationFeatureTypePids = new Dictionary<int, int>();
            m_destinationFeatureTypes = new List<FeatureCatalog.FeatureTypesRow>();

            // The source catalog's row for PID -1, the value this file uses for an unset id, goes
            // first in both lists. The -1 keys stop it from being added a second time.
            FeatureCatalog.FeatureTypesRow nullRow = m_conversion.SourceFeatureCatalog.FeatureTypes.FindByFeatureTypePid(-1);
            m_sourceFeatureTypePids.Add(-1, -1);
            m_sourceFeatureTypes.Add(nullRow);
            m_destinationFeatureTypePids.Add(-1, -1);
            m_destinationFeatureTypes.Add(nullRow);

            // Make sure Default Settings are added
            ConversionSetAdapter.AddDefaultFeatureTypes(m_conversion.ConversionSet.GridSettings.FindByGroupTypeColumnKey(
                ConversionSet.GroupTypeEnum.FA2FAs, m_conversion.ConversionSet.FA2FAs.SourceFeatureTypeIdColumn.ColumnName),
                m_conversion.SourceFeatureCatalog, m_sourceFeatureTypes, m_sourceFeatureTypePids);
            // Same step for the destination catalog, using the grid settings of the destination
            // feature type column.
            ConversionSetAdapter.AddDefaultFeatureTypes(m_conversion.ConversionSet.GridSettings.FindByGroupTypeColumnKey(
                ConversionSet.GroupTypeEnum.FA2FAs, m_conversion.ConversionSet.FA2FAs.DestinationFeatureTypeIdColumn.ColumnName),
                m_conversion.DestinationFeatureCatalog,
                m_destinationFeatureTypes, m_destinationFeatureTypePids);

            // Next, every feature type already used by a live rule is added, so the combo cells of
            // existing lines can display their value. For example, rules with source PIDs 12, 12
            // and 40 add 12 once and 40 once.
            foreach (ConversionSet.FA2FAsRow row in m_conversion.ConversionSet.FA2FAs)
            {
                // Deleted rows are skipped, because reading their current values throws
                // DeletedRowInaccessibleException.
                if ((row.RowState & DataRowState.Deleted) == DataRowState.Deleted)
                {
                    continue;
                }

                if (!row.IsSourceFeatureTypeIdNull())
                {
                    if (!m_sourceFeatureTypePids.ContainsKey(row.SourceFeatureTypeId))
                    {
                        // The catalog row is found by the rule's id, so its own FeatureTypePid,
                        // which is recorded as the key, equals that id.
                        FeatureCatalog.FeatureTypesRow sourceRow = m_conversion.SourceFeatureCatalog.FeatureTypes.FindByFeatureTypePid(row.SourceFeatureTypeId);

                        m_sourceFeatureTypes.Add(sourceRow);
                        m_sourceFeatureTypePids.Add(sourceRow.FeatureTypePid, sourceRow.FeatureTypePid);
                    }
                }

                if (!row.IsDestinationFeatureTypeIdNull())
                {
                    if (!m_destinationFeatureTypePids.ContainsKey(row.DestinationFeatureTypeId))
                    {
                        FeatureCatalog.FeatureTypesRow destinationRow =
                            m_conversion.DestinationFeatureCatalog.FeatureTypes.FindByFeatureTypePid(row.DestinationFeatureTypeId);

                        m_destinationFeatureTypes.Add(destinationRow);
                        m_destinationFeatureTypePids.Add(destinationRow.FeatureTypePid, destinationRow.FeatureTypePid);
                    }
                }
            }
        }

        /// <summary>
        /// Raised when the user starts a new rule in the grid's blank last line. This handler gives
        /// the rule an id and styles the lines involved.
        /// </summary>
        private void gridFA2FAs_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            if (gridFA2FAs.CurrentRow == null)
            {
                return;
            }

            var newRow = gridFA2FAs.CurrentRow;

            // Correct the ID
            int id = m_conversion.ConversionSet.FA2FAs.Count;
            // A free id is found by starting at the table's row count and counting up until
            // FindByFa2faId finds nothing. For example, with ids 0, 1 and 3, Count is 3; id 3 is
            // taken, so 4 is used.
            while (m_conversion.ConversionSet.FA2FAs.FindByFa2faId(id) != null)
            {
                id++;
            }

            // The id is written through the grid cell, so it reaches the data row behind the
            // current line.
            newRow.Cells[m_conversion.ConversionSet.FA2FAs.Fa2faIdColumn.ColumnName].Value = id;

            UpdateRowValue(newRow);

            // Refresh the current row (bug in datagridview when adding not first row)
            newRow = gridFA2FAs.Rows[gridFA2FAs.Rows.Count - 1];
            // After the add, the last grid line is the fresh blank new-row line, and it is styled
            // as a new row.
            UpdateRowValue(newRow);

            UpdateRowCount();
        }

        /// <summary>
        /// Deletes the rules behind every selected line. The blank new-row line is never deleted;
        /// it is only restyled afterwards.
        /// </summary>
        private void RowDelete()
        {
            if (gridFA2FAs.Rows.Count <= 0)
            {
                return;
            }

            if (gridFA2FAs.SelectedRows.Count <= 0)
            {
                return;
            }

            try
            {
                // Ids of the selected rules are joined into a comma list, such as "3,7,12", for a
                // DataTable.Select IN filter.
                string rowIDs = string.Empty;
                var isNewRow = false;
                foreach (DataGridViewRow row2 in gridFA2FAs.SelectedRows)
                {
                    if (row2.IsNewRow == true)
                    {
                        isNewRow = true;
                        continue;
                    }

                    if (!(row2.DataBoundItem is DataRowView data))
                    {
                        continue;
                    }

                    if (!(data.Row is ConversionSet.FA2FAsRow dataRow))
                    {
                        continue;
                    }

                    if (rowIDs.Length > 0)
                    {
                        rowIDs += ",";
                    }

                    rowIDs += dataRow.Fa2faId.ToString();
                }

                // Nothing is deleted when the only selected line was the new-row line or lines
                // without a bound rule.
                if (rowIDs.Length <= 0)
                {
                    return;
                }

                // The grid is unbound while rows are deleted and bound again afterwards.
                gridFA2FAs.DataSource = null;

                if (m_conversion.ConversionSet.FA2FAs
                        .Select(m_conversion.ConversionSet.FA2FAs.Fa2faIdColumn.ColumnName + " IN (" + rowIDs + ")") is
                    ConversionSet.FA2FAsRow[] foundrows)
                {
                    foreach (var foundRow in foundrows)
                    {
                        if ((foundRow.RowState & DataRowState.Deleted) != DataRowState.Deleted)
                        {
                            // Delete removes a row in the Added state from the table at once. Any
                            // other row stays in the table, marked Deleted.
                            foundRow.Delete();
                        }
                    }
                }

                gridFA2FAs.DataSource = m_conversion.ConversionSet.FA2FAs;
                // After rebinding, the new-row line is the last grid line, and it is restyled only
                // when it was part of the selection.
                if (isNewRow)
                {
                    UpdateRowValue(gridFA2FAs.Rows[gridFA2FAs.Rows.Count - 1]);
                }
            }
            catch
            {
                // Any failure is logged at debug level. The row count label is still refreshed
                // afterwards.
                m_Log.Debug("Error in FA2FA Row Delete");
            }

            UpdateRowCount();
        }

        /// <summary>
        /// Adds an empty rule straight to the table, then finds its grid line by id, styles it and
        /// places the current cell on its source feature type.
        /// </summary>
        private void RowAdd()
        {
            try
            {
                // Same free-id search as in gridFA2FAs_UserAddedRow: start at Count and step up
                // past every id in use.
                int id = m_conversion.ConversionSet.FA2FAs.Count;
                while (m_conversion.ConversionSet.FA2FAs.FindByFa2faId(id) != null)
                {
                    id++;
                }

                ConversionSet.FA2FAsRow newRow = m_conversion.ConversionSet.FA2FAs.NewFA2FAsRow();
                newRow.Fa2faId = id;
                // The two sort columns and the two attribute type text columns start as empty
                // strings, not DBNull.
                newRow.SourceFeatureTypeSort = string.Empty;
                newRow.SourceAttributeType = string.Empty;
                newRow.DestinationFeatureTypeSort = string.Empty;
                newRow.DestinationAttributeType = string.Empty;
                m_conversion.ConversionSet.FA2FAs.AddFA2FAsRow(newRow);

                // The line is found by id, because after a sort the grid order can differ from the
                // table order.
                foreach (DataGridViewRow row in gridFA2FAs.Rows)
                {
                    if (!(row.DataBoundItem is DataRowView data))
                    {
                        continue;
                    }

                    newRow = data.Row as ConversionSet.FA2FAsRow;
                    if (newRow != null && newRow.Fa2faId == id)
                    {
                        UpdateRowValue(row);
                        // Setting the current cell scrolls the new line into view, with the source
                        // feature type selected.
                        gridFA2FAs.CurrentCell = row.Cells[m_conversion.ConversionSet.FA2FAs.SourceFeatureTypeIdColumn.ColumnName];
                        break;
                    }
                }
            }
            catch
            {
                m_Log.Debug("Error in adding Row in FA2FA!");
            }
        }

        private void UpdateRowCount()
        {
            // The count includes every grid line, and the row-count resource text is appended
            // after a space.
            lblRowCount.Text = gridFA2FAs.Rows.Count + @" " + Properties.Resources.FA2FAControl_UpdateRowCount_rows;
        }

        /// <summary>
        /// Populate Combo boxes inside this function for FeatureTypeId and AttributeTypeId
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridFA2FAs_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (m_conversion.ConversionSet == null)
            {
                return;
            }

            if (gridFA2FAs.CurrentRow == null)
            {
                return;
            }

            if (gridFA2FAs.CurrentCell == null)
            {
                return;
            }

            // The grid reuses one combo editing control across cells, so each branch below sets
            // its Tag, items and Validating handler for the column being edited. Removing the
            // handler before adding it leaves exactly one subscription however often the editor is
            // shown.
            var column = gridFA2FAs.Columns[gridFA2FAs.CurrentCell.ColumnIndex];

            if (!(e.Control is ComboBox comboBox))
            {
                return;
            }

            if (!(gridFA2FAs.CurrentRow.DataBoundItem is DataRowView data))
            {
                return;
            }

            if (!(data.Row is ConversionSet.FA2FAsRow dataRow))
            {
                return;
            }

            int featureTypeId;

            // Feature type combos get their items from the column's DataSource. They only need the
            // column name in Tag for the handler that updates the matching sort cell.
            if (column.Name == m_conversion.ConversionSet.FA2FAs.SourceFeatureTypeIdColumn.ColumnName ||
                column.Name == m_conversion.ConversionSet.FA2FAs.DestinationFeatureTypeIdColumn.ColumnName)
            {
                comboBox.Tag = column.Name;
                comboBox.Validating -= comboBoxFeatureType_Validating;
                comboBox.Validating += comboBoxFeatureType_Validating;
            }
            else if (column.Name == m_conversion.ConversionSet.FA2FAs.SourceAttributeTypeColumn.ColumnName)
            {
                // Unset ids become -1. All five of the row's source attribute type ids are passed
                // on so AttributeComboBox can select the matching entry.
                featureTypeId = dataRow.IsSourceFeatureTypeIdNull()
                    ? -1
                    : dataRow.SourceFeatureTypeId;
                var attributeTypeId = dataRow.IsSourceAttributeTypeIdNull()
                    ? -1
                    : dataRow.SourceAttributeTypeId;
                var attributeType2Id = dataRow.IsSourceAttributeType2IdNull()
                    ? -1
                    : dataRow.SourceAttributeType2Id;
                var attributeType3Id = dataRow.IsSourceAttributeType3IdNull()
                    ? -1
                    : dataRow.SourceAttributeType3Id;
                var attributeType4Id = dataRow.IsSourceAttributeType4IdNull()
                    ? -1
                    : dataRow.SourceAttributeType4Id;
                var attributeType5Id = dataRow.IsSourceAttributeType5IdNull()
                    ? -1
                    : dataRow.SourceAttributeType5Id;

                AttributeComboBox(comboBox, featureTypeId,
                    attributeTypeId, attributeType2Id, attributeType3Id, attributeType4Id, attributeType5Id,
                    column.Name,
                    m_conversion.SourceFeatureCatalog);
            }
            else if (column.Name == m_conversion.ConversionSet.FA2FAs.SourceAttributeNameColumn.ColumnName)
            {
                // Possible Attribute Name Values
                if (dataRow.IsSourceAttributeTypeIdNull())
                {
                    // Names are offered only for attribute types that have a name value list.
                    // Otherwise the editor is left as it is.
                    return;
                }

                if (!ConversionSetAdapter.IsAttributeNameValueList(dataRow.SourceAttributeTypeId))
                {
                    return;
                }

                featureTypeId = dataRow.IsSourceFeatureTypeIdNull()
                    ? -1
                    : dataRow.SourceFeatureTypeId;
                var attributeName = dataRow.IsSourceAttributeNameNull()
                    ? string.Empty
                    : dataRow.SourceAttributeName;

                // Names come from GetAttributeNames, which caches what it reads from the source
                // model.
                var names = GetAttributeNames(m_conversion.SourceFeatureCatalog.PersistentID,
                    featureTypeId, dataRow.SourceAttributeTypeId);
                // DataSource is cleared first because a ComboBox's Items cannot be changed while a
                // data source is set.
                comboBox.DataSource = null;
                comboBox.Items.Clear();
                // Item order is: a blank entry, then INSERT_UNIQUE when there are two or more
                // names, then the names. For example, names A and B give blank, INSERT_UNIQUE, A,
                // B, while a single name A gives blank, A.
                if (names.Count > 0)
                {
                    comboBox.Items.Add(string.Empty);
                    if (names.Count > 1)
                    {
                        comboBox.Items.Add(INSERT_UNIQUE);
                    }

                    foreach (var name in names)
                    {
                        comboBox.Items.Add(name);
                    }
                }
                else
                {
                    comboBox.Items.Add(string.Empty);
                }

                // Sorting is turned off to keep this order. DropDown style allows typing a name
                // that is not listed, and gridFA2FAs_CellValidating then adds it to the cell's
                // items.
                comboBox.Sorted = false;
                comboBox.DropDownStyle = ComboBoxStyle.DropDown;
                // A stored name that is not in the list is inserted at index 1, right after the
                // blank entry, and then selected.
                if (attributeName.Length > 0)
                {
                    if (!comboBox.Items.Contains(attributeName))
                    {
                        comboBox.Items.Insert(1, attributeName);
                    }

                    comboBox.SelectedItem = attributeName;
                }
            }

            else if (column.Name == m_conversion.ConversionSet.FA2FAs.DestinationAttributeTypeColumn.ColumnName)
            {
                // Same id collection as on the source side, using the destination ids and the
                // destination catalog.
                featureTypeId = dataRow.IsDestinationFeatureTypeIdNull()
                    ? -1
                    : dataRow.DestinationFeatureTypeId;
                var attributeTypeId = dataRow.IsDestinationAttributeTypeIdNull()
                    ? -1
                    : dataRow.DestinationAttributeTypeId;
                var attributeType2Id = dataRow.IsDestinationAttributeType2IdNull()
                    ? -1
                    : dataRow.DestinationAttributeType2Id;
                var attributeType3Id = dataRow.IsDestinationAttributeType3IdNull()
                    ? -1
                    : dataRow.DestinationAttributeType3Id;
                var attributeType4Id = dataRow.IsDestinationAttributeType4IdNull()
                    ? -1
                    : dataRow.DestinationAttributeType4Id;
                var attributeType5Id = dataRow.IsDestinationAttributeType5IdNull()
                    ? -1
                    : dataRow.DestinationAttributeType5Id;

                AttributeComboBox(comboBox, featureTypeId,
                    attributeTypeId, attributeType2Id, attributeType3Id, attributeType4Id, attributeType5Id,
                    column.Name,
                    m_conversion.DestinationFeatureCatalog);
            }
            else if (column.Name == m_conversion.ConversionSet.FA2FAs.DestinationAttributeNameColumn.ColumnName)
            {
                // Possible Attribute Name Values
                if (dataRow.IsDestinationAttributeTypeIdNull())
                {
                    // As on the source side, names are offered only for types that have a name
                    // value list.
                    return;
                }

                if (!ConversionSetAdapter.IsAttributeNameValueList(dataRow.DestinationAttributeTypeId))
                {
                    return;
                }

                var attributeName = dataRow.IsDestinationAttributeNameNull()
                    ? string.Empty
                    : dataRow.DestinationAttributeName;
                // The list starts empty, so the combo gets the blank entry, plus the stored name
                // at index 1 if one exists.
                var names = new List<string>();
                comboBox.DataSource = null;
                comboBox.Items.Clear();
                if (names.Count > 0)
                {
                    comboBox.Items.Add(string.Empty);

                    foreach (var name in names)
                    {
                        comboBox.Items.Add(name);
                    }
                }
                else
                {
                    comboBox.Items.Add(string.Empty);
                }

                comboBox.Sorted = false;
                comboBox.DropDownStyle = ComboBoxStyle.DropDown;
                if (attributeName.Length > 0)
                {
                    if (!comboBox.Items.Contains(attributeName))
                    {
                        comboBox.Items.Insert(1, attributeName);
                    }

                    comboBox.SelectedValue = attributeName;
                }
            }
        }

        /// <summary>
        /// Fills an attribute type combo from ConversionSetAdapter.GetAttributeComboItems for one
        /// feature type in the given catalog, then selects the entry whose five ids all equal the
        /// row's. Tag records the column so comboBoxAttributeType_Validating knows which side of
        /// the rule to write.
        /// </summary>
        private void AttributeComboBox(ComboBox comboBox,
            int featureTypeId, int attributeTypeId, int attributeType2Id, int attributeType3Id, int attributeType4Id, int attributeType5Id,
            string columnName,
            FeatureCatalog featureCatalog)
        {
            // The grid settings of this column are passed on to GetAttributeComboItems.
            var gridSettings = m_conversion.ConversionSet.GridSettings.FindByGroupTypeColumnKey(ConversionSet.GroupTypeEnum.FA2FAs,
                columnName);

            comboBox.Tag = columnName;
            comboBox.Validating -= comboBoxAttributeType_Validating;
            comboBox.Validating += comboBoxAttributeType_Validating;
            comboBox.Sorted = false;

            // All Attributes
            var value =
                ConversionSetAdapter.GetAttributeComboItems(featureTypeId, attributeTypeId, gridSettings, featureCatalog, false,
                    false);

            // Binding to the list is what lets the item objects themselves be selected and later
            // read back in the validating handler.
            comboBox.DataSource = value;
            foreach (var attributeType in value)
            {
                // All five ids must match, and the first entry that does is selected. With no
                // match, the combo keeps the selection that binding gave it.
                if (attributeType.Id == attributeTypeId
                      && attributeType.Id2 == attributeType2Id
                         && attributeType.Id3 == attributeType3Id
                            && attributeType.Id4 == attributeType4Id
                               && attributeType.Id5 == attributeType5Id
                    )
                {
                    comboBox.SelectedItem = attributeType;
                    break;
                }
            }
        }

        /// <summary>
        /// Validating event handler for FeatureType ComboBox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxFeatureType_Validating(object sender, CancelEventArgs e)
        {
            // Runs when the feature type editor loses focus, and copies the chosen type into the
            // row's matching sort cell.
            if (gridFA2FAs.CurrentRow == null)
            {
                return;
            }

            if (!(sender is ComboBox comboBox))
            {
                return;
            }

            if (comboBox.SelectedValue == null)
            {
                return;
            }

            FeatureCatalog.FeatureTypesRow row = comboBox.SelectedItem as FeatureCatalog.FeatureTypesRow;

            if (row == null)
            {
                return;
            }

            // Tag was set to the edited column's name in gridFA2FAs_EditingControlShowing, and it
            // decides which of the two sort cells is updated.
            if (comboBox.Tag != null)
            {
                string tag = comboBox.Tag.ToString();
                if (tag == m_conversion.ConversionSet.FA2FAs.SourceFeatureTypeIdColumn.ColumnName)
                {
                    Common.SortCellFeatureTypeUpdate(gridFA2FAs.CurrentRow.Cells[m_conversion.ConversionSet.FA2FAs.SourceFeatureTypeSortColumn.ColumnName], row);
                }
                else if (tag == m_conversion.ConversionSet.FA2FAs.DestinationFeatureTypeIdColumn.ColumnName)
                {
                    Common.SortCellFeatureTypeUpdate(gridFA2FAs.CurrentRow.Cells[m_conversion.ConversionSet.FA2FAs.DestinationFeatureTypeSortColumn.ColumnName], row);
                }
            }
        }

        /// <summary>
        /// Validating event handler for Attribute Type Combobox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxAttributeType_Validating(object sender, CancelEventArgs e)
        {
            // Writes the chosen attribute type back into the rule when the attribute type editor
            // loses focus.
            if (!(sender is ComboBox comboBox))
            {
                return;
            }

            if (comboBox.SelectedValue == null)
            {
                return;
            }

            if (comboBox.Tag == null)
            {
                return;
            }

            if (gridFA2FAs.CurrentRow == null)
            {
                return;
            }

            if (gridFA2FAs.CurrentCell == null)
            {
                return;
            }

            // An item that is not an AttributeComboItem leaves the row unchanged.
            if (!(comboBox.SelectedItem is ConversionSetAdapter.AttributeComboItem attributeType))
            {
                return;
            }

            var columnName = comboBox.Tag.ToString();

            if (!(gridFA2FAs.CurrentRow.DataBoundItem is DataRowView rowView))
            {
                return;
            }

            if (!(rowView.Row is ConversionSet.FA2FAsRow row))
            {
                return;
            }

            // Each combo item carries five ids, and all five are written to the row. The cell text
            // becomes the item's full name.
            if (columnName == m_conversion.ConversionSet.FA2FAs.SourceAttributeTypeColumn.ColumnName)
            {
                row.SourceAttributeTypeId = attributeType.Id;
                row.SourceAttributeType2Id = attributeType.Id2;
                row.SourceAttributeType3Id = attributeType.Id3;
                row.SourceAttributeType4Id = attributeType.Id4;
                row.SourceAttributeType5Id = attributeType.Id5;
                gridFA2FAs.CurrentCell.Value = attributeType.AttributeFullName;
            }
            else if (columnName == m_conversion.ConversionSet.FA2FAs.DestinationAttributeTypeColumn.ColumnName)
            {
                row.DestinationAttributeTypeId = attributeType.Id;
                row.DestinationAttributeType2Id = attributeType.Id2;
                row.DestinationAttributeType3Id = attributeType.Id3;
                row.DestinationAttributeType4Id = attributeType.Id4;
                row.DestinationAttributeType5Id = attributeType.Id5;
                gridFA2FAs.CurrentCell.Value = attributeType.AttributeFullName;
            }
        }

        /// <summary>
        /// Runs the work that follows an edit once per validated cell. It only acts after
        /// InitControl and after CellValidating has set m_dirty.
        /// </summary>
        private void gridFA2FAs_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            if (e.ColumnIndex < 0)
            {
                return;
            }

            if (!m_populated)
            {
                return;
            }

            if (!m_dirty)
            {
                return;
            }

            // Choosing INSERT_UNIQUE as the source attribute name expands the rule into one copy
            // per name known for its source feature and attribute type, each copy carrying its
            // name, and then deletes the original rule. For example, with names A, B and C, where
            // a live rule equal to the B copy already exists, two rules are added: A and C.
            if (gridFA2FAs.Columns[e.ColumnIndex].Name == m_conversion.ConversionSet.FA2FAs.SourceAttributeNameColumn.ColumnName
                && Convert.ToString(gridFA2FAs[e.ColumnIndex, e.RowIndex].Value) == INSERT_UNIQUE)
            {
                var data = gridFA2FAs.Rows[e.RowIndex].DataBoundItem as DataRowView;
                if (data == null)
                {
                    return;
                }

                var dataRow = data.Row as ConversionSet.FA2FAsRow;
                if (dataRow == null)
                {
                    return;
                }

                var sourcefeatureTypeId = dataRow.IsSourceFeatureTypeIdNull()
                    ? -1
                    : dataRow.SourceFeatureTypeId;
                var sourceAtttributeNames = GetAttributeNames(
                    m_conversion.SourceFeatureCatalog.PersistentID, sourcefeatureTypeId, dataRow.SourceAttributeTypeId);
                foreach (var sourceAtttributeName in sourceAtttributeNames)
                {
                    ConversionSet.FA2FAsRow newRow = m_conversion.ConversionSet.FA2FAs.NewFA2FAsRow();
                    // Each copy starts from every value of the rule being expanded, then takes its
                    // own name.
                    newRow.CopyFrom(dataRow);
                    newRow.SourceAttributeName = sourceAtttributeName;

                    var found = false;
                    // A copy is skipped when another live rule is already equal to it by
                    // FA2FAsRow.Equal. The rule being expanded is left out of this check.
                    foreach (ConversionSet.FA2FAsRow row in m_conversion.ConversionSet.FA2FAs)
                    {
                        if ((row.RowState & DataRowState.Deleted) != DataRowState.Deleted && row.Fa2faId != dataRow.Fa2faId)
                        {
                            if (row.Equal(newRow))
                            {
                                found = true;
                                break;
                            }
                        }
                    }

                    if (!found)
                    {
                        // Same free-id search as elsewhere. Each added row raises Count, so
                        // successive copies receive increasing ids.
                        int id = m_conversion.ConversionSet.FA2FAs.Count;
                        while (m_conversion.ConversionSet.FA2FAs.FindByFa2faId(id) != null)
                        {
                            id++;
                        }

                        newRow.Fa2faId = id;
                        m_conversion.ConversionSet.FA2FAs.AddFA2FAsRow(newRow);
                        UpdateRowValue(gridFA2FAs.Rows[gridFA2FAs.Rows.Count - 1]);
                    }
                }
                // The original rule is deleted after the loop, because the copies are made from
                // it.
                dataRow.Delete();
            }
            // The edited line is restyled, because a changed type, plugin or name can change which
            // of its cells are open.
            UpdateRowValue(gridFA2FAs.Rows[e.RowIndex]);
            m_dirty = false;
        }

        /// <summary>
        /// Sets m_dirty for CellValidated. For the two attribute name columns only, it then makes a
        /// typed value a valid combo item, so an editable combo cell accepts text outside its list.
        /// </summary>
        private void gridFA2FAs_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            m_dirty = true;
            var column = gridFA2FAs.Columns[e.ColumnIndex];
            if (column.Name != m_conversion.ConversionSet.FA2FAs.SourceAttributeNameColumn.ColumnName
                && column.Name != m_conversion.ConversionSet.FA2FAs.DestinationAttributeNameColumn.ColumnName)
            {
                return;
            }

            var cell = gridFA2FAs[e.ColumnIndex, e.RowIndex];

            // Locked cells are left alone.
            if (cell.ReadOnly)
            {
                return;
            }

            string newValue = e.FormattedValue.ToString();

            if (!(cell is DataGridViewComboBoxCell combolCell))
            {
                return;
            }

            // A value not yet in the cell's items is added, and any pending edit is committed so
            // the grid takes it.
            if (!combolCell.Items.Contains(newValue))
            {
                combolCell.Items.Add(newValue);
                if (gridFA2FAs.IsCurrentCellDirty)
                {
                    gridFA2FAs.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }

            // Stores the typed text as the cell's value.
            combolCell.Value = newValue;
        }

        private void gridFA2FAs_Sorted(object sender, EventArgs e)
        {
            // Any open editor is closed before restyling, with edit mode switched to programmatic
            // while that happens.
            if (gridFA2FAs.IsCurrentCellInEditMode)
            {
                gridFA2FAs.EditMode = DataGridViewEditMode.EditProgrammatically;
                gridFA2FAs.EndEdit();
            }

            // Cell styles and read-only flags belong to grid lines rather than data rows, so after
            // a sort every line is restyled from the row it now shows.
            foreach (DataGridViewRow row in gridFA2FAs.Rows)
            {
                UpdateRowValue(row);
            }

            // Restores edit-on-enter, which this handler sets on every sort, whether or not an
            // editor was open.
            gridFA2FAs.EditMode = DataGridViewEditMode.EditOnEnter;
        }

        /// <summary>
        /// Has ConversionSetAdapter.Fa2FaCheckForDuplicateRows count equal rules, then restyles the
        /// lines so the marked ones turn red, moves to the first marked line and reports the count
        /// in a message box.
        /// </summary>
        private void CheckForDuplicates()
        {
            DataGridViewRow firstFoundRow = null;
            var nrOfEqualRows = ConversionSetAdapter.Fa2FaCheckForDuplicateRows(m_conversion.ConversionSet);
            foreach (DataGridViewRow row in gridFA2FAs.Rows)
            {
                if (row.IsNewRow)
                {
                    continue;
                }

                if (!(row.DataBoundItem is DataRowView data))
                {
                    return;
                }

                if (!(data.Row is ConversionSet.FA2FAsRow dataRow))
                {
                    return;
                }
                // Remembers the first line with EqualNo above zero, in grid order.
                if (dataRow.EqualNo > 0 && firstFoundRow == null)
                {
                    firstFoundRow = row;
                }

                UpdateRowValue(row);
            }

            if (firstFoundRow != null)
            {
                // The current cell is placed in the column of the first displayed cell, which
                // keeps the horizontal scroll position.
                if (gridFA2FAs.FirstDisplayedCell.ColumnIndex >= 0)
                {
                    gridFA2FAs.CurrentCell = firstFoundRow.Cells[gridFA2FAs.FirstDisplayedCell.ColumnIndex];
                }
            }

            // With no equal rows, the 'none found' message is shown; otherwise the count is
            // formatted into the resource text.
            if (nrOfEqualRows == 0)
            {
                MessageBox.Show(Properties.Resources.FA2FAControl_CheckForDuplicates_None_equal_rows_are_found, Properties.Resources.FA2FAControl_CheckForDuplicates_Equal_Rows, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show(string.Format(Properties.Resources.FA2FAControl_CheckForDuplicates_There_are_0_equal_rows, nrOfEqualRows), Properties.Resources.FA2FAControl_CheckForDuplicates_Equal_Rows, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Handles header clicks only for the two feature type combo columns, whose sort mode is
        /// programmatic. They are sorted through their hidden sort columns instead of by PID.
        /// </summary>
        private void gridFA2FAs_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex < 0)
            {
                return;
            }

            var gridColumn = gridFA2FAs.Columns[e.ColumnIndex];

            DataGridViewColumn sortColumn = null;
            if (gridColumn.Name == m_conversion.ConversionSet.FA2FAs.SourceFeatureTypeIdColumn.ColumnName)
            {
                sortColumn = gridFA2FAs.Columns[m_conversion.ConversionSet.FA2FAs.SourceFeatureTypeSortColumn.ColumnName];
            }
            else if (gridColumn.Name == m_conversion.ConversionSet.FA2FAs.DestinationFeatureTypeIdColumn.ColumnName)
            {
                sortColumn = gridFA2FAs.Columns[m_conversion.ConversionSet.FA2FAs.DestinationFeatureTypeSortColumn.ColumnName];
            }

            if (sortColumn != null)
            {
                // Common.GridSort gets both the clicked column and the column whose values decide
                // the order.
                Common.GridSort(gridColumn, sortColumn, gridFA2FAs);
            }
        }

        /// <summary>
        /// Marks every live rule Deleted. Confirmation is asked only when the grid has lines; an
        /// empty grid is cleared without a prompt.
        /// </summary>
        private void RowDeleteAll()
        {
            try
            {
                if (gridFA2FAs.Rows.Count > 0)
                {
                    if (MessageBox.Show(Properties.Resources.Feature2FeatureControl_Feature2FeatureDeleteAll_Do_you_want_to_delete_all_rows,
                                Properties.Resources.Feature2FeatureControl_Feature2FeatureDeleteAll_Delete, MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) !=
                            DialogResult.Yes)
                    {
                        return;
                    }
                }

                gridFA2FAs.SuspendLayout();
                gridFA2FAs.DataSource = null;

                // Iterates from the end, because deleting a row in the Added state removes it from
                // the collection and would shift the indexes of later rows.
                for (var i = m_conversion.ConversionSet.FA2FAs.Count - 1; i >= 0; i--)
                {
                    var row = m_conversion.ConversionSet.FA2FAs[i];
                    if ((row.RowState & DataRowState.Deleted) != DataRowState.Deleted)
                    {
                        row.Delete();
                    }
                }

                gridFA2FAs.DataSource = m_conversion.ConversionSet.FA2FAs;

                // With every rule gone, Rows[0] is normally the blank new-row line, which gets
                // new-row styling.
                if (gridFA2FAs.Rows.Count > 0)
                {
                    UpdateRowValue(gridFA2FAs.Rows[0]);
                }

                UpdateRowCount();
            }
            catch
            {
                // A failure is logged at debug level, and layout is resumed in every case.
                m_Log.Debug("Error in Delete All Rows Click in FA2FA!");
            }

            finally

            {
                gridFA2FAs.ResumeLayout();
            }
        }

        /// <summary>
        /// An empty handler: subscribing to DataError stops the grid from showing its own error
        /// dialog for data errors.
        /// </summary>
        private void gridFA2FAs_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Uses the cell's value text as its tool tip. Any exception is logged as an error and no
        /// tip is set.
        /// </summary>
        private void gridFA2FAs_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0)
                {
                    return;
                }

                var cell = gridFA2FAs[e.ColumnIndex, e.RowIndex];
                e.ToolTipText = cell.Value.ToString();
            }
            catch (Exception ex)
            {
                m_Log.Error("Error in Grid FA2FAs Cell Tool Tip Text Needed!", ex);
            }
        }

        /// <summary>
        /// Opens one of three editors, chosen by column. Each opens only for a bound, editable cell
        /// whose rule has both attribute types resolved in their catalogs.
        /// </summary>
        private void gridFA2FAs_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex < 0)
            {
                return;
            }

            if (gridFA2FAs.CurrentRow == null)
            {
                return;
            }

            // Clicks on the blank new-row line are ignored.
            if (gridFA2FAs.CurrentRow.IsNewRow)
            {
                return;
            }

            if (e.RowIndex < 0)
            {
                return;
            }

            var column = gridFA2FAs.Columns[e.ColumnIndex];

            if (column.Name == m_conversion.ConversionSet.FA2FAs.SourceAttributeValueColumn.ColumnName)
            {
                var cell = gridFA2FAs[e.ColumnIndex, e.RowIndex];
                if (cell == null)
                {
                    return;
                }

                if (cell.ReadOnly)
                {
                    return;
                }

                if (!(gridFA2FAs.CurrentRow.DataBoundItem is DataRowView data))
                {
                    return;
                }

                if (!(data.Row is ConversionSet.FA2FAsRow dataRow))
                {
                    return;
                }

                if (dataRow.SourceAttributeTypeRow(m_conversion.SourceFeatureCatalog) == null)
                {
                    return;
                }

                if (dataRow.DestinationAttributeTypeRow(m_conversion.DestinationFeatureCatalog) == null)
                {
                    return;
                }

                // Candidate values come from GetAttributeValues, cached by catalog, feature type
                // and every source attribute type id of the rule.
                var sourceFeatureTypeId = dataRow.IsSourceFeatureTypeIdNull()
                    ? -1
                    : dataRow.SourceFeatureTypeId;
                var attributeValues = GetAttributeValues(
                    m_conversion.SourceFeatureCatalog.PersistentID, sourceFeatureTypeId, dataRow.SourceAttributeTypeIds);
                EditAttributeValue f = new EditAttributeValue(attributeValues,
                    new AttributeValue(dataRow.SourceAttributeValue, dataRow.SourceAttributeValueFormat));

                // Value and format are written back only when the dialog returns OK. The grid
                // shows them through binding, and the columns are resized for the new text.
                if (f.ShowDialog() == DialogResult.OK)
                {
                    AttributeValue newValue = f.EditedValue;
                    dataRow.SourceAttributeValue = newValue.Value;
                    dataRow.SourceAttributeValueFormat = newValue.Format;
                  
                    AutoSizeFa2FaGrid();
                }
            }
            else if (column.Name == m_conversion.ConversionSet.FA2FAs.FormatColumn.ColumnName)
            {
                var cell = gridFA2FAs[e.ColumnIndex, e.RowIndex];
                if (cell == null)
                {
                    return;
                }

                if (cell.ReadOnly)
                {
                    return;
                }

                if (!(gridFA2FAs.CurrentRow.DataBoundItem is DataRowView data))
                {
                    return;
                }

                if (!(data.Row is ConversionSet.FA2FAsRow dataRow))
                {
                    return;
                }

                var rowSourceAttributeType = dataRow.SourceAttributeTypeRow(m_conversion.SourceFeatureCatalog);
                if (rowSourceAttributeType == null)
                {
                    return;
                }

                var rowDestinationAttributeType = dataRow.DestinationAttributeTypeRow(m_conversion.DestinationFeatureCatalog);
                if (rowDestinationAttributeType == null)
                {
                    return;
                }

                // An unset format is passed as empty text. Whatever Format.ShowFormat returns is
                // stored as the rule's format.
                var format = dataRow.IsFormatNull() ? string.Empty : dataRow.Format;

                dataRow.Format = Format.ShowFormat(format, null, rowSourceAttributeType, m_conversion.SourceModel,
                    rowDestinationAttributeType, DestinationValueType.GEOMETRY_VALUE, DestinationValueType.GEOMETRY_VALUE);

                // Columns are resized because the format text can change length.
                AutoSizeFa2FaGrid();
            }
            else if (column.Name == COL_MAPPING)
            {
                var cell = gridFA2FAs[e.ColumnIndex, e.RowIndex];
                if (cell == null)
                {
                    return;
                }

                if (cell.ReadOnly)
                {
                    return;
                }

                if (!(gridFA2FAs.CurrentRow.DataBoundItem is DataRowView data))
                {
                    return;
                }

                if (!(data.Row is ConversionSet.FA2FAsRow dataRow))
                {
                    return;
                }

                var rowSourceAttributeType = dataRow.SourceAttributeTypeRow(m_conversion.SourceFeatureCatalog);
                if (rowSourceAttributeType == null)
                {
                    return;
                }

                var rowDestinationAttributeType = dataRow.DestinationAttributeTypeRow(m_conversion.DestinationFeatureCatalog);
                if (rowDestinationAttributeType == null)
                {
                    return;
                }

                // The Fa2FaMapping object is not kept. The line is restyled after construction so
                // the mapping cell text follows the row's mapping values.
                new Fa2FaMapping(rowSourceAttributeType, rowDestinationAttributeType, dataRow, m_conversion.SourceModel);
                UpdateRowValue(gridFA2FAs.CurrentRow);
            }
        }

        /// <summary>
        /// Opens the source feature type filter. Only after OK are the feature type lists rebuilt
        /// and the source combo column given its new list.
        /// </summary>
        private void FilterSourceFeatures()
        {
            var gridSettings = m_conversion.ConversionSet.GridSettings.GetGridSetting(ConversionSet.GroupTypeEnum.FA2FAs,
                m_conversion.ConversionSet.FA2FAs.SourceFeatureTypeIdColumn.ColumnName);

            FilterFeatureTypes f = new FilterFeatureTypes(m_conversion.ConversionSet, gridSettings, m_conversion.SourceFeatureCatalog);

            if (f.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Creates new list objects for both sides; this method hands only the source list to
            // its column.
            GetFeatureAndAttributeTypes();

            var comboColumn =
                gridFA2FAs.Columns[m_conversion.ConversionSet.FA2FAs.SourceFeatureTypeIdColumn.ColumnName] as
                    DataGridViewComboBoxColumn;
            if (comboColumn != null)
            {
                comboColumn.DataSource = m_sourceFeatureTypes;
            }
        }

        /// <summary>
        /// Opens the source attribute type filter. The dialog result is not checked and no refresh
        /// happens here, because attribute combos are filled again each time their editor opens.
        /// </summary>
        private void FilterSourceAttributes()
        {
            var gridSettings = m_conversion.ConversionSet.GridSettings.GetGridSetting(ConversionSet.GroupTypeEnum.FA2FAs,
                m_conversion.ConversionSet.FA2FAs.SourceAttributeTypeColumn.ColumnName);
            FilterAttributeTypes f = new FilterAttributeTypes(m_conversion.ConversionSet, gridSettings, m_conversion.SourceFeatureCatalog);
            f.ShowDialog();
        }

        /// <summary>
        /// Destination counterpart of FilterSourceFeatures: after OK, the lists are rebuilt and the
        /// destination combo column gets its new list.
        /// </summary>
        private void FilterDestinationFeatures()
        {
            var gridSettings = m_conversion.ConversionSet.GridSettings.GetGridSetting(ConversionSet.GroupTypeEnum.FA2FAs,
                m_conversion.ConversionSet.FA2FAs.DestinationFeatureTypeIdColumn.ColumnName);
            FilterFeatureTypes f = new FilterFeatureTypes(m_conversion.ConversionSet, gridSettings, m_conversion.DestinationFeatureCatalog);

            if (f.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            GetFeatureAndAttributeTypes();

            var comboColumn =
                gridFA2FAs.Columns[m_conversion.ConversionSet.FA2FAs.DestinationFeatureTypeIdColumn.ColumnName] as
                    DataGridViewComboBoxColumn;
            if (comboColumn != null)
            {
                comboColumn.DataSource = m_destinationFeatureTypes;
            }
        }

        /// <summary>
        /// Destination counterpart of FilterSourceAttributes, shown without checking its result.
        /// </summary>
        private void FilterDestinationAttributes()
        {
            var gridSettings = m_conversion.ConversionSet.GridSettings.GetGridSetting(ConversionSet.GroupTypeEnum.FA2FAs,
                m_conversion.ConversionSet.FA2FAs.DestinationAttributeTypeColumn.ColumnName);
            FilterAttributeTypes f = new FilterAttributeTypes(m_conversion.ConversionSet, gridSettings, m_conversion.DestinationFeatureCatalog);
            f.ShowDialog();
        }

        #region Button click events

        /// <summary>
        /// Each button handler in this region only forwards to the matching operation, which the
        /// menu handlers below share.
        /// </summary>
        private void btnRowNew_Activate(object sender, EventArgs e)
        {
            RowAdd();
        }

        private void btnRowDelete_Activate(object sender, EventArgs e)
        {
            RowDelete();
        }

        private void btnRowDeleteAll_Activate(object sender, EventArgs e)
        {
            RowDeleteAll();
        }

        private void btnDuplicates_Activate(object sender, EventArgs e)
        {
            CheckForDuplicates();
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
        #endregion

        /// <summary>
        /// The cache key is the three ids joined with '|'; for example, catalog 5, feature type 12
        /// and attribute type 3 give "5|12|3". On a miss, names are read from the source model and
        /// the returned list itself is cached, so every caller gets the same list instance.
        /// </summary>
        private List<string> GetAttributeNames(int featureCatalogPersistentID, int featureTypeId, int attributeTypeId)
        {
            string key = featureCatalogPersistentID.ToString() + "|" + featureTypeId.ToString() + "|" + attributeTypeId.ToString();

            if (m_attributeNames.ContainsKey(key))
            {
                return m_attributeNames[key];
            }
            else
            {
                // Always reads from m_conversion.SourceModel, whatever catalog id forms the key.
                List<string> names =
                    ModelAdapter.GetAttributeNames(m_conversion.SourceModel, featureTypeId, attributeTypeId);
                m_attributeNames.Add(key, names);
                return names;
            }
        }

        private List<string> GetAttributeValues(int featureCatalogPersistentId, int featureTypeId,
                IEnumerable<int> attributeTypeIds)
        {
            var conditionString = string.Empty;
            // Appends each id with a leading '|'. For example, ids 3 and 8 give "|3|8", and no ids
            // give an empty string.
            conditionString = attributeTypeIds.Aggregate(conditionString,
                (current, attributeTypeId) => current + "|" + attributeTypeId.ToString());

            // For example, catalog 5 and feature type 12 with ids 3 and 8 give "5|12|3|8"; with no
            // ids, the key is "5|12".
            string key = featureCatalogPersistentId.ToString() + "|" + featureTypeId.ToString() + conditionString;

            if (m_attributeValues.ContainsKey(key))
            {
                return m_attributeValues[key];
            }
            else
            {
                // As with names, the returned list is cached and shared by later callers.
                List<string> values = ModelAdapter.GetAttributeValues(m_conversion.SourceModel, featureTypeId, attributeTypeIds);
                m_attributeValues.Add(key, values);
                return values;
            }
        }

        #region Event handlers from Menu

        /// <summary>
        /// Ribbon menu handlers forward to the same operations as the button handlers above.
        /// </summary>
        private void barButtonItem_NewRule_ItemClick(object sender, ItemClickEventArgs e)
        {
            RowAdd();
        }

        private void barButtonItem_DeleteRule_ItemClick(object sender, ItemClickEventArgs e)
        {
            RowDelete();
        }

        private void barButtonItem_DeleteAllRules_ItemClick(object sender, ItemClickEventArgs e)
        {
            RowDeleteAll();
        }

        private void barButtonItem_CheckForDuplicates_ItemClick(object sender, ItemClickEventArgs e)
        {
            CheckForDuplicates();
        }

        private void barButtonItem_SourceFeatures_ItemClick(object sender, ItemClickEventArgs e)
        {
            FilterSourceFeatures();
        }

        private void barButtonItem_SourceAttributes_ItemClick(object sender, ItemClickEventArgs e)
        {
            FilterSourceAttributes();
        }

        private void barButtonItem_DestinationFeatures_ItemClick(object sender, ItemClickEventArgs e)
        {
            FilterDestinationFeatures();
        }

        private void barButtonItem_DestinationAttributes_ItemClick(object sender, ItemClickEventArgs e)
        {
            FilterDestinationAttributes();
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Never assigned in InitializeComponent, so Dispose skips it while null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblRowCount;
        /// <summary>
        /// Bound to the FA2FAs table by PopulateFa2Fas. Its columns are built in code, not by the
        /// designer.
        /// </summary>
        private System.Windows.Forms.DataGridView gridFA2FAs;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// InitControl enables or disables every item in this ribbon's Items collection according
        /// to ReadOnly.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_NewRule;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.BarButtonGroup barButtonGroup1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_DeleteRule;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_DeleteAllRules;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_CheckForDuplicates;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_SourceFeatures;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_SourceAttributes;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_DestinationFeatures;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_DestinationAttributes;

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

        /// <summary>
        /// Designer code. It lays out the ribbon, the grid and the row count label in three rows of
        /// a table layout, wires the grid events to the handlers above, and links the rule buttons
        /// and filter buttons into two ribbon page groups, each wired to its ItemClick handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Fa2FaControl));
            this.lblRowCount = new System.Windows.Forms.Label();
            this.gridFA2FAs = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barButtonItem_NewRule = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGroup1 = new DevExpress.XtraBars.BarButtonGroup();
            this.barButtonItem_DeleteRule = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_DeleteAllRules = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_CheckForDuplicates = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_SourceFeatures = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_SourceAttributes = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_DestinationFeatures = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_DestinationAttributes = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ((System.ComponentModel.ISupportInitialize)(this.gridFA2FAs)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRowCount
            // 
            resources.ApplyResources(this.lblRowCount, "lblRowCount");
            this.lblRowCount.Name = "lblRowCount";
            // 
            // gridFA2FAs
            // 
            resources.ApplyResources(this.gridFA2FAs, "gridFA2FAs");
            this.gridFA2FAs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridFA2FAs.Name = "gridFA2FAs";
            this.gridFA2FAs.RowTemplate.Height = 24;
            this.gridFA2FAs.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridFA2FAs_CellClick);
            this.gridFA2FAs.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.gridFA2FAs_CellToolTipTextNeeded);
            this.gridFA2FAs.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridFA2FAs_CellValidated);
            this.gridFA2FAs.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.gridFA2FAs_CellValidating);
            this.gridFA2FAs.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridFA2FAs_ColumnHeaderMouseClick);
            this.gridFA2FAs.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridFA2FAs_DataError);
            this.gridFA2FAs.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.gridFA2FAs_EditingControlShowing);
            this.gridFA2FAs.Sorted += new System.EventHandler(this.gridFA2FAs_Sorted);
            this.gridFA2FAs.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.gridFA2FAs_UserAddedRow);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblRowCount, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.gridFA2FAs, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ribbonControl1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.BackColor = System.Drawing.SystemColors.Control;
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.ribbonControl1.SearchEditItem,
            this.barButtonItem_NewRule,
            this.barButtonGroup1,
            this.barButtonItem_DeleteRule,
            this.barButtonItem_DeleteAllRules,
            this.barButtonItem_CheckForDuplicates,
            this.barButtonItem_SourceFeatures,
            this.barButtonItem_SourceAttributes,
            this.barButtonItem_DestinationFeatures,
            this.barButtonItem_DestinationAttributes});
            resources.ApplyResources(this.ribbonControl1, "ribbonControl1");
            this.ribbonControl1.MaxItemId = 10;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl1.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            this.ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // barButtonItem_NewRule
            // 
            resources.ApplyResources(this.barButtonItem_NewRule, "barButtonItem_NewRule");
            this.barButtonItem_NewRule.Id = 1;
            this.barButtonItem_NewRule.ImageOptions.Image = Properties.Resources.NewRule;
            this.barButtonItem_NewRule.ImageOptions.LargeImage = Properties.Resources.NewRule;
            this.barButtonItem_NewRule.Name = "barButtonItem_NewRule";
            this.barButtonItem_NewRule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_NewRule_ItemClick);
            // 
            // barButtonGroup1
            // 
            resources.ApplyResources(this.barButtonGroup1, "barButtonGroup1");
            this.barButtonGroup1.Id = 2;
            this.barButtonGroup1.Name = "barButtonGroup1";
            // 
            // barButtonItem_DeleteRule
            // 
            resources.ApplyResources(this.barButtonItem_DeleteRule, "barButtonItem_DeleteRule");
            this.barButtonItem_DeleteRule.Id = 3;
            this.barButtonItem_DeleteRule.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem_DeleteRule.ImageOptions.Image")));
            this.barButtonItem_DeleteRule.Name = "barButtonItem_DeleteRule";
            this.barButtonItem_DeleteRule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_DeleteRule_ItemClick);
            // 
            // barButtonItem_DeleteAllRules
            // 
            resources.ApplyResources(this.barButtonItem_DeleteAllRules, "barButtonItem_DeleteAllRules");
            this.barButtonItem_DeleteAllRules.Id = 4;
            this.barButtonItem_DeleteAllRules.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem_DeleteAllRules.ImageOptions.Image")));
            this.barButtonItem_DeleteAllRules.Name = "barButtonItem_DeleteAllRules";
            this.barButtonItem_DeleteAllRules.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_DeleteAllRules_ItemClick);
            // 
            // barButtonItem_CheckForDuplicates
            // 
            resources.ApplyResources(this.barButtonItem_CheckForDuplicates, "barButtonItem_CheckForDuplicates");
            this.barButtonItem_CheckForDuplicates.Id = 5;
            this.barButtonItem_CheckForDuplicates.ImageOptions.Image = Properties.Resources.CheckForDuplicates;
            this.barButtonItem_CheckForDuplicates.Name = "barButtonItem_CheckForDuplicates";
            this.barButtonItem_CheckForDuplicates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_CheckForDuplicates_ItemClick);
            // 
            // barButtonItem_SourceFeatures
            // 
            resources.ApplyResources(this.barButtonItem_SourceFeatures, "barButtonItem_SourceFeatures");
            this.barButtonItem_SourceFeatures.Id = 6;
            this.barButtonItem_SourceFeatures.ImageOptions.Image = Properties.Resources.SourceFeatures;
            this.barButtonItem_SourceFeatures.ImageOptions.LargeImage = Properties.Resources.SourceFeatures;
            this.barButtonItem_SourceFeatures.Name = "barButtonItem_SourceFeatures";
            this.barButtonItem_SourceFeatures.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_SourceFeatures_ItemClick);
            // 
            // barButtonItem_SourceAttributes
            // 
            resources.ApplyResources(this.barButtonItem_SourceAttributes, "barButtonItem_SourceAttributes");
            this.barButtonItem_SourceAttributes.Id = 7;
            this.barButtonItem_SourceAttributes.ImageOptions.Image = Properties.Resources.SourceAttributes;
            this.barButtonItem_SourceAttributes.ImageOptions.LargeImage = Properties.Resources.SourceAttributes;
            this.barButtonItem_SourceAttributes.Name = "barButtonItem_SourceAttributes";
            this.barButtonItem_SourceAttributes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_SourceAttributes_ItemClick);
            // 
            // barButtonItem_DestinationFeatures
            // 
            resources.ApplyResources(this.barButtonItem_DestinationFeatures, "barButtonItem_DestinationFeatures");
            this.barButtonItem_DestinationFeatures.Id = 8;
            this.barButtonItem_DestinationFeatures.ImageOptions.Image = Properties.Resources.DestinationFeatures;
            this.barButtonItem_DestinationFeatures.ImageOptions.LargeImage = Properties.Resources.DestinationFeatures;
            this.barButtonItem_DestinationFeatures.Name = "barButtonItem_DestinationFeatures";
            this.barButtonItem_DestinationFeatures.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_DestinationFeatures_ItemClick);
            // 
            // barButtonItem_DestinationAttributes
            // 
            resources.ApplyResources(this.barButtonItem_DestinationAttributes, "barButtonItem_DestinationAttributes");
            this.barButtonItem_DestinationAttributes.Id = 9;
            this.barButtonItem_DestinationAttributes.ImageOptions.Image = Properties.Resources.DestinationAttributes;
            this.barButtonItem_DestinationAttributes.ImageOptions.LargeImage = Properties.Resources.DestinationAttributes;
            this.barButtonItem_DestinationAttributes.Name = "barButtonItem_DestinationAttributes";
            this.barButtonItem_DestinationAttributes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_DestinationAttributes_ItemClick);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1,
            this.ribbonPageGroup2});
            this.ribbonPage1.Name = "ribbonPage1";
            resources.ApplyResources(this.ribbonPage1, "ribbonPage1");
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItem_NewRule);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonGroup1);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItem_DeleteRule);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItem_DeleteAllRules);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItem_CheckForDuplicates);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            resources.ApplyResources(this.ribbonPageGroup1, "ribbonPageGroup1");
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItem_SourceFeatures);
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItem_SourceAttributes);
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItem_DestinationFeatures);
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItem_DestinationAttributes);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            resources.ApplyResources(this.ribbonPageGroup2, "ribbonPageGroup2");
            // 
            // Fa2FaControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "Fa2FaControl";
            ((System.ComponentModel.ISupportInitialize)(this.gridFA2FAs)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
