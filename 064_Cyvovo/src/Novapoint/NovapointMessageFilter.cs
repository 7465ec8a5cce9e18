using System.Windows.Forms;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint
{
    /// <summary>
    /// Watches the input of the program's message loop: after a key or mouse button is released it
    /// asks for a timed action update, so the state of the ribbon's actions follows the user's
    /// input even while the loop does not go idle. Every message is passed on.
    /// </summary>
    public class NovapointMessageFilter : IMessageFilter
    {
        private const int WM_KEYUP = 0x0101;
        private const int WM_LBUTTONUP = 0x0202;
        private const int WM_RBUTTONUP = 0x0205;

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_KEYUP || m.Msg == WM_LBUTTONUP || m.Msg == WM_RBUTTONUP)
            {
                ApplicationBase.Instance?.SuggestTimedActionUpdate();
            }

            return false;
        }
    }
}
