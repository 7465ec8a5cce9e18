// Stands in for DevExpress: the arguments of a ribbon about to show its quick access toolbar's menu.
using System;

namespace DevExpress.XtraBars.Ribbon
{
    public class CustomizeQatMenuEventArgs : EventArgs
    {
        public CustomizeQatMenuEventArgs(BarItemLinkCollection itemLinks)
        {
            ItemLinks = itemLinks;
        }

        /// <summary>The links of the menu; a link set invisible is left out.</summary>
        public BarItemLinkCollection ItemLinks { get; private set; }
    }

    public delegate void CustomizeQatMenuEventHandler(object sender, CustomizeQatMenuEventArgs e);
}
