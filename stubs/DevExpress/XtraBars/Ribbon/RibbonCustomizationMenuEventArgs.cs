// Stands in for DevExpress: the arguments of a ribbon about to show its right-click customization menu.
using System;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonCustomizationMenuEventArgs : EventArgs
    {
        public RibbonCustomizationMenuEventArgs(PopupMenu menu, BarItemLink link)
        {
            CustomizationMenu = menu;
            Link = link;
        }

        public PopupMenu CustomizationMenu { get; private set; }

        public BarItemLink Link { get; private set; }
    }

    public delegate void RibbonCustomizationMenuEventHandler(object sender, RibbonCustomizationMenuEventArgs e);
}
