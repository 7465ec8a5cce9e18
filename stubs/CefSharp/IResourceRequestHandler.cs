// Stand-in for CefSharp, the Chromium browser engine: IResourceRequestHandler (CefSharp), written from what our callers use.

namespace CefSharp
{
    public interface IResourceRequestHandler
    {
    }
}
