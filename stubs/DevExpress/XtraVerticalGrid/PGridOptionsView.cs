// Stands in for DevExpress: the pgrid options view.
using DevExpress.Utils;

namespace DevExpress.XtraVerticalGrid
{
    public class PGridOptionsView
    {
        public bool ShowCaption { get; set; }

        public int LevelIndent { get; set; } = 1;

        public DefaultBoolean AllowReadOnlyRowAppearance { get; set; }
    }
}
