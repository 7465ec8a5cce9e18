// Stands in for DevExpress: the arguments of a handler that draws a ribbon item itself.
using System;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars.Ribbon.ViewInfo;

namespace DevExpress.XtraBars
{
    public class BarItemCustomDrawEventArgs : EventArgs
    {
        public BarItemCustomDrawEventArgs(GraphicsCache cache, RibbonItemViewInfo itemInfo)
        {
            Cache = cache;
            RibbonItemInfo = itemInfo;
        }

        public GraphicsCache Cache { get; private set; }

        public RibbonItemViewInfo RibbonItemInfo { get; private set; }

        /// <summary>True when the handler has drawn the item.</summary>
        public bool Handled { get; set; }
    }

    public delegate void BarItemCustomDrawEventHandler(object sender, BarItemCustomDrawEventArgs e);
}
