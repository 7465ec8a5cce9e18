/*
 * Edits field codes as rows of a DevExpress grid. Each row holds one element (value, prefix,
 * postfix), and separator rows split the rows into composites; the first row of each composite
 * carries its optional ID. SetCodes turns composites into rows, while GetFieldCodes and
 * BuildFieldCodeIndex turn the rows back into composites, with the delimiter text box supplying
 * the joining character. Row changes, delimiter edits and the add, insert, delete and move buttons
 * lead to DisplayFieldCodeExamples, which rebuilds one joined preview per composite and writes it
 * into that composite's first row. The row list bound to the grid is the shared state, and grid
 * row handles are used as indexes into it. Init must run before rows are added or inserted,
 * because new rows and the code drop-down take their choices from the lists it builds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.UserControls;

namespace Cyvovo.Beldalio.UserControls
{
    public class DevExFieldCodeFormatControl : UserControl
    {
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private GridColumn m_IdColumn;
        private GridColumn m_FieldCodeSetColumn;
        private GridColumn m_FieldCodePreColumn;
        private GridColumn m_FieldCodePostColumn;
        private GridColumn m_FieldCodePreviewColumn;

        /// <summary>
        /// Set by MoveUp while it rewrites IDs and reorders the list, so Changed events raised in
        /// the meantime do not rebuild previews from a half-moved list; DisplayFieldCodeExamples
        /// returns early while it is true.
        /// </summary>
        private bool m_inMovingRow;
        /// <summary>
        /// Click count of the latest left mouse press on the grid, or -1 when none is pending;
        /// ShowingEditor reads it to refuse single-click editing and resets it after an editor is
        /// allowed.
        /// </summary>
        private int m_Clicks = -1;

        /// <summary>
        /// Built by SetupNameValueLists in the same order as m_FieldCodeSetStringList, so an index
        /// picked in the code drop-down, which is bound to the string list, also picks the matching
        /// value here.
        /// </summary>
        private List<KeyValuePair<string, object>> m_FieldCodeSetKeyValueList;
        private List<string> m_FieldCodeSetStringList;

        /// <summary>
        /// Data source of the grid and the single store of rows. Grid row handles are used as
        /// indexes into it, which relies on the grid showing rows in list order; user sorting is
        /// turned off in SetupGridProperties.
        /// </summary>
        private System.ComponentModel.BindingList<DevExFieldCodeGridRow> m_FieldCodeGridRows;

        /// <summary>
        /// Label stem for previews of composites without an ID, followed by the composite's 1-based
        /// position; the third composite shows as ROW_3.
        /// </summary>
        const string FIELDCODE_VIRTUAL_ATTRIBUTE_PREFIX = "ROW_";

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel3;
        private Button buttonAdd;
        private Button buttonDelete;
        private Button buttonInsert;
        private Label label1;
        private Button buttonUp;
        private Button buttonDown;
        private TextBox textBoxDelimiter;
        private Label label2;
        private Panel panel1;
        private DevExFieldCodeGridControl devExFieldCodeGridControl1;
        private DevExFieldCodeGrid devExFieldCodeGrid1;

        /// <summary>
        /// The row list must exist before SetupColumns binds it, and the columns it configures
        /// exist only once InitializeComponent has created the grid. The delimiter handler is
        /// attached last, so later delimiter changes, including those made through
        /// SetFieldCodesDelimiter, refresh the previews.
        /// </summary>
        public DevExFieldCodeFormatControl()
        {
            InitializeComponent();

            m_FieldCodeGridRows = new System.ComponentModel.BindingList<DevExFieldCodeGridRow>();

            SetupColumns();
            SetupGridProperties();
            SetupGridEventHandlers();

            textBoxDelimiter.TextChanged += TextBoxDelimiterTextChanged;
        }

        private void TextBoxDelimiterTextChanged(object sender, EventArgs e)
        {
            DisplayFieldCodeExamples();
        }

        /// <summary>
        /// Appends rows for the given composites after any rows already present; the list is not
        /// cleared. Each element becomes a row with a new FieldCodeElement copying prefix, postfix
        /// and value. The composite's Id goes on its first row only, and a separator row follows
        /// each composite that produced rows, except the last composite, which is found by
        /// reference. Every new row's Changed event refreshes the previews, and the previews are
        /// also rebuilt once at the end.
        /// </summary>
        public void SetCodes(List<FieldCodeComposite> codes)
        {
            m_Log.DebugFormat("Init field codes [count:{0}]", codes.Count);

            FieldCodeComposite last = codes.LastOrDefault();
            foreach (FieldCodeComposite code in codes)
            {
                m_Log.DebugFormat("Adding field code '{0}' [element count:{1}]", code, code.Elements.Count);

                bool hasElement = false;
                DevExFieldCodeGridRow row;

                // Lazy query; the loop below enumerates it once, so each row object is created
                // once.
                IEnumerable<DevExFieldCodeGridRow> rows = code.Elements.Select(element => new DevExFieldCodeGridRow(new FieldCodeElement(element.Prefix, element.Postfix, element.FieldCodeValue)));

                foreach (var codeElement in rows)
                {
                    m_Log.DebugFormat("Adding element: {0}", codeElement);

                    m_FieldCodeGridRows.Add(codeElement);

                    if (!hasElement)
                    {
                        codeElement.SetCellValue(m_IdColumn, code.Id);
                        hasElement = true;
                    }

                    codeElement.Changed += OnRowChanged;
                }

                // Example: composites A, B (no elements) and C give A's rows, a separator, then
                // C's rows; B adds neither rows nor a separator, and C as the last adds no
                // separator.
                if (!ReferenceEquals(code, last))
                {
                    if (hasElement)
                    {
                        row = new DevExFieldCodeGridRow(new FieldCodeSeperator());

                        m_FieldCodeGridRows.Add(row);
                        row.Changed += OnRowChanged;
                    }
                }
            }

            DisplayFieldCodeExamples();
        }

        private void OnRowChanged(object sender, EventArgs e)
        {
            DisplayFieldCodeExamples();
        }

        /// <summary>
        /// Rebuilds composites by walking the rows in order. Non-separator rows are added to the
        /// current composite, and the first of them supplies the composite's Id when its ID cell is
        /// not null. A separator or null row closes the current composite and starts a new one, and
        /// the trailing composite is kept only when it has elements. Example: rows A(id X), B,
        /// separator, C give composite X with A and B, then a composite without Id holding C.
        /// </summary>
        public List<FieldCodeComposite> GetFieldCodes()
        {
            List<FieldCodeComposite> fieldCodes = new List<FieldCodeComposite>();
            FieldCodeComposite codeComposite = new FieldCodeComposite();

            DevExFieldCodeGridRow row = null;

            for (int i = 0; i < m_FieldCodeGridRows.Count; i++)
            {
                DevExFieldCodeGridRow gridRow = m_FieldCodeGridRows.ElementAt(i);
                if (gridRow != null && !gridRow.IsDelimiter)
                {
                    // row holds the previous element row of the current composite; null means
                    // gridRow is that composite's first row.
                    if (row == null)
                    {
                        string id = gridRow.GetCellValue(m_IdColumn);

                        if (id != null)
                        {
                            codeComposite.Id = id.ToString();
                        }
                    }

                    codeComposite.Add(gridRow.Element);
                    row = gridRow;
                }
                else
                {
                    fieldCodes.Add(codeComposite);

                    codeComposite = new FieldCodeComposite();
                    row = null;
                }
            }

            if (codeComposite.Count > 0)
            {
                fieldCodes.Add(codeComposite);
            }

            return fieldCodes;
        }

        /// <summary>
        /// Only the first character of the text box counts: ";;" yields ";", a single character is
        /// returned as is, and an empty box yields an empty delimiter.
        /// </summary>
        public string GetFieldCodesDelimiter()
        {
            if (textBoxDelimiter.Text.Length >= 2)
            {
                return textBoxDelimiter.Text.Substring(0, 1);
            }

            return textBoxDelimiter.Text;
        }

        public void SetFieldCodesDelimiter(string delimiter)
        {
            textBoxDelimiter.Text = delimiter;
        }

        /// <summary>
        /// Produces one pair per composite: the ID of its first row (null when absent) and the code
        /// strings of its element rows, each followed by the delimiter. Example: two element rows
        /// whose GetCodeString results are A and B, with delimiter "-", give "A-B-";
        /// DisplayFieldCodeExamples trims the trailing delimiter. Each separator row emits a pair
        /// for the rows collected before it.
        /// </summary>
        private List<KeyValuePair<string, string>> BuildFieldCodeStrings()
        {
            List<DevExFieldCodeGridRow> ids = new List<DevExFieldCodeGridRow>();
            List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
            string delimiter = GetFieldCodesDelimiter();

            string currentId = null;

            for (int i = 0; i < m_FieldCodeGridRows.Count; i++)
            {
                DevExFieldCodeGridRow element = m_FieldCodeGridRows.ElementAt(i);

                // IsIdRow is true for the first row and for any row right after a separator, so
                // currentId is taken from each composite's first row.
                if (IsIdRow(element))
                {
                    var id = element.GetCellValue(m_IdColumn);

                    if (id == null)
                    {
                        currentId = null;
                    }
                    else
                    {
                        currentId = id.ToString();
                    }

                }

                if (element != null && !element.IsDelimiter)
                {
                    ids.Add(element);
                }

                else
                {
                    var codeString = ids.Aggregate(string.Empty, (current, row) => current + (row.GetCodeString() + delimiter));

                    result.Add(new KeyValuePair<string, string>(currentId, codeString));
                    ids.Clear();
                    currentId = null;


                }
            }

            // Rows after the last separator have no closing separator, so they are flushed here;
            // an empty tail adds no pair.
            if (ids.Count > 0)
            {
                var codeString = ids.Aggregate(string.Empty, (current, row) => current + (row.GetCodeString() + delimiter));
                result.Add(new KeyValuePair<string, string>(currentId, codeString));
            }

            return result;
        }

        /// <summary>
        /// Replaces both drop-down lists with one FieldCodeValue per task definition and per
        /// FieldCodeProperty value, followed by a separator entry. Example: two definitions and an
        /// enum with three values give six value entries plus the separator, seven in all. The
        /// string list and the key-value list are filled side by side so that their indexes match.
        /// </summary>
        private void SetupNameValueLists(IList<QuadriCompositeTaskDefinition> fieldCodeSets)
        {
            Array a = Enum.GetValues(typeof(FieldCodeProperty));

            m_FieldCodeSetStringList = new List<string>();
            m_FieldCodeSetKeyValueList = new List<KeyValuePair<string, object>>();

            foreach (QuadriCompositeTaskDefinition fieldCodeSet in fieldCodeSets)
            {
                foreach (object property in a)
                {
                    FieldCodeValue fcv = new FieldCodeValue(fieldCodeSet, (FieldCodeProperty)property);

                    m_FieldCodeSetStringList.Add(fcv.ToString());
                    m_FieldCodeSetKeyValueList.Add(new KeyValuePair<string, object>(fcv.ToString(), fcv));
                }
            }

            FieldCodeSeperator s = new FieldCodeSeperator();

            m_FieldCodeSetStringList.Add(s.ToString());
            m_FieldCodeSetKeyValueList.Add(new KeyValuePair<string, object>(s.ToString(), s));
        }

        /// <summary>
        /// Binds the row list to the grid, then fetches the ID, Code, Prefix, Postfix and Preview
        /// columns by field name and sets their captions, tooltips, widths and header colors. It
        /// also registers the Code editor under the name CodeEditor, which
        /// CustomRowCellEditForEditing later looks up.
        /// </summary>
        private void SetupColumns()
        {
            devExFieldCodeGridControl1.DataSource = null;
            devExFieldCodeGridControl1.DataSource = m_FieldCodeGridRows;

            m_IdColumn = devExFieldCodeGrid1.Columns["ID"];
            m_IdColumn.Caption = Cyvovo.Novapoint.Properties.Resources.FC_SetupColumns_Id;
            m_IdColumn.ToolTip = Cyvovo.Novapoint.Properties.Resources.FC_SetupColumns_TooltipId;
            m_IdColumn.Width = 70;
            m_IdColumn.AppearanceHeader.ForeColor = Color.Black;


            m_FieldCodeSetColumn = devExFieldCodeGrid1.Columns["Code"];

            DevExFieldCodeGridComboboxEditor ce = new DevExFieldCodeGridComboboxEditor();

            ce.Name = "CodeEditor";
            devExFieldCodeGridControl1.RepositoryItems.Add(ce);

            m_FieldCodeSetColumn.Caption = Cyvovo.Novapoint.Properties.Resources.FC_SetupColumns_Field_Code_Set;
            m_FieldCodeSetColumn.Width = 200;

            m_FieldCodePreColumn = devExFieldCodeGrid1.Columns["Prefix"];
            m_FieldCodePreColumn.Caption = Cyvovo.Novapoint.Properties.Resources.FC_SetupColumns_Prefix;
            m_FieldCodePreColumn.ToolTip = Cyvovo.Novapoint.Properties.Resources.FC_SetupColumns_ToolTipPrefix;
            m_FieldCodePreColumn.Width = 50;
            m_FieldCodePreColumn.AppearanceHeader.ForeColor = Color.Black;


            m_FieldCodePostColumn = devExFieldCodeGrid1.Columns["Postfix"];
            m_FieldCodePostColumn.Caption = Cyvovo.Novapoint.Properties.Resources.FC_SetupColumns_Postfix;
            m_FieldCodePostColumn.ToolTip = Cyvovo.Novapoint.Properties.Resources.FC_SetupColumns_TooltipPostfix;
            m_FieldCodePostColumn.Width = 50;
            m_FieldCodePostColumn.AppearanceHeader.ForeColor = Color.Black;

            m_FieldCodePreviewColumn = devExFieldCodeGrid1.Columns["Preview"];

            m_FieldCodePreviewColumn.Caption = Cyvovo.Novapoint.Properties.Resources.FC_SetupColumns_Preview;
            m_FieldCodePreviewColumn.ToolTip = Cyvovo.Novapoint.Properties.Resources.FC_SetupColumns_TooltipPreview;
            m_FieldCodePreviewColumn.Width = 350;
            m_FieldCodePreviewColumn.AppearanceHeader.ForeColor = Color.Black;
        }

        /// <summary>
        /// Cell-level multi-selection is what the buttons read through GetSelectedRows and
        /// GetSelectedCells. Sorting and column moving are turned off, which keeps row handles in
        /// list order and keeps the visible column positions used by the style and editor handlers
        /// fixed. The editor opens on click, but ShowingEditor vetoes single clicks.
        /// </summary>
        private void SetupGridProperties()
        {
            devExFieldCodeGrid1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            devExFieldCodeGrid1.OptionsView.ShowIndicator = false;
            devExFieldCodeGrid1.OptionsFind.ShowFindButton = false;
            devExFieldCodeGrid1.OptionsSelection.MultiSelect = true;
            devExFieldCodeGrid1.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
            devExFieldCodeGrid1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            devExFieldCodeGrid1.OptionsCustomization.AllowColumnMoving = false;
            devExFieldCodeGrid1.OptionsCustomization.AllowSort = false;
            devExFieldCodeGrid1.Appearance.FocusedCell.BorderColor = Color.Blue;
            devExFieldCodeGrid1.OptionsView.ShowGroupPanel = false;
            devExFieldCodeGrid1.OptionsBehavior.EditorShowMode = EditorShowMode.Click;
        }

        private void SetupGridEventHandlers()
        {
            devExFieldCodeGrid1.CustomRowCellEditForEditing += DevExFieldCodeGrid1_CustomRowCellEditForEditing;
            devExFieldCodeGrid1.CustomDrawColumnHeader += DevExFieldCodeGrid1_CustomDrawColumnHeader;
            devExFieldCodeGrid1.CustomColumnDisplayText += DevExFieldCodeGrid1_CustomColumnDisplayText;
            devExFieldCodeGrid1.CellValueChanged += DevExFieldCodeGrid1_CellValueChanged;
            devExFieldCodeGrid1.ShowingEditor += DevExFieldCodeGrid1_ShowingEditor;
            devExFieldCodeGrid1.MouseDown += DevExFieldCodeGrid1_MouseDown;
            devExFieldCodeGrid1.RowCellStyle += DevExFieldCodeGrid1_RowCellStyle;
        }

        /// <summary>
        /// Shows double values in the "n" format, which groups digits and uses the current
        /// culture's default number of decimals; 1234.5 appears as 1,234.50 under an English
        /// culture.
        /// </summary>
        private void DevExFieldCodeGrid1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Value is double)
            {
                double value = (double)e.Value;
                e.DisplayText = value.ToString("n");
            }
        }

        /// <summary>
        /// Paints only the caption and the header's visible inner elements, then sets Handled so
        /// the grid skips its own header painting.
        /// </summary>
        private void DevExFieldCodeGrid1_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column == null)
                return;
            e.Cache.DrawLine(0, e.Bounds.Y + e.Bounds.Height, e.Bounds.X + e.Bounds.Width, e.Bounds.Y + e.Bounds.Height, Color.Empty, 0);

            e.Appearance.DrawString(e.Cache, e.Info.Caption, e.Info.CaptionRect);

            foreach (DrawElementInfo element in e.Info.InnerElements)
                if (element.Visible)
                    ObjectPainter.DrawObject(e.Cache, element.ElementPainter, element.ElementInfo);
            e.Handled = true;
        }

        /// <summary>
        /// Separator rows get a gray background on every cell. Other rows are styled by fixed
        /// column position: positions 0, 2 and 3 get blue text, and position 4 is gray when its
        /// value is null or empty and white otherwise.
        /// </summary>
        private void DevExFieldCodeGrid1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            DevExFieldCodeGrid grid = sender as DevExFieldCodeGrid;
            DevExFieldCodeGridRow row = grid.GetRow(e.RowHandle) as DevExFieldCodeGridRow;

            if (row.IsDelimiter)
            {
                e.Appearance.BackColor = Color.LightGray;
                return;
            }

            switch (e.Column.VisibleIndex)
            {
                case 0: e.Appearance.ForeColor = Color.Blue; break;
                case 2: e.Appearance.ForeColor = Color.Blue; break;
                case 3: e.Appearance.ForeColor = Color.Blue; break;
                case 4: e.Appearance.BackColor = (e.CellValue == null || string.IsNullOrEmpty(e.CellValue.ToString())) ? Color.LightGray : Color.White; break;
            }
        }

        private void DevExFieldCodeGrid1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_Clicks = e.Clicks;
            }
        }

        /// <summary>
        /// Blocks editing when the last left press was a single click, so with click-to-edit turned
        /// on a cell opens on a double click, or when no press is pending (m_Clicks is -1). It also
        /// blocks cells without a row, every separator cell except position 1, and positions 0 and
        /// 4 on rows whose Preview is empty. Previews are written only to the first row of each
        /// composite and always contain ": ", so those two positions are editable on first rows
        /// only.
        /// </summary>
        private void DevExFieldCodeGrid1_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = m_Clicks == 1;

            if (!e.Cancel)
            {
                DevExFieldCodeGrid grid = sender as DevExFieldCodeGrid;
                DevExFieldCodeGridRow row = grid.GetRow(grid.FocusedRowHandle) as DevExFieldCodeGridRow;

                if (row == null)
                {
                    e.Cancel = true;
                }
                else if (row.IsDelimiter && grid.FocusedColumn.VisibleIndex != 1)
                {
                    e.Cancel = true;
                }
                else if (grid.FocusedColumn.VisibleIndex == 4 && string.IsNullOrEmpty(row.Preview))
                {
                    e.Cancel = true;
                }
                else if (grid.FocusedColumn.VisibleIndex == 0 && string.IsNullOrEmpty(row.Preview))
                {
                    e.Cancel = true;
                }

                // Reset after each allowed editor so that an old click count is not reused for the
                // next request.
                m_Clicks = -1;
            }
        }

        /// <summary>
        /// Pushes the edited value into the row object through its SetCellValue for the edited
        /// column.
        /// </summary>
        private void DevExFieldCodeGrid1_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            DevExFieldCodeGrid grid = sender as DevExFieldCodeGrid;
            DevExFieldCodeGridRow row = (DevExFieldCodeGridRow)grid.GetRow(e.RowHandle);
            row.SetCellValue(e.Column, e.Value);
        }

        /// <summary>
        /// For the Code column only, hands the grid the shared CodeEditor item registered in
        /// SetupColumns. Before that, the item is pointed at the grid, the row being edited and its
        /// handle, and its list is bound to the code strings built by Init.
        /// </summary>
        private void DevExFieldCodeGrid1_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            DevExFieldCodeGrid grid = sender as DevExFieldCodeGrid;

            if (e.Column == (sender as DevExFieldCodeGrid).Columns["Code"])
            {
                DevExFieldCodeGridComboboxEditor comboEdit = (DevExFieldCodeGridComboboxEditor)devExFieldCodeGridControl1.RepositoryItems["CodeEditor"];

                comboEdit.Grid = devExFieldCodeGrid1;
                comboEdit.GridRow = (DevExFieldCodeGridRow)grid.GetRow(e.RowHandle);
                comboEdit.GridRowIndex = e.RowHandle;

                comboEdit.DataSource = m_FieldCodeSetStringList;

                e.RepositoryItem = comboEdit;

                comboEdit.EditValueChanged += CE_EditValueChanged;
            }
        }

        /// <summary>
        /// Maps the drop-down choice back to its FieldCodeValue. The selected item index is used on
        /// m_FieldCodeSetKeyValueList, which works because both lists share one order, and the key
        /// is compared with the shown text as a check. A choice that fails the range check or the
        /// text check sets the focused row's EditorValue to null.
        /// </summary>
        private void CE_EditValueChanged(object sender, EventArgs e)
        {
            LookUpEdit edit = (LookUpEdit)sender;
            DevExFieldCodeGridRow row = (DevExFieldCodeGridRow)devExFieldCodeGrid1.GetRow(devExFieldCodeGrid1.FocusedRowHandle);

            if (edit != null)
            {
                if (edit.ItemIndex < m_FieldCodeSetKeyValueList.Count && edit.ItemIndex >= 0)
                {
                    if (m_FieldCodeSetKeyValueList[edit.ItemIndex].Key == (string)edit.EditValue)
                    {
                        row.EditorValue = m_FieldCodeSetKeyValueList[edit.ItemIndex].Value as FieldCodeValue;

                        return;
                    }
                }
            }

            row.EditorValue = null;
        }

        /// <summary>
        /// A null row does not count as a separator.
        /// </summary>
        protected bool IsDelimiterRow(DevExFieldCodeGridRow row)
        {
            return row != null && row.IsDelimiter;
        }

        /// <summary>
        /// A row starts a composite, and so holds its ID, when it is at grid position 0 or the row
        /// above it is a separator or missing; separator rows never qualify. Positions come from
        /// the grid through FindRow and GetRow, so the result follows the grid's order rather than
        /// the list's.
        /// </summary>
        protected bool IsIdRow(DevExFieldCodeGridRow row)
        {
            if (IsDelimiterRow(row))
                return false;

            int index = devExFieldCodeGrid1.FindRow(row);

            if (index == 0)
                return true;

            var prevousRow = (DevExFieldCodeGridRow)devExFieldCodeGrid1.GetRow(index - 1);

            return prevousRow == null || prevousRow.IsDelimiter;
        }

        /// <summary>
        /// Builds a row with an empty prefix and postfix and the first value from Init's list, so
        /// Init must have run. In insert mode the row goes just below the first selected row, and
        /// rowHandle stays -1 when nothing is selected or that row is missing. Otherwise the row is
        /// appended and rowHandle is its index. Previews are refreshed only when a row was actually
        /// placed.
        /// </summary>
        private DevExFieldCodeGridRow CreateRow(out int rowHandle, bool insertMode = false)
        {
            FieldCodeValue fcv = m_FieldCodeSetKeyValueList.First().Value as FieldCodeValue;
            FieldCodeElement f = new FieldCodeElement(string.Empty, string.Empty, fcv);

            DevExFieldCodeGridRow grow = new DevExFieldCodeGridRow(f);
            rowHandle = -1;

            grow.Changed += RowChanged;

            if (insertMode)
            {
                int[] rows = devExFieldCodeGrid1.GetSelectedRows();

                if (rows.Length > 0)
                {
                    var selectedRow = devExFieldCodeGrid1.GetRow(rows[0]) as DevExFieldCodeGridRow;

                    if (selectedRow != null)
                    {
                        bool isIdRow = IsIdRow(selectedRow);

                        if (isIdRow)
                        {
                            string id = selectedRow.GetCellValue(m_IdColumn);
                            selectedRow.SetCellValue(m_IdColumn, null);
                            grow.SetCellValue(m_IdColumn, id);
                        }

                        // Example: with row 2 selected, the new row lands at index 3 and rowHandle
                        // is 3.
                        m_FieldCodeGridRows.Insert(rows[0] + 1, grow);
                        rowHandle = rows[0] + 1;
                        DisplayFieldCodeExamples();
                    }
                }
            }
            else
            {
                m_FieldCodeGridRows.Add(grow);
                rowHandle = (m_FieldCodeGridRows.Count - 1);
                DisplayFieldCodeExamples();
            }

            return grow;
        }

        private void RowChanged(object sender, EventArgs e)
        {
            DisplayFieldCodeExamples();
        }

        /// <summary>
        /// Skipped while MoveUp runs; MoveUp calls it once from its finally block. It empties every
        /// preview, then gives the n-th composite string to the n-th composite's first row as "ID:
        /// codes", or as "ROW_n: codes" when there is no ID, and finally refreshes the grid.
        /// </summary>
        private void DisplayFieldCodeExamples()
        {
            if (m_inMovingRow)
                return;

            var fieldCodeStrings = BuildFieldCodeStrings();
            string delimiter = GetFieldCodesDelimiter();

            ClearPreview();

            int index = 1;
            foreach (KeyValuePair<string, string> stringPair in fieldCodeStrings)
            {
                string id = stringPair.Key;
                var codestring = stringPair.Value;
                // Trim removes delimiter characters from both ends, so "A-B-" becomes "A-B"; with
                // an empty delimiter the empty array makes Trim remove white space instead.
                var codestringtrimmed = codestring.Trim(delimiter.ToArray());

                var idvalue = string.Empty;
                // White-space-only IDs count as missing. Example: the second composite with no ID
                // and codes "A-B" shows ROW_2: A-B.
                if (string.IsNullOrWhiteSpace(id))
                {
                    idvalue = $"{FIELDCODE_VIRTUAL_ATTRIBUTE_PREFIX}{index}: {codestringtrimmed}";
                }
                else
                {
                    idvalue = $"{id}: {codestringtrimmed}";
                }

                AddPreviewInlineWithDef(index, idvalue);

                index = index + 1;
            }

            devExFieldCodeGrid1.RefreshData();
        }

        /// <summary>
        /// Removes every control from the lower layout panel, including its designer label, and
        /// blanks the preview cell of every row, so rows that no longer start a composite keep no
        /// old text.
        /// </summary>
        private void ClearPreview()
        {
            tableLayoutPanel3.Controls.Clear();

            foreach (DevExFieldCodeGridRow row in m_FieldCodeGridRows)
            {
                row.SetCellValue(m_FieldCodePreviewColumn, string.Empty);
            }
        }

        /// <summary>
        /// Counts the first rows of composites in list order and writes the text to the index-th
        /// one, counting from 1; if there are fewer first rows, nothing is written.
        /// </summary>
        private void AddPreviewInlineWithDef(int index, string text)
        {
            int count = 1;

            foreach (DevExFieldCodeGridRow row in m_FieldCodeGridRows)
            {
                if (IsIdRow(row))
                {
                    if (index == count)
                    {
                        row.SetCellValue(m_FieldCodePreviewColumn, text);
                        return;
                    }
                    count++;
                }
            }
        }

        private void AddRow(Control label)
        {
            int rowIndex = AddTableRow();
            tableLayoutPanel3.Controls.Add(label, 0, rowIndex);
        }

        private int AddTableRow()
        {
            int rowIndex = tableLayoutPanel3.RowCount++;
            RowStyle rowStyle = new RowStyle(SizeType.AutoSize);

            tableLayoutPanel3.RowStyles.Add(rowStyle);

            return rowIndex;
        }

        /// <summary>
        /// Defaults to the first column and acts only for handles above 0, so handle 0 (a row added
        /// to an empty grid) and -1 (nothing inserted) leave focus and selection unchanged.
        /// </summary>
        private void SetFocusedCell(int row, GridColumn col = null)
        {
            GridColumn selectedColumn = col ?? devExFieldCodeGrid1.Columns.First();

            if (selectedColumn != null && row > 0)
            {
                devExFieldCodeGrid1.ClearSelection();

                devExFieldCodeGrid1.FocusedRowHandle = row;
                devExFieldCodeGrid1.FocusedColumn = selectedColumn;
                devExFieldCodeGrid1.SelectCell(row, selectedColumn);
            }
        }

        /// <summary>
        /// Acts only when the selected cells lie in exactly one row. When that row held its
        /// composite's ID, the ID moves to the row that slides into its place, or to the last
        /// remaining row when the deleted row was the last. Example: with rows A(id X), B,
        /// separator, C, deleting A gives B the ID X.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            int[] rows = devExFieldCodeGrid1.GetSelectedRows();

            if (rows.Length != 1)
                return;

            var row = devExFieldCodeGrid1.GetRow(rows[0]) as DevExFieldCodeGridRow;

            if (row != null)
            {
                string id = null;
                int sourceIdIndex = rows[0];
                if (IsIdRow(row))
                {
                    id = row.GetCellValue(m_IdColumn);
                }

                m_FieldCodeGridRows.Remove(row);

                DevExFieldCodeGridRow targetRow = null;

                if (m_FieldCodeGridRows.Count > 0)
                {
                    targetRow = m_FieldCodeGridRows[m_FieldCodeGridRows.Count - 1];
                }

                if (sourceIdIndex < m_FieldCodeGridRows.Count)
                {
                    if (m_FieldCodeGridRows[sourceIdIndex] != null)
                    {
                        targetRow = m_FieldCodeGridRows[sourceIdIndex];
                    }
                }

                if (targetRow != null && id != null)
                {
                    targetRow.SetCellValue(m_IdColumn, id);
                }
            }

            DisplayFieldCodeExamples();
        }

        /// <summary>
        /// Swaps the row at position with the row above by removing it and reinserting it one place
        /// higher, after shifting ID cells to follow the change of first rows. m_inMovingRow blocks
        /// re-entry and holds back preview rebuilds until the finally block, which refreshes once
        /// even if the move throws.
        /// </summary>
        protected void MoveUp(DevExFieldCodeGridRow row, int position)
        {
            int pos = position;

            if (pos <= 0)
                return;

            if (m_inMovingRow)
                return;

            m_inMovingRow = true;

            try
            {
                // A first row above position 0 sits just below a separator, so moving it up drops
                // it into the previous composite: its ID passes to the next row when that row is
                // an element row, and the moved row keeps no ID.
                if (IsIdRow(row))
                {
                    //current row has Id
                    if (pos < m_FieldCodeGridRows.Count - 1)
                    {
                        var r = m_FieldCodeGridRows[pos + 1];
                        if (r != null && !r.IsDelimiter)
                        {
                            r.SetCellValue(m_IdColumn, row.GetCellValue(m_IdColumn));
                        }
                    }

                    row.SetCellValue(m_IdColumn, null);
                }
                else
                {
                    var prevoiusRow = m_FieldCodeGridRows[pos - 1];

                    if (IsIdRow(prevoiusRow))
                    {
                        var id = prevoiusRow.GetCellValue(m_IdColumn);

                        if (row.IsDelimiter)
                        {
                            if (pos < m_FieldCodeGridRows.Count - 1)
                            {
                                var nextCell = m_FieldCodeGridRows[pos + 1].GetCellValue(m_IdColumn);

                                if (nextCell != null)
                                {
                                    prevoiusRow.SetCellValue(m_IdColumn, null);
                                }
                            }

                        }
                        else
                        {
                            // The moving element row becomes its composite's first row, so it
                            // takes the ID from the row it passes.
                            prevoiusRow.SetCellValue(m_IdColumn, null);
                            row.SetCellValue(m_IdColumn, id);
                        }
                    }
                    else if (pos < m_FieldCodeGridRows.Count - 1)
                    {
                        var r = m_FieldCodeGridRows[pos - 1];
                        if (IsIdRow(r))
                        {
                            var id = r.GetCellValue(m_IdColumn);
                            if (id != null)
                            {
                                row.SetCellValue(m_IdColumn, id);
                                r.SetCellValue(m_IdColumn, null);
                            }
                        }
                    }
                }

                // Removal shifts later rows up by one index, so inserting at pos - 1 places the
                // row directly above its former neighbour; a row at 3 ends at 2 and the old row 2
                // ends at 3.
                m_FieldCodeGridRows.Remove(row);
                m_FieldCodeGridRows.Insert(pos = pos - 1, row);
            }
            finally
            {
                m_inMovingRow = false;
                DisplayFieldCodeExamples();
            }
        }

        /// <summary>
        /// Moves the row of the first selected cell, then reselects that cell's column one row
        /// higher, where the moved row now sits.
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            int[] rows = devExFieldCodeGrid1.GetSelectedRows();

            var selectedCells = devExFieldCodeGrid1.GetSelectedCells();

            if (devExFieldCodeGrid1.GetSelectedCells().Length == 0)
                return;

            var cell = devExFieldCodeGrid1.GetSelectedCells()[0];

            if (cell != null)
            {
                var row = devExFieldCodeGrid1.GetRow(cell.RowHandle) as DevExFieldCodeGridRow;
                MoveUp(row, cell.RowHandle);

                devExFieldCodeGrid1.SelectCell(cell.RowHandle - 1, cell.Column);
            }
        }

        /// <summary>
        /// Moves a row down by moving the row below it up one place; nothing happens when the first
        /// selected row is already the last.
        /// </summary>
        private void buttonDown_Click(object sender, EventArgs e)
        {
            int[] rows = devExFieldCodeGrid1.GetSelectedRows();

            if (rows.Length == 0)
                return;

            var row = devExFieldCodeGrid1.GetRow(rows[0]) as DevExFieldCodeGridRow;

            if (row != null)
            {
                int pos = rows[0];

                if (pos >= m_FieldCodeGridRows.Count - 1)
                    return;

                DevExFieldCodeGridRow o = m_FieldCodeGridRows[pos + 1];

                MoveUp(o, pos + 1);
            }
        }

        /// <summary>
        /// Inserting needs a selected row to place the new row under; focus then moves to the new
        /// row.
        /// </summary>
        private void buttonInsert_Click(object sender, EventArgs e)
        {
            if (devExFieldCodeGrid1.GetSelectedRows().Length > 0)
            {
                int row;
                CreateRow(out row, true);

                SetFocusedCell(row);
            }
        }

        /// <summary>
        /// Appends a default row and focuses it; Init must have run because CreateRow takes its
        /// default value from Init's list.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            int row;
            DevExFieldCodeGridRow grow = CreateRow(out row, false);

            SetFocusedCell(row);
        }

        /// <summary>
        /// Builds the code choices used by the Code drop-down and by new rows; call it before rows
        /// are added or inserted, since CreateRow takes its default value from the first entry.
        /// </summary>
        public void Init(List<QuadriCompositeTaskDefinition> fcsList)
        {
            SetupNameValueLists(fcsList);
        }

        /// <summary>
        /// Combines the composites read from the rows with the one-character delimiter and passes
        /// both to FieldCodeComposite.BuildFieldCodeIndex.
        /// </summary>
        public ObjectCodeIndexWrapper BuildFieldCodeIndex(QuadriModel model)
        {
            var codes = GetFieldCodes();
            var delimiter = GetFieldCodesDelimiter();

            return FieldCodeComposite.BuildFieldCodeIndex(model, codes, delimiter);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the layout: an outer table holding the grid panel in its first row, the buttons
        /// with the delimiter label and text box in its second row, and a third table below them.
        /// ApplyResources supplies text, sizes and positions from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DevExFieldCodeFormatControl));
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel2 = new TableLayoutPanel();
            buttonAdd = new Button();
            buttonDelete = new Button();
            buttonInsert = new Button();
            buttonUp = new Button();
            buttonDown = new Button();
            textBoxDelimiter = new TextBox();
            label2 = new Label();
            tableLayoutPanel3 = new TableLayoutPanel();
            label1 = new Label();
            panel1 = new Panel();
            devExFieldCodeGridControl1 = new DevExFieldCodeGridControl();
            devExFieldCodeGrid1 = new DevExFieldCodeGrid();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)devExFieldCodeGridControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)devExFieldCodeGrid1).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 1);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel3, 0, 2);
            tableLayoutPanel1.Controls.Add(panel1, 0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(buttonAdd, 0, 0);
            tableLayoutPanel2.Controls.Add(buttonDelete, 1, 0);
            tableLayoutPanel2.Controls.Add(buttonInsert, 2, 0);
            tableLayoutPanel2.Controls.Add(buttonUp, 3, 0);
            tableLayoutPanel2.Controls.Add(buttonDown, 4, 0);
            tableLayoutPanel2.Controls.Add(textBoxDelimiter, 6, 0);
            tableLayoutPanel2.Controls.Add(label2, 5, 0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // buttonAdd
            // 
            resources.ApplyResources(buttonAdd, "buttonAdd");
            buttonAdd.Name = "buttonAdd";
            buttonAdd.UseVisualStyleBackColor = true;
            buttonAdd.Click += buttonAdd_Click;
            // 
            // buttonDelete
            // 
            resources.ApplyResources(buttonDelete, "buttonDelete");
            buttonDelete.Name = "buttonDelete";
            buttonDelete.UseVisualStyleBackColor = true;
            buttonDelete.Click += buttonDelete_Click;
            // 
            // buttonInsert
            // 
            resources.ApplyResources(buttonInsert, "buttonInsert");
            buttonInsert.Name = "buttonInsert";
            buttonInsert.UseVisualStyleBackColor = true;
            buttonInsert.Click += buttonInsert_Click;
            // 
            // buttonUp
            // 
            resources.ApplyResources(buttonUp, "buttonUp");
            buttonUp.Name = "buttonUp";
            buttonUp.UseVisualStyleBackColor = true;
            buttonUp.Click += buttonUp_Click;
            // 
            // buttonDown
            // 
            resources.ApplyResources(buttonDown, "buttonDown");
            buttonDown.Name = "buttonDown";
            buttonDown.UseVisualStyleBackColor = true;
            buttonDown.Click += buttonDown_Click;
            // 
            // textBoxDelimiter
            // 
            resources.ApplyResources(textBoxDelimiter, "textBoxDelimiter");
            textBoxDelimiter.Name = "textBoxDelimiter";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(tableLayoutPanel3, "tableLayoutPanel3");
            tableLayoutPanel3.Controls.Add(label1, 0, 0);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // panel1
            // 
            panel1.Controls.Add(devExFieldCodeGridControl1);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // devExFieldCodeGridControl1
            // 
            resources.ApplyResources(devExFieldCodeGridControl1, "devExFieldCodeGridControl1");
            devExFieldCodeGridControl1.MainView = devExFieldCodeGrid1;
            devExFieldCodeGridControl1.Name = "devExFieldCodeGridControl1";
            devExFieldCodeGridControl1.ViewCollection.AddRange(new BaseView[] { devExFieldCodeGrid1 });
            // 
            // devExFieldCodeGrid1
            // 
            devExFieldCodeGrid1.GridControl = devExFieldCodeGridControl1;
            devExFieldCodeGrid1.Name = "devExFieldCodeGrid1";
            // 
            // DevExFieldCodeFormatControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Name = "DevExFieldCodeFormatControl";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)devExFieldCodeGridControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)devExFieldCodeGrid1).EndInit();
            ResumeLayout(false);
        }
    }
}
