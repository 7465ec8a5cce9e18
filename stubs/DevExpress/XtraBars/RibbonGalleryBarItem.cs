// Stands in for DevExpress: a gallery shown in a ribbon group.
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public class RibbonGalleryBarItem : BarItem
    {
        public RibbonGalleryBarItem()
        {
            Gallery = new InRibbonGallery();
        }

        public InRibbonGallery Gallery { get; private set; }

        public GalleryDropDown GalleryDropDown { get; set; }

        /// <summary>Shown as a drop-down of the gallery's items.</summary>
        protected override ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            // DevExpress shows the gallery inline in the group; this stub shows it only in a
            // drop-down.
            var item = new ToolStripDropDownButton();
            item.DropDownOpening += (s, e) =>
            {
                item.DropDownItems.Clear();
                var panel = new FlowLayoutPanel { AutoSize = true, MaximumSize = new System.Drawing.Size(400, 500) };
                Gallery.Fill(panel);
                item.DropDownItems.Add(new ToolStripControlHost(panel));
            };
            item.DropDownItems.Add(new ToolStripSeparator());
            return item;
        }
    }
}
