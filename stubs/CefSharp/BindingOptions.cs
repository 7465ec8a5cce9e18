// Stand-in for CefSharp, the Chromium browser engine: BindingOptions (CefSharp), written from what our callers use.

namespace CefSharp
{
    /// <summary>
    /// How a bound object's values are converted for scripts.
    /// </summary>
    public class BindingOptions
    {
        private static readonly BindingOptions s_DefaultBinder = new BindingOptions();

        public static BindingOptions DefaultBinder { get { return s_DefaultBinder; } }
    }
}
