// Stands in for DevExpress: the property sort.
using DevExpress.Utils;

namespace DevExpress.XtraVerticalGrid
{
    public enum PropertySort { NoSort, Alphabetical, Categorized, CategorizedAlphabetical }
}
