// Stands in for DevExpress: the draw focus rect style.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
}
