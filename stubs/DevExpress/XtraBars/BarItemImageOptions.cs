// Stands in for DevExpress: the images of a bar item.
using System;
using System.Drawing;

namespace DevExpress.XtraBars
{
    public class BarItemImageOptions
    {
        private Image m_image;
        private Image m_largeImage;
        private Image m_svgImage;

        public event EventHandler Changed;

        public Image Image
        {
            get { return m_image; }
            set { m_image = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public Image LargeImage
        {
            get { return m_largeImage; }
            set { m_largeImage = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>A vector image; here it is kept and shown as a picture.</summary>
        public Image SvgImage
        {
            get { return m_svgImage; }
            set { m_svgImage = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public int ImageToTextIndent { get; set; }

        public int ImageIndex { get; set; } = -1;

        /// <summary>The image to show: the small one, else the vector or large one.</summary>
        internal Image Best
        {
            get { return m_image ?? m_svgImage ?? m_largeImage; }
        }
    }
}
