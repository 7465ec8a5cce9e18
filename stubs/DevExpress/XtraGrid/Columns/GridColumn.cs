// Stands in for DevExpress: a column of a grid view: the field it shows, its caption, width, editor and sort.
using System;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : Component
    {
        private bool m_visible;
        private int m_visibleIndex = -1;
        private int m_width = 75;
        private string m_caption;
        private ColumnSortOrder m_sortOrder;

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn();
            DisplayFormat = new FormatInfo();
            AppearanceCell = new AppearanceObject();
            AppearanceHeader = new AppearanceObject();
        }

        public string Name { get; set; }

        public string FieldName { get; set; }

        public object Tag { get; set; }

        public string ToolTip { get; set; }

        /// <summary>The header text: the caption, else the field name.</summary>
        public string Caption
        {
            get { return m_caption ?? FieldName ?? string.Empty; }
            set { m_caption = value; View?.LayoutChanged(); }
        }

        public bool Visible
        {
            get { return m_visible; }
            set
            {
                if (m_visible == value) return;
                m_visible = value;
                if (View != null) View.Columns.ColumnVisibleChanged(this);
                else m_visibleIndex = value ? Math.Max(m_visibleIndex, 0) : -1;
            }
        }

        /// <summary>The place among the shown columns, or -1 when hidden.</summary>
        public int VisibleIndex
        {
            get { return m_visible ? m_visibleIndex : -1; }
            set
            {
                m_visibleIndex = value;
                m_visible = value >= 0;
                View?.Columns.ColumnVisibleChanged(this);
            }
        }

        internal int VisibleIndexCore
        {
            get { return m_visibleIndex; }
            set { m_visibleIndex = value; }
        }

        public int Width
        {
            get { return m_width; }
            set { m_width = Math.Max(MinWidth, MaxWidth > 0 ? Math.Min(value, MaxWidth) : value); View?.LayoutChanged(); }
        }

        public int MinWidth { get; set; } = 20;

        public int MaxWidth { get; set; }

        public bool ReadOnly
        {
            get { return OptionsColumn.ReadOnly || !OptionsColumn.AllowEdit; }
        }

        public OptionsColumn OptionsColumn { get; private set; }

        public FormatInfo DisplayFormat { get; private set; }

        public AppearanceObject AppearanceCell { get; private set; }

        public AppearanceObject AppearanceHeader { get; private set; }

        /// <summary>The editor used for the column's cells.</summary>
        public RepositoryItem ColumnEdit { get; set; }

        public UnboundColumnType UnboundType { get; set; }

        public ColumnSortMode SortMode { get; set; }

        public ColumnSortOrder SortOrder
        {
            get { return m_sortOrder; }
            set
            {
                m_sortOrder = value;
                View?.SortInfo.ColumnSortOrderChanged(this);
            }
        }

        /// <summary>
        /// Get only in this stub, where the place comes from the view's sort list; DevExpress also
        /// lets SortIndex be set to sort by the column.
        /// </summary>
        public int SortIndex
        {
            get { return View == null ? -1 : View.SortInfo.IndexOf(this); }
        }

        /// <summary>
        /// Only stored here, so setting it regroups nothing, unlike DevExpress, where a GroupIndex
        /// of 0 or more groups the view's rows by this column.
        /// </summary>
        public int GroupIndex { get; set; } = -1;

        public bool CanShowInCustomizationForm
        {
            get { return OptionsColumn.ShowInCustomizationForm && OptionsColumn.AllowShowHide; }
        }

        /// <summary>The index in the view's columns.</summary>
        public int AbsoluteIndex
        {
            get { return View == null ? -1 : View.Columns.IndexOf(this); }
        }

        public ColumnView View { get; internal set; }

        public void UnGroup()
        {
            GroupIndex = -1;
            View?.LayoutChanged();
        }

        /// <summary>Sizes the column to its widest text.</summary>
        public void BestFit()
        {
            View?.BestFitColumn(this);
        }

        public override string ToString()
        {
            return Caption;
        }
    }
}
