// Stands in for DevExpress: a context menu of DXMenuItems, shown through a Windows Forms context menu.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public class DXPopupMenu : DXMenuItem
    {
        public DXPopupMenu()
        {
            Items = new DXMenuItemCollection();
        }

        public DXMenuItemCollection Items { get; private set; }

        /// <summary>Shows the items at a point of the control.</summary>
        public void ShowPopup(Control control, Point point)
        {
            var menu = new ContextMenuStrip();
            foreach (var item in Items)
            {
                if (item.BeginGroup && menu.Items.Count > 0) menu.Items.Add(new ToolStripSeparator());
                menu.Items.Add(item.CreateToolStripItem());
            }
            if (menu.Items.Count > 0) menu.Show(control, point);
        }
    }
}
