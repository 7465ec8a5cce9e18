// Stands in for DevExpress: the column view options customization.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Base
{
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
}
