// Stands in for DevExpress: a button of a bar, menu or ribbon; a drop-down one opens its popup menu.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarButtonItem : BarItem
    {
        private bool m_down;

        public BarButtonItem()
        {
        }

        public BarButtonItem(BarManager manager, string caption)
        {
            Manager = manager;
            Caption = caption;
        }

        public BarButtonStyle ButtonStyle { get; set; }

        public string Description { get; set; }

        public bool ActAsDropDown { get; set; }

        public bool DropDownEnabled { get; set; } = true;

        /// <summary>The popup shown by the drop-down part (a PopupMenu or a PopupControlContainer).</summary>
        public object DropDownControl { get; set; }

        /// <summary>The pressed state of a check button.</summary>
        public bool Down
        {
            get { return m_down; }
            set { m_down = value; UpdateShown(); }
        }

        protected override void OnClick(BarItemLink link)
        {
            if (ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown) Down = !Down;
            base.OnClick(link);
        }

        protected override ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            // The drop-down part here depends only on DropDownControl and DropDownEnabled, and
            // ButtonStyle is not checked. In DevExpress, a button shows a drop-down arrow only
            // when its ButtonStyle is DropDown or CheckDropDown.
            if (DropDownControl == null || !DropDownEnabled) return base.CreateToolStripItem(link);
            ToolStripDropDownItem item;
            if (ActAsDropDown)
            {
                item = new ToolStripDropDownButton();
            }
            else
            {
                var split = new ToolStripSplitButton();
                split.ButtonClick += (s, e) => PerformClick(link);
                item = split;
            }
            item.DropDownOpening += (s, e) => FillDropDown(item);
            item.DropDownItems.Add(new ToolStripSeparator());
            return item;
        }

        private void FillDropDown(ToolStripDropDownItem item)
        {
            item.DropDownItems.Clear();
            if (DropDownControl is PopupMenu menu)
            {
                menu.RaiseBeforePopup();
                foreach (var link in menu.ItemLinks)
                {
                    if (link.BeginGroup && item.DropDownItems.Count > 0) item.DropDownItems.Add(new ToolStripSeparator());
                    item.DropDownItems.Add(link.Item.Show(link));
                }
            }
            else if (DropDownControl is Control control)
            {
                item.DropDownItems.Add(new ToolStripControlHost(control));
            }
        }

        protected override void UpdateShown(ToolStripItem item)
        {
            base.UpdateShown(item);
            // The pressed look follows Down here for any ButtonStyle. In DevExpress, Down takes
            // effect only when ButtonStyle is Check or CheckDropDown.
            if (item is ToolStripButton button) button.Checked = Down;
        }
    }
}
