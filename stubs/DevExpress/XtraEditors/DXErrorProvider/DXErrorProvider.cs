// Stands in for DevExpress: shows an error icon and text beside the controls it is told about.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public class DXErrorProvider : ErrorProvider
    {
        public DXErrorProvider()
        {
        }

        public DXErrorProvider(IContainer container) : base(container)
        {
        }

        public void SetError(Control control, string text, ErrorType type)
        {
            SetError(control, type == ErrorType.None ? string.Empty : text);
        }
    }
}
