/*
 * Serves the conversion-file editing UI with shared static helpers. It loads feature catalogs by
 * registry file name, by owner, producer and pid, or from a local model file, and shows a message
 * box and returns null when none can be found. It builds DataGridView grids and their columns,
 * colouring headers by ColumnType. It swaps attribute-value cells between text and combo cells to
 * suit each attribute type, using ReplaceCell to put the new cell in the row. InitGrid clears the
 * columns and turns off auto-generation, so the AddColumn helpers are expected to run after it.
 * Cell-changing methods hand back the cell that now sits in the grid.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core.IO;
using System.Drawing;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Cyvovo.Novapoint.Core.IO.ConversionModel;
using BeldalioConfiguration = Cyvovo.Novapoint.Core.NovapointConfiguration;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI.Properties;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Beldalio.Core.IO.ConversionFileUI
{
    /// <summary>
    /// Stateless apart from the logger: every member is static and works only on the grid, cell,
    /// tree node or catalog data passed to it.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Used only for debug messages from catch blocks that swallow UI errors, so failures in
        /// cell handling or folder creation show up in the log and nowhere else.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region feature catalogs

        /// <summary>
        /// Looks up the registered catalog whose Filename matches case-insensitively, and loads it
        /// by its TypeRegistryId through the pid overload, so the default producer and the default
        /// owner are used. With no match it shows an information box and returns null, so callers
        /// must handle null.
        /// </summary>
        internal static FeatureCatalog GetFeatureCatalog(string fileName)
        {
            FeatureCatalogInfo fci = null;

            // The first matching entry wins; later entries with the same file name are never
            // looked at.
            foreach (FeatureCatalogInfo tmpFci in FeatureCatalogInfo.GetFeatureCatalogInfos())
            {
                if (string.Compare(fileName,
                                   tmpFci.Filename,
                                   StringComparison.OrdinalIgnoreCase) ==
                    0)
                {
                    fci = tmpFci;
                    break;
                }
            }

            if (fci != null)
            {
                // The registry id goes through the pid check below, so an id of zero or less still
                // ends in the invalid-pid message and a null result.
                return GetFeatureCatalog(fci.TypeRegistryId, QuadriProjectCreateArgs.DefaultProducer);
            }
            else
            {
                MessageBox.Show(
                    Resources.Common_GetFeatureCatalog_Can_Not_Find_Feature_Catalog + fileName,
                    Resources.Common_GetFeatureCatalog_Feature_Catalog,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                return null;
            }
        }

        /// <summary>
        /// Loads a catalog straight from a model file path, without the registry lookup, and turns
        /// the model into a FeatureCatalog.
        /// </summary>
        internal static FeatureCatalog GetLocalFeatureCatalog(string fileName)
        {
            QuadriMetaModel fc = new QuadriMetaModel(fileName);
            if (fc != null)
            {
                return FeatureCatalog.PopulateFeatureCatalog(fc);
            }
            else
            {
                MessageBox.Show(
                    Resources.Common_GetFeatureCatalog_Can_Not_Find_Feature_Catalog + fileName,
                    Resources.Common_GetFeatureCatalog_Feature_Catalog,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                return null;
            }
        }

        /// <summary>
        /// Fills in the default owner, so only the producer and pid vary.
        /// </summary>
        internal static FeatureCatalog GetFeatureCatalog(int featureCatalogPid, string fcProducer)
        {
            return GetFeatureCatalog(QuadriProjectCreateArgs.DefaultOwner, fcProducer, featureCatalogPid);
        }

        /// <summary>
        /// Rejects a non-positive pid before any model is built. For example, pid 0 shows the pid
        /// message with "0" appended and returns null. A positive pid is passed on with no further
        /// check.
        /// </summary>
        internal static FeatureCatalog GetFeatureCatalog(string fcOwner, string fcProducer, int featureCatalogPid)
        {
            if (featureCatalogPid <= 0)
            {
                MessageBox.Show(
                    Resources.Common_GetFeatureCatalog_Pid + featureCatalogPid,
                    Resources.Common_GetFeatureCatalog_Feature_Catalog,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return null;
            }
            return FeatureCatalog.PopulateFeatureCatalog(new QuadriMetaModel(fcOwner, fcProducer, featureCatalogPid));
        }

        /// <summary>
        /// A null or empty source file name selects the dynamic owner, producer and pid. Otherwise
        /// the local file is loaded and those three fields are ignored.
        /// </summary>
        internal static FeatureCatalog GetSourceFeatureCatalog(ConversionFileInfo conversionFileInfo)
        {
            if (string.IsNullOrEmpty(conversionFileInfo.SourceFeatureCatalogFileName))
            {
                return GetFeatureCatalog(conversionFileInfo.SourceDynamicOwner, conversionFileInfo.SourceDynamicProducer, conversionFileInfo.SourceFeatureCatalogPid);
            }

            return GetLocalFeatureCatalog(conversionFileInfo.SourceFeatureCatalogFileName);
        }

        /// <summary>
        /// Mirrors GetSourceFeatureCatalog for the destination side of the conversion file.
        /// </summary>
        internal static FeatureCatalog GetDestinationFeatureCatalog(ConversionFileInfo conversionFileInfo)
        {
            if (string.IsNullOrEmpty(conversionFileInfo.DestinationFeatureCatalogFileName))
            {
                return GetFeatureCatalog(conversionFileInfo.DestinationDynamicOwner, conversionFileInfo.DestinationDynamicProducer, conversionFileInfo.DestinationFeatureCatalogPid);
            }

            return GetLocalFeatureCatalog(conversionFileInfo.DestinationFeatureCatalogFileName);
        }

        /// <summary>
        /// Reads the Version of the model's feature catalogue. Unlike the GetFeatureCatalog
        /// overloads, it does no pid check and shows no message box.
        /// </summary>
        public static string GetModelVersion(string fcOwner, string fcProducer, int featureCatalogPid)
        {
            QuadriMetaModel model = new QuadriMetaModel(fcOwner, fcProducer, featureCatalogPid);
            return model.FeatureCatalogue.Version;
        }


        /// <summary>
        /// File-based twin of the overload above.
        /// </summary>
        public static string GetModelVersion(string filename)
        {
            QuadriMetaModel model = new QuadriMetaModel(filename);
            return model.FeatureCatalogue.Version;
        }

        #endregion

        #region data grid view - generic

        /// <summary>
        /// Resets a grid to the layout the helpers below expect. The source is unbound, columns are
        /// cleared and auto-generation is off, so only columns added through the AddColumn methods,
        /// which bind by DataPropertyName, will show. Rows can't be added, deleted or resized by
        /// the user, and a click starts editing at once.
        /// </summary>
        internal static void InitGrid(DataGridView dataGridView)
        {
            dataGridView.DataSource = null;
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;
            dataGridView.AllowUserToResizeRows = false;
            dataGridView.AutoGenerateColumns = false;
            dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dataGridView.BackgroundColor = Color.FromKnownColor(KnownColor.ButtonFace);
            dataGridView.Columns.Clear();
            dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            dataGridView.EnableHeadersVisualStyles = false;
            dataGridView.RowHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            dataGridView.RowHeadersVisible = false;
            dataGridView.MultiSelect = true; // for fixed caption option runs on multiple rows.
            dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Picks the editor for an attribute-value cell from the attribute type, and may put a new
        /// cell in the grid, which is why the cell is passed by ref. The order of checks is: hidden
        /// cell, untouched; no type, locked and cleared; value list, free combo; numeric or
        /// picklist type with enums, enum combo; ImageFile, Multimedia or Picklist without enums,
        /// free combo; Decimal, Real or Integer without enums, validated text cell; any other type,
        /// locked.
        /// </summary>
        public static void CellValue(ref DataGridViewCell cellAttributeValue,
                                     FeatureCatalog.AttributeTypesRow attributeType,
                                     DataGridView grid)
        {

            // Hidden cells are left alone entirely, so no replacement happens and no value is
            // cleared.
            if (!cellAttributeValue.Visible)
            {
                return;
            }

            if (attributeType == null)
            {
                // CellReadOnly also clears the cell's value, so a missing attribute type wipes
                // what was there.
                CellReadOnly(cellAttributeValue, true);
                return;
            }

            // In case both Value List and enumeration, value list is preferred

            if (ConversionSetAdapter.IsAttributeNameValueList(attributeType.AttributeTypePid))
            {
                // An existing combo cell is kept as it is, with its items untouched. Only a
                // non-combo cell is swapped.
                DataGridViewComboBoxCell comboCell;
                if (!(cellAttributeValue is DataGridViewComboBoxCell))
                {
                    comboCell = new DataGridViewComboBoxCell();
                    comboCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                    // The old value is copied before ReplaceCell, because the old cell leaves the
                    // grid after that.
                    comboCell.Value = cellAttributeValue.Value;
                    comboCell.FlatStyle = FlatStyle.Flat;
                    comboCell.Sorted = true;
                    ReplaceCell(grid, cellAttributeValue, comboCell);
                    cellAttributeValue = comboCell;
                    // The combo is seeded with an empty entry plus the current value, so the value
                    // it shows is in its item list. A null or empty value adds only the empty
                    // entry.
                    comboCell.Items.Add(string.Empty);
                    if (cellAttributeValue.Value != null &&
                        !string.IsNullOrEmpty(cellAttributeValue.Value.ToString()))
                    {
                        comboCell.Items.Add(cellAttributeValue.Value);
                    }
                }
                CellReadOnly(cellAttributeValue, false);
                return;
            }

            switch (attributeType.AttributeTypeEnum)
            {
                case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Picklist:
                case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Decimal:
                case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Real:
                case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.ImageFile:
                case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Multimedia:
                case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Integer:

                    FeatureCatalog.EnumsRow[] enumRows = attributeType.GetEnumsRows();
                    if (enumRows.Length != 0)
                    {
                        DataGridViewComboBoxCell comboCell;
                        if (cellAttributeValue is DataGridViewComboBoxCell)
                        {
                            comboCell = cellAttributeValue as DataGridViewComboBoxCell;
                        }
                        else
                        {
                            comboCell = new DataGridViewComboBoxCell();
                            comboCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                            // The enum rows are shown by their Value text, while the cell stores
                            // the EnumPid.
                            comboCell.DisplayMember = "Value";
                            comboCell.ValueMember = "EnumPid";
                            comboCell.FlatStyle = FlatStyle.Flat;
                            comboCell.Sorted = true;
                            ReplaceCell(grid, cellAttributeValue, comboCell);
                            cellAttributeValue = comboCell;
                        }

                        // Items are rebuilt on every call, even for an existing combo, so the list
                        // always follows the current attribute type's enums.
                        comboCell.Items.Clear();
                        comboCell.Items.Add(string.Empty);
                        comboCell.Items.AddRange(enumRows);

                        // A value is kept only if it equals some EnumPid. For example, with pids
                        // "11" and "12", the value "12" stays selected, while "13" is cleared to
                        // an empty string in the cell.
                        string val = string.Empty;
                        if (cellAttributeValue.Value != null)
                        {
                            val = cellAttributeValue.Value.ToString();
                        }
                        bool found = false;
                        if (!string.IsNullOrEmpty(val))
                        {
                            foreach (FeatureCatalog.EnumsRow enumRow in enumRows)
                            {
                                if (enumRow.EnumPid == val)
                                {
                                    comboCell.Value = enumRow.EnumPid;
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                comboCell.Value = string.Empty;
                                cellAttributeValue.Value = string.Empty;
                            }
                        }
                        else
                        {
                            comboCell.Value = string.Empty;
                        }

                        CellReadOnly(cellAttributeValue, false);
                        return;
                    }

                    // Do not provide possibility to add enum directly
                    // Instead use SortCellAttributeTypeUpdate for adding newly created attribute types
                    if (attributeType.AttributeTypeEnum == FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.ImageFile ||
                        attributeType.AttributeTypeEnum == FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Multimedia ||
                        attributeType.AttributeTypeEnum == FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Picklist)
                    {
                        // Without enums these types still get a combo, holding only an empty entry
                        // and the current value, so no new entry can be typed in.
                        if (!(cellAttributeValue is DataGridViewComboBoxCell))
                        {
                            var comboCell = new DataGridViewComboBoxCell();
                            comboCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                            comboCell.Value = cellAttributeValue.Value;
                            comboCell.FlatStyle = FlatStyle.Flat;
                            comboCell.Sorted = true;
                            ReplaceCell(grid, cellAttributeValue, comboCell);
                            cellAttributeValue = comboCell;
                            comboCell.Items.Add(string.Empty);
                            if (cellAttributeValue.Value != null)
                            {
                                comboCell.Items.Add(cellAttributeValue.Value);
                            }
                        }
                        CellReadOnly(cellAttributeValue, false);
                        return;
                    }

                    // Decimal, Real and Integer without enums end up here. A combo left from an
                    // earlier type is replaced by a text cell, and its value is dropped.
                    if (cellAttributeValue is DataGridViewComboBoxCell)
                    {
                        var changeCel = new DataGridViewTextBoxCell();
                        ReplaceCell(grid, cellAttributeValue, changeCel);
                        changeCel.Value = string.Empty;
                        cellAttributeValue = changeCel;
                    }
                    CellReadOnly(cellAttributeValue, false);
                    // Numbers are right-aligned.
                    cellAttributeValue.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
                    string val2 = string.Empty;
                    if (cellAttributeValue.Value != null)
                    {
                        val2 = cellAttributeValue.Value.ToString();
                    }
                    // The check parses with the invariant culture and Float style, which has no
                    // thousands separator. So "1.5" and "-2e3" pass, but "1,5" fails and the cell
                    // turns pink. Integer cells are parsed as double too, so "2.5" passes here.
                    if(val2.Length >0)
                    {
                        // NTK-7157
                        Double tmpDouble;
                        if (!Double.TryParse(val2, NumberStyles.Float, CultureInfo.InvariantCulture, out tmpDouble))
                        {
                            cellAttributeValue.Style.BackColor = System.Drawing.Color.LightPink;
                            return;
                        }
                        else if (cellAttributeValue.Style.BackColor == System.Drawing.Color.LightPink)
                        {
                            cellAttributeValue.Style.BackColor = System.Drawing.Color.FromKnownColor(KnownColor.Window);
                        }
                    }
                    break;
                // Types not listed, such as text types, get a locked cell whose value is cleared.
                default:
                    CellReadOnly(cellAttributeValue, true);
                    break;
            }
        }

        /// <summary>
        /// Same cell-editor choice as CellValue, for default values, with four differences. A
        /// value-list attribute is only unlocked and never turned into a combo. The enum list can
        /// be narrowed by the feature type's constraint. ImageFile, Multimedia and Picklist without
        /// enums get a text cell rather than a combo. Only Decimal and Real are number-checked.
        /// </summary>
        public static void CellDefaultValue(ref DataGridViewCell cellAttributeValue,
                                            FeatureCatalog.FeatureTypesRow fType,
                                            FeatureCatalog.AttributeTypesRow attributeType,
                                            DataGridView grid)
        {

            if (!cellAttributeValue.Visible)
            {
                return;
            }

            if (attributeType == null)
            {
                CellReadOnly(cellAttributeValue, true);
                return;
            }

            // The cell is left as whatever cell type it already is, only unlocked.
            if (ConversionSetAdapter.IsAttributeNameValueList(attributeType.AttributeTypePid))
            {
                CellReadOnly(cellAttributeValue, false);
                return;
            }

            switch (attributeType.AttributeTypeEnum)
            {
                case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Picklist:
                case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Decimal:
                case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Real:
                case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.ImageFile:
                case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Multimedia:
                case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Integer:

                    FeatureCatalog.EnumsRow[] enumRows = attributeType.GetEnumsRows();

                    // With a feature type, its attribute row for this attribute pid is looked up.
                    // If that row's active constraint is an enum constraint, only enums it accepts
                    // are offered. For example, 5 enums with 2 accepted give a combo of an empty
                    // entry plus those 2. If none are accepted, the list is empty and the
                    // text-cell path below is taken.
                    if (fType != null)
                    {
                        var featureTypeAttributes = fType.GetFeatureAttributeTypesRows();
                        FeatureCatalog.FeatureAttributeTypesRow featureTypeAttribute =
                            featureTypeAttributes.Where(r => r.AttributeTypePid == attributeType.AttributeTypePid)
                                .FirstOrDefault();
                        if (featureTypeAttribute != null)
                        {
                            // A constraint of any other kind casts to null, and the full enum list
                            // stays.
                            EnumAttributeTypeConstrain enumTypeConstrain = featureTypeAttribute.
                                                AttributeTypesRow.
                                                FindConstrainActiveFeatureType() as
                                                EnumAttributeTypeConstrain;

                            List<FeatureCatalog.EnumsRow> tmpEnumRows = new List<FeatureCatalog.EnumsRow>();
                            if (enumTypeConstrain != null)
                            {
                                foreach (FeatureCatalog.EnumsRow enumerateRow in enumRows)
                                {
                                    if (enumTypeConstrain.IsValid(enumerateRow))
                                    {
                                        tmpEnumRows.Add(enumerateRow);
                                    }
                                }
                                // The array is swapped only when something was filtered out; an
                                // equal count means every row passed.
                                if (enumRows.Length != tmpEnumRows.Count)
                                {
                                    enumRows = tmpEnumRows.ToArray();
                                }
                            }
                        }
                    }

                    if (enumRows != null && enumRows.Length != 0)
                    {
                        DataGridViewComboBoxCell comboCell;
                        if (cellAttributeValue is DataGridViewComboBoxCell)
                        {
                            comboCell = cellAttributeValue as DataGridViewComboBoxCell;
                        }
                        else
                        {
                            comboCell = new DataGridViewComboBoxCell();
                            comboCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                            comboCell.DisplayMember = "Value";
                            comboCell.ValueMember = "EnumPid";
                            comboCell.FlatStyle = FlatStyle.Flat;
                            comboCell.Sorted = true;
                            ReplaceCell(grid, cellAttributeValue, comboCell);
                            cellAttributeValue = comboCell;
                        }

                        comboCell.Items.Clear();
                        comboCell.Items.Add(string.Empty);
                        comboCell.Items.AddRange(enumRows);

                        // The stored value must match an EnumPid ordinally, so case and trailing
                        // spaces count. Anything else is cleared to an empty string.
                        string val = cellAttributeValue.Value != null ? cellAttributeValue.Value.ToString() : string.Empty;
                        bool found = false;

                        if (!string.IsNullOrEmpty(val))
                        {
                            foreach (FeatureCatalog.EnumsRow enumRow in enumRows)
                            {
                                if (String.CompareOrdinal(val, enumRow.EnumPid) == 0)
                                {
                                    comboCell.Value = enumRow.EnumPid;
                                    found = true;
                                    break;
                                }
                            }

                            if (!found)
                            {
                                comboCell.Value = String.Empty;
                                cellAttributeValue.Value = String.Empty;
                            }
                        }
                        else
                        {
                            comboCell.Value = String.Empty;
                        }
                        CellReadOnly(cellAttributeValue, false);
                        break;
                    }
                    // Do not provide possibility to add enum directly
                    // Instead use SortCellAttributeTypeUpdate for adding newly created attribute types
                    if (attributeType.AttributeTypeEnum == FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.ImageFile ||
                        attributeType.AttributeTypeEnum == FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Multimedia ||
                        attributeType.AttributeTypeEnum == FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Picklist ||
                        attributeType.AttributeTypeEnum == FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Decimal ||
                        attributeType.AttributeTypeEnum == FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Integer ||
                        attributeType.AttributeTypeEnum == FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Real)
                    {
                        if (cellAttributeValue is DataGridViewComboBoxCell)
                        {
                            var changeCel = new DataGridViewTextBoxCell();
                            ReplaceCell(grid, cellAttributeValue, changeCel);
                            changeCel.Value = string.Empty;
                            cellAttributeValue = changeCel;
                        }
                        CellReadOnly(cellAttributeValue, false);
                        // Only Decimal and Real are aligned and checked, with the same invariant
                        // parse as in CellValue. Integer default values are not checked here.
                        if (attributeType.AttributeTypeEnum == FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Decimal ||
                            attributeType.AttributeTypeEnum == FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Real)
                        {
                            cellAttributeValue.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
                            string val = string.Empty;
                            if (cellAttributeValue.Value != null)
                            {
                                val = cellAttributeValue.Value.ToString();
                            }
                            if(val.Length > 0)
                            {
                                // NTK-7157
                                Double tmpDouble;
                                if (!Double.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out tmpDouble))
                                {
                                    cellAttributeValue.Style.BackColor = System.Drawing.Color.LightPink;
                                    return;
                                }
                                else if (cellAttributeValue.Style.BackColor == System.Drawing.Color.LightPink)
                                {
                                    cellAttributeValue.Style.BackColor = System.Drawing.Color.FromKnownColor(KnownColor.Window);
                                }
                            }
                            break;
                        }
                    }
                    break;

                default:
                    CellReadOnly(cellAttributeValue, true);
                    break;
            }
        }


        /// <summary>
        /// Adds an editable check box column bound to the property with the same name as the
        /// column. It has a narrow minimum width of 10.
        /// </summary>
        public static DataGridViewCheckBoxColumn AddColumnCheckBox(DataGridView grid,
                                                                   string name,
                                                                   string headerText)
        {
            var cb = new DataGridViewCheckBoxColumn();
            cb.Name = name;
            cb.HeaderText = headerText;
            cb.DataPropertyName = name;
            cb.ReadOnly = false;
            cb.MinimumWidth = 10;
            cb.Width = 200;
            cb.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;

            grid.Columns.Add(cb);

            return cb;
        }

        /// <summary>
        /// Adds a text column bound by name. The isSourceColumn tri-state controls the header
        /// colour. NotSet leaves the header unstyled, True gives the source colour and False gives
        /// the destination colour. Read-only columns get the ButtonFace background that
        /// CellReadOnly also uses for locked cells.
        /// </summary>
        public static DataGridViewTextBoxColumn AddColumnText(DataGridView dataGridView,
                                                              string name,
                                                              string headerText,
                                                              bool readOnly,
                                                              bool visible,
                                                              DataGridViewTriState isSourceColumn = DataGridViewTriState.NotSet)
        {
            var tb = new DataGridViewTextBoxColumn();
            tb.Name = name;
            tb.HeaderText = headerText;
            tb.DataPropertyName = name;
            tb.ReadOnly = readOnly;
            tb.Visible = visible;
            tb.MinimumWidth = 100;
            tb.Width = 200;
            tb.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;

            if (readOnly)
            {
                tb.DefaultCellStyle.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
            }

            if (isSourceColumn == DataGridViewTriState.True)
            {
                SetCellStyle(true, tb.HeaderCell.Style);
            }
            else if (isSourceColumn == DataGridViewTriState.False)
            {
                SetCellStyle(false, tb.HeaderCell.Style);
            }

            dataGridView.Columns.Add(tb);

            return tb;
        }

        /// <summary>
        /// Builds an editable, visible column from a DataColumn, using its Caption as the header
        /// text. A cleared cell writes an empty string to the data source rather than DBNull.
        /// </summary>
        public static DataGridViewTextBoxColumn AddColumnText(DataGridView dataGridView,
                                                              DataColumn dataColumn)
        {
            var tb = AddColumnText(dataGridView,
                                   dataColumn.ColumnName,
                                   dataColumn.Caption,
                                   false,
                                   true,
                                   DataGridViewTriState.NotSet);
            tb.DefaultCellStyle.DataSourceNullValue = String.Empty;
            tb.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
            return tb;
        }

        /// <summary>
        /// Same as the DataColumn overload, then colours the header as source or destination.
        /// </summary>
        public static DataGridViewTextBoxColumn AddColumnText(DataGridView dataGridView,
                                                              DataColumn dataColumn,
                                                              bool isSourceColumn)
        {
            var tb = AddColumnText(dataGridView, dataColumn);

            SetCellStyle(isSourceColumn, tb.HeaderCell.Style);

            return tb;
        }

        /// <summary>
        /// Same as the DataColumn overload, with the header colour taken from any ColumnType.
        /// </summary>
        public static DataGridViewTextBoxColumn AddColumnText(DataGridView dataGridView, DataColumn dataColumn, ColumnType columnType)
        {
            var tb = AddColumnText(dataGridView, dataColumn);

            SetCellStyleMultiTypes(columnType, tb.HeaderCell.Style);

            return tb;
        }

        /// <summary>
        /// Maps true to the Source colour and false to the Destination colour. The colour is set on
        /// the given style object, usually a header cell style.
        /// </summary>
        public static void SetCellStyle(bool isSourceColumn, DataGridViewCellStyle cellStyle)
        {
            cellStyle.BackColor = isSourceColumn ? GetColor(ColumnType.Source) : GetColor(ColumnType.Destination);
        }

        public static void SetCellStyleMultiTypes(ColumnType columnType, DataGridViewCellStyle cellStyle)
        {
            cellStyle.BackColor = GetColor(columnType);
        }

        /// <summary>
        /// Selects a header colour in GetColor. Undefined has no case of its own and falls to the
        /// default.
        /// </summary>
        public enum ColumnType
        {
            Source,
            Destination,
            RefLink,
            LocationalAttribute,
            Undefined
        }

        /// <summary>
        /// Returns a fixed RGB colour per kind. Source is (141, 216, 130), and Undefined or any
        /// other value is white.
        /// </summary>
        public static Color GetColor(ColumnType columnType)
        {
            switch (columnType)
            {
                case ColumnType.Source:
                    return Color.FromArgb(141, 216, 130);
                case ColumnType.Destination:
                    return Color.FromArgb(172, 201, 208);
                case ColumnType.RefLink:
                    return Color.FromArgb(207, 201, 102);
                case ColumnType.LocationalAttribute:
                    return Color.FromArgb(217, 148, 48);
                default:
                    return Color.FromArgb(255, 255, 255);
            }
        }


        /// <summary>
        /// Adds a combo column bound by name, with no items. The caller must supply a DataSource or
        /// Items. The drop-down button shows only in the current cell.
        /// </summary>
        public static DataGridViewComboBoxColumn AddColumnComboBox(DataGridView dataGridView, string name, string headerText)
        {
            var cb = new DataGridViewComboBoxColumn();
            cb.Name = name;
            cb.HeaderText = headerText;
            cb.DataPropertyName = name;
            cb.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
            cb.FlatStyle = FlatStyle.Flat;
            cb.DisplayStyleForCurrentCellOnly = true;
            cb.MinimumWidth = 100;
            cb.Width = 200;
            cb.AutoComplete = true;
            cb.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;

            dataGridView.Columns.Add(cb);

            return cb;
        }

        /// <summary>
        /// A cleared combo cell writes -1 to the data source. CellReadOnly leaves an int value of
        /// -1 in place when it locks a cell. The column cannot be sorted by a header click.
        /// </summary>
        public static DataGridViewComboBoxColumn AddColumnComboBox(DataGridView dataGridView, DataColumn dataColumn)
        {
            var cb = AddColumnComboBox(dataGridView, dataColumn.ColumnName, dataColumn.Caption);
            cb.Visible = true;
            cb.DefaultCellStyle.DataSourceNullValue = -1;
            cb.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
            cb.SortMode = DataGridViewColumnSortMode.NotSortable;
            return cb;
        }

        /// <summary>
        /// Adds the DataColumn combo and colours its header as source or destination.
        /// </summary>
        public static DataGridViewComboBoxColumn AddColumnComboBox(DataGridView dataGridView,
                                                                   DataColumn dataColumn,
                                                                   bool isSourceColumn)
        {
            var cb = AddColumnComboBox(dataGridView, dataColumn);

            SetCellStyle(isSourceColumn, cb.HeaderCell.Style);

            return cb;
        }

        /// <summary>
        /// Adds the DataColumn combo and colours its header from any ColumnType.
        /// </summary>
        public static DataGridViewComboBoxColumn AddColumnComboBox(DataGridView dataGridView,
                                                                   DataColumn dataColumn, ColumnType columnType)
        {
            var cb = AddColumnComboBox(dataGridView, dataColumn);

            SetCellStyleMultiTypes(columnType, cb.HeaderCell.Style);

            return cb;
        }

        /// <summary>
        /// Adds an unbound button column; buttonText is set as the column's Text.
        /// </summary>
        public static DataGridViewButtonColumn AddColumnButton(DataGridView dataGridView, string name, string headerText, string buttonText)
        {
            var cb = new DataGridViewButtonColumn();
            cb.Name = name;
            cb.HeaderText = headerText;
            cb.FlatStyle = FlatStyle.Flat;
            cb.MinimumWidth = 10;
            cb.Width = 200;
            cb.Text = buttonText;

            dataGridView.Columns.Add(cb);
            return cb;
        }

        #endregion

        #region tree view searching

        /// <summary>
        /// Walks the tree in pre-order from node itself and returns the first node whose text
        /// contains searchText, ignoring case under the current culture. The start node is tested
        /// first, so passing the last match returns it again; to find the next hit, start from
        /// GetNextNode of the match. An empty searchText matches the start node. The method
        /// recurses once per node visited.
        /// </summary>
        public static TreeNode SearchNext(TreeNode node, string searchText)
        {
            if (node == null)
            {
                return null;
            }

            if (node.Text.IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                return node;
            }

            return SearchNext(GetNextNode(node), searchText);
        }

        /// <summary>
        /// Takes one pre-order step: first child, else next sibling, else the parent's next
        /// sibling. For A{B{C}, D}, the steps from A are B, C, D, then null. It climbs only one
        /// level, so if the parent has no next sibling the result is null and the walk ends there.
        /// </summary>
        public static TreeNode GetNextNode(TreeNode node)
        {
            // Deeper in tree
            if (node.Nodes.Count > 0)
            {
                return node.Nodes[0];
            }

            // Sibling
            {
                TreeNode retNode = node.NextNode;
                if (retNode != null)
                {
                    return retNode;
                }
            }

            // Parent
            {
                TreeNode parentNode = node.Parent;
                if (parentNode != null)
                {
                    return parentNode.NextNode;
                }
            }
            return null;
        }

        #region check box handling


        #endregion

        #endregion

        /// <summary>
        /// Combo item pairing an int key with display text. ToString returns Value, so a list
        /// control shows the text while Key travels with the item.
        /// </summary>
        public class ComboItemInt
        {
            #region constructor

            public ComboItemInt(int key, string value)
            {
                Key = key;
                Value = value;
            }

            #endregion

            #region properties

            public int Key { get; set; }

            public string Value { get; set; }

            #endregion

            #region methods from System.Object overridden

            public override string ToString()
            {
                return Value;
            }

            #endregion

            #region fields

            #endregion
        }

        /// <summary>
        /// String-keyed pair. It has no ToString override, so a list control shows its type name
        /// unless a DisplayMember such as Value is set.
        /// </summary>
        public class ComboItemString
        {
            #region constructor

            public ComboItemString(string key, string value)
            {
                Key = key;
                Value = value;
            }

            #endregion

            #region properties

            public string Key { get; set; }

            public string Value { get; set; }

            #endregion

            #region fields

            #endregion
        }


        #region Other help functions

        #region Cell Handling

        /// <summary>
        /// Locks or unlocks one visible cell. Locking also greys the background and clears the
        /// value by its type. An int other than -1 and a non-empty string become DBNull, an
        /// AttributeValue becomes AttributeValue.Empty, and any other non-null value becomes false.
        /// DBNull, null, -1 and "" stay as they are. Any exception is logged at debug level and
        /// swallowed.
        /// </summary>
        public static void CellReadOnly(DataGridViewCell cell, bool readOnly)
        {
            try
            {
                if (!cell.Visible)
                {
                    return;
                }
                cell.ReadOnly = readOnly;

                if (readOnly)
                {
                    cell.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
                    if (cell.Value != System.DBNull.Value && cell.Value != null)
                    {
                        if (cell.Value is int)
                        {
                            if ((int)cell.Value != -1)
                            {
                                cell.Value = System.DBNull.Value;
                            }
                        }
                        else if (cell.Value is string)
                        {
                            if (((string)cell.Value).Length > 0)
                            {
                                cell.Value = System.DBNull.Value;
                            }
                        }
                        else if (cell.Value is AttributeValue)
                        {
                            cell.Value = AttributeValue.Empty;
                        }
                        else
                        {
                            cell.Value = false;
                        }
                    }
                }
                else
                {
                    // Unlocking resets only the ButtonFace grey to Window. A pink invalid-number
                    // marking set by CellValue stays.
                    if (cell.Style.BackColor ==
                        Color.FromKnownColor(KnownColor.ButtonFace))
                    {
                        cell.Style.BackColor = Color.FromKnownColor(KnownColor.Window);
                    }
                }
            }
            catch
            {
                m_Log.Debug("Error in Cell Read Only!");
            }
        }

        #region Cell Reference Handling

        /// <summary>
        /// Returns the combo cell when it is unlocked, and null when it is locked or when an
        /// exception occurred. The caller must use the returned cell, because the grid may now hold
        /// a new cell in place of the one passed in.
        /// </summary>
        /// <summary>
        /// Puts <paramref name="newCell"/> in the place of <paramref name="cell"/> in its row. Mono's grid inserts a
        /// cell set by index before the one there instead of replacing it: the cell pushed on is taken out again.
        /// </summary>
        private static void ReplaceCell(DataGridView grid, DataGridViewCell cell, DataGridViewCell newCell)
        {
            // Column index and row are read before the assignment, while the old cell still
            // belongs to the row. The removal runs only when the row has gained a cell more than
            // the grid has columns and the old cell sits just after the new one; otherwise nothing
            // else is done.
            int columnIndex = cell.ColumnIndex;
            DataGridViewRow row = grid.Rows[cell.RowIndex];
            grid[columnIndex, cell.RowIndex] = newCell;
            if (row.Cells.Count > grid.Columns.Count && row.Cells[columnIndex + 1] == cell)
            {
                row.Cells.RemoveAt(columnIndex + 1);
            }
        }

        /// <summary>
        /// Locking does no more than CellReadOnly. Unlocking turns the cell into an extended combo
        /// that stores strings. The empty entry and the current value are added only if missing, so
        /// repeated calls do not grow the item list. An existing extended combo keeps its items and
        /// has only its ValueType reset.
        /// </summary>
        public static DataGridViewComboBoxCell CellComboBoxReadOnly(DataGridViewCell cell, bool readOnly,
                                                                    DataGridView grid)
        {
            try
            {
                CellReadOnly(cell, readOnly);
                if (!readOnly)
                {
                    DataGridViewComboBoxCellEx comboCell;
                    if (cell is DataGridViewComboBoxCellEx)
                    {
                        comboCell =
                            cell as DataGridViewComboBoxCellEx;

                        comboCell.ValueType = typeof(string);
                    }
                    else
                    {
                        comboCell =
                            new DataGridViewComboBoxCellEx();
                        comboCell.DisplayStyle =
                            DataGridViewComboBoxDisplayStyle.Nothing;
                        comboCell.Value = cell.Value;
                        comboCell.FlatStyle = FlatStyle.Flat;
                        comboCell.Sorted = true;
                        comboCell.DisplayStyleForCurrentCellOnly = true;
                        comboCell.ValueType = typeof(string);
                        ReplaceCell(grid, cell, comboCell);
                        cell = comboCell;
                    }

                    if (!comboCell.Items.Contains(string.Empty))
                    {
                        comboCell.Items.Add(string.Empty);
                    }
                    if (cell.Value != null &&
                        !comboCell.Items.Contains(cell.Value))
                    {
                        comboCell.Items.Add(cell.Value);
                    }
                    return comboCell;
                }
            }
            catch
            {
                m_Log.Debug("Error in Cell Combo Box Read Only!");
            }
            return null;
        }

        /// <summary>
        /// Works like CellComboBoxReadOnly, but the combo stores AttributeValue objects. The
        /// current text is wrapped in a new AttributeValue whose IsExpression comes from isExp. A
        /// null value on a non-combo cell makes ToString throw, which the catch turns into a null
        /// result.
        /// </summary>
        public static DataGridViewComboBoxCell CellAttributeValueReadOnly(DataGridViewCell cell, bool readOnly, bool isExp,
                                                                  DataGridView grid)
        {
            try
            {
                CellReadOnly(cell, readOnly);
                if (!readOnly)
                {
                    DataGridViewComboBoxCellEx comboCell;
                    if (cell is DataGridViewComboBoxCellEx)
                    {
                        comboCell =
                            cell as DataGridViewComboBoxCellEx;

                        comboCell.ValueType = typeof(AttributeValue);
                    }
                    else
                    {
                        var val = new AttributeValue(cell.Value.ToString());
                        val.IsExpression = isExp;

                        comboCell =
                            new DataGridViewComboBoxCellEx();
                        comboCell.DisplayStyle =
                            DataGridViewComboBoxDisplayStyle.Nothing;
                        comboCell.Value = val;
                        comboCell.ValueType = typeof(AttributeValue);
                        comboCell.FlatStyle = FlatStyle.Flat;
                        comboCell.Sorted = true;
                        comboCell.DisplayStyleForCurrentCellOnly = true;
                        ReplaceCell(grid, cell, comboCell);
                        cell = comboCell;
                    }

                    // Whether the empty entry or a freshly built value counts as already present
                    // depends on AttributeValue's equality, since a new object is built for each
                    // check.
                    if (!comboCell.Items.Contains(AttributeValue.Empty))
                    {
                        comboCell.Items.Add(AttributeValue.Empty);
                    }
                    if (cell.Value != null)
                    {

                        var val = new AttributeValue(cell.Value.ToString());
                        val.IsExpression = isExp;
                        if (!comboCell.Items.Contains(val))
                        {
                            comboCell.Items.Add(val);   
                        }  
                    }
                    return comboCell;
                }
            }
            catch
            {
                m_Log.Debug("Error in Cell Combo Box Read Only!");
            }
            return null;
        }

        #region Update Various Cell Types

        /// <summary>
        /// Rewrites the cell to the catalog's feature type name with trailing spaces trimmed,
        /// unless the names already match ignoring trailing spaces. For example, "Road  " against
        /// "Road" is left alone, while "Rd" against "Road " becomes "Road". A null value is never
        /// changed.
        /// </summary>
        public static void SortCellFeatureTypeUpdate(DataGridViewCell cell,
                                                     FeatureCatalog.FeatureTypesRow featureType)
        {
            if (cell.Value != null &&
                cell.Value.ToString() != featureType.FeatureTypeName &&
                cell.Value.ToString().TrimEnd() != featureType.FeatureTypeName.TrimEnd())
            {
                cell.Value = featureType.FeatureTypeName.TrimEnd();
            }
        }

        /// <summary>
        /// Same rule as SortCellFeatureTypeUpdate, applied to attribute type names.
        /// </summary>
        public static void SortCellAttributeTypeUpdate(DataGridViewCell cell,
                                                       FeatureCatalog.AttributeTypesRow attributeType)
        {
            if (cell.Value != null &&
                cell.Value.ToString() != attributeType.AttributeTypeName &&
                cell.Value.ToString().TrimEnd() != attributeType.AttributeTypeName.TrimEnd())
            {
                cell.Value = attributeType.AttributeTypeName.TrimEnd();
            }
        }

        #endregion

        #endregion

        #region Column Handling

        /// <summary>
        /// Sorts by columnToSortOn and shows the glyph on column, which may be a different column.
        /// Sorting again on the same column flips the direction, so Ascending becomes Descending
        /// and back; a new column always starts Ascending.
        /// </summary>
        public static void GridSort(DataGridViewColumn column, DataGridViewColumn columnToSortOn, DataGridView grid)
        {
            ListSortDirection direction;
            if (grid.SortedColumn != null && grid.SortedColumn.Name == columnToSortOn.Name)
            {
                direction = grid.SortOrder == SortOrder.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            }
            else
            {
                direction = ListSortDirection.Ascending;
            }
            grid.Sort(columnToSortOn, direction);
            // The column is made Programmatic, because the grid does not show a sort glyph on a
            // NotSortable column.
            if (column.SortMode == DataGridViewColumnSortMode.NotSortable)
            {
                column.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
            column.HeaderCell.SortGlyphDirection = (direction == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending);
        }

        #endregion

        #region Config File

        /// <summary>
        /// Returns the configured user conversion folder and creates it when the path is
        /// syntactically valid. Creation errors are only logged, so the path returned may not
        /// exist. An invalid path is returned as it is.
        /// </summary>
        internal static string MyConfigFilesFolder
        {
            get
            {
                string folder = BeldalioConfiguration.GetUserConversionFolder();
                try
                {
                    if (ValidUserConversionFolder())
                    {
                        if (!Directory.Exists(folder))
                        {
                            Directory.CreateDirectory(folder);
                        }
                    }
                }
                catch
                {
                    m_Log.Debug("Error in My Config Files Folder!");
                }
                return folder;
            }
        }

        /// <summary>
        /// Checks only that the path is non-empty and can form a DirectoryInfo; whether the folder
        /// exists is not checked. Argument, too-long and not-supported path errors give false.
        /// Other exceptions are not caught.
        /// </summary>
        internal static bool ValidUserConversionFolder()
        {
            string folder = BeldalioConfiguration.GetUserConversionFolder();
            if (String.IsNullOrEmpty(folder))
            {
                return false;
            }
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(folder);
                return true;
            }
            catch (ArgumentException)
            {
            }
            catch (PathTooLongException)
            {
            }
            catch (NotSupportedException)
            {
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Locks or unlocks the whole grid. It uses the same ButtonFace and Window colours as the
        /// per-cell helpers, set on the grid's default cell style.
        /// </summary>
        internal static void GridReadOnly(DataGridView dataGridView, bool readOnly)
        {
            dataGridView.ReadOnly = readOnly;
            dataGridView.DefaultCellStyle.BackColor = readOnly ?
                Color.FromKnownColor(KnownColor.ButtonFace) :
                Color.FromKnownColor(KnownColor.Window);
        }

        #endregion

        #endregion
    }
}
