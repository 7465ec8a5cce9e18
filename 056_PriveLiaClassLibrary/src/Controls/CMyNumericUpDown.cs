using System.Windows.Forms;

namespace PriveLiaClassLibrary.Controls
{
    /// <summary>
    /// The chainage box of the tunnel designer's main window: an up-down box of decimal chainages
    /// whose range, step and keys the window sets and handles.
    /// </summary>
    public class CMyNumericUpDown : NumericUpDown
    {
    }
}
