// Stand-in for the Syncfusion Windows Forms grid: GridControlBase (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// A grid of cells drawn and edited on a Windows Forms control. Row 0 and column 0 are the headers.
    /// A cell is shown with the base styles laid under its own style and what the QueryCellInfo
    /// handler gives; an edit goes to the SaveCellInfo handler, or is kept in the cell's own style.
    /// </summary>
    public class GridControlBase : Control
    {
        private readonly GridModel m_Model;
        private readonly System.Windows.Forms.VScrollBar m_VScroll = new System.Windows.Forms.VScrollBar();
        private readonly System.Windows.Forms.HScrollBar m_HScroll = new System.Windows.Forms.HScrollBar();
        private readonly Dictionary<GridCellModelBase, GridCellRendererBase> m_Renderers = new Dictionary<GridCellModelBase, GridCellRendererBase>();
        private readonly List<GridCellInfo> m_RangeStyles = new List<GridCellInfo>();
        private readonly ToolTip m_ToolTip = new ToolTip();
        private Control m_Editor;
        private int m_EditRow;
        private int m_EditCol;
        private int m_TopRow = 1;
        private int m_LeftCol = 1;
        private GridCellButton m_HotButton;
        private bool m_HotButtonDown;
        private int m_HotRow;
        private int m_HotCol;
        private string m_ShownTip;
        private BorderStyle m_BorderStyle = BorderStyle.FixedSingle;

        public GridControlBase()
        {
            m_Model = new GridModel();
            m_Model.Owner = this;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            m_VScroll.Dock = DockStyle.Right;
            m_HScroll.Dock = DockStyle.Bottom;
            m_VScroll.Scroll += (s, e) => { m_TopRow = Math.Max(1, e.NewValue); Invalidate(); };
            m_HScroll.Scroll += (s, e) => { m_LeftCol = Math.Max(1, e.NewValue); Invalidate(); };
            Controls.Add(m_VScroll);
            Controls.Add(m_HScroll);
            ColWidthEntries = new GridEntries<GridColWidth>(w => ColWidths[w.Index] = w.Size);
            RowHeightEntries = new GridEntries<GridRowHeight>(h => RowHeights[h.Index] = h.Size);
            GridCells = new GridEntries<GridCellInfo>(c => { m_RangeStyles.Add(c); Invalidate(); });
            HScroll = true;
            VScroll = true;
            NumberedRowHeaders = true;
            NumberedColHeaders = true;
            AllowSelection = GridSelectionFlags.Default;
            ControllerOptions = GridControllerOptions.All;
            EnterKeyBehavior = GridDirectionType.Right;
            MouseWheelScrollLines = 3;
        }

        public event GridQueryCellInfoEventHandler QueryCellInfo;
        public event GridSaveCellInfoEventHandler SaveCellInfo;
        public event GridRowColCountEventHandler QueryRowCount;
        public event GridRowColCountEventHandler QueryColCount;
        public event GridCurrentCellMovingEventHandler CurrentCellMoving;
        public event GridCurrentCellMovedEventHandler CurrentCellMoved;
        public event GridCurrentCellDeactivatedEventHandler CurrentCellDeactivated;
        public event EventHandler CurrentCellActivated;
        public event EventHandler CurrentCellEditingComplete;
        public event KeyPressEventHandler CurrentCellKeyPress;
        public event GridCellClickEventHandler CellClick;
        public event GridCellButtonClickedEventHandler CellButtonClicked;

        #region What the grid holds

        public GridModel Model { get { return m_Model; } }

        public int RowCount { get { return m_Model.RowCount; } set { m_Model.RowCount = value; } }

        public int ColCount { get { return m_Model.ColCount; } set { m_Model.ColCount = value; } }

        public GridStyleInfo this[int rowIndex, int colIndex] { get { return m_Model[rowIndex, colIndex]; } }

        public GridSizeCollection ColWidths { get { return m_Model.ColWidths; } }

        public GridSizeCollection RowHeights { get { return m_Model.RowHeights; } }

        public int DefaultColWidth { get { return ColWidths.DefaultSize; } set { ColWidths.DefaultSize = value; Invalidate(); } }

        public int DefaultRowHeight { get { return RowHeights.DefaultSize; } set { RowHeights.DefaultSize = value; Invalidate(); } }

        public GridRowColCollection Cols { get { return m_Model.Cols; } }

        public GridRowColCollection Rows { get { return m_Model.Rows; } }

        public GridCurrentCell CurrentCell { get { return m_Model.CurrentCell; } }

        public GridSelections Selections { get { return m_Model.Selections; } }

        public GridCellModelCollection CellModels { get { return m_Model.CellModels; } }

        public GridBaseStylesMap BaseStylesMap { get { return m_Model.BaseStylesMap; } }

        public GridEntries<GridColWidth> ColWidthEntries { get; private set; }

        public GridEntries<GridRowHeight> RowHeightEntries { get; private set; }

        public GridEntries<GridCellInfo> GridCells { get; private set; }

        /// <summary>
        /// The grid view that is active: this grid.
        /// </summary>
        public GridControlBase ActiveGridView { get { return this; } }

        public ScrollBar VScrollBar { get { return m_VScroll; } }

        #endregion

        #region Behaviour settings

        public BorderStyle BorderStyle { get { return m_BorderStyle; } set { m_BorderStyle = value; Invalidate(); } }

        /// <summary>
        /// With One or more, a click selects the whole row.
        /// </summary>
        public SelectionMode ListBoxSelectionMode { get; set; }

        public GridSelectionFlags AllowSelection { get; set; }

        /// <summary>
        /// Only the ClickCells and SelectCells flags are read in this stub, in OnMouseDown;
        /// Syncfusion also acts on the other controller flags, which have no effect here.
        /// </summary>
        public GridControllerOptions ControllerOptions { get; set; }

        public GridClickedOnDisabledCellBehavior ClickedOnDisabledCellBehavior { get; set; }

        public GridDirectionType EnterKeyBehavior { get; set; }

        /// <summary>
        /// This stub keeps the value but never reads it, so rows cannot be resized by dragging with
        /// the mouse; in Syncfusion this setting controls whether and how rows can be resized that
        /// way.
        /// </summary>
        public GridResizeCellsBehavior ResizeRowsBehavior { get; set; }

        public GridRefreshCurrentCellBehavior RefreshCurrentCellBehavior { get; set; }

        public GridSerializeCellsBehavior SerializeCellsBehavior { get; set; }

        /// <summary>
        /// In this stub any mode other than Disabled only sets HScroll to true, and reads back as
        /// Automatic; the same holds for VScrollBehavior. Syncfusion keeps the mode that was set
        /// and treats its modes differently.
        /// </summary>
        public GridScrollbarMode HScrollBehavior { get { return HScroll ? GridScrollbarMode.Automatic : GridScrollbarMode.Disabled; } set { HScroll = value != GridScrollbarMode.Disabled; } }

        public GridScrollbarMode VScrollBehavior { get { return VScroll ? GridScrollbarMode.Automatic : GridScrollbarMode.Disabled; } set { VScroll = value != GridScrollbarMode.Disabled; } }

        public bool HScroll { get; set; }

        public bool VScroll { get; set; }

        public bool NumberedRowHeaders { get; set; }

        public bool NumberedColHeaders { get; set; }

        public bool SmartSizeBox { get; set; }

        public bool UseRightToLeftCompatibleTextBox { get; set; }

        public int MouseWheelScrollLines { get; set; }

        /// <summary>
        /// This stub keeps the mask but never reads it, so selected cells cannot be dragged with
        /// the mouse; in Syncfusion this mask sets which mouse buttons can drag a selection of
        /// cells.
        /// </summary>
        public MouseButtons DragSelectedCellsMouseButtonsMask { get; set; }

        #endregion

        #region Counts and styles

        /// <summary>
        /// The number of rows below the header: what the QueryRowCount handler answers, else RowCount.
        /// </summary>
        public int GetRowCount()
        {
            GridRowColCountEventArgs e = new GridRowColCountEventArgs(m_Model.RowCount);
            if (QueryRowCount != null)
                QueryRowCount(this, e);
            return e.Handled ? e.Count : m_Model.RowCount;
        }

        public int GetColCount()
        {
            GridRowColCountEventArgs e = new GridRowColCountEventArgs(m_Model.ColCount);
            if (QueryColCount != null)
                QueryColCount(this, e);
            return e.Handled ? e.Count : m_Model.ColCount;
        }

        /// <summary>
        /// The style a cell is shown with.
        /// </summary>
        public GridStyleInfo GetViewStyleInfo(int rowIndex, int colIndex)
        {
            GridStyleInfo style = new GridStyleInfo();
            BaseStylesMap.Apply("Standard", style);
            if (rowIndex == 0)
                BaseStylesMap.Apply("Column Header", style);
            else if (colIndex == 0)
                BaseStylesMap.Apply("Row Header", style);
            foreach (GridCellInfo info in m_RangeStyles)
            {
                if ((info.Row < 0 || info.Row == rowIndex) && (info.Col < 0 || info.Col == colIndex))
                    style.ModifyStyle(info.StyleInfo);
            }
            GridStyleInfo own = m_Model[rowIndex, colIndex];
            if (own.BaseStyle != null)
                BaseStylesMap.Apply(own.BaseStyle, style);
            style.ModifyStyle(own);
            GridQueryCellInfoEventArgs e = new GridQueryCellInfoEventArgs(rowIndex, colIndex, style);
            if (QueryCellInfo != null)
                QueryCellInfo(this, e);
            if (rowIndex > 0 && colIndex == 0 && NumberedRowHeaders && !style.HasValue("CellValue"))
                style.CellValue = rowIndex.ToString();
            if (rowIndex == 0 && colIndex > 0 && NumberedColHeaders && !style.HasValue("CellValue"))
                style.CellValue = ColumnLetters(colIndex);
            return style;
        }

        private static string ColumnLetters(int colIndex)
        {
            string letters = string.Empty;
            for (int n = colIndex; n > 0; n = (n - 1) / 26)
                letters = (char)('A' + (n - 1) % 26) + letters;
            return letters;
        }

        private GridCellRendererBase GetRenderer(GridStyleInfo style)
        {
            GridCellModelBase model = CellModels[style.CellType];
            if (model == null)
                return null;
            GridCellRendererBase renderer;
            if (!m_Renderers.TryGetValue(model, out renderer))
                m_Renderers[model] = renderer = model.CreateRenderer(this);
            return renderer;
        }

        internal bool ShowsButtons(int rowIndex, int colIndex, GridStyleInfo style)
        {
            switch (style.ShowButtons)
            {
                case GridShowButtons.Hide:
                    return false;
                case GridShowButtons.ShowCurrentRow:
                    return rowIndex == CurrentCell.RowIndex;
                case GridShowButtons.ShowCurrentCell:
                    return rowIndex == CurrentCell.RowIndex && colIndex == CurrentCell.ColIndex;
                default:
                    return true;
            }
        }

        internal bool IsButtonAt(GridCellButton button, int rowIndex, int colIndex, bool down)
        {
            return m_HotButton == button && m_HotRow == rowIndex && m_HotCol == colIndex && (!down || m_HotButtonDown);
        }

        #endregion

        #region Layout

        private Rectangle CellArea
        {
            get
            {
                Rectangle area = ClientRectangle;
                if (m_VScroll.Visible)
                    area.Width -= m_VScroll.Width;
                if (m_HScroll.Visible)
                    area.Height -= m_HScroll.Height;
                if (m_BorderStyle != BorderStyle.None)
                    area.Inflate(-1, -1);
                return area;
            }
        }

        private IEnumerable<KeyValuePair<int, Rectangle>> VisibleRows(int rowCount)
        {
            Rectangle area = CellArea;
            int y = area.Top;
            for (int row = 0; row <= rowCount && y < area.Bottom; row = row == 0 ? m_TopRow : row + 1)
            {
                if (Rows.Hidden[row])
                    continue;
                int height = RowHeights[row];
                yield return new KeyValuePair<int, Rectangle>(row, new Rectangle(area.Left, y, area.Width, height));
                y += height;
                if (row == 0 && m_TopRow > rowCount)
                    break;
            }
        }

        private IEnumerable<KeyValuePair<int, Rectangle>> VisibleCols(int colCount)
        {
            Rectangle area = CellArea;
            int x = area.Left;
            for (int col = 0; col <= colCount && x < area.Right; col = col == 0 ? m_LeftCol : col + 1)
            {
                if (Cols.Hidden[col])
                    continue;
                int width = ColWidths[col];
                yield return new KeyValuePair<int, Rectangle>(col, new Rectangle(x, area.Top, width, area.Height));
                x += width;
                if (col == 0 && m_LeftCol > colCount)
                    break;
            }
        }

        /// <summary>
        /// The bounds of a cell in client coordinates, or empty when it is not in view.
        /// </summary>
        public Rectangle RangeInfoToRectangle(GridRangeInfo range)
        {
            Rectangle rowRect = Rectangle.Empty, colRect = Rectangle.Empty;
            foreach (KeyValuePair<int, Rectangle> row in VisibleRows(GetRowCount()))
                if (row.Key == range.Top) rowRect = row.Value;
            foreach (KeyValuePair<int, Rectangle> col in VisibleCols(GetColCount()))
                if (col.Key == range.Left) colRect = col.Value;
            if (rowRect.IsEmpty || colRect.IsEmpty)
                return Rectangle.Empty;
            return new Rectangle(colRect.Left, rowRect.Top, colRect.Width, rowRect.Height);
        }

        /// <summary>
        /// The row and column under a client point; false outside the cells.
        /// </summary>
        public bool PointToRowCol(Point point, out int rowIndex, out int colIndex)
        {
            rowIndex = colIndex = -1;
            foreach (KeyValuePair<int, Rectangle> row in VisibleRows(GetRowCount()))
                if (point.Y >= row.Value.Top && point.Y < row.Value.Bottom) rowIndex = row.Key;
            foreach (KeyValuePair<int, Rectangle> col in VisibleCols(GetColCount()))
                if (point.X >= col.Value.Left && point.X < col.Value.Right) colIndex = col.Key;
            return rowIndex >= 0 && colIndex >= 0;
        }

        private void UpdateScrollBars(int rowCount, int colCount)
        {
            int height = 0, width = 0;
            for (int row = 0; row <= rowCount; row++)
                if (!Rows.Hidden[row]) height += RowHeights[row];
            for (int col = 0; col <= colCount; col++)
                if (!Cols.Hidden[col]) width += ColWidths[col];
            bool vertical = height > ClientSize.Height;
            bool horizontal = width > ClientSize.Width;
            SetScrollBar(m_VScroll, VScroll, vertical, rowCount, m_TopRow);
            SetScrollBar(m_HScroll, HScroll, horizontal, colCount, m_LeftCol);
        }

        private static void SetScrollBar(ScrollBar bar, bool allowed, bool needed, int count, int first)
        {
            bool visible = allowed && needed;
            if (bar.Visible != visible)
                bar.Visible = visible;
            bar.Enabled = visible;
            if (!visible)
                return;
            bar.Minimum = 1;
            bar.Maximum = Math.Max(1, count);
            bar.LargeChange = 1;
            bar.Value = Math.Min(Math.Max(first, 1), bar.Maximum);
        }

        private void ScrollInView(int rowIndex, int colIndex)
        {
            if (rowIndex >= 1 && rowIndex < m_TopRow)
                m_TopRow = rowIndex;
            if (colIndex >= 1 && colIndex < m_LeftCol)
                m_LeftCol = colIndex;
            int rowCount = GetRowCount(), colCount = GetColCount();
            Rectangle area = CellArea;
            while (rowIndex > m_TopRow && RowBottom(rowIndex, rowCount) > area.Bottom)
                m_TopRow++;
            while (colIndex > m_LeftCol && ColRight(colIndex, colCount) > area.Right)
                m_LeftCol++;
        }

        private int RowBottom(int rowIndex, int rowCount)
        {
            foreach (KeyValuePair<int, Rectangle> row in VisibleRows(rowCount))
                if (row.Key == rowIndex) return row.Value.Bottom;
            return int.MaxValue;
        }

        private int ColRight(int colIndex, int colCount)
        {
            foreach (KeyValuePair<int, Rectangle> col in VisibleCols(colCount))
                if (col.Key == colIndex) return col.Value.Right;
            return int.MaxValue;
        }

        #endregion

        #region Drawing

        /// <summary>
        /// This stub ignores the range and repaints the whole control; Syncfusion's RefreshRange
        /// redraws only the cells of the given range.
        /// </summary>
        public void RefreshRange(GridRangeInfo range)
        {
            Invalidate();
        }

        /// <summary>
        /// Forgets the cells' own values (and with <paramref name="clearStyles"/> their styles).
        /// </summary>
        public void Clear(bool clearStyles)
        {
            EndEdit(false);
            m_Model.Clear(clearStyles);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int rowCount = GetRowCount(), colCount = GetColCount();
            UpdateScrollBars(rowCount, colCount);
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            List<KeyValuePair<int, Rectangle>> cols = new List<KeyValuePair<int, Rectangle>>(VisibleCols(colCount));
            foreach (KeyValuePair<int, Rectangle> row in VisibleRows(rowCount))
            {
                foreach (KeyValuePair<int, Rectangle> col in cols)
                {
                    Rectangle bounds = new Rectangle(col.Value.Left, row.Value.Top, col.Value.Width, row.Value.Height);
                    if (bounds.IntersectsWith(e.ClipRectangle))
                        DrawCell(g, bounds, row.Key, col.Key);
                }
            }
            if (m_BorderStyle == BorderStyle.Fixed3D)
                ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Sunken);
            else if (m_BorderStyle == BorderStyle.FixedSingle)
                ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        private void DrawCell(Graphics g, Rectangle bounds, int rowIndex, int colIndex)
        {
            GridStyleInfo style = GetViewStyleInfo(rowIndex, colIndex);
            GridCellRendererBase renderer = GetRenderer(style);
            if (renderer != null)
                renderer.OnPrepareViewStyleInfo(new GridPrepareViewStyleInfoEventArgs(rowIndex, colIndex, style));
            BrushInfo interior = style.Interior ?? new BrushInfo(BackColor);
            using (Brush brush = interior.CreateBrush(bounds))
                g.FillRectangle(brush, bounds);
            bool header = rowIndex == 0 || colIndex == 0;
            if (!header && Selections.IsSelected(rowIndex, colIndex))
            {
                using (Brush highlight = new SolidBrush(Color.FromArgb(64, SystemColors.Highlight)))
                    g.FillRectangle(highlight, bounds);
            }
            DrawBorders(g, bounds, style.Borders, header);
            Rectangle inner = Rectangle.Inflate(bounds, -2, -1);
            if (renderer != null)
            {
                renderer.Draw(g, inner, rowIndex, colIndex, style);
            }
            else if (style.CellType == GridCellTypeName.CheckBox)
            {
                bool isChecked = style.CellValue is bool && (bool)style.CellValue;
                ControlPaint.DrawCheckBox(g, GridUtil.CenterInRect(inner, new Size(13, 13)), isChecked ? ButtonState.Checked : ButtonState.Normal);
            }
            else
            {
                if (style.CellType == GridCellTypeName.ComboBox && ShowsButtons(rowIndex, colIndex, style))
                {
                    Rectangle arrow = new Rectangle(inner.Right - 16, inner.Top, 16, inner.Height);
                    ControlPaint.DrawComboButton(g, arrow, ButtonState.Flat);
                    inner.Width -= 16;
                }
                DrawCellText(g, inner, rowIndex, colIndex, style);
            }
            if (!header && rowIndex == CurrentCell.RowIndex && colIndex == CurrentCell.ColIndex && Focused)
                ControlPaint.DrawFocusRectangle(g, bounds);
        }

        private static void DrawBorders(Graphics g, Rectangle bounds, GridBordersInfo borders, bool header)
        {
            Color line = header ? SystemColors.ControlDark : SystemColors.ControlLight;
            DrawBorder(g, borders.Right, line, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
            DrawBorder(g, borders.Bottom, line, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
            if (borders.Top != null)
                DrawBorder(g, borders.Top, line, bounds.Left, bounds.Top, bounds.Right - 1, bounds.Top);
            if (borders.Left != null)
                DrawBorder(g, borders.Left, line, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom - 1);
        }

        private static void DrawBorder(Graphics g, GridBorder border, Color gridLine, int x1, int y1, int x2, int y2)
        {
            if (border != null && border.Style == GridBorderStyle.None)
                return;
            using (Pen pen = new Pen(border == null ? gridLine : border.Color))
            {
                if (border != null && border.Style == GridBorderStyle.Dotted)
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                else if (border != null && border.Style == GridBorderStyle.Dashed)
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                g.DrawLine(pen, x1, y1, x2, y2);
            }
        }

        /// <summary>
        /// Draws a cell's text with its font, colour, alignment, wrapping and trimming.
        /// </summary>
        internal void DrawCellText(Graphics g, Rectangle bounds, int rowIndex, int colIndex, GridStyleInfo style)
        {
            string text = style.Text;
            if (string.IsNullOrEmpty(text) || bounds.Width <= 0 || bounds.Height <= 0)
                return;
            using (Font font = style.Font.GetFont(Font))
            using (StringFormat format = new StringFormat())
            using (Brush brush = new SolidBrush(!style.Enabled ? SystemColors.GrayText : style.TextColor.IsEmpty ? ForeColor : style.TextColor))
            {
                GridHorizontalAlignment horizontal = style.TextAlign == GridTextAlign.Right ? GridHorizontalAlignment.Right : style.TextAlign == GridTextAlign.Left ? GridHorizontalAlignment.Left : style.HorizontalAlignment;
                format.Alignment = horizontal == GridHorizontalAlignment.Center ? StringAlignment.Center : horizontal == GridHorizontalAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
                format.LineAlignment = style.VerticalAlignment == GridVerticalAlignment.Middle ? StringAlignment.Center : style.VerticalAlignment == GridVerticalAlignment.Bottom ? StringAlignment.Far : StringAlignment.Near;
                format.Trimming = style.Trimming;
                if (!style.WrapText)
                    format.FormatFlags |= StringFormatFlags.NoWrap;
                g.DrawString(text, font, brush, bounds, format);
            }
        }

        #endregion

        #region Current cell and editing

        internal bool IsEditing { get { return m_Editor != null; } }

        /// <summary>
        /// Moves the current cell, ending the edit of the cell before and telling the handlers
        /// (CurrentCellMoving, CurrentCellDeactivated, CurrentCellMoved) where <paramref name="notify"/> is set.
        /// </summary>
        internal bool MoveCurrentCell(int rowIndex, int colIndex, GridSetCurrentCellOptions options, bool notify)
        {
            if (rowIndex < 0 || colIndex < 0 || rowIndex > GetRowCount() || colIndex > GetColCount())
                return false;
            // A move to the cell that is current already moves nothing and tells no handler (one
            // that moves the current cell to where it is would be told again without end).
            if (rowIndex == CurrentCell.RowIndex && colIndex == CurrentCell.ColIndex)
                return true;
            if (notify && CurrentCellMoving != null)
            {
                GridCurrentCellMovingEventArgs moving = new GridCurrentCellMovingEventArgs(rowIndex, colIndex, options);
                CurrentCellMoving(this, moving);
                if (moving.Cancel)
                    return false;
            }
            if (!EndEdit(true))
                return false;
            int oldRow = CurrentCell.RowIndex, oldCol = CurrentCell.ColIndex;
            CurrentCell.SetIndexes(rowIndex, colIndex);
            if (notify && (oldRow != rowIndex || oldCol != colIndex) && oldRow > 0 && CurrentCellDeactivated != null)
                CurrentCellDeactivated(this, new GridCurrentCellDeactivatedEventArgs(oldRow, oldCol));
            ScrollInView(rowIndex, colIndex);
            if ((options & GridSetCurrentCellOptions.SetFocus) != 0)
                Focus();
            if (notify && CurrentCellMoved != null)
                CurrentCellMoved(this, new GridCurrentCellMovedEventArgs(options));
            if (notify && CurrentCellActivated != null)
                CurrentCellActivated(this, EventArgs.Empty);
            Invalidate();
            return true;
        }

        /// <summary>
        /// Starts the edit of the current cell, in a text box, a combo box of its choices, or (check box
        /// cells) by toggling its value. Headers, read-only and disabled cells are not edited.
        /// </summary>
        internal void BeginEdit(string initialText = null)
        {
            int row = CurrentCell.RowIndex, col = CurrentCell.ColIndex;
            if (m_Editor != null || row <= 0 || col <= 0)
                return;
            GridStyleInfo style = GetViewStyleInfo(row, col);
            if (style.ReadOnly || !style.Enabled || style.CellType == GridCellTypeName.Header || style.CellType == GridCellTypeName.Static || CellModels[style.CellType] is GridSortColumnHeaderCellModel)
                return;
            if (style.CellType == GridCellTypeName.CheckBox)
            {
                bool isChecked = style.CellValue is bool && (bool)style.CellValue;
                Save(row, col, style, !isChecked, null);
                return;
            }
            Rectangle bounds = RangeInfoToRectangle(GridRangeInfo.Cell(row, col));
            if (bounds.IsEmpty)
                return;
            Control editor;
            if (style.CellType == GridCellTypeName.ComboBox)
            {
                ComboBox combo = new ComboBox();
                combo.DropDownStyle = style.DropDownStyle == GridDropDownStyle.Exclusive ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
                if (style.ChoiceList != null)
                    foreach (string choice in style.ChoiceList)
                        combo.Items.Add(choice);
                combo.SelectedItem = style.Text;
                if (combo.DropDownStyle == ComboBoxStyle.DropDown)
                    combo.Text = initialText ?? style.Text;
                combo.SelectionChangeCommitted += (s, e) => EndEdit(true);
                editor = combo;
            }
            else if (style.CellType == GridCellTypeName.MonthCalendar)
            {
                DateTimePicker picker = new DateTimePicker();
                picker.Format = DateTimePickerFormat.Short;
                if (style.CellValue is DateTime)
                    picker.Value = (DateTime)style.CellValue;
                editor = picker;
            }
            else if (!string.IsNullOrEmpty(style.MaskEdit.Mask))
            {
                MaskedTextBox masked = new MaskedTextBox(style.MaskEdit.Mask);
                masked.PromptChar = style.MaskEdit.PromptCharacter;
                masked.Text = initialText ?? style.Text;
                editor = masked;
            }
            else
            {
                TextBox box = new TextBox();
                box.BorderStyle = BorderStyle.None;
                box.Text = initialText ?? style.Text;
                editor = box;
            }
            editor.Bounds = bounds;
            editor.Font = Font;
            editor.KeyDown += Editor_KeyDown;
            editor.Leave += (s, e) => EndEdit(true);
            m_Editor = editor;
            m_EditRow = row;
            m_EditCol = col;
            Controls.Add(editor);
            editor.Focus();
            TextBoxBase textBox = editor as TextBoxBase;
            if (textBox != null)
                textBox.SelectionStart = textBox.Text.Length;
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                EndEdit(false);
                Focus();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
            {
                if (EndEdit(true))
                {
                    Focus();
                    MoveBy(e.KeyCode == Keys.Tab ? GridDirectionType.Right : EnterKeyBehavior);
                }
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Ends the edit; with <paramref name="save"/> the text goes to SaveCellInfo or the cell.
        /// </summary>
        /// <summary>
        /// Saves the edit of the current cell.
        /// </summary>
        public bool EndEdit()
        {
            return EndEdit(true);
        }

        internal bool EndEdit(bool save)
        {
            Control editor = m_Editor;
            if (editor == null)
                return true;
            if (m_Saving)
                return false;
            if (save)
            {
                // A value the SaveCellInfo handlers refuse (they throw) keeps the edit open with the
                // text as typed, and the edit does not end.
                GridStyleInfo view = GetViewStyleInfo(m_EditRow, m_EditCol);
                DateTimePicker picker = editor as DateTimePicker;
                if (picker != null ? !Save(m_EditRow, m_EditCol, view, picker.Value.Date, null)
                    : editor.Text != view.Text && !Save(m_EditRow, m_EditCol, view, null, editor.Text))
                {
                    editor.Focus();
                    return false;
                }
            }
            m_Editor = null;
            Controls.Remove(editor);
            editor.Dispose();
            if (save && CurrentCellEditingComplete != null)
                CurrentCellEditingComplete(this, EventArgs.Empty);
            Invalidate();
            return true;
        }

        /// <summary>
        /// Set while an edit is being saved: the editor losing the focus to the refusal's message does
        /// not save it again.
        /// </summary>
        private bool m_Saving;

        /// <summary>
        /// Hands the value to SaveCellInfo (or the cell); false, with the handler's reason shown,
        /// when a handler refuses it by throwing.
        /// </summary>
        private bool Save(int row, int col, GridStyleInfo view, object value, string text)
        {
            GridStyleInfo style = new GridStyleInfo();
            if (view.CellValueType != null)
                style.CellValueType = view.CellValueType;
            if (view.Format != null)
                style.Format = view.Format;
            if (text != null)
                style.Text = text;
            else
                style.CellValue = value;
            GridSaveCellInfoEventArgs e = new GridSaveCellInfoEventArgs(row, col, style);
            m_Saving = true;
            try
            {
                if (SaveCellInfo != null)
                    SaveCellInfo(this, e);
            }
            catch (Exception refused)
            {
                Form form = FindForm();
                MessageBox.Show(form, refused.Message, form != null ? form.Text : Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                m_Saving = false;
            }
            if (!e.Handled)
                m_Model[row, col].CellValue = style.CellValue;
            Invalidate();
            return true;
        }

        private void MoveBy(GridDirectionType direction)
        {
            int row = CurrentCell.RowIndex, col = CurrentCell.ColIndex;
            switch (direction)
            {
                case GridDirectionType.Left: col--; break;
                case GridDirectionType.Right: col++; break;
                case GridDirectionType.Top: row--; break;
                case GridDirectionType.Bottom: row++; break;
                default: return;
            }
            int colCount = GetColCount();
            if (col > colCount && m_Model.Options.WrapCell)
            {
                col = 1;
                row++;
            }
            while (col >= 1 && col <= colCount && Cols.Hidden[col])
                col += direction == GridDirectionType.Left ? -1 : 1;
            if (row >= 1 && col >= 1)
                CurrentCell.MoveTo(row, col, GridSetCurrentCellOptions.ScrollInView);
        }

        #endregion

        #region Mouse and keys

        private GridCellButton ButtonAt(Point point, int rowIndex, int colIndex)
        {
            GridStyleInfo style = GetViewStyleInfo(rowIndex, colIndex);
            GridCellRendererBase renderer = GetRenderer(style);
            if (renderer == null || renderer.Buttons.Count == 0)
                return null;
            Rectangle[] buttonsBounds;
            Rectangle inner = Rectangle.Inflate(RangeInfoToRectangle(GridRangeInfo.Cell(rowIndex, colIndex)), -2, -1);
            renderer.Layout(rowIndex, colIndex, style, inner, out buttonsBounds);
            for (int i = 0; i < buttonsBounds.Length; i++)
                if (buttonsBounds[i].Contains(point)) return renderer.Buttons[i];
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            int row, col;
            if (!PointToRowCol(e.Location, out row, out col))
                return;
            GridCellButton button = row > 0 && col > 0 && e.Button == MouseButtons.Left ? ButtonAt(e.Location, row, col) : null;
            if (button != null)
            {
                m_HotButton = button;
                m_HotButtonDown = true;
                m_HotRow = row;
                m_HotCol = col;
                Invalidate();
                return;
            }
            GridCellClickEventArgs click = new GridCellClickEventArgs(row, col, e);
            if (CellClick != null && (ControllerOptions & GridControllerOptions.ClickCells) != 0)
                CellClick(this, click);
            if (click.Cancel)
                return;
            if (row > 0 && col > 0)
            {
                GridStyleInfo style = GetViewStyleInfo(row, col);
                if (!style.Enabled && ClickedOnDisabledCellBehavior == GridClickedOnDisabledCellBehavior.NoChangeInSelection)
                    return;
                if (CurrentCell.RowIndex == row && CurrentCell.ColIndex == col && style.CellType != GridCellTypeName.CheckBox)
                    BeginEdit();
                else if (CurrentCell.MoveTo(row, col) && style.CellType == GridCellTypeName.CheckBox)
                    BeginEdit();
            }
            if ((ControllerOptions & GridControllerOptions.SelectCells) != 0)
                SelectAt(row, col);
        }

        /// <summary>
        /// Each click here clears every selected range and adds at most one new range. Syncfusion
        /// can also extend a selection by dragging or with Shift, when AllowSelection allows it.
        /// With a multiple ListBoxSelectionMode, Syncfusion can add rows to the selection instead
        /// of replacing it.
        /// </summary>
        private void SelectAt(int row, int col)
        {
            GridRangeInfo range = null;
            if (ListBoxSelectionMode != SelectionMode.None && row > 0)
                range = GridRangeInfo.Row(row);
            else if (row == 0 && col == 0 && (AllowSelection & GridSelectionFlags.Table) != 0)
                range = GridRangeInfo.Table();
            else if (row == 0 && col > 0 && (AllowSelection & GridSelectionFlags.Column) != 0)
                range = GridRangeInfo.Col(col);
            else if (col == 0 && row > 0 && (AllowSelection & GridSelectionFlags.Row) != 0)
                range = GridRangeInfo.Row(row);
            else if (row > 0 && col > 0 && (AllowSelection & GridSelectionFlags.Cell) != 0)
                range = GridRangeInfo.Cell(row, col);
            Selections.Ranges.Clear();
            if (range != null)
                Selections.Add(range);
            else
                Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (m_HotButton != null && m_HotButtonDown)
            {
                GridCellButton button = m_HotButton;
                m_HotButtonDown = false;
                Invalidate();
                if (ButtonAt(e.Location, m_HotRow, m_HotCol) == button && CellButtonClicked != null)
                    CellButtonClicked(this, new GridCellButtonClickedEventArgs(m_HotRow, m_HotCol, button.Owner.Buttons.IndexOf(button), button));
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int row, col;
            GridCellButton hot = null;
            string tip = null;
            if (PointToRowCol(e.Location, out row, out col))
            {
                if (row > 0 && col > 0)
                    hot = ButtonAt(e.Location, row, col);
                tip = GetViewStyleInfo(row, col).CellTipText;
            }
            if (hot != m_HotButton || row != m_HotRow || col != m_HotCol)
            {
                m_HotButton = hot;
                m_HotButtonDown = hot != null && m_HotButtonDown && e.Button == MouseButtons.Left;
                m_HotRow = row;
                m_HotCol = col;
                Invalidate();
            }
            if (tip != m_ShownTip)
            {
                m_ShownTip = tip;
                m_ToolTip.SetToolTip(this, tip);
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            int row, col;
            if (PointToRowCol(e.Location, out row, out col) && row == CurrentCell.RowIndex && col == CurrentCell.ColIndex)
                BeginEdit();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            int rows = -Math.Sign(e.Delta) * Math.Max(1, MouseWheelScrollLines);
            m_TopRow = Math.Max(1, Math.Min(Math.Max(1, GetRowCount()), m_TopRow + rows));
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Enter:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
                return;
            // Only the arrow keys, Enter and F2 are handled in this stub. Syncfusion also moves
            // the current cell with Page Up, Page Down, Home and End.
            switch (e.KeyCode)
            {
                case Keys.Up: MoveBy(GridDirectionType.Top); break;
                case Keys.Down: MoveBy(GridDirectionType.Bottom); break;
                case Keys.Left: MoveBy(GridDirectionType.Left); break;
                case Keys.Right: MoveBy(GridDirectionType.Right); break;
                case Keys.Enter: MoveBy(EnterKeyBehavior); break;
                case Keys.F2: BeginEdit(); break;
                default: return;
            }
            e.Handled = true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (CurrentCellKeyPress != null)
                CurrentCellKeyPress(this, e);
            if (!e.Handled && !char.IsControl(e.KeyChar))
            {
                BeginEdit(e.KeyChar.ToString());
                e.Handled = true;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        #endregion
    }
}
