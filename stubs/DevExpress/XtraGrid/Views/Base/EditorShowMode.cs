// Stands in for DevExpress: the editor show mode.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum EditorShowMode
    {
        Default,
        MouseDown,
        MouseUp,
        Click,
        MouseDownFocused,
        DoubleClick
    }
}
