// Stands in for DevExpress: one showing of a bar item in a bar, menu or ribbon group.
using System;

namespace DevExpress.XtraBars
{
    public class BarItemLink
    {
        private bool m_visible = true;

        public BarItemLink(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }

        public bool BeginGroup { get; set; }

        public bool ActAsButtonGroup { get; set; }

        public bool Visible
        {
            get { return m_visible && Item.Visibility != BarItemVisibility.Never; }
            set { m_visible = value; }
        }

        public string Caption
        {
            get { return Item.Caption; }
        }

        public BarItemPaintStyle PaintStyle { get; set; }

        /// <summary>Tells the bar, menu or ribbon group showing the link that it is to be shown again.</summary>
        internal Action Changed { get; set; }
    }
}
