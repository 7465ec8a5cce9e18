// Stands in for Divelements SandGrid: a row of a grid, with its cells and nested rows.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Divelements.SandGrid.Rendering;

namespace Divelements.SandGrid
{
    /// <summary>
    /// A row: the cells it shows, its check box, and the rows nested under it that show when it
    /// is expanded. A row draws itself; subclasses change what is drawn by overriding the
    /// drawing steps.
    /// </summary>
    public class GridRow : FocusableGridElement
    {
        private bool m_Checked;
        private bool m_Expanded;
        private bool m_FilteredOut;
        private Font m_Font;
        private int m_Height;
        private bool m_Hot;

        public GridRow()
        {
            Cells = new GridCellCollection(this);
            NestedRows = new GridRowCollection(null, this);
        }

        public GridRow(params GridCell[] cells)
            : this()
        {
            Cells.AddRange(cells);
        }

        /// <summary>A row with one text cell for each text.</summary>
        public GridRow(params string[] texts)
            : this()
        {
            foreach (var text in texts)
                Cells.Add(new GridCell(text));
        }

        public GridCellCollection Cells { get; }

        /// <summary>The rows shown under this row when it is expanded.</summary>
        public GridRowCollection NestedRows { get; }

        /// <summary>Rows nested under this one belong to the same inner grid.</summary>
        internal override void OnOwnerGridChanged()
        {
            foreach (var child in NestedRows)
                child.OwnerGrid = OwnerGrid;
        }

        /// <summary>The row this row is nested under, or null at the top of its grid.</summary>
        public GridRow ParentRow { get; internal set; }

        /// <summary>True when the row has nested rows, or says it has rows not yet made.</summary>
        public bool HasRows
        {
            get { return NestedRows.Count > 0 || ContentsUnknown; }
        }

        /// <summary>Set while the nested rows are not made yet; the row still shows an expand button.</summary>
        public bool ContentsUnknown { get; set; }

        /// <summary>The position of the row among its siblings.</summary>
        public int Index
        {
            get
            {
                var siblings = ParentRow != null ? ParentRow.NestedRows : OwnerGrid?.Rows;
                return siblings == null ? -1 : siblings.IndexOf(this);
            }
        }

        /// <summary>The font of the row: its own, else the grid's.</summary>
        public Font Font
        {
            get { return m_Font ?? Host?.Font ?? Control.DefaultFont; }
            set { m_Font = value; RedrawNeeded(); }
        }

        public Color BackColor { get; set; } = Color.Empty;

        public Color ForeColor { get; set; } = Color.Empty;

        /// <summary>The state of the row's check box. Changing it raises the grid's check events.</summary>
        public bool Checked
        {
            get { return m_Checked; }
            set
            {
                if (m_Checked == value)
                    return;
                var e = new GridRowCheckEventArgs(this);
                Host?.RaiseBeforeCheck(e);
                if (!e.Cancel)
                    ApplyChecked(value);
            }
        }

        /// <summary>Sets the check box after BeforeCheck let it, then tells the row and the grid.</summary>
        private void ApplyChecked(bool value)
        {
            var grid = Host;
            grid?.BeginCheck();
            try
            {
                m_Checked = value;
                OnCheckedChanged();
                grid?.RaiseAfterCheck(new GridRowCheckEventArgs(this));
            }
            finally
            {
                grid?.EndCheck();
            }
            RedrawNeeded();
        }

        /// <summary>Shows the check box as the row's data says, without raising the check events.</summary>
        protected void SetCheckedQuietly(bool value)
        {
            m_Checked = value;
            RedrawNeeded();
        }

        /// <summary>
        /// Called when the user clicks the check box: raises BeforeCheck into the arguments and,
        /// unless that cancels, toggles the check box.
        /// </summary>
        protected virtual void OnCheckBoxClick(GridRowCheckEventArgs e)
        {
            Host?.RaiseBeforeCheck(e);
            if (!e.Cancel)
                ApplyChecked(!m_Checked);
        }

