// Stands in for DevExpress: the filter popup mode.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public enum FilterPopupMode { Default, List, CheckedList }
}
