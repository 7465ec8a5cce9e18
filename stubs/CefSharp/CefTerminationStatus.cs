// Stand-in for CefSharp, the Chromium browser engine: CefTerminationStatus (CefSharp), written from what our callers use.

namespace CefSharp
{
    public enum CefTerminationStatus
    {
    }
}
