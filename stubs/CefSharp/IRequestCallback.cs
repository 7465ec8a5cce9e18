// Stand-in for CefSharp, the Chromium browser engine: IRequestCallback (CefSharp), written from what our callers use.

namespace CefSharp
{
    public interface IRequestCallback
    {
    }
}
