/*
 * Lets the user view and edit the name each layer takes under each name schema, with one grid row
 * per layer and one column per schema. The constructor copies the table's schemas and layer names
 * into the grid through loadLayer. Later edits (adding, renaming or deleting schema columns,
 * importing a spreadsheet, typing names) change only the grid, and updateToConfig writes the grid
 * back into the PresentAsLayerTable when OK is pressed. Column 0 holds the layer's default name
 * and is read-only, so loops over schemas start at index 1. Each row's Tag holds its
 * PresentAsLayer, and m_curSelCol is the one schema column picked for renaming, or -1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using System.IO;
using Cyvovo.Core.IO;
using Divelements.SandGrid;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public partial class LayerMappingEditor : Form
    {
        /// <summary>
        /// The table passed in here is the one that updateToConfig later writes into.
        /// </summary>
        public LayerMappingEditor(PresentAsLayerTable layerTables)
        {
            try
            {
                // The designer code sets no captions, so the localized texts from RibbonResources
                // are applied right after the controls exist.
                InitializeComponent();
                m_btnCancel.Text = RibbonResources.Cancel;
                m_btnOk.Text = RibbonResources.Ok;
                m_btnDelete.Text = RibbonResources.DeleteNameSchema;
                m_btnNew.Text = RibbonResources.NewNameSchema;
                m_btnImportCSV.Text = RibbonResources.Import;
                m_btnExportCSV.Text = RibbonResources.Export;
                label1.Text = RibbonResources.EditSchemaName;
                m_btnUpdate.Text = RibbonResources.UpdateToSelectedSchema;
                m_chkShowOnlyLayersWithData.Text = RibbonResources.ShowOnlyLayersWithData;
                Text = RibbonResources.LayerMappingEditor;

                // Must be assigned before loadLayer runs, because loadLayer reads the table's
                // schemas and layers.
                m_layerTable = layerTables;
                loadLayer();
            }
            catch
            {
                // If building the form fails, the controls created so far are disposed and the
                // exception is rethrown unchanged, since the caller never receives a form it could
                // dispose.
                Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the grid from scratch: one column for the default schema, then one per name
        /// schema in the table's order, then one row per layer with the layer's name under each
        /// schema.
        /// </summary>
        public void loadLayer()
        {
            m_gridLayerTable.Rows.Clear();
            m_gridLayerTable.Columns.Clear();
            // Any earlier column choice is meaningless once the columns are rebuilt.
            m_curSelCol = -1;
            GridColumn defaultNameSchema = new GridColumn( RibbonResources.DefaultSchema);
            m_gridLayerTable.Columns.Add(defaultNameSchema);
            foreach (string schema in m_layerTable.NameSchemas)
            {
                GridColumn nameSchema = new GridColumn(schema);
                m_gridLayerTable.Columns.Add(nameSchema);
            }

            // count includes the default column, so a table with two schemas gives three cells per
            // row.
            int count = m_gridLayerTable.Columns.Count;
            foreach (PresentAsLayer layer in m_layerTable.Layers)
            {
                GridRow row = new GridRow();
                // The Tag links the row back to its layer; write-back, import, export and
                // filtering all read it.
                row.Tag = layer;
                GridCell[] cells = new GridCell[count];
                GridCell cell = new GridCell(layer.DefaultName);
                cells[0] = cell;
                // Grey marks the default-name column, which OnBeforeCellEdit keeps from being
                // edited.
                cells[0].BackColor = Color.LightGray;
                for (int i = 1; i < count; i++)
                {
                    GridColumnCollection columns = m_gridLayerTable.Columns;
                    // Each name is looked up by the column's header text, so headers must match
                    // the schema names stored in the table.
                    GridCell name = new GridCell(layer.GetName(columns[i].HeaderText));
                    cells[i] = name;
                }
                row.Cells.AddRange(cells);
                m_gridLayerTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Writes the grid back: the table's schema list is replaced by the headers of columns 1
        /// onward, then each layer gets, for every schema column, that row's cell text stored under
        /// the header. Column 0 is never written, so default names are unchanged.
        /// </summary>
        public void updateToConfig()
        {
            m_layerTable.ClearNameSchema();
            int columnCount = m_gridLayerTable.Columns.Count;
            // add all defined schema to config table
            for (int k = 1; k < columnCount; k++)
            {
                // The header order here fixes the schema order that loadLayer shows next time.
                m_layerTable.AddNameSchema(m_gridLayerTable.Columns[k].HeaderText);
            }
            int count = m_gridLayerTable.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                GridRow row = m_gridLayerTable.Rows[i];
                PresentAsLayer layer = row.Tag as PresentAsLayer;
                for (int j = 1; j < columnCount; j++)
                {
                    string name = row.Cells[j].Text;
                    // The keys are the headers as they are now, so a column renamed in this dialog
                    // stores its names under the new name.
                    layer.Schema2Name[m_gridLayerTable.Columns[j].HeaderText] = name;
                }
            }
        }

        /// <summary>
        /// Filters rows instead of removing them, so they can be shown again; with hide false every
        /// row is unfiltered.
        /// </summary>
        public void hideLayerWithoutData(bool hide)
        {
            if (m_gridLayerTable.Rows.Count != 0)
            {
                foreach (GridRow row in m_gridLayerTable.Rows)
                {
                    PresentAsLayer layer = (PresentAsLayer)row.Tag;
                    // Thanks to the short-circuit, the object count is only asked for when hiding;
                    // a layer with zero objects is then filtered out.
                    bool flag = hide && layer.GetObjectCount(m_layerTable.RenderMgr) == 0;
                    row.SetFilteredOut(flag);
                }
            }
        }

        private void OnOK(object sender, EventArgs e)
        {
            // The grid is copied into the table before the result is set, because setting
            // DialogResult closes the modal dialog.
            updateToConfig();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Appends an empty schema column named from the column count; with the default column and
        /// two schemas the count is 3, so the new column is "NewNameScheme 3" at index 3.
        /// </summary>
        private void OnNewNameSchema(object sender, EventArgs e)
        {
            int columnCount = m_gridLayerTable.Columns.Count;
            GridColumn name = new GridColumn("NewNameScheme " + columnCount);
            m_gridLayerTable.Columns.Add(name);

            int count = m_gridLayerTable.Rows.Count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    GridCell cell = new GridCell(string.Empty);
                    // Every row needs a cell for the new column, or row cells would stop lining up
                    // with the columns.
                    m_gridLayerTable.Rows[i].Cells.Add(cell);  
                }

                // columnCount was read before the add, so it is the new column's index, and the
                // new column's first cell becomes the only selection.
                GridCell gridCell = m_gridLayerTable.Rows[0].Cells[columnCount];
                m_gridLayerTable.SelectedElements.Clear();
                m_gridLayerTable.SelectElement(gridCell);
            }
        }

        /// <summary>
        /// After the user confirms, deletes every schema column that has at least one selected
        /// cell; column 0 is never collected, so the default column stays.
        /// </summary>
        private void OnDelNameSchema(object sender, EventArgs e)
        {
            if (MessageBox.Show(RibbonResources.DeleteSchemaConfirm) == DialogResult.OK)
            {
                // The SortedSet keeps each column index once and in order, for the reverse pass
                // below.
                SortedSet<int> set = new SortedSet<int>();
                GridCell[] cells = m_gridLayerTable.SelectedElements.GetCells();
                for (int k = 0; k < cells.Length; k++)
                {
                    GridCell cell = cells[k];
                    if (0 != cell.Index && !set.Contains(cell.Index))
                    {
                        set.Add(cell.Index);
                    }
                }

                // Selection and focus are cleared first so no selected or focused cell is left in
                // a column being removed.
                m_gridLayerTable.SelectedElements.Clear();
                m_gridLayerTable.FocusedElement = null;
                // Columns go from the highest index down so each removal leaves the remaining
                // indexes valid; with columns 1 and 3 selected, 3 is removed first, then 1.
                foreach (int i in set.Reverse())
                {
                    // If the column named in the rename box is deleted, the choice is dropped.
                    if (m_curSelCol == i)
                    {
                        m_curSelCol = -1;
                    }

                    // Each row loses its cell at the same index as the column, keeping cells and
                    // columns aligned.
                    foreach (GridRow row in m_gridLayerTable.Rows)
                    {
                        row.Cells.RemoveAt(i);
                    }

                    m_gridLayerTable.Columns.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Writes the grid to a CSV file: a header of LayerId, LayerDefaultName and each schema
        /// name, then per row the layer id followed by every cell, default name first.
        /// </summary>
        private void OnExport2CSV(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.DefaultExt = "csv";
            saveFileDialog.Filter = "Comma Separated Value (*.csv)|*.csv|All files (*.*)|*.*||";
            saveFileDialog.Title = RibbonResources.CSVFileToWrite;
            if (saveFileDialog.ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.OK)
            {
                CSVWriter csvWriter = new CSVWriter(new StreamWriter(saveFileDialog.FileName));
                var header = new List<string>();
                header.Add("LayerId");
                header.Add("LayerDefaultName");
                // num counts the default column, so each data row has 1 + num fields, the same as
                // the header's 2 + (num - 1).
                int num = m_gridLayerTable.Columns.Count;
                for (int i = 1; i < num; i++)
                {
                    GridColumnCollection columns = m_gridLayerTable.Columns;
                    header.Add(columns[i].HeaderText);
                }
                csvWriter.WriteData(header);

                int count = m_gridLayerTable.Rows.Count;
                var content = new List<string>(header.Count);
                for (int j = 0; j < count; j++)
                {
                    GridRow row = m_gridLayerTable.Rows[j];
                    var layer = row.Tag as PresentAsLayer;
                    content.Clear();
                    content.Add(layer.Id);
                    for (int k = 0; k < num; k++)
                    {
                        GridCellCollection cells = row.Cells;
                        content.Add(cells[k].Text);
                    }
                    csvWriter.WriteData(content);
                }
                csvWriter.Close();
            }
        }

        /// <summary>
        /// Reads a CSV file in the OnExport2CSV layout and replaces all schema columns and names
        /// with its contents; rows are matched to layers by id only.
        /// </summary>
        private void OnImport2CSV(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.DefaultExt = "csv";
            openFileDialog.Filter = "Comma Separated Value (*.csv)|*.csv|All files (*.*)|*.*||";
            openFileDialog.Title = RibbonResources.CSVFileToWrite;
            List<string> list = null;
            if (openFileDialog.ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.OK)
            {
                try
                {
                    CSVReader csvReader = new CSVReader(new StreamReader(openFileDialog.FileName));
                    List<string> list2 = csvReader.ReadData();
                    // At least one schema field is required after the two fixed ones.
                    if (null != list2 && list2.Count > 2)
                    {
                        string text = list2[0];
                        if ("LayerId" == text)
                        {
                            string text2 = list2[1];
                            if ("LayerDefaultName" == text2)
                            {
                                int count = list2.Count;
                                HashSet<string> hashSet = new HashSet<string>();
                                // Schema names start at field 2; a repeated name aborts before the
                                // grid is touched.
                                for (int i = 2; i < count; i++)
                                {
                                    if (hashSet.Contains(list2[i]))
                                    {
                                        MessageBox.Show(RibbonResources.DuplicateSchemaName);
                                        return;
                                    }
                                    hashSet.Add(list2[i]);
                                }
                                m_gridLayerTable.SelectedElements.Clear();
                                m_gridLayerTable.FocusedElement = null;
                                // Every column but 0 is removed, from the right so indexes stay
                                // valid, and each row's cells are trimmed the same way.
                                for (int j = m_gridLayerTable.Columns.Count - 1; j > 0; j--)
                                {
                                    m_gridLayerTable.Columns.RemoveAt(j);
                                }
                                int count2 = m_gridLayerTable.Rows.Count;
                                for (int k = 0; k < count2; k++)
                                {
                                    GridRow row = m_gridLayerTable.Rows[k];
                                    for (int l = row.Cells.Count - 1; l > 0; l--)
                                    {
                                        row.Cells.RemoveAt(l);
                                    }
                                }
                                // New columns come from header fields 2 onward, in file order.
                                for (int m = 2; m < count; m++)
                                {
                                    GridColumn gridColumn = new GridColumn(list2[m]);
                                    m_gridLayerTable.Columns.Add(gridColumn);
                                }
                                List<string> list3 = null;
                                Dictionary<string, List<string>> dictionary = new Dictionary<string, List<string>>();
                                while (true)
                                {
                                    list3 = csvReader.ReadData();
                                    if (list3 == null)
                                    {
                                        break;
                                    }
                                    // Lines with a field count other than the header's are
                                    // skipped; a later line with the same id replaces an earlier
                                    // one.
                                    if (list3.Count == count)
                                    {
                                        dictionary[list3[0]] = list3;
                                    }
                                }
                                csvReader.Close();
                                // Each layer gets the schema fields of its matching line, or one
                                // empty cell per schema when its id is absent, so every row again
                                // has one cell per column.
                                for (int n = 0; n < count2; n++)
                                {
                                    GridRow row2 = m_gridLayerTable.Rows[n];
                                    PresentAsLayer presentAsLayer = row2.Tag as PresentAsLayer;
                                    string id = presentAsLayer.Id;
                                    list = null;
                                    if (dictionary.TryGetValue(id, out list))
                                    {
                                        for (int num = 2; num < count; num++)
                                        {
                                            GridCell gridCell = new GridCell(list[num]);
                                            row2.Cells.Add(gridCell);
                                        }
                                    }
                                    else
                                    {
                                        for (int num = 2; num < count; num++)
                                        {
                                            row2.Cells.Add(new GridCell(string.Empty));
                                        }
                                    }
                                }
                                return;
                            }
                        }
                    }
                    // Reached when the header is missing, too short or does not start with LayerId
                    // and LayerDefaultName.
                    MessageBox.Show(RibbonResources.InvalidCSVFormat);
                }
                catch (Exception ex)
                {
                    // A read error is shown to the user instead of leaving the click handler.
                    MessageBox.Show(ex.Message);
                }
                return;
            }
        }

        /// <summary>
        /// Same layout as OnExport2CSV, but each line goes into an Xlsx through AppendRow and the
        /// workbook is saved to the chosen path only at the end.
        /// </summary>
        private void OnExport(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.DefaultExt = "xlsx";
            saveFileDialog.Filter = RibbonResources.LayerTableExImFilter;
            saveFileDialog.Title = RibbonResources.CSVFileToWrite;
            if (saveFileDialog.ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.OK)
            {
                Xlsx app = new Xlsx();
                var header = new List<string>();
                header.Add("LayerId");
                header.Add("LayerDefaultName");
                // num includes the default column: the header has 2 + (num - 1) entries and each
                // data row 1 + num, so both have num + 1.
                int num = m_gridLayerTable.Columns.Count;
                for (int i = 1; i < num; i++)
                {
                    GridColumnCollection columns = m_gridLayerTable.Columns;
                    header.Add(columns[i].HeaderText);
                }
                app.AppendRow(header);

                int count = m_gridLayerTable.Rows.Count;
                var content = new List<string>(header.Count);
                for (int j = 0; j < count; j++)
                {
                    GridRow row = m_gridLayerTable.Rows[j];
                    var layer = row.Tag as PresentAsLayer;
                    content.Clear();
                    content.Add(layer.Id);
                    for (int k = 0; k < num; k++)
                    {
                        GridCellCollection cells = row.Cells;
                        content.Add(cells[k].Text);
                    }
                    app.AppendRow(content);
                }
                app.Save(saveFileDialog.FileName);
            }

        }

        /// <summary>
        /// Replaces all schema columns and names from a spreadsheet in the OnExport layout. The
        /// sheet must hold exactly one header row plus one row per grid row; a layer is matched by
        /// id first and, failing that, by default name.
        /// </summary>
        private void OnImport(object sender, EventArgs e)
        {

            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.DefaultExt = "xlsx";
            openFileDialog.Filter = RibbonResources.LayerTableExImFilter;
            openFileDialog.Title = RibbonResources.CSVFileToWrite;
            List<string> list = null;
            if (openFileDialog.ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.OK)
            {
                try
                {
                    Xlsx app = new Xlsx();
                    app.Load(openFileDialog.FileName);
                    int rows = app.GetRowCount();
                    int curRows = m_gridLayerTable.Rows.Count;
                    // For a grid of 10 layers the sheet must have 11 rows; any other count is
                    // rejected before anything changes.
                    if (rows != curRows + 1)
                    {
                        MessageBox.Show(RibbonResources.InvalidCSVFormat);
                        return;
                    }
                    list = app.GetRow(0);
                    // Unlike the CSV import, a header with only the two fixed cells is accepted;
                    // it leaves the grid with just the default column.
                    if (null != list && list.Count >= 2)
                    {
                        string text = list[0];
                        if ("LayerId" == text)
                        {
                            string text2 = list[1];
                            if ("LayerDefaultName" == text2)
                            {
                                int count = list.Count;
                                HashSet<string> hashSet = new HashSet<string>();
                                // Duplicate schema names are rejected while the grid is still
                                // untouched.
                                for (int i = 2; i < count; i++)
                                {
                                    if (hashSet.Contains(list[i]))
                                    {
                                        MessageBox.Show(RibbonResources.DuplicateSchemaName);
                                        return;
                                    }
                                    hashSet.Add(list[i]);
                                }
                                // From here the old schema columns and their cells are removed,
                                // keeping column 0 and each row's default-name cell.
                                m_gridLayerTable.SelectedElements.Clear();
                                m_gridLayerTable.FocusedElement = null;
                                for (int j = m_gridLayerTable.Columns.Count - 1; j > 0; j--)
                                {
                                    m_gridLayerTable.Columns.RemoveAt(j);
                                }
                                for (int j = 0; j < curRows; j++)
                                {
                                    GridRow row = m_gridLayerTable.Rows[j];
                                    for (int l = row.Cells.Count - 1; l > 0; l--)
                                    {
                                        row.Cells.RemoveAt(l);
                                    }
                                }
                                // With a header of LayerId, LayerDefaultName, A, B, count is 4 and
                                // columns A and B are added after the default column.
                                for (int m = 2; m < count; m++)
                                {
                                    GridColumn gridColumn = new GridColumn(list[m]);
                                    m_gridLayerTable.Columns.Add(gridColumn);
                                }
                                // go through data set
                                List<string> newdata = null;
                                Dictionary<string, List<string>> dictLayerId = new Dictionary<string, List<string>>();
                                Dictionary<string, List<string>> dictLayerName = new Dictionary<string, List<string>>();
                                // Row 0 is the header, so data starts at 1; rows whose cell count
                                // differs from the header's are ignored.
                                for (int i =1; i < rows; i++)
                                {
                                    newdata = app.GetRow(i);
                                    if (newdata.Count != count)
                                    {
                                        continue;
                                    }
                                    dictLayerId[newdata[0]] = newdata;
                                    // Only non-blank default names are indexed, and a later row
                                    // with the same id or name replaces the earlier one.
                                    if (!String.IsNullOrWhiteSpace(newdata[1]))
                                    {
                                        dictLayerName[newdata[1]] = newdata;
                                    }
                                }
                                // The workbook is released once all rows have been read into the
                                // two dictionaries.
                                app.Dispose();
                                for (int n = 0; n < curRows; n++)
                                {
                                    GridRow row2 = m_gridLayerTable.Rows[n];
                                    PresentAsLayer presentAsLayer = row2.Tag as PresentAsLayer;
                                    string id = presentAsLayer.Id;
                                    list = null;
                                    // The id lookup runs first and the name lookup only if it
                                    // fails; whichever succeeds fills list for the else branch.
                                    if (!dictLayerId.TryGetValue(id, out list) && !dictLayerName.TryGetValue(presentAsLayer.DefaultName, out list))
                                    {
                                        for (int num = 2; num < count; num++)
                                        {
                                            row2.Cells.Add(new GridCell(string.Empty));
                                        }            
                                    } else
                                    {
                                        // Fields 2 onward fill the new columns; in the A, B
                                        // example a matched row gets list[2] under A and list[3]
                                        // under B.
                                        for (int num = 2; num < count; num++)
                                        {
                                            GridCell gridCell = new GridCell(list[num]);
                                            row2.Cells.Add(gridCell);
                                        }
                                    }
                                }
                                return;
                            }
                        }
                    }
                    // Reached when the header row is missing, too short or does not start with
                    // LayerId and LayerDefaultName.
                    MessageBox.Show(RibbonResources.InvalidCSVFormat);
                }
                catch (Exception ex)
                {
                    // A load or read error is shown to the user instead of leaving the click
                    // handler.
                    MessageBox.Show(ex.Message);
                }
                return;
            }
        }

        /// <summary>
        /// Cancels any edit in column 0, keeping default names read-only while schema columns stay
        /// editable.
        /// </summary>
        private void OnBeforeCellEdit(object sender, GridBeforeEditEventArgs e)
        {
            bool cancel = 0 == e.Column.Index;
            e.Cancel = cancel;
        }

        private void OnAfterCellEdit(object sender, GridAfterEditEventArgs e)
        {
        }

        /// <summary>
        /// Works out which schema column the rename box refers to, from the distinct non-zero
        /// column indexes of all selected cells.
        /// </summary>
        private void OnCellSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SortedSet<int> set = new SortedSet<int>();
            GridCell[] cells = m_gridLayerTable.SelectedElements.GetCells();
            for (int k = 0; k < cells.Length; k++)
            {
                GridCell cell = cells[k];
                if (0 != cell.Index && !set.Contains(cell.Index))
                {
                    set.Add(cell.Index);
                }
            }
            // With no schema cell selected (only default-column cells count as none) or cells in
            // several schema columns, the box shows a notice and renaming is off; the button is
            // disabled after the text is set, overriding whatever OnSchemaNameChanged decided.
            if (set.Count != 1)
            {
                m_txtSchemaName.Text = RibbonResources.MultiNameSchemaSelect;
                m_btnUpdate.Enabled = false;
                m_curSelCol = -1;
            }
            else if (m_curSelCol != set.Min)
            {
                // The box is refilled only when the chosen column changes, so moving within the
                // same column keeps typed text; m_curSelCol is set before the text so
                // OnSchemaNameChanged sees the new column.
                m_curSelCol = set.Min;
                m_txtSchemaName.Text = m_gridLayerTable.Columns[m_curSelCol].HeaderText;
                m_btnUpdate.Enabled = 0 != m_curSelCol;
            }
        }

        /// <summary>
        /// Renames the chosen schema column to the box's text, refusing blank text and any name
        /// already used by another column, the default column included.
        /// </summary>
        private void OnUpdateNameSchema(object sender, EventArgs e)
        {
            if (!String.IsNullOrWhiteSpace(m_txtSchemaName.Text))
            {
                int count = m_gridLayerTable.Columns.Count;
                // Rejects no choice (-1), the default column and an index past the last column.
                if (m_curSelCol > 0 && m_curSelCol < count)
                {
                    for (int i = 0; i < count; i++)
                    {
                        if (i != m_curSelCol && m_txtSchemaName.Text == m_gridLayerTable.Columns[i].HeaderText)
                        {
                            MessageBox.Show(RibbonResources.DuplicateSchemaName);
                            m_txtSchemaName.Focus();
                            return;
                        }
                    }
                    // Only the header changes here; the new name reaches the table through
                    // updateToConfig.
                    m_gridLayerTable.Columns[m_curSelCol].HeaderText = m_txtSchemaName.Text;
                }
            }
        }

        /// <summary>
        /// Keeps the update button enabled only while a schema column is chosen and the text is not
        /// blank.
        /// </summary>
        private void OnSchemaNameChanged(object sender, EventArgs e)
        {
            m_btnUpdate.Enabled = m_curSelCol > 0 && m_curSelCol < m_gridLayerTable.Columns.Count && !String.IsNullOrWhiteSpace(m_txtSchemaName.Text);
        }

        private void OnShowOnlyLayersWithDataChanged(object sender, EventArgs e)
        {
            hideLayerWithoutData(m_chkShowOnlyLayersWithData.Checked);
        }

        /// <summary>
        /// The table this form shows and edits: loadLayer reads it, hideLayerWithoutData uses its
        /// RenderMgr and updateToConfig writes into it.
        /// </summary>
        protected PresentAsLayerTable m_layerTable;
        
    }
}
