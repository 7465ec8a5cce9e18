// Stands in for DevExpress: an item of a backstage view.
using System;
using System.ComponentModel;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewItemBase : Component
    {
        private string m_caption = string.Empty;
        private bool m_enabled = true;
        private bool m_visible = true;

        public string Name { get; set; }

        public object Tag { get; set; }

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value ?? string.Empty; Backstage?.ItemsChanged(); }
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; Backstage?.ItemsChanged(); }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; Backstage?.ItemsChanged(); }
        }

        /// <summary>
        /// Stored only, as are ImageOptions and CaptionHorizontalAlignment: the buttons ShowItems
        /// builds show no super tip or image and are always left-aligned, unlike DevExpress.
        /// </summary>
        public SuperToolTip SuperTip { get; set; }

        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();

        public ItemHorizontalAlignment CaptionHorizontalAlignment { get; set; }

        /// <summary>The backstage view that holds the item.</summary>
        public BackstageViewControl Backstage { get; internal set; }

        public event BackstageViewItemEventHandler ItemPressed;

        /// <summary>Presses the item: raises ItemPressed when it is enabled.</summary>
        public virtual void PerformClick()
        {
            if (Enabled) ItemPressed?.Invoke(this, new BackstageViewItemEventArgs(this));
        }
    }
}
