// Stands in for DevExpress: the bar manager of a ribbon: it owns the ribbon's items.
namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonBarManager : BarManager
    {
        public RibbonBarManager(RibbonControl ribbon)
        {
            Ribbon = ribbon;
        }

        public RibbonControl Ribbon { get; private set; }
    }
}
