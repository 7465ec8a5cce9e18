// Stand-in for CefSharp, the Chromium browser engine: IBrowser (CefSharp), written from what our callers use.

namespace CefSharp
{
    /// <summary>
    /// The browser behind a browser control.
    /// </summary>
    public interface IBrowser
    {
        IFrame MainFrame { get; }

        IFrame FocusedFrame { get; }
    }
}
