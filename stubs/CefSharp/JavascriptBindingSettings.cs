// Stand-in for CefSharp, the Chromium browser engine: JavascriptBindingSettings (CefSharp), written from what our callers use.

namespace CefSharp
{
    /// <summary>
    /// How objects are bound: with legacy binding, every registered object is there from the page's start.
    /// </summary>
    public class JavascriptBindingSettings
    {
        public bool LegacyBindingEnabled { get; set; }
    }
}
