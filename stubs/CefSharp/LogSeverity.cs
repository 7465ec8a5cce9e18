// Stand-in for CefSharp, the Chromium browser engine: LogSeverity (CefSharp), written from what our callers use.

namespace CefSharp
{
    public enum LogSeverity
    {
        Default,
        Verbose,
        Info,
        Warning,
        Error,
        Disable
    }
}
