// Stand-in for CefSharp, the Chromium browser engine: IContextMenuParams (CefSharp), written from what our callers use.

namespace CefSharp
{
    /// <summary>
    /// Where a context menu was asked for.
    /// </summary>
    public interface IContextMenuParams
    {
    }
}
