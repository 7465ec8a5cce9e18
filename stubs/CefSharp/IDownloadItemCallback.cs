// Stand-in for CefSharp, the Chromium browser engine: IDownloadItemCallback (CefSharp), written from what our callers use.

namespace CefSharp
{
    public interface IDownloadItemCallback
    {
    }
}
