// Stand-in for CefSharp, the Chromium browser engine: IRequest (CefSharp), written from what our callers use.

namespace CefSharp
{
    public interface IRequest
    {
    }
}
