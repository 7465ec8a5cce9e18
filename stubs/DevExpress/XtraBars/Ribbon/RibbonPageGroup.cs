// Stands in for DevExpress: a captioned group of item links on a ribbon page.
using System;
using System.ComponentModel;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageGroup : Component
    {
        private string m_text = string.Empty;
        private bool m_visible = true;
        private bool m_enabled = true;

        public RibbonPageGroup()
        {
            ItemLinks = new BarItemLinkCollection(() => Ribbon?.LayoutChanged());
            ImageOptions = new BarItemImageOptions();
        }

        public RibbonPageGroup(string text) : this()
        {
            m_text = text;
        }

        public string Name { get; set; }

        public object Tag { get; set; }

        public string Text
        {
            get { return m_text; }
            set { m_text = value ?? string.Empty; Ribbon?.LayoutChanged(); }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; Ribbon?.LayoutChanged(); }
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; Ribbon?.LayoutChanged(); }
        }

        public BarItemLinkCollection ItemLinks { get; private set; }

        public BarItemImageOptions ImageOptions { get; private set; }

        public bool ShowCaptionButton { get; set; }

        public DefaultBoolean CaptionButtonVisible { get; set; }

        public bool AllowMinimize { get; set; } = true;

        public bool AllowTextClipping { get; set; } = true;

        public RibbonPageGroupState State { get; set; }

        public RibbonPageGroupItemsLayout ItemsLayout { get; set; }

        public event RibbonPageGroupEventHandler CaptionButtonClick;

        /// <summary>The page that holds the group.</summary>
        public RibbonPage Page { get; internal set; }

        public RibbonControl Ribbon
        {
            get { return Page?.Ribbon; }
        }

        internal void RaiseCaptionButtonClick()
        {
            CaptionButtonClick?.Invoke(this, new RibbonPageGroupEventArgs(this));
        }
    }
}
