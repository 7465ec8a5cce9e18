// Stands in for DevExpress: an item of a layout: its text, size limits and visibility.
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public abstract class BaseLayoutItem : Component
    {
        private LayoutVisibility m_visibility;
        private string m_text;

        public string Name { get; set; }

        public object Tag { get; set; }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; Changed(); }
        }

        public bool TextVisible { get; set; } = true;

        public Size MinSize { get; set; }

        public Size MaxSize { get; set; }

        public LayoutVisibility Visibility
        {
            get { return m_visibility; }
            set { m_visibility = value; Changed(); }
        }

        public bool Visible
        {
            get { return m_visibility == LayoutVisibility.Always || m_visibility == LayoutVisibility.OnlyInRuntime; }
        }

        /// <summary>The group that holds the item.</summary>
        public LayoutControlGroup Parent { get; internal set; }

        /// <summary>The layout control that shows the item.</summary>
        public virtual LayoutControl Owner
        {
            get { return Parent?.Owner; }
        }

        protected void Changed()
        {
            Owner?.LayoutChanged();
        }
    }
}
