// Stand-in for CefSharp, the Chromium browser engine: IFrame (CefSharp), written from what our callers use.
using System.Threading.Tasks;

namespace CefSharp
{
    /// <summary>
    /// A frame of a page, in which scripts run.
    /// </summary>
    public interface IFrame
    {
        string Url { get; }

        Task<JavascriptResponse> EvaluateScriptAsync(string script);

        void ExecuteJavaScriptAsync(string code, string scriptUrl);
    }
}
