// Stand-in for CefSharp, the Chromium browser engine: WindowOpenDisposition (CefSharp), written from what our callers use.

namespace CefSharp
{
    public enum WindowOpenDisposition
    {
    }
}
