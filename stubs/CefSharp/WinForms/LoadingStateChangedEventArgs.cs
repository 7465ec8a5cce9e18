// Stand-in for CefSharp, the Chromium browser engine: LoadingStateChangedEventArgs (CefSharp.WinForms), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;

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