        internal void ClickCheckBox()
        {
            OnCheckBoxClick(new GridRowCheckEventArgs(this));
        }

        /// <summary>True when the row's cells may be edited (each column must allow it too).</summary>
        public virtual bool AllowEditing { get; set; } = true;

        /// <summary>The height of the row; 0 lets the row measure itself.</summary>
        public int Height
        {
            get { return m_Height > 0 ? m_Height : Bounds.Height; }
            set { m_Height = System.Math.Max(0, value); Host?.RowsChanged(); }
        }

        /// <summary>True while the mouse is over the row.</summary>
        public bool Hot
        {
            get { return m_Hot; }
            internal set
            {
                if (m_Hot == value)
                    return;
                m_Hot = value;
                OnHotChanged();
            }
        }

        /// <summary>Called when the mouse comes onto or leaves the row.</summary>
        protected virtual void OnHotChanged()
        {
            RedrawNeeded();
        }

        /// <summary>True to draw the selection gray while the grid has no focus.</summary>
        protected virtual bool SelectionGrayWhenUnfocused
        {
            get { return true; }
        }

        /// <summary>Starts editing the first editable column of the row.</summary>
        public void BeginEdit()
        {
            var column = OwnerGrid?.Columns.FirstOrDefault(c => c.Visible && c.AllowEditing);
            if (column != null)
                Host?.BeginEdit(this, column);
        }

        /// <summary>Starts editing a cell of the row; false when the grid does not let it be edited.</summary>
        public bool BeginEdit(GridColumn column)
        {
            return Host?.BeginEdit(this, column) ?? false;
        }

        /// <summary>True when the row shows its expand button: it has nested rows, or rows not yet made.</summary>
        public bool IsExpansionVisible()
        {
            return HasRows && OwnerGrid != null && OwnerGrid.ShowTreeButtons;
        }

        /// <summary>Expands the rows above this one and scrolls it into view.</summary>
        public void EnsureVisible()
        {
            for (var parent = ParentRow; parent != null; parent = parent.ParentRow)
                parent.Expanded = true;
            Host?.ScrollElementIntoView(this);
        }

        /// <summary>Takes the row out of the rows that hold it.</summary>
        public void Remove()
        {
            var siblings = ParentRow != null ? ParentRow.NestedRows : OwnerGrid?.Rows;
            siblings?.Remove(this);
        }

        /// <summary>The tooltip at a point of the row (grid coordinates): the cell's text when it does not fit, else null.</summary>
        protected virtual string GetTooltipText(Point position)
        {
            var grid = Host;
            if (grid == null || OwnerGrid == null)
                return null;
            foreach (var column in OwnerGrid.Columns.Where(c => c.Visible))
            {
                var bounds = grid.GetCellBounds(this, column);
                if (position.X < bounds.X || position.X >= bounds.Right)
                    continue;
                var own = column.GetCellTooltipText(this, bounds, position);
                if (own != null)
                    return own;
                var text = column.FormatValue(GetCellValue(column), grid.NullRepresentation);
                var index = column.Index;
                var font = index >= 0 && index < Cells.Count && Cells[index].Font != null ? Cells[index].Font : Font;
                return TextRenderer.MeasureText(text, font).Width + 4 > bounds.Width ? text : null;
            }
            return null;
        }

        internal string TooltipAt(Point position)
        {
            return GetTooltipText(position);
        }

        /// <summary>True when the nested rows are shown. Changing it raises the grid's expand events.</summary>
        public bool Expanded
        {
            get { return m_Expanded; }
            set
            {
                if (m_Expanded == value)
                    return;
                var grid = Host;
                var args = new GridRowExpandCollapseEventArgs(this);
                if (grid != null)
                {
                    if (value) grid.RaiseBeforeExpand(args); else grid.RaiseBeforeCollapse(args);
                    if (args.Cancel)
                        return;
                }
                m_Expanded = value;
                if (grid != null)
                {
                    if (value) grid.RaiseAfterExpand(args); else grid.RaiseAfterCollapse(args);
                    grid.RowsChanged();
                }
            }
        }

