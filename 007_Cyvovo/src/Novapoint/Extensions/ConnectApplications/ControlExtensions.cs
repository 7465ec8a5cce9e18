/*
 * Runs a delegate on the thread that owns a control, or calls it directly when already on that
 * thread. Both overloads return without running it if the control is disposing, disposed or has no
 * handle.
 */
using System;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    public static class ControlExtensions
    {
        public static void InvokeOnUiThreadIfRequired(this Control control, Action action)
        {
            // Do nothing when disposing/disposed or when the handle isn't created
            if (control.Disposing || control.IsDisposed || !control.IsHandleCreated)
            {
                return;
            }

            if (control.InvokeRequired)
            {
                // Posted without waiting, so the caller may continue before the action runs.
                control.BeginInvoke((Delegate)action);
            }
            else
            {
                action();
            }
        }

        public static string InvokeOnUiThreadIfRequired(this Control control, Delegate mydelegate)
        {
            // Do nothing when disposing/disposed or when the handle isn't created
            if (control.Disposing || control.IsDisposed || !control.IsHandleCreated)
            {
                return null;
            }

            if (control.InvokeRequired)
            {
                var asyncResult = control.BeginInvoke(mydelegate);
                // EndInvoke blocks until the UI thread has run the delegate. Its result is cast to
                // string, so the delegate must return a string or null.
                return (string)control.EndInvoke(asyncResult);
            }
            else
            {
                return (string)mydelegate.DynamicInvoke();
            }
        }
    }
}
