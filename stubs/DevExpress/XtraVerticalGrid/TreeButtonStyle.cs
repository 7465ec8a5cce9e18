// Stands in for DevExpress: the tree button style.
using DevExpress.Utils;

namespace DevExpress.XtraVerticalGrid
{
    public enum TreeButtonStyle { Default, TreeView, Explorer }
}
