// Stand-in for CefSharp, the Chromium browser engine: LoadErrorEventArgs (CefSharp.WinForms), written from what our callers use.
using System;

namespace CefSharp.WinForms
{
    /// <summary>
    /// Tells that a page failed to load.
    /// </summary>
    public class LoadErrorEventArgs : EventArgs
    {
        public LoadErrorEventArgs(IWebBrowser browser, string failedUrl, string errorText)
        {
            Browser = browser;
            FailedUrl = failedUrl;
            ErrorText = errorText;
        }

        public IWebBrowser Browser { get; private set; }

        public string FailedUrl { get; private set; }

        public string ErrorText { get; private set; }
    }
}
