using System.Windows.Forms;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// The client area of the main window: the part below the ribbon and above the status bar
    /// that the driver fills with the docked views and the document windows.
    /// </summary>
    public class ApplicationClientArea : Panel
    {
    }
}
