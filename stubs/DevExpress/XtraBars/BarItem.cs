// Stands in for DevExpress: a command of a bar, menu or ribbon; clicking it raises ItemClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public class BarItem : Component
    {
        private readonly List<ToolStripItem> m_shown = new List<ToolStripItem>();
        private string m_caption = string.Empty;
        private bool m_enabled = true;
        private BarItemVisibility m_visibility = BarItemVisibility.Always;
        private SuperToolTip m_superTip;
        private string m_hint;

        public BarItem()
        {
            ImageOptions = new BarItemImageOptions();
            ImageOptions.Changed += (s, e) => UpdateShown();
            Links = new BarItemLinkCollection(null);
            ItemShortcut = new BarShortcut(Keys.None);
        }

        public string Name { get; set; }

        public int Id { get; set; }

        public object Tag { get; set; }

        public BarManager Manager { get; set; }

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value ?? string.Empty; UpdateShown(); }
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; UpdateShown(); }
        }

        public BarItemVisibility Visibility
        {
            get { return m_visibility; }
            set
            {
                bool changed = m_visibility != value;
                m_visibility = value;
                UpdateShown();
                // A ribbon group shows only the links visible when it was laid out: it is laid out again.
                if (changed) (Manager as Ribbon.RibbonBarManager)?.Ribbon?.LayoutChanged();
                // An item added to a group has no manager: the groups showing it are laid out again.
                if (changed)
                    foreach (var link in Links.ToArray()) link.Changed?.Invoke();
            }
        }

        public BarItemImageOptions ImageOptions { get; private set; }

        public SuperToolTip SuperTip
        {
            get { return m_superTip; }
            set { m_superTip = value; UpdateShown(); }
        }

        public string Hint
        {
            get { return m_hint; }
            set { m_hint = value; UpdateShown(); }
        }

        public BarShortcut ItemShortcut { get; set; }

        public RibbonItemStyles RibbonStyle { get; set; }

        public BarItemLinkAlignment Alignment { get; set; }

        public BarItemPaintStyle PaintStyle { get; set; }

        public bool AllowRightClickInMenu { get; set; } = true;

        public Size Size { get; set; }

        public int Width { get; set; }

        /// <summary>The links that show this item in bars, menus and ribbon groups.</summary>
        public BarItemLinkCollection Links { get; private set; }

        public event ItemClickEventHandler ItemClick;

        /// <summary>Clicks the item: raises ItemClick when it is enabled.</summary>
        public void PerformClick()
        {
            PerformClick(Links.Count > 0 ? Links[0] : null);
        }

        internal void PerformClick(BarItemLink link)
        {
            if (!Enabled) return;
            OnClick(link);
        }

        protected virtual void OnClick(BarItemLink link)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
        }

        /// <summary>The Windows Forms item that shows this one through a link.</summary>
        internal ToolStripItem Show(BarItemLink link)
        {
            var item = CreateToolStripItem(link);
            m_shown.Add(item);
            item.Disposed += (s, e) => m_shown.Remove(item);
            UpdateShown(item);
            return item;
        }

        protected virtual ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            var button = new ToolStripButton();
            button.Click += (s, e) => PerformClick(link);
            return button;
        }

        /// <summary>Brings the shown items in line with the item's caption, image, state and tooltip.</summary>
        protected void UpdateShown()
        {
            foreach (var item in m_shown.ToArray()) UpdateShown(item);
        }

        protected virtual void UpdateShown(ToolStripItem item)
        {
            item.Text = Caption;
            item.Image = ImageOptions.Best;
            item.Enabled = Enabled;
            item.Visible = Visibility == BarItemVisibility.Always || Visibility == BarItemVisibility.OnlyInRuntime;
            item.ToolTipText = SuperTip != null ? SuperTip.ToString() : Hint;
            item.DisplayStyle = item.Image != null && PaintStyle == BarItemPaintStyle.Standard && string.IsNullOrEmpty(Caption)
                ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
        }
    }
}
