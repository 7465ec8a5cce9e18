// Stand-in for CefSharp, the Chromium browser engine: IWebBrowser (CefSharp), written from what our callers use.

namespace CefSharp
{
    /// <summary>
    /// A browser: its address, its script bindings, its frames.
    /// </summary>
    public interface IWebBrowser
    {
        string Address { get; }

        bool IsBrowserInitialized { get; }

        IJavascriptObjectRepository JavascriptObjectRepository { get; }

        void Load(string url);

        IBrowser GetBrowser();

        IFrame GetMainFrame();
    }
}
