// Stands in for DevExpress: the small toolbar of a ribbon's header.
namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonQuickAccessToolbar
    {
        public RibbonQuickAccessToolbar(RibbonControl ribbon)
        {
            Ribbon = ribbon;
            ItemLinks = new BarItemLinkCollection(() => Ribbon?.LayoutChanged());
        }

        public RibbonControl Ribbon { get; private set; }

        public object Tag { get; set; }

        public BarItemLinkCollection ItemLinks { get; private set; }
    }
}
