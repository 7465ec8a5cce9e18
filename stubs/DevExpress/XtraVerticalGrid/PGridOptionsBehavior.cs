// Stands in for DevExpress: the pgrid options behavior.
using DevExpress.Utils;

namespace DevExpress.XtraVerticalGrid
{
    public class PGridOptionsBehavior
    {
        public PropertySort PropertySort { get; set; } = PropertySort.Categorized;

        public bool Editable { get; set; } = true;
    }
}
