// Stands in for DevExpress: a column of a tree list.
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn : Component
    {
        private bool m_visible;
        private int m_visibleIndex = -1;

        public TreeListColumn()
        {
            OptionsColumn = new TreeListOptionsColumn();
            OptionsFilter = new TreeListOptionsColumnFilter();
            AppearanceCell = new AppearanceObject();
            AppearanceHeader = new AppearanceObject();
            Format = new FormatInfo();
        }

        public string Name { get; set; }

        public string FieldName { get; set; }

        public string Caption { get; set; }

        public object Tag { get; set; }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; if (value && m_visibleIndex < 0) m_visibleIndex = 0; TreeList?.LayoutChanged(); }
        }

        public int VisibleIndex
        {
            get { return m_visible ? m_visibleIndex : -1; }
            set { m_visibleIndex = value; m_visible = value >= 0; TreeList?.LayoutChanged(); }
        }

        /// <summary>The index of the node values the column shows.</summary>
        public int AbsoluteIndex { get; set; } = -1;

        public int Width { get; set; } = 100;

        public int MinWidth { get; set; }

        public int MaxWidth { get; set; }

        public System.Windows.Forms.SortOrder SortOrder { get; set; }

        public ColumnSortMode SortMode { get; set; }

        public RepositoryItem ColumnEdit { get; set; }

        public FormatInfo Format { get; private set; }

        public TreeListOptionsColumn OptionsColumn { get; private set; }

        public TreeListOptionsColumnFilter OptionsFilter { get; private set; }

        public AppearanceObject AppearanceCell { get; private set; }

        public AppearanceObject AppearanceHeader { get; private set; }

        public TreeList TreeList { get; internal set; }

        public string GetCaption()
        {
            return Caption ?? FieldName ?? string.Empty;
        }
    }
}
