// Stand-in for CefSharp, the Chromium browser engine: CefErrorCode (CefSharp), written from what our callers use.

namespace CefSharp
{
    public enum CefErrorCode
    {
    }
}