        /// <summary>True when the row is hidden by a filter.</summary>
        public bool GetFilteredOut()
        {
            return m_FilteredOut;
        }

        /// <summary>Hides the row (and what is nested under it) or shows it again.</summary>
        public void SetFilteredOut(bool filteredOut)
        {
            if (m_FilteredOut == filteredOut)
                return;
            m_FilteredOut = filteredOut;
            if (filteredOut && OwnerGrid != null)
                OwnerGrid.SelectedElements.Remove(this);
            Host?.RowsChanged();
        }

        /// <summary>The next row shown below this one, or null.</summary>
        public GridRow NextVisibleRow
        {
            get { return Host?.GetAdjacentVisibleRow(this, 1); }
        }

        /// <summary>The row shown above this one, or null.</summary>
        public GridRow PreviousVisibleRow
        {
            get { return Host?.GetAdjacentVisibleRow(this, -1); }
        }

        /// <summary>The value the row shows in a column: the text of the cell at the column's position.</summary>
        public virtual object GetCellValue(GridColumn column)
        {
            var index = column == null ? -1 : column.Index;
            return index >= 0 && index < Cells.Count ? Cells[index].Value : null;
        }

        /// <summary>The image the row shows in a column.</summary>
        protected virtual Image GetCellImage(GridColumn column)
        {
            var index = column == null ? -1 : column.Index;
            return index >= 0 && index < Cells.Count ? Cells[index].Image : null;
        }

        /// <summary>Called after the check box has changed.</summary>
        protected virtual void OnCheckedChanged()
        {
        }

        /// <summary>Called when the row is pressed with a mouse button.</summary>
        protected internal virtual void OnMouseDown(MouseEventArgs e)
        {
        }

        /// <summary>Called when a mouse button is let go over the row.</summary>
        protected internal virtual void OnMouseUp(MouseEventArgs e)
        {
        }

        /// <summary>Called when the row is double-clicked; a parent row expands or collapses as the grid says.</summary>
        protected internal virtual void OnMouseDoubleClick(MouseEventArgs e)
        {
            var grid = Host;
            if (grid != null && HasRows && (grid.ParentRowDoubleClick == ParentRowDoubleClickBehavior.ExpandCollapse || grid.ParentRowDoubleClick == ParentRowDoubleClickBehavior.ToggleExpand))
                Expanded = !Expanded;
        }

        /// <summary>The height the row needs.</summary>
        protected virtual Size MeasureCore(Graphics graphics, TextFormattingInformation textFormat, bool rtl)
        {
            var height = TextRenderer.MeasureText(graphics, "Ag", Font).Height + 4;
            foreach (var cell in Cells)
            {
                if (cell.Image != null)
                    height = System.Math.Max(height, cell.Image.Height + 2);
                if (cell.Font != null)
                    height = System.Math.Max(height, TextRenderer.MeasureText(graphics, "Ag", cell.Font).Height + 4);
            }
            return new Size(0, System.Math.Max(height, Options.GridMetrics.MinimumRowHeight));
        }

        internal int Measure(Graphics graphics)
        {
            return m_Height > 0 ? m_Height : MeasureCore(graphics, TextFormattingInformation.Default, false).Height;
        }

        /// <summary>Draws the whole row: background, then content.</summary>
        internal void Draw(RenderingContext context, GridColumn[] columns)
        {
            DrawRowBackground(context);
            var formats = new TextFormattingInformation[columns.Length];
            for (var i = 0; i < formats.Length; i++)
                formats[i] = TextFormattingInformation.CreateFormattingInformation(context.RightToLeft, false, columns[i].CellHorizontalAlignment, StringAlignment.Center, false);
            DrawRowForeground(context, Bounds, columns, formats);
        }

