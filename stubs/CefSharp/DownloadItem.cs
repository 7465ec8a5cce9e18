// Stand-in for CefSharp, the Chromium browser engine: DownloadItem (CefSharp), written from what our callers use.

namespace CefSharp
{
    /// <summary>
    /// A download a page starts.
    /// </summary>
    public class DownloadItem
    {
        public string Url { get; set; }

        public string SuggestedFileName { get; set; }
    }
}
