// Stand-in for CefSharp, the Chromium browser engine: IsBrowserInitializedChangedEventArgs (CefSharp.WinForms), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;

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
