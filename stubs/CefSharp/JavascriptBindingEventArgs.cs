// Stand-in for CefSharp, the Chromium browser engine: JavascriptBindingEventArgs (CefSharp), written from what our callers use.
using System;

namespace CefSharp
{
    /// <summary>
    /// A page's request for an object by name.
    /// </summary>
    public class JavascriptBindingEventArgs : EventArgs
    {
        public JavascriptBindingEventArgs(IJavascriptObjectRepository objectRepository, string objectName)
        {
            ObjectRepository = objectRepository;
            ObjectName = objectName;
        }

        public IJavascriptObjectRepository ObjectRepository { get; private set; }

        public string ObjectName { get; private set; }
    }
}
