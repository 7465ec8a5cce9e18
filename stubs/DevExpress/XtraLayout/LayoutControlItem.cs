// Stands in for DevExpress: a layout item that holds a control.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraLayout
{
    public class LayoutControlItem : BaseLayoutItem
    {
        private Control m_control;

        public Control Control
        {
            get { return m_control; }
            set { m_control = value; Changed(); }
        }

        public ContentAlignment ControlAlignment { get; set; }

        public bool FillControlToClientArea { get; set; }
    }
}