        /// <summary>Fills the row with its back color, or the selection color when selected.</summary>
        protected virtual void DrawRowBackground(RenderingContext context)
        {
            var grid = Host;
            var color = BackColor;
            if (grid != null && Selected && (grid.Focused || !grid.HideSelection))
                color = grid.Focused || !SelectionGrayWhenUnfocused ? SystemColors.Highlight : SystemColors.ControlLight;
            if (!color.IsEmpty)
            {
                using (var brush = new SolidBrush(color))
                    context.Graphics.FillRectangle(brush, Bounds);
            }
        }

        /// <summary>Draws the row header, when the grid level shows row headers.</summary>
        protected virtual void DrawHeader(RenderingContext context, TextFormattingInformation textFormat)
        {
            if (OwnerGrid == null || !OwnerGrid.ShowRowHeaders)
                return;
            var header = new Rectangle(Bounds.X, Bounds.Y, OwnerGrid.RowHeaderSize, Bounds.Height);
            ControlPaint.DrawButton(context.Graphics, header, ButtonState.Flat);
        }

        /// <summary>Draws the cells, tree lines, expand button, check box and grid lines.</summary>
        protected virtual void DrawRowForeground(RenderingContext context, Rectangle bounds, GridColumn[] columns, TextFormattingInformation[] textFormats)
        {
            DrawHeader(context, TextFormattingInformation.Default);
            DrawCells(context, bounds, columns, textFormats);
            var grid = Host;
            if (grid == null)
                return;
            var primary = OwnerGrid.PrimaryColumn;
            if (OwnerGrid.ShowTreeLines && OwnerGrid.ShowTreeButtons && primary != null && primary.Visible)
                DrawHierarchyLines(context);
            if (OwnerGrid.ShowTreeButtons && primary != null && primary.Visible)
                DrawExpandButton(context);
            if (OwnerGrid.CheckBoxes)
                DrawCheckBox(context);
            if (OwnerGrid.GridLines != GridLinesDisplayType.None)
                DrawGridLines(context, columns);
        }

        /// <summary>Draws each column's value and image in the column's part of the row.</summary>
        protected void DrawCells(RenderingContext context, Rectangle bounds, GridColumn[] columns, TextFormattingInformation[] textFormats)
        {
            var grid = Host;
            var selected = grid != null && Selected && (grid.Focused || !grid.HideSelection && !SelectionGrayWhenUnfocused);
            for (var i = 0; i < columns.Length; i++)
            {
                var column = columns[i];
                var cellBounds = grid == null ? bounds : grid.GetCellBounds(this, column);
                if (cellBounds.Width <= 0)
                    continue;
                var index = column.Index;
                var cell = index >= 0 && index < Cells.Count ? Cells[index] : null;
                if (cell != null && !cell.BackColor.IsEmpty && !selected)
                {
                    using (var brush = new SolidBrush(cell.BackColor))
                        context.Graphics.FillRectangle(brush, cellBounds);
                }
                var foreColor = selected ? SystemColors.HighlightText
                    : cell != null && !cell.ForeColor.IsEmpty ? cell.ForeColor
                    : !column.ForeColor.IsEmpty && column.ForeColorSource == CellForeColorSource.Explicit ? column.ForeColor
                    : !ForeColor.IsEmpty ? ForeColor : SystemColors.WindowText;
                if (column.DrawCell(context, this, cellBounds) || cell != null && cell.Draw(context, cellBounds, foreColor))
                    continue;
                var value = GetCellValue(column);
                var image = GetCellImage(column) ?? value as Image;
                var format = i < textFormats.Length ? textFormats[i] : TextFormattingInformation.Default;
                DrawVirtualCell(context, column, value, cell?.Font ?? Font, image, cellBounds, selected, format, foreColor);
            }
        }

