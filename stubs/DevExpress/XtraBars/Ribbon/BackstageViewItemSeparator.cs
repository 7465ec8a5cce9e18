// Stands in for DevExpress: a line between the items of a backstage view.
namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewItemSeparator : BackstageViewItemBase
    {
    }
}
