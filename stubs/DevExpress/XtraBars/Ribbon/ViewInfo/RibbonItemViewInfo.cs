// Stands in for DevExpress: where and how a ribbon item is drawn.
using System.Drawing;

namespace DevExpress.XtraBars.Ribbon.ViewInfo
{
    public class RibbonItemViewInfo
    {
        public RibbonItemViewInfo(BarItemLink link, Rectangle bounds, bool isInHeaderArea)
        {
            Link = link;
            Bounds = bounds;
            IsInHeaderArea = isInHeaderArea;
        }

        public BarItemLink Link { get; private set; }

        public Rectangle Bounds { get; private set; }

        public bool IsInHeaderArea { get; private set; }
    }
}
