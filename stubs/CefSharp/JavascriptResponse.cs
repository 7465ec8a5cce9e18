// Stand-in for CefSharp, the Chromium browser engine: JavascriptResponse (CefSharp), written from what our callers use.

namespace CefSharp
{
    /// <summary>
    /// The outcome of a script.
    /// </summary>
    public class JavascriptResponse
    {
        public bool Success { get; set; }

        public string Message { get; set; }

        public object Result { get; set; }
    }
}
