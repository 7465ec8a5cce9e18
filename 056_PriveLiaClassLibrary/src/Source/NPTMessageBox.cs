using System.Windows.Forms;

namespace PriveLiaClassLibrary.Source
{
    /// <summary>
    /// The tunnel programs' message box: shown over the window that raises it.
    /// </summary>
    public static class NPTMessageBox
    {
        public static DialogResult ShowNPTDialogBox(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}
