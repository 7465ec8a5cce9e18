// Stands in for DevExpress: a text item of a SuperToolTip.
using System.Drawing;

namespace DevExpress.Utils
{
    public class ToolTipItem : BaseToolTipItem
    {
        public Image Image { get; set; }
    }
}
