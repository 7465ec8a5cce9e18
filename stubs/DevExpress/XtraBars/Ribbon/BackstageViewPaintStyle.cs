// Stands in for DevExpress: the look of a backstage view.
namespace DevExpress.XtraBars.Ribbon
{
    public enum BackstageViewPaintStyle
    {
        Default,
        Skin,
        Flat
    }
}
