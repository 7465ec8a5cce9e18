// Stand-in for CefSharp, the Chromium browser engine: CefMenuCommand (CefSharp), written from what our callers use.

namespace CefSharp
{
    public enum CefMenuCommand
    {
    }
}
