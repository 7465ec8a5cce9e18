// Stands in for DevExpress: the tree list editor show mode.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public enum TreeListEditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused, DoubleClick }
}
