// Stand-in for CefSharp, the Chromium browser engine: ILifeSpanHandler (CefSharp), written from what our callers use.

namespace CefSharp
{
    /// <summary>
    /// Handles the opening and closing of a browser's pop-up windows.
    /// </summary>
    public interface ILifeSpanHandler
    {
    }
}
