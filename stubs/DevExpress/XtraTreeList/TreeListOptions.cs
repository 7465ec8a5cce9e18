// Stands in for DevExpress: the options of a tree list.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public enum FilterPopupMode { Default, List, CheckedList }

    public enum ScrollVisibility { Auto, Always, Never }

    public enum TreeListEditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused, DoubleClick }

    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public enum FilterMode { Default, Standard, Extended, Smart, EntireBranch, ParentBranch, Matches, FilterWithFind }

    public enum NodeCheckBoxStyle { Default, Check, Radio }

    public enum DefaultNodeCheckBoxStyle { Default, Check, Radio }

    public enum RowImagesShowMode { Default, InCell, InIndent }

    public enum HitInfoType { None, Cell, Column, RowIndicator, Button, StateImage, SelectImage, Empty, Row, CheckBox }

    public class TreeListOptionsView
    {
        public bool ShowColumns { get; set; } = true;

        public bool ShowHorzLines { get; set; } = true;

        public bool ShowVertLines { get; set; } = true;

        public bool ShowIndicator { get; set; } = true;

        public bool ShowCheckBoxes { get; set; }

        public bool ShowRoot { get; set; } = true;

        public bool ShowButtons { get; set; } = true;

        public bool ShowAutoFilterRow { get; set; }

        public DefaultBoolean ShowTreeLines { get; set; }

        public DefaultNodeCheckBoxStyle CheckBoxStyle { get; set; }

        public NodeCheckBoxStyle RootCheckBoxStyle { get; set; }

        public DrawFocusRectStyle FocusRectStyle { get; set; }

        public RowImagesShowMode RowImagesShowMode { get; set; }
    }

    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;

        public bool ReadOnly { get; set; }

        public bool AutoNodeHeight { get; set; } = true;

        public bool AllowRecursiveNodeChecking { get; set; }

        public bool PopulateServiceColumns { get; set; }

        public TreeListEditorShowMode EditorShowMode { get; set; }
    }

    public class TreeListOptionsSelection
    {
        public bool MultiSelect { get; set; }

        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    public class TreeListOptionsCustomization
    {
        public bool AllowBandMoving { get; set; } = true;

        public bool AllowColumnMoving { get; set; } = true;

        public bool AllowQuickHideColumns { get; set; } = true;

        public bool AllowSort { get; set; } = true;

        public bool AllowFilter { get; set; } = true;

        public DefaultBoolean UseAdvancedCustomizationForm { get; set; }
    }

    public class TreeListOptionsFilter
    {
        public DefaultBoolean AllowAutoFilterConditionChange { get; set; }

        public bool ExpandNodesOnFiltering { get; set; }

        public FilterMode FilterMode { get; set; }
    }

    public class TreeListOptionsMenu
    {
        public bool ShowExpandCollapseItems { get; set; } = true;

        public bool ShowAutoFilterRowItem { get; set; } = true;

        public bool EnableNodeMenu { get; set; } = true;
    }

    public class TreeListAppearanceCollection
    {
        public AppearanceObject Row { get; } = new AppearanceObject();

        public AppearanceObject Empty { get; } = new AppearanceObject();

        public AppearanceObject FocusedRow { get; } = new AppearanceObject();

        public AppearanceObject FocusedCell { get; } = new AppearanceObject();

        public AppearanceObject SelectedRow { get; } = new AppearanceObject();

        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
    }
}
