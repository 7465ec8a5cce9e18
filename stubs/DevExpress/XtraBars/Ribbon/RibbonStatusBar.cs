// Stands in for DevExpress: the status bar of a ribbon form: its item links in a strip along the bottom.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonStatusBar : Control
    {
        private readonly StatusStrip m_strip = new StatusStrip { Dock = DockStyle.Fill, SizingGrip = false };

        public RibbonStatusBar()
        {
            Dock = DockStyle.Bottom;
            Height = 24;
            ItemLinks = new BarItemLinkCollection(ShowLinks);
            Controls.Add(m_strip);
        }

        public RibbonStatusBar(RibbonControl ribbon) : this()
        {
            Ribbon = ribbon;
        }

        public RibbonControl Ribbon { get; set; }

        public BarItemLinkCollection ItemLinks { get; private set; }

        private void ShowLinks()
        {
            m_strip.Items.Clear();
            foreach (var link in ItemLinks) m_strip.Items.Add(link.Item.Show(link));
        }
    }
}
