// Stands in for DevExpress: the tree list options menu.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsMenu
    {
        public bool ShowExpandCollapseItems { get; set; } = true;

        public bool ShowAutoFilterRowItem { get; set; } = true;

        public bool EnableNodeMenu { get; set; } = true;
    }
}
