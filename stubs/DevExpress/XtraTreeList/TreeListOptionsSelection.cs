// Stands in for DevExpress: the tree list options selection.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsSelection
    {
        public bool MultiSelect { get; set; }

        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }
}
