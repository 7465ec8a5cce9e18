// Stands in for DevExpress: buttons shown together as one group in a ribbon group.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarButtonGroup : BarItem
    {
        public BarButtonGroup()
        {
            ItemLinks = new BarItemLinkCollection(() => { });
        }

        public BarItemLinkCollection ItemLinks { get; private set; }

        public ButtonGroupsLayout ButtonGroupsLayout { get; set; }

        /// <summary>Shown as a drop-down of its buttons where one strip item must stand for the whole group.</summary>
        protected override ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            var item = new ToolStripDropDownButton();
            item.DropDownOpening += (s, e) =>
            {
                item.DropDownItems.Clear();
                foreach (var l in ItemLinks) item.DropDownItems.Add(l.Item.Show(l));
            };
            item.DropDownItems.Add(new ToolStripSeparator());
            return item;
        }

        /// <summary>The strip items of the group's own buttons, shown side by side.</summary>
        internal ToolStripItem[] ShowButtons()
        {
            var items = new ToolStripItem[ItemLinks.Count];
            for (int i = 0; i < items.Length; i++) items[i] = ItemLinks[i].Item.Show(ItemLinks[i]);
            return items;
        }
    }
}
