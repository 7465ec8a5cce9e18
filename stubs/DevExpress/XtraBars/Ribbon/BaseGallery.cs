// Stands in for DevExpress: a gallery: groups of items shown as buttons; clicking one raises ItemClick.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraBars.Ribbon
{
    public class BaseGallery
    {
        public BaseGallery()
        {
            Groups = new GalleryItemGroupCollection(this);
            ColumnCount = 4;
            ShowItemText = true;
            ShowItemImage = true;
            ShowGroupCaption = true;
            ImageSize = new Size(16, 16);
        }

        public GalleryItemGroupCollection Groups { get; private set; }

        public GalleryAppearance Appearance { get; } = new GalleryAppearance();

        public int ColumnCount { get; set; }

        public bool AutoFitColumns { get; set; }

        public GallerySizeMode AutoSize { get; set; }

        public bool AllowFilter { get; set; }

        public bool ShowGroupCaption { get; set; }

        public bool ShowItemText { get; set; }

        public bool ShowItemImage { get; set; }

        public Size ImageSize { get; set; }

        public HorzAlignment ContentHorzAlignment { get; set; }

        public Locations ItemImageLocation { get; set; }

        public ImageLayoutMode ItemImageLayout { get; set; }

        public Gallery.ItemCheckMode ItemCheckMode { get; set; }

        public Gallery.ShowScrollBar ShowScrollBar { get; set; }

        public event GalleryItemClickEventHandler ItemClick;

        /// <summary>Raised when the groups or items change, so the views that show the gallery show it again.</summary>
        public event EventHandler GalleryChanged;

        internal void Changed()
        {
            GalleryChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void RaiseItemClick(GalleryItemClickEventArgs e)
        {
            ItemClick?.Invoke(this, e);
        }

        public GalleryItem[] GetCheckedItems()
        {
            return Groups.SelectMany(g => g.Items).Where(i => i.Checked).ToArray();
        }

        public void SetItemCheck(GalleryItem item, bool isChecked)
        {
            item.Checked = isChecked;
        }

        /// <summary>Fills a panel with a caption per group and a button per visible item.</summary>
        internal void Fill(FlowLayoutPanel panel)
        {
            // Items show as WinForms check-box buttons, rebuilt from scratch on every change, with
            // rows broken every ColumnCount items, whereas DevExpress draws gallery items itself;
            // AutoFitColumns, AutoSize, AllowFilter, ImageSize, ContentHorzAlignment,
            // ItemImageLayout, ShowScrollBar and Appearance are stored but not used here.
            panel.SuspendLayout();
            foreach (Control c in panel.Controls.Cast<Control>().ToList()) c.Dispose();
            foreach (var group in Groups.Where(g => g.Visible))
            {
                if (ShowGroupCaption && !string.IsNullOrEmpty(group.Caption))
                {
                    var caption = new Label { Text = group.Caption, AutoSize = true, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
                    panel.Controls.Add(caption);
                    panel.SetFlowBreak(caption, true);
                }
                int column = 0;
                foreach (var item in group.Items.Where(i => i.Visible))
                {
                    var button = new CheckBox
                    {
                        Appearance = System.Windows.Forms.Appearance.Button,
                        AutoSize = true,
                        Text = ShowItemText ? item.Caption : string.Empty,
                        Image = ShowItemImage ? item.ImageOptions.Best : null,
                        TextImageRelation = ItemImageLocation == Locations.Top ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText,
                        Checked = item.Checked,
                        Enabled = item.Enabled,
                        AutoCheck = false
                    };
                    var shown = item;
                    button.Click += (s, e) => { shown.PerformClick(); button.Checked = shown.Checked; };
                    panel.Controls.Add(button);
                    if (ColumnCount > 0 && ++column % ColumnCount == 0) panel.SetFlowBreak(button, true);
                }
                if (panel.Controls.Count > 0) panel.SetFlowBreak(panel.Controls[panel.Controls.Count - 1], true);
            }
            panel.ResumeLayout(true);
        }
    }
}