        /// <summary>Draws a cell whose value the row gives (GetCellValue): its image, then its text.</summary>
        protected virtual void DrawVirtualCell(RenderingContext context, GridColumn column, object value, Font font, Image image, Rectangle bounds, bool selected, TextFormattingInformation textFormat, Color foreColor)
        {
            var grid = Host;
            var x = bounds.X + 2;
            if (image != null)
            {
                context.Graphics.DrawImage(image, x, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                x += image.Width + (grid == null ? 2 : grid.ImageTextSeparation);
            }
            var text = column.FormatValue(value, grid?.NullRepresentation);
            IndependentText.DrawText(context.Graphics, text, font, new Rectangle(x, bounds.Y, bounds.Right - x, bounds.Height), textFormat, foreColor);
        }

        /// <summary>Draws the dotted lines that join the row to its parent.</summary>
        protected void DrawHierarchyLines(RenderingContext context)
        {
            if (ParentRow == null && !OwnerGrid.ShowRootLines)
                return;
            var box = Host.GetExpandButtonBounds(this);
            using (var pen = new Pen(SystemColors.GrayText) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
            {
                var midY = Bounds.Y + Bounds.Height / 2;
                var midX = box.X + box.Width / 2;
                context.Graphics.DrawLine(pen, midX, Bounds.Y, midX, midY);
                context.Graphics.DrawLine(pen, midX, midY, box.Right + 2, midY);
            }
        }

        /// <summary>Draws the plus or minus box of a row with nested rows.</summary>
        protected void DrawExpandButton(RenderingContext context)
        {
            if (!HasRows)
                return;
            var box = Host.GetExpandButtonBounds(this);
            if (Host.ArrowAsExpandButton)
            {
                var mid = new Point(box.X + box.Width / 2, box.Y + box.Height / 2);
                var arrow = Expanded
                    ? new[] { new Point(mid.X - 4, mid.Y - 2), new Point(mid.X + 4, mid.Y - 2), new Point(mid.X, mid.Y + 3) }
                    : new[] { new Point(mid.X - 2, mid.Y - 4), new Point(mid.X - 2, mid.Y + 4), new Point(mid.X + 3, mid.Y) };
                context.Graphics.FillPolygon(SystemBrushes.ControlDarkDark, arrow);
                return;
            }
            context.Graphics.FillRectangle(SystemBrushes.Window, box);
            context.Graphics.DrawRectangle(SystemPens.GrayText, box);
            var midY = box.Y + box.Height / 2;
            context.Graphics.DrawLine(SystemPens.WindowText, box.X + 2, midY, box.Right - 2, midY);
            if (!Expanded)
            {
                var midX = box.X + box.Width / 2;
                context.Graphics.DrawLine(SystemPens.WindowText, midX, box.Y + 2, midX, box.Bottom - 2);
            }
        }

        /// <summary>Draws the row's check box.</summary>
        protected void DrawCheckBox(RenderingContext context)
        {
            var box = Host.GetCheckBoxBounds(this);
            ControlPaint.DrawCheckBox(context.Graphics, box, Checked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Normal | ButtonState.Flat);
        }

        /// <summary>Draws the lines between the cells as the grid's setting asks.</summary>
        protected void DrawGridLines(RenderingContext context, GridColumn[] columns)
        {
            var mode = OwnerGrid.GridLines;
            if (mode == GridLinesDisplayType.Horizontal || mode == GridLinesDisplayType.Both)
                context.Graphics.DrawLine(SystemPens.ControlLight, Bounds.Left, Bounds.Bottom - 1, Bounds.Right, Bounds.Bottom - 1);
            if (mode == GridLinesDisplayType.Vertical || mode == GridLinesDisplayType.Both)
            {
                foreach (var column in columns)
                {
                    var cell = Host.GetCellBounds(this, column);
                    context.Graphics.DrawLine(SystemPens.ControlLight, cell.Right - 1, Bounds.Top, cell.Right - 1, Bounds.Bottom);
                }
            }
        }
    }
}
