// Stands in for DevExpress: where and how a static ribbon item is drawn.
using System.Drawing;

namespace DevExpress.XtraBars.Ribbon.ViewInfo
{
    public class RibbonStaticItemViewInfo : RibbonItemViewInfo
    {
        public RibbonStaticItemViewInfo(BarItemLink link, Rectangle bounds, bool isInHeaderArea) : base(link, bounds, isInHeaderArea)
        {
        }
    }
}
