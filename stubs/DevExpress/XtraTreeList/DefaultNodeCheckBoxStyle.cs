// Stands in for DevExpress: the default node check box style.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public enum DefaultNodeCheckBoxStyle { Default, Check, Radio }
}
