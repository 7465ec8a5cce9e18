// Stand-in for CefSharp, the Chromium browser engine: CefEventFlags (CefSharp), written from what our callers use.
using System;

namespace CefSharp
{
    [Flags]
    public enum CefEventFlags
    {
    }
}
