// Stand-in for CefSharp, the Chromium browser engine: IRunContextMenuCallback (CefSharp), written from what our callers use.

namespace CefSharp
{
    public interface IRunContextMenuCallback
    {
    }
}
