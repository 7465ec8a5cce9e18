// Stand-in for CefSharp, the Chromium browser engine: StandInBrowser (CefSharp.WinForms), written from what our callers use.

namespace CefSharp.WinForms
{
    /// <summary>
    /// The browser behind a browser control: one frame, showing the control's address.
    /// </summary>
    internal class StandInBrowser : IBrowser
    {
        private readonly StandInFrame m_Frame;

        public StandInBrowser(ChromiumWebBrowser control)
        {
            m_Frame = new StandInFrame(control);
        }

        public IFrame MainFrame { get { return m_Frame; } }

        public IFrame FocusedFrame { get { return m_Frame; } }
    }
}
