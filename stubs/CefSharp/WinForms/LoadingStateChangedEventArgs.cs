// Stand-in for CefSharp, the Chromium browser engine: LoadingStateChangedEventArgs (CefSharp.WinForms), written from what our callers use.
using System;

namespace CefSharp.WinForms
{
    /// <summary>
    /// Tells that a page started or finished loading.
    /// </summary>
    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(IWebBrowser browser, bool isLoading)
        {
            Browser = browser;
            IsLoading = isLoading;
        }

        public IWebBrowser Browser { get; private set; }

        public bool IsLoading { get; private set; }
    }
}
