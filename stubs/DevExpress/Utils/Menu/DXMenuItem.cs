// Stands in for DevExpress: an item of a context menu; clicking it raises Click.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem() : this(string.Empty)
        {
        }

        public DXMenuItem(string caption) : this(caption, null)
        {
        }

        public DXMenuItem(string caption, EventHandler click) : this(caption, click, null)
        {
        }

        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click, image, null)
        {
        }

        public DXMenuItem(string caption, EventHandler click, Image image, Image largeImage)
        {
            Caption = caption;
            Image = image;
            LargeImage = largeImage;
            Enabled = true;
            Visible = true;
            if (click != null) Click += click;
        }

        public string Caption { get; set; }

        public Image Image { get; set; }

        public Image LargeImage { get; set; }

        public bool Enabled { get; set; }

        public bool Visible { get; set; }

        public bool BeginGroup { get; set; }

        public object Tag { get; set; }

        public event EventHandler Click;

        /// <summary>Clicks the item: raises Click.</summary>
        public void PerformClick()
        {
            if (Enabled) Click?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The Windows Forms item that shows this one in a menu.</summary>
        internal virtual ToolStripItem CreateToolStripItem()
        {
            var item = new ToolStripMenuItem(Caption, Image, (s, e) => PerformClick()) { Enabled = Enabled, Visible = Visible };
            return item;
        }
    }
}
