// Stands in for DevExpress: the footer and focus settings of a grid view.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GroupFooterShowMode
    {
        Hidden,
        VisibleIfExpanded,
        VisibleAlways
    }

    public enum GridMultiSelectMode
    {
        RowSelect,
        CellSelect,
        CheckBoxRowSelect
    }

    public enum DrawFocusRectStyle
    {
        None,
        CellFocus,
        RowFocus,
        RowFullFocus
    }
}
