// Stands in for DevExpress: a control that drops down a popup window.
using System.Windows.Forms;

namespace DevExpress.Utils.Win
{
    public interface IPopupControl
    {
        /// <summary>The popup window while it is open, else null.</summary>
        Control PopupWindow { get; }
    }
}
