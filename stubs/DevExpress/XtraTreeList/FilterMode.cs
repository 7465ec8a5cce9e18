// Stands in for DevExpress: the filter mode.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public enum FilterMode { Default, Standard, Extended, Smart, EntireBranch, ParentBranch, Matches, FilterWithFind }
}
