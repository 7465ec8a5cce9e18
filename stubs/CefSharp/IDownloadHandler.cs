// Stand-in for CefSharp, the Chromium browser engine: IDownloadHandler (CefSharp), written from what our callers use.

namespace CefSharp
{
    /// <summary>
    /// Handles a page's downloads.
    /// </summary>
    public interface IDownloadHandler
    {
        void OnBeforeDownload(IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback);

        void OnDownloadUpdated(IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback);
    }
}
