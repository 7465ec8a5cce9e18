/*
 * Hosts an embedded web view in a WinForms window using CefSharp. The constructor builds the
 * layout, initializes CEF for the process on first use, creates a hidden browser with a .NET
 * object exposed to page script plus a placeholder label, and stores the project and root ids.
 * When the form is first shown, OpenEmbeddedUI checks visibility and sign-in, builds the page URL
 * from the base URL, current access token and the two ids, loads it and swaps the label for the
 * browser. Closing the form disposes the browser.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Threading;
using CefSharp;
using CefSharp.WinForms;
using System.IO;
using System.Drawing;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Log;
using Cyvovo.Core.Configuration;
using Cyvovo.Novapoint.TcConnect;
using Cyvovo.Novapoint.Extensions.Topics;
using Newtonsoft.Json.Linq;
using System;
using System.Reflection;

namespace Cyvovo.Novapoint.TcConnect.TcEmbeddedUI
{
    public class TcEmbeddedForm : Form
    {
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static IUserLog m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Static, so it is shared by all instances; each constructor overwrites it with the
        /// dispatcher of the thread creating that form.
        /// </summary>
        private static Dispatcher UIDispatcher { get; set; }

        private TcEmbeddedBoundContext BoundContext { get; set; }
        public ChromiumWebBrowser Browser { get; private set; }
        private string BaseUrl { get; set; }
        private string ProjectId { get; set; }
        private string RootId { get; set; }

        private bool IsLoaded;

        private Label InfoTextLabel { get; set; }

        private IContainer components;
        private Panel browserPanel;

        public TcEmbeddedForm(string projectId, string rootId)
        {
            InitializeComponent();
            // Must be captured before InitializeBrowser, which hands it to the bound context;
            // InitializeComponent must run before both because InitializeBrowser adds controls to
            // browserPanel.
            UIDispatcher = Dispatcher.CurrentDispatcher;
            InitializeBrowser();
            Shown += OnFormShown;
            FormClosing += OnFormClosing;
            // Layout is held off while the user drags the border and performed once when the
            // resize ends.
            ResizeBegin += (s, e) => this.SuspendLayout();
            ResizeEnd += (s, e) => this.ResumeLayout(true);

            RootId = rootId;
            ProjectId = projectId;
        }

        void InitializeBrowser()
        {
            // CEF can be initialized only once per process, so later forms skip this block and run
            // with the settings of the first one.
            if(!Cef.IsInitialized)
            {
                string cefCachePath = Path.Combine(NovapointConfiguration.TempFolder, "cefcache");
                string cefLogPath = Path.Combine(ApplicationBase.Instance.Configuration.ApplicationLogPath, @"Novapoint.CEF.log");
                var cefSettings = new CefSettings
                {
                    CachePath = cefCachePath,
                    LogFile = cefLogPath,
                    // This value can be VERBOSE, INFO, WARNING, ERROR or DISABLE
                    LogSeverity = LogSeverity.Error,
                    UserAgent = "Mozilla/5.0 (Windows NT 6.2; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/69.0.3497.81 Safari/537.36 Novapoint/21.2"
                };
                // Only when ProxySetting equals 2 is a proxy switch added, formatted as host:port,
                // so a name of proxy and port 8080 give proxy:8080.
                if (NovapointConfiguration.ProxySetting == 2)
                {
                    string proxyName = NovapointConfiguration.ProxyName;
                    int port = NovapointConfiguration.ProxyPort;
                    cefSettings.CefCommandLineArgs.Add("proxy-server", string.Format("{0}:{1}", proxyName, port));
                }
                Cef.Initialize(cefSettings);
            }

            BaseUrl = "https://embedded-view.example";
            // Starts with no address and hidden; the real URL is loaded in OpenEmbeddedUI once the
            // form is shown.
            Browser = new ChromiumWebBrowser("") { Dock = DockStyle.Fill, Visible = false };

            BoundContext = new TcEmbeddedBoundContext(Browser, UIDispatcher);

            // With legacy binding the registered object is available to page script without an
            // explicit bind call from the page; because it is registered as async, its methods
            // return promises in script. Registration happens before any page is loaded.
            Browser.JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;
            Browser.JavascriptObjectRepository.Register("boundContextAsync", BoundContext, isAsync: true, options: BindingOptions.DefaultBinder);
            Browser.LifeSpanHandler = new LifeSpanHandler(BaseUrl);
            Browser.LoadError += Browser_LoadError;
            Browser.LoadingStateChanged += Browser_LoadingStateChanged;

            Browser.RequestHandler = new ProxyAuthRequestHandler();

            browserPanel.Controls.Add(Browser);

            // Shares browserPanel with the browser, both docked to fill; the label stays on top
            // until OpenEmbeddedUI hides it and shows the browser.
            InfoTextLabel = new Label()
            {
                Dock = DockStyle.Fill,
                ForeColor = Color.DimGray,
                Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))),
                AutoSize = false,
                Height = 100,
                Padding = new Padding(20),
                Text = "Embedded Testing",
                Visible = true
            };
            browserPanel.Controls.Add(InfoTextLabel);
        }

        private string GetAccessToken()
        {
            return ApplicationBase.AccessManager.CurrentSession.Access_token;
        }

        private async Task OpenEmbeddedUI(string projectId, string rootId)
        {
            if (IsLoaded)
                return;
            // Stops when the form is not visible, or when the browser is visible but not
            // initialized; since the browser starts hidden, the first call passes this check even
            // before the underlying browser exists.
            if ((!Browser.IsBrowserInitialized && Browser.Visible) || !Visible)
            {
                m_Log.Error("Browser not initialized properly or form invisible");
                return;
            }

            // If nobody is signed in, the error goes only to the log and the placeholder label
            // stays on screen.
            if (!ApplicationBase.AccessManager.IsSignedIn)
            {
                m_Log.Error("Plese sign in to use the Embedded TC view");
                return;
            }

            // FMS Server url
            string url = string.Format("{0}?accessToken={1}&projectId={2}&rootFolderId={3}", BaseUrl, GetAccessToken(), projectId, rootId);
            Browser.Load(url);

            // The label and browser are swapped right after loading starts, without waiting for
            // the page to finish.
            InfoTextLabel.Visible = false;
            Browser.Visible = true;
            // The delay keeps OnFormShown waiting before it marks the form as loaded.
            await Task.Delay(1500);
        }

        #region browser_events
        void Browser_IsBrowserInitializedChanged(object sender, EventArgs e)
        {
        }

        void Browser_LoadError(object sender, EventArgs e)
        {
            // Each load error is written to both the developer log and the user-facing log.
            m_Log.ErrorFormat("Error when loading embedded form {0}", e.ToString());
            m_UserLog.ErrorFormat("Error when loading embedded form {0}", e.ToString());
        }

        void Browser_LoadingStateChanged(object sender, EventArgs e)
        {
        }
        #endregion browser_events

        private async void OnFormShown(object sender, EventArgs e)
        {
            if(!IsLoaded)
            {
                // IsLoaded is set after the await whether or not OpenEmbeddedUI returned early, so
                // loading is attempted on the first Shown event only.
                await OpenEmbeddedUI(ProjectId, RootId);
                IsLoaded = true;
            }
        }

        private void OnFormClosing(object sender, EventArgs e)
        {
            // The browser is disposed on closing, before Dispose runs; the Browser property still
            // holds the disposed instance afterwards.
            if (Browser != null)
                Browser.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// browserPanel is docked to fill, so its designer size is replaced by the form's client
        /// area at layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.browserPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // browserPanel
            // 
            this.browserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browserPanel.Location = new System.Drawing.Point(0, 0);
            this.browserPanel.Name = "browserPanel";
            this.browserPanel.Size = new System.Drawing.Size(1856, 703);
            this.browserPanel.TabIndex = 0;
            // 
            // TcEmbeddedForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1485, 562);
            this.Controls.Add(this.browserPanel);
            this.Name = "TcEmbeddedForm";
            this.Text = "";
            this.ResumeLayout(false);
        }
    }
}
