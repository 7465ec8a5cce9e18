// Stands in for Divelements SandGrid: a column of a grid.
using System;
using System.ComponentModel;
using System.Drawing;

namespace Divelements.SandGrid
{
    /// <summary>
    /// A column: its heading, width and how it sorts and edits. Its cells are the cells at its
    /// position in each row.
    /// </summary>
    public class GridColumn : Component
    {
        private string m_HeaderText = string.Empty;
        private int m_Width = 100;
        private bool m_Visible = true;

        public GridColumn()
        {
        }

        public GridColumn(string headerText)
        {
            m_HeaderText = headerText ?? string.Empty;
        }

        public GridColumn(string headerText, int width)
            : this(headerText)
        {
            m_Width = width;
        }

        public string HeaderText
        {
            get { return m_HeaderText; }
            set { m_HeaderText = value ?? string.Empty; Invalidate(); }
        }

        public int Width
        {
            get { return m_Width; }
            set { m_Width = Math.Max(value, MinimumWidth); Invalidate(); }
        }

        public int MinimumWidth { get; set; } = 10;

        public bool Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; Invalidate(); }
        }

        public ColumnAutoSizeMode AutoSize { get; set; }

        public ColumnAutoSortType AutoSortType { get; set; } = ColumnAutoSortType.Alphabetically;

        public bool AllowEditing { get; set; } = true;

        public bool AllowReorder { get; set; } = true;

        public bool Clickable { get; set; } = true;

        public bool EnableSortWithinGroup { get; set; } = true;

        public ElementResizeBehavior ResizeBehavior { get; set; }

        public Color ForeColor { get; set; } = Color.Empty;

        public CellForeColorSource ForeColorSource { get; set; }

        public object Tag { get; set; }

        /// <summary>Where the heading text sits in the header.</summary>
        public StringAlignment HeaderHorizontalAlignment { get; set; } = StringAlignment.Near;

        /// <summary>Where the cell texts sit in their cells.</summary>
        public StringAlignment CellHorizontalAlignment { get; set; } = StringAlignment.Near;

        /// <summary>The inner grid whose columns hold this one.</summary>
        public InnerGrid OwnerGrid { get; internal set; }

        /// <summary>The position of the column among its grid's columns.</summary>
        public int Index
        {
            get { return OwnerGrid == null ? -1 : OwnerGrid.Columns.IndexOf(this); }
        }

        /// <summary>The column's bounds in the grid's client area at the last layout (its header, when shown).</summary>
        public Rectangle Bounds
        {
            get
            {
                OwnerGrid?.Host?.EnsureLayout();
                if (OwnerGrid == null || !OwnerGrid.ColumnBounds.TryGetValue(this, out var bounds))
                    return Rectangle.Empty;
                var top = OwnerGrid.Bounds.Top;
                return new Rectangle(bounds.X, top, bounds.Width, OwnerGrid.ShowColumnHeaders ? Options.GridMetrics.HeaderHeight : 0);
            }
        }

        /// <summary>Draws the column's cell of a row itself; false lets the row draw its value.</summary>
        protected internal virtual bool DrawCell(Rendering.RenderingContext context, GridRow row, Rectangle bounds)
        {
            return false;
        }

        /// <summary>A left press in the column's cell of a row (grid coordinates); true when the column handled it.</summary>
        protected internal virtual bool OnCellMouseDown(GridRow row, Rectangle bounds, Point location)
        {
            return false;
        }

        /// <summary>The column's own tooltip at a point of a row's cell (grid coordinates); null lets the row give it.</summary>
        protected internal virtual string GetCellTooltipText(GridRow row, Rectangle bounds, Point location)
        {
            return null;
        }

        /// <summary>Shows a cell value as text.</summary>
        protected internal virtual string FormatValue(object value, string nullRepresentation)
        {
            return value == null ? (nullRepresentation ?? string.Empty) : value.ToString();
        }

        /// <summary>The heading of the group a value falls in when the rows are grouped by this column.</summary>
        protected internal virtual string GetGroupText(object value)
        {
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>The key the rows of a group sort by.</summary>
        protected virtual IComparable GetGroupedValueForSorting(IComparable rawValue)
        {
            return rawValue;
        }

        /// <summary>Compares two cell values as this column sorts them.</summary>
        protected internal virtual int CompareValues(object x, object y)
        {
            var a = GetGroupedValueForSorting(x as IComparable);
            var b = GetGroupedValueForSorting(y as IComparable);
            if (a == null || b == null)
                return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            if (AutoSortType == ColumnAutoSortType.TextCaseInsensitive || (a is string && b is string))
                return string.Compare(a.ToString(), b.ToString(), AutoSortType == ColumnAutoSortType.TextCaseInsensitive || AutoSortType == ColumnAutoSortType.Alphabetically, System.Globalization.CultureInfo.CurrentCulture);
            if (a.GetType() == b.GetType())
                return a.CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        private void Invalidate()
        {
            OwnerGrid?.Host?.RowsChanged();
        }
    }
}
