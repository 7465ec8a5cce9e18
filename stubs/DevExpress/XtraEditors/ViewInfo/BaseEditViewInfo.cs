// Stands in for DevExpress: how an editor in a cell is shown: its value and any error mark.
using System.Drawing;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseEditViewInfo
    {
        public object EditValue { get; set; }

        public string ErrorIconText { get; set; }

        public Image ErrorIcon { get; set; }
    }
}
