// Stand-in for CefSharp, the Chromium browser engine: StandInFrame (CefSharp.WinForms), written from what our callers use.
using System.Threading.Tasks;

namespace CefSharp.WinForms
{
    /// <summary>
    /// The frame of a browser control. With no script engine, a script that asks for its result gets
    /// a failed response, and one that does not is dropped.
    /// </summary>
    internal class StandInFrame : IFrame
    {
        private readonly ChromiumWebBrowser m_Control;

        public StandInFrame(ChromiumWebBrowser control)
        {
            m_Control = control;
        }

        public string Url { get { return m_Control.Address; } }

        public Task<JavascriptResponse> EvaluateScriptAsync(string script)
        {
            return Task.FromResult(new JavascriptResponse { Success = false, Message = "No script engine runs scripts here." });
        }

        public void ExecuteJavaScriptAsync(string code, string scriptUrl)
        {
        }
    }
}
