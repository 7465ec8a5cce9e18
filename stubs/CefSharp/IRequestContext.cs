// Stand-in for CefSharp, the Chromium browser engine: IRequestContext (CefSharp), written from what our callers use.

namespace CefSharp
{
    /// <summary>
    /// The cache and settings a browser shares with others.
    /// </summary>
    public interface IRequestContext
    {
    }
}
