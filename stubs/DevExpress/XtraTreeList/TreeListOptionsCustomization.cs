// Stands in for DevExpress: the tree list options customization.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsCustomization
    {
        public bool AllowBandMoving { get; set; } = true;

        public bool AllowColumnMoving { get; set; } = true;

        public bool AllowQuickHideColumns { get; set; } = true;

        public bool AllowSort { get; set; } = true;

        public bool AllowFilter { get; set; } = true;

        public DefaultBoolean UseAdvancedCustomizationForm { get; set; }
    }
}
