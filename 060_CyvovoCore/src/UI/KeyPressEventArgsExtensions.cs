using System.Windows.Forms;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Key press helpers of the input filters.
    /// </summary>
    public static class KeyPressEventArgsExtensions
    {
        /// <summary>
        /// Rejects the typed character: the control does not get it.
        /// </summary>
        public static void IgnoreKeyPress(this KeyPressEventArgs e)
        {
            e.Handled = true;
        }
    }
}
