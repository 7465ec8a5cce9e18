// Stands in for DevExpress: a bar item that opens a sub-menu of its links.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            ItemLinks = new BarItemLinkCollection(() => { });
        }

        public BarItemLinkCollection ItemLinks { get; private set; }

        /// <summary>
        /// This stub's AddItem returns nothing, unlike DevExpress, where it returns the new
        /// BarItemLink.
        /// </summary>
        public void AddItem(BarItem item)
        {
            ItemLinks.Add(item);
        }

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
    }
}
