// Stands in for DevExpress: a control that shows a gallery.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class GalleryControl : Control, ISupportInitialize
    {
        private readonly GalleryControlClient m_client = new GalleryControlClient();

        public GalleryControl()
        {
            Gallery = new GalleryControlGallery();
            Gallery.GalleryChanged += (s, e) => m_client.Show(Gallery);
            m_client.Dock = DockStyle.Fill;
            Controls.Add(m_client);
        }

        public GalleryControlGallery Gallery { get; private set; }

        public GalleryControlClient Client
        {
            get { return m_client; }
        }

        public BarManager MenuManager { get; set; }

        /// <summary>
        /// Empty here, so changes made before EndInit refill the client at once, unlike DevExpress.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
            m_client.Show(Gallery);
        }
    }
}
