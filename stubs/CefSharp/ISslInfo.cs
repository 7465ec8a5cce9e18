// Stand-in for CefSharp, the Chromium browser engine: ISslInfo (CefSharp), written from what our callers use.

namespace CefSharp
{
    public interface ISslInfo
    {
    }
}
