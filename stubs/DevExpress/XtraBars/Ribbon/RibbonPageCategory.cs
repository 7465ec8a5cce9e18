// Stands in for DevExpress: a category of ribbon pages (a context shown only while it is visible).
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageCategory : Component
    {
        private bool m_visible = true;

        public RibbonPageCategory()
        {
            Pages = new RibbonPageCollection(this);
        }

        public RibbonPageCategory(string text, Color color) : this()
        {
            Text = text;
            Color = color;
        }

        internal RibbonPageCategory(RibbonControl ribbon) : this()
        {
            Ribbon = ribbon;
            IsDefaultCategory = true;
        }

        public string Name { get; set; }

        public string Text { get; set; }

        public object Tag { get; set; }

        public Color Color { get; set; }

        public bool AutoStretchPageHeaders { get; set; }

        public bool Expanded { get; set; } = true;

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; Ribbon?.LayoutChanged(); }
        }

        public bool IsDefaultCategory { get; private set; }

        public RibbonPageCollection Pages { get; private set; }

        public RibbonControl Ribbon { get; internal set; }
    }
}
