// Stand-in for CefSharp, the Chromium browser engine: IBeforeDownloadCallback (CefSharp), written from what our callers use.

namespace CefSharp
{
    public interface IBeforeDownloadCallback
    {
    }
}
