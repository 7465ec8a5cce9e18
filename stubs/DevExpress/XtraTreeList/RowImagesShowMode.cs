// Stands in for DevExpress: the row images show mode.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public enum RowImagesShowMode { Default, InCell, InIndent }
}
