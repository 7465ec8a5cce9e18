// Stand-in for CefSharp, the Chromium browser engine: ChromiumWebBrowser (CefSharp.WinForms), written from what our callers use.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    /// <summary>
    /// A browser control. No browser engine runs here: the control keeps the address it is given,
    /// becomes initialized when its window is made, raises the loading events for each load, keeps
    /// the objects bound for scripts and shows the address it holds. Scripts are not run.
    /// </summary>
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        private readonly JavascriptObjectRepository m_Repository = new JavascriptObjectRepository();
        private readonly StandInBrowser m_Browser;
        private bool m_IsBrowserInitialized;

        public ChromiumWebBrowser(string address)
            : this(address, null)
        {
        }

        public ChromiumWebBrowser(string address, IRequestContext requestContext)
        {
            Address = address;
            RequestContext = requestContext;
            m_Browser = new StandInBrowser(this);
            BackColor = Color.White;
        }

        public event EventHandler<IsBrowserInitializedChangedEventArgs> IsBrowserInitializedChanged;
        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;
        public event EventHandler<LoadErrorEventArgs> LoadError;

        public string Address { get; private set; }

        public IRequestContext RequestContext { get; private set; }

        public bool IsBrowserInitialized { get { return m_IsBrowserInitialized; } }

        public IJavascriptObjectRepository JavascriptObjectRepository { get { return m_Repository; } }

        public IContextMenuHandler MenuHandler { get; set; }

        public IDownloadHandler DownloadHandler { get; set; }

        public IRequestHandler RequestHandler { get; set; }

        public ILifeSpanHandler LifeSpanHandler { get; set; }

        /// <summary>
        /// Goes to <paramref name="url"/>: the address changes and the loading events are raised once
        /// the browser is initialized (at once when it already is).
        /// </summary>
        public void Load(string url)
        {
            Address = url;
            Invalidate();
            if (m_IsBrowserInitialized)
                RaiseLoad();
        }

        /// <summary>
        /// Binds <paramref name="objectToBind"/> under <paramref name="name"/> for scripts to call
        /// asynchronously.
        /// </summary>
        public void RegisterAsyncJsObject(string name, object objectToBind, BindingOptions options = null)
        {
            m_Repository.Register(name, objectToBind, true, options);
        }

        public IBrowser GetBrowser()
        {
            return m_Browser;
        }

        public IFrame GetMainFrame()
        {
            return m_Browser.MainFrame;
        }

        /// <summary>
        /// Opens the developer tools: there are none without a browser engine.
        /// </summary>
        public void ShowDevTools()
        {
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (m_IsBrowserInitialized)
                return;
            m_IsBrowserInitialized = true;
            if (IsBrowserInitializedChanged != null)
                IsBrowserInitializedChanged(this, new IsBrowserInitializedChangedEventArgs(true));
            if (!string.IsNullOrEmpty(Address))
                RaiseLoad();
        }

        private void RaiseLoad()
        {
            if (LoadingStateChanged == null)
                return;
            LoadingStateChanged(this, new LoadingStateChangedEventArgs(this, true));
            LoadingStateChanged(this, new LoadingStateChangedEventArgs(this, false));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Address ?? string.Empty, Font, ClientRectangle, SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
