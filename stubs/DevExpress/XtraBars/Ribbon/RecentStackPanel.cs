// Stands in for DevExpress: a column of recent items.
using System;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RecentStackPanel : RecentItemBase
    {
        public RecentStackPanel()
        {
            Items = new RecentItemCollection(this);
        }

        public RecentItemCollection Items { get; private set; }

        public Padding PanelPadding { get; set; }

        /// <summary>Raised when the items change, so the control that shows the panel shows it again.</summary>
        public event EventHandler ItemsChanged;

        internal void Changed()
        {
            ItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The panel's items, one under the other.</summary>
        internal Control CreatePanel()
        {
            var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Padding = PanelPadding, Dock = DockStyle.Fill };
            foreach (var item in Items.Where(i => i.Visible)) panel.Controls.Add(item.CreateControl());
            return panel;
        }
    }
}
