// Stands in for DevExpress: the options of a property grid.
using DevExpress.Utils;

namespace DevExpress.XtraVerticalGrid
{
    public enum PropertySort { NoSort, Alphabetical, Categorized, CategorizedAlphabetical }

    public enum TreeButtonStyle { Default, TreeView, Explorer }

    public class PGridOptionsBehavior
    {
        public PropertySort PropertySort { get; set; } = PropertySort.Categorized;

        public bool Editable { get; set; } = true;
    }

    public class VGridOptionsMenu
    {
        public bool EnableContextMenu { get; set; } = true;
    }

    public class PGridOptionsView
    {
        public bool ShowCaption { get; set; }

        public int LevelIndent { get; set; } = 1;

        public DefaultBoolean AllowReadOnlyRowAppearance { get; set; }
    }
}
