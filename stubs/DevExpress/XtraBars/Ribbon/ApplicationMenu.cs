// Stands in for DevExpress: the menu of a ribbon's application button.
using System.ComponentModel;

namespace DevExpress.XtraBars.Ribbon
{
    public class ApplicationMenu : PopupMenu
    {
        public ApplicationMenu()
        {
        }

        public ApplicationMenu(IContainer container) : base(container)
        {
        }

        public RibbonControl Ribbon { get; set; }

        public bool ShowRightPane { get; set; }
    }
}
