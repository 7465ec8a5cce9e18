// Stand-in for CefSharp, the Chromium browser engine: IMenuModel (CefSharp), written from what our callers use.

namespace CefSharp
{
    /// <summary>
    /// The items of a context menu.
    /// </summary>
    public interface IMenuModel
    {
        bool Clear();
    }
}
