// Stand-in for CefSharp, the Chromium browser engine: IsBrowserInitializedChangedEventArgs (CefSharp.WinForms), written from what our callers use.
using System;

namespace CefSharp.WinForms
{
    /// <summary>
    /// Tells that a browser control's browser is ready (or gone).
    /// </summary>
    public class IsBrowserInitializedChangedEventArgs : EventArgs
    {
        public IsBrowserInitializedChangedEventArgs(bool isBrowserInitialized)
        {
            IsBrowserInitialized = isBrowserInitialized;
        }

        public bool IsBrowserInitialized { get; private set; }
    }
}
