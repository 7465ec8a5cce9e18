// Stands in for DevExpress: a separator between the items of a SuperToolTip.
namespace DevExpress.Utils
{
    public class ToolTipSeparatorItem : BaseToolTipItem
    {
    }
}
