// Stands in for DevExpress: the scroll visibility.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public enum ScrollVisibility { Auto, Always, Never }
}
