using System.Windows.Forms;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Tells the user why a value typed for a rock support or geology property was refused.
    /// </summary>
    public static class RockSupportMessageBox
    {
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text, "Rock support", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
