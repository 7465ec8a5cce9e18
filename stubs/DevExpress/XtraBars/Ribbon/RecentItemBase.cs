// Stands in for DevExpress: an item of a recent-items control.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RecentItemBase : Component
    {
        private bool m_visible = true;
        private string m_caption = string.Empty;

        public string Name { get; set; }

        public object Tag { get; set; }

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value ?? string.Empty; OwnerPanel?.Changed(); }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; OwnerPanel?.Changed(); }
        }

        public bool Enabled { get; set; } = true;

        public Padding Margin { get; set; }

        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();

        /// <summary>The panel that holds the item.</summary>
        public RecentStackPanel OwnerPanel { get; internal set; }

        public event RecentItemEventHandler ItemClick;

        /// <summary>Clicks the item: raises ItemClick.</summary>
        public virtual void PerformClick()
        {
            if (Enabled) ItemClick?.Invoke(this, new RecentItemEventArgs(this));
        }

        /// <summary>The control that shows the item in its panel.</summary>
        internal virtual Control CreateControl()
        {
            // Each item shows as a flat WinForms button, built anew whenever its panel changes,
            // instead of an item drawn by DevExpress.
            var button = new Button { Text = Caption, AutoSize = true, FlatStyle = FlatStyle.Flat, Margin = Margin, Enabled = Enabled, Image = ImageOptions.Best, TextImageRelation = TextImageRelation.ImageBeforeText };
            button.Click += (s, e) => PerformClick();
            return button;
        }
    }
}
