// Stands in for DevExpress: a menu that drops down a gallery.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class GalleryDropDown : PopupMenu
    {
        private ToolStripDropDown m_shown;

        public GalleryDropDown()
        {
            Gallery = new InDropDownGallery();
        }

        public GalleryDropDown(IContainer container) : this()
        {
            container?.Add(this);
        }

        public InDropDownGallery Gallery { get; private set; }

        /// <summary>Shows the gallery's items at a screen point.</summary>
        public new void ShowPopup(Point screenPoint)
        {
            if (!RaiseBeforePopup()) return;
            m_shown?.Close();
            // Items show in a plain ToolStripDropDown capped at 400 by 500 pixels, not in
            // DevExpress's own drawn gallery.
            var panel = new FlowLayoutPanel { AutoSize = true, MaximumSize = new Size(400, 500), AutoScroll = true };
            Gallery.Fill(panel);
            m_shown = new ToolStripDropDown();
            m_shown.Items.Add(new ToolStripControlHost(panel));
            m_shown.Show(screenPoint);
        }
    }
}
