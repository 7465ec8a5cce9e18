// Stands in for DevExpress: part of TreeListColumn.
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;

namespace DevExpress.XtraTreeList.Columns
{
    public enum AutoFilterCondition
    {
        Default,
        Like,
        Equals,
        Contains
    }
}
