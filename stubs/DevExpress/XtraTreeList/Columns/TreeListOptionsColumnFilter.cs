// Stands in for DevExpress: part of TreeListColumn.
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;

        public FilterPopupMode FilterPopupMode { get; set; }

        public AutoFilterCondition AutoFilterCondition { get; set; }
    }
}
