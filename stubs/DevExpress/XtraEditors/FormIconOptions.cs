// Stands in for DevExpress: the icon of a form, given as an image.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class FormIconOptions
    {
        private readonly Form m_form;
        private Image m_image;

        internal FormIconOptions(Form form)
        {
            m_form = form;
        }

        /// <summary>The image the form's icon is made from.</summary>
        public Image Image
        {
            get { return m_image; }
            set
            {
                m_image = value;
                if (value is Bitmap bitmap) m_form.Icon = Icon.FromHandle(bitmap.GetHicon());
            }
        }

        public Image SvgImage
        {
            get { return Image; }
            set { Image = value; }
        }
    }
}
