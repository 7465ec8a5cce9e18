// Stand-in for CefSharp, the Chromium browser engine: IAuthCallback (CefSharp), written from what our callers use.

namespace CefSharp
{
    /// <summary>
    /// Answers a sign-in challenge.
    /// </summary>
    public interface IAuthCallback
    {
        void Continue(string username, string password);
    }
}
