// Stands in for DevExpress: the vgrid options menu.
using DevExpress.Utils;

namespace DevExpress.XtraVerticalGrid
{
    public class VGridOptionsMenu
    {
        public bool EnableContextMenu { get; set; } = true;
    }
}
