// Stand-in for CefSharp, the Chromium browser engine: IJavascriptObjectRepository (CefSharp), written from what our callers use.
using System;

namespace CefSharp
{
    /// <summary>
    /// The objects bound into pages under a name, for their scripts to call.
    /// </summary>
    public interface IJavascriptObjectRepository
    {
        JavascriptBindingSettings Settings { get; }

        /// <summary>
        /// Raised when a page asks for an object by name that is not yet bound.
        /// </summary>
        event EventHandler<JavascriptBindingEventArgs> ResolveObject;

        void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null);

        bool IsBound(string name);

        void UnRegisterAll();
    }
}
