// Stands in for DevExpress: the options of a grid view.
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

    public enum ShowFilterPanelMode
    {
        Default,
        ShowAlways,
        Never
    }

    public class ColumnViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;

        public bool ReadOnly { get; set; }

        public EditorShowMode EditorShowMode { get; set; }

        public bool AutoPopulateColumns { get; set; } = true;
    }

    public class ColumnViewOptionsView
    {
        public bool ShowIndicator { get; set; } = true;

        public bool ShowColumnHeaders { get; set; } = true;

        public bool ShowGroupPanel { get; set; } = true;

        public bool ShowBands { get; set; } = true;

        public bool ColumnAutoWidth { get; set; } = true;

        public bool AllowCellMerge { get; set; }

        public DefaultBoolean ShowVerticalLines { get; set; }

        public DefaultBoolean ShowHorizontalLines { get; set; }

        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }

        public DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode GroupFooterShowMode { get; set; }
    }

    public class ColumnViewOptionsCustomization
    {
        public bool AllowSort { get; set; } = true;

        public bool AllowFilter { get; set; } = true;

        public bool AllowGroup { get; set; } = true;

        public bool AllowColumnMoving { get; set; } = true;

        public bool AllowColumnResizing { get; set; } = true;

        public bool AllowBandMoving { get; set; } = true;

        public bool AllowQuickHideColumns { get; set; } = true;

        public bool CustomizationFormSearchBoxVisible { get; set; }

        public DefaultBoolean UseAdvancedCustomizationForm { get; set; }
    }

    public class ColumnViewOptionsSelection
    {
        public bool MultiSelect { get; set; }

        public DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode MultiSelectMode { get; set; }

        public bool EnableAppearanceFocusedCell { get; set; } = true;

        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }
}
