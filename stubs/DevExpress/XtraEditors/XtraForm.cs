// Stands in for DevExpress: a form.
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public XtraForm()
        {
            IconOptions = new FormIconOptions(this);
        }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public FormIconOptions IconOptions { get; private set; }
    }
}
