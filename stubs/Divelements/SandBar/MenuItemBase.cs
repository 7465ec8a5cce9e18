// Stands in for Divelements SandBar (TD.SandBar): a menu item, which may hold sub-items.
using System.Windows.Forms;

namespace TD.SandBar
{
    /// <summary>A menu item; its items drop down from it.</summary>
    public abstract class MenuItemBase : ToolbarItemBase
    {
        protected MenuItemBase()
        {
            Items = new ToolbarItemCollection(() => ((ToolStripMenuItem)StripItem).DropDownItems);
        }

        /// <summary>The items of the drop-down.</summary>
        public ToolbarItemCollection Items { get; }

        protected override ToolStripItem CreateStripItem()
        {
            return new ToolStripMenuItem();
        }
    }
}
