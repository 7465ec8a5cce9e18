// Stands in for DevExpress: a toolbar of a BarManager: its links shown in a tool strip on its dock side.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class Bar
    {
        private bool m_visible = true;
        private BarDockStyle m_dockStyle = BarDockStyle.Top;

        public Bar()
        {
            ItemLinks = new BarItemLinkCollection(() => Manager?.LayoutChanged());
            LinksPersistInfo = new LinksInfo(ItemLinks);
            OptionsBar = new OptionsBar();
        }

        public Bar(BarManager manager, string name) : this()
        {
            BarName = name;
            Text = name;
            manager?.Bars.Add(this);
        }

        public BarManager Manager { get; internal set; }

        public string BarName { get; set; }

        public string Text { get; set; }

        public BarItemLinkCollection ItemLinks { get; private set; }

        public LinksInfo LinksPersistInfo { get; private set; }

        public OptionsBar OptionsBar { get; private set; }

        public BarCanDockStyle CanDockStyle { get; set; }

        public int DockCol { get; set; }

        public int DockRow { get; set; }

        public BarDockStyle DockStyle
        {
            get { return m_dockStyle; }
            set { m_dockStyle = value; Manager?.LayoutChanged(); }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; Manager?.LayoutChanged(); }
        }

        /// <summary>A tool strip that shows the bar's links.</summary>
        internal ToolStrip CreateToolStrip()
        {
            // DockCol, DockRow and CanDockStyle are not used here, unlike DevExpress, which places
            // and docks bars by them.
            var strip = new ToolStrip { Text = Text, GripStyle = ToolStripGripStyle.Hidden, Visible = Visible, Stretch = OptionsBar.UseWholeRow };
            foreach (var link in ItemLinks)
            {
                if (link.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                var item = link.Item.Show(link);
                if (link.Item.Alignment == BarItemLinkAlignment.Right) item.Alignment = ToolStripItemAlignment.Right;
                strip.Items.Add(item);
            }
            return strip;
        }
    }
}
