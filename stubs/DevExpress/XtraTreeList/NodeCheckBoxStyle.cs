// Stands in for DevExpress: the node check box style.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public enum NodeCheckBoxStyle { Default, Check, Radio }
}
