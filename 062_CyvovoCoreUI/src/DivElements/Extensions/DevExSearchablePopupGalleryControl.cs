using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;

namespace Cyvovo.Core.UI.DivElements.Extensions
{
    /// <summary>
    /// The drop down of a searchable combo box of the DevExpress ribbon: a find box above a
    /// gallery of the items. What is typed in the find box hides the items whose caption does not
    /// hold it, <see cref="FindDelay"/> milliseconds after the last key.
    /// </summary>
    public class DevExSearchablePopupGalleryControl : PopupContainerControl
    {
        private readonly TextBox m_FindBox;
        private readonly GalleryControl m_GalleryControl;
        private readonly Timer m_FindTimer;

        public DevExSearchablePopupGalleryControl()
        {
            m_GalleryControl = new GalleryControl { Dock = DockStyle.Fill };
            m_FindBox = new TextBox { Dock = DockStyle.Top };
            Controls.Add(m_GalleryControl);
            Controls.Add(m_FindBox);

            m_FindTimer = new Timer { Interval = 1 };
            m_FindTimer.Tick += (sender, e) =>
            {
                m_FindTimer.Stop();
                Find(m_FindBox.Text);
            };
            m_FindBox.TextChanged += (sender, e) =>
            {
                m_FindTimer.Stop();
                m_FindTimer.Start();
            };
        }

        /// <summary>
        /// The gallery of the items.
        /// </summary>
        public GalleryControlGallery Gallery
        {
            get { return m_GalleryControl.Gallery; }
        }

        /// <summary>
        /// The bar manager whose menus the gallery uses.
        /// </summary>
        public BarManager MenuManager
        {
            get { return m_GalleryControl.MenuManager; }
            set { m_GalleryControl.MenuManager = value; }
        }

        /// <summary>
        /// Milliseconds from the last key in the find box to the filtering.
        /// </summary>
        public int FindDelay
        {
            get { return m_FindTimer.Interval; }
            set { m_FindTimer.Interval = System.Math.Max(1, value); }
        }

        /// <summary>
        /// Removes every group and item of the gallery, and the find text.
        /// </summary>
        public void ClearGallery()
        {
            Gallery.Groups.Clear();
            m_FindBox.Text = string.Empty;
        }

        private void Find(string text)
        {
            foreach (GalleryItemGroup group in Gallery.Groups)
            {
                foreach (GalleryItem item in group.Items)
                {
                    item.Visible = string.IsNullOrEmpty(text) || (item.Caption ?? string.Empty).IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
                }
            }
        }
    }
}
