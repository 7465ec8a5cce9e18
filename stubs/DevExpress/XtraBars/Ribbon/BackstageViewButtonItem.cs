// Stands in for DevExpress: a button of a backstage view.
namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewButtonItem : BackstageViewItemBase
    {
    }
}
