// Stands in for DevExpress: a group of layout items, shown one under the other under the group's title.
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public class LayoutControlGroup : BaseLayoutItem, ISupportInitialize
    {
        private int m_initCount;

        public LayoutControlGroup()
        {
            Items = new LayoutItemCollection(this);
        }

        public LayoutItemCollection Items { get; private set; }

        public GroupStyle GroupStyle { get; set; }

        /// <summary>
        /// Stored but never read by this stub's LayoutControl, so Flow and Table place items
        /// exactly like Regular, unlike DevExpress.
        /// </summary>
        public LayoutMode LayoutMode { get; set; }

        public bool GroupBordersVisible { get; set; } = true;

        internal LayoutControl RootOf { get; set; }

        public override LayoutControl Owner
        {
            get { return RootOf ?? base.Owner; }
        }

        public BaseLayoutItem Add(BaseLayoutItem item)
        {
            Items.Add(item);
            return item;
        }

        public LayoutControlItem AddItem(string text, System.Windows.Forms.Control control)
        {
            var item = new LayoutControlItem { Text = text, Control = control };
            Items.Add(item);
            return item;
        }

        public void BeginInit()
        {
            m_initCount++;
        }

        public void EndInit()
        {
            if (m_initCount > 0 && --m_initCount == 0) Changed();
        }

        internal void ItemsChanged()
        {
            if (m_initCount == 0) Changed();
        }
    }
}
