// Stand-in for CefSharp, the Chromium browser engine: ISelectClientCertificateCallback (CefSharp), written from what our callers use.

namespace CefSharp
{
    public interface ISelectClientCertificateCallback
    {
    }
}
