// Stands in for DevExpress: an item of a gallery; clicking it raises ItemClick (on the item and its gallery).
using System;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    public class GalleryItem
    {
        private bool m_checked;

        public GalleryItem()
        {
            ImageOptions = new BarItemImageOptions();
            Enabled = true;
            Visible = true;
        }

        public GalleryItem(System.Drawing.Image image, string caption, string description) : this()
        {
            ImageOptions.Image = image;
            Caption = caption;
            Description = description;
        }

        public string Caption { get; set; }

        public string Description { get; set; }

        public string Hint { get; set; }

        public object Value { get; set; }

        public object Tag { get; set; }

        public bool Enabled { get; set; }

        public bool Visible { get; set; }

        public BarItemImageOptions ImageOptions { get; private set; }

        public SuperToolTip SuperTip { get; set; }

        /// <summary>The group that holds the item.</summary>
        public GalleryItemGroup GalleryGroup { get; internal set; }

        public bool Checked
        {
            get { return m_checked; }
            set
            {
                if (m_checked == value) return;
                m_checked = value;
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler CheckedChanged;

        public event GalleryItemClickEventHandler ItemClick;

        /// <summary>Clicks the item: raises its ItemClick and its gallery's.</summary>
        public void PerformClick()
        {
            if (!Enabled) return;
            var gallery = GalleryGroup?.Gallery;
            // Other items are never unchecked here, so SingleCheck and SingleRadio can leave
            // several items checked at once, unlike DevExpress, which keeps a single checked item
            // in those modes.
            if (gallery != null && gallery.ItemCheckMode != Gallery.ItemCheckMode.None) Checked = gallery.ItemCheckMode == Gallery.ItemCheckMode.Multiple ? !Checked : true;
            var e = new GalleryItemClickEventArgs(gallery, this);
            ItemClick?.Invoke(this, e);
            gallery?.RaiseItemClick(e);
        }

        public override string ToString()
        {
            return Caption ?? string.Empty;
        }
    }
}
