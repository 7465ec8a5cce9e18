/*
 * Hides the browser's right-click menu by clearing every entry before it is built. The other hooks
 * return false so CefSharp falls back to its default handling, which has nothing to show once the
 * model is empty.
 */
using CefSharp;

namespace Cyvovo.Beldalio.Extensions.SketchUp.Controls.Helpers
{
    internal class MenuHandler : IContextMenuHandler
    {
        public void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
        {
            // Clearing the model here is what suppresses the menu. RunContextMenu returning false
            // lets CEF show its default menu, which is now empty.
            model.Clear();
        }

        public bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
        {
            return false;
        }

        public void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame)
        {

        }

        public bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback)
        {
            return false;
        }
    }
}
