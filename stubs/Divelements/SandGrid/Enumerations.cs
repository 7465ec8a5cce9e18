// Stands in for Divelements SandGrid: the option values our grids set.
namespace Divelements.SandGrid
{
    /// <summary>How a column takes its width.</summary>
    public enum ColumnAutoSizeMode { None, AllCells, Contents, DataCells, DataFill, Fill, FitToContent, Grid, Grow, MainColumn, Remaining, Spring, UseHeaderText }

    /// <summary>How clicking a column header sorts the rows.</summary>
    public enum ColumnAutoSortType { None, Alphabetically, Ascending, AscendingFirst, ByData, DisableAutoSorting, FirstAscending, Integer, MultiCycle, Simple, TextCaseInsensitive, Toggle }

    /// <summary>What a click on a column header does.</summary>
    public enum ColumnClickBehavior { None, Sort, Select }

    /// <summary>How a column or element takes its size when the grid is resized.</summary>
    public enum ElementResizeBehavior { None, AutoSize, FillAvailableSpace, FillRemaining, FitInAvailableSpace, FitInAvailableSpaceBefore, Fixed, FixedSize, Mixed, Relative, Resize, ResizeCellContent, ScaleSize, Size, Stretch }

    /// <summary>Where a cell takes its text color from.</summary>
    public enum CellForeColorSource { Owner, Back, Explicit, OwnerAndRow, RowAlternatingGray, ThemeControlText }

    /// <summary>Which grid lines are drawn.</summary>
    public enum GridLinesDisplayType { None, Horizontal, Vertical, Both }

    /// <summary>What a click on a group heading does.</summary>
    public enum GroupHeadingClickBehavior { None, ClickAnywhere, ClickButton }

    /// <summary>Which key starts editing a cell.</summary>
    public enum KeyboardEditMode { None, EditOnKeyPress, Key, Key_Down, Key_Up, F2 }

    /// <summary>Which click starts editing a cell.</summary>
    public enum MouseEditMode { None, Click, SingleClick, DoubleClick }

    /// <summary>What a double click on a row with nested rows does.</summary>
    public enum ParentRowDoubleClickBehavior { DoNothing, ExpandCollapse, PassToContent, ToggleExpand, UpAndDown }

    /// <summary>Whether rows can be dragged.</summary>
    public enum RowDragBehavior { None, Drag, DragAndDrop }

    /// <summary>Whether a whole row or a single cell is edited.</summary>
    public enum RowEditMode { SingleCell, FullRow, Keyboard }

    /// <summary>How the row under the mouse is highlighted.</summary>
    public enum RowHighlightType { None, Cells, GridNode, Row, RowHighlight, SingleRowClick }

    /// <summary>Whether rows or cells are selected.</summary>
    public enum SelectionGranularity { Row, FullRow, Cell, Cells }

    /// <summary>What a click on empty space does.</summary>
    public enum WhitespaceClickBehavior { None, ClearSelection }
}
