/*
 * Builds and drives a Topics panel that hosts a Chromium browser inside a view, together with
 * marker types for topic points and a CEF request handler that answers proxy login prompts.
 * TopicsInSameButtonWithBCF creates its controls lazily in Initialize, and sets up CEF only once
 * per process. Every refresh trigger funnels into UpdateUI: the try-again button, a click from the
 * bound JavaScript object, browser initialization and sign-in changes. UpdateUI checks in order
 * for sign-in, an active model, a project and an access token. It shows a message at the first
 * failure, and otherwise loads the project's topics page. Close tears the controls down and resets
 * the flag, so a later Initialize builds them all again.
 */
using System;
using System.Drawing;
using System.Text;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Threading.Tasks;
using System.Security.Cryptography.X509Certificates;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core;
using log4net;
using Cyvovo.Core.UI;
using CefSharp.WinForms;
using Cyvovo.Novapoint.Extensions.Topics.Helpers;
using System.Windows.Threading;
using System.Security.Policy;
using Cyvovo.Beldalio.Extensions.Topics.Properties;
using Cyvovo.Novapoint.Extensions.Topics.Tools;
using MenuHandler = Cyvovo.Beldalio.Extensions.SketchUp.Controls.Helpers.MenuHandler;
using Cyvovo.Novapoint.Extensions.Topics.Tools.AddTopicPointFSM;
using System.Net.Http;
using Newtonsoft.Json;
using CefSharp;
using CyvovoWebServices.VPS.Models.EasyAccess;

namespace Cyvovo.Novapoint.Extensions.Topics
{
    #region TopicItemMarker

    /// <summary>
    /// A temporary model object anchored at one point that carries a topic's metadata, so it can be
    /// found through temporary-model queries.
    /// </summary>
    public class TopicItemMarker : TemporaryBaseObjectItem
    {


        public string TopicId { get; set; }
        public string TopicViewPointId { get; set; }
        public string FeatureId { get; set; }
        public string Status { get; set; }
        public Color StatusColor { get; set; }
        public Uri SymbolUri { get; set; }

        /// <summary>
        /// Public field, set by the constructor and used as both corners of the bounding box.
        /// </summary>
        public Point3D Point;
        // for BCF symbols ########
        public Point3D PointEPSG3857;
        public string Title { get; set; }
        public string Type { get; set; }
        public string Priority { get; set; }

        /// <summary>
        /// Sets only TopicId and Point; Title, Type, Status and the other properties stay null or
        /// default until assigned.
        /// </summary>
        public TopicItemMarker(string topicId, Point3D p, QuadriModel model) : base(model)
        {
            TopicId = topicId;
            Point = p;
        }


        /// <summary>
        /// A zero-size box with both corners at Point, so the marker's spatial extent is that
        /// single point.
        /// </summary>
        public override BoundingBox3D BoundingBox
        {
            get
            {
                return new BoundingBox3D(Point, Point);
            }
        }

        /// <summary>
        /// Uses an `is` test, so instances of TemporaryModelQuery and its subclasses match; every
        /// other query type skips the marker.
        /// </summary>
        public override bool IsInsideQuery(IQuery query)
        {
            if (query is TemporaryModelQuery)
                return true;

            return false;
        }

        /// <summary>
        /// Title is always written, even when null, which gives ` ""`. Each other part is added
        /// only when non-empty. Example: Title "Crack", Type "Issue", empty Priority, Status "Open"
        /// gives ` "Crack" | Issue | Open`.
        /// </summary>
        public override string ToString()
        {
            var s = new StringBuilder();

            s.AppendFormat(" \"{0}\"", Title);

            if (!string.IsNullOrEmpty(Type))
                s.AppendFormat(" | {0}", Type);

            if (!string.IsNullOrEmpty(Priority))
                s.AppendFormat(" | {0}", Priority);

            if (!string.IsNullOrEmpty(Status))
                s.AppendFormat(" | {0}", Status);

            return s.ToString();
        }
    }

    #endregion

    #region TopicMarker


    /// <summary>
    /// Plain data holder for a topic point, with public X, Y, Z fields. Unlike TopicItemMarker it
    /// keeps Color and SymbolUri as strings.
    /// </summary>
    public class TopicMarker
    {
        public double X;
        public double Y;
        public double Z;
        public string TopicId { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public string Status { get; set; }
        public string Priority { get; set; }
        public string Color { get; set; }
        public string SymbolUri { get; set; }
        public string FeatureId { get; set; }
    }

    #endregion

    #region Topics create Point and open in "View Topic"

    public class TopicsActions
    {
        /// <summary>
        /// True exactly when the tool manager reports an active comprehensive tool.
        /// </summary>
        static bool IsComprehensiveToolActive()
        {
            if (Novapoint.Instance.ToolManager.ActiveComprehensiveTool == null)
                return false;

            return true;
        }

        /// <summary>
        /// False when no model can be resolved; otherwise defers to the model's IsFromServer.
        /// </summary>
        static bool IsFromServer(object target)
        {
            var qm = GetQuadriModel(target);

            return qm != null && qm.IsFromServer();
        }

        static QuadriModel GetQuadriModel(object target)
        {
            // Prefers the target itself when it is a QuadriModel, falls back to the active model,
            // and yields null when neither is one.
            return target as QuadriModel ?? ApplicationBase.DataManager.ActiveModel as QuadriModel;
        }
    }
    #endregion

    /// <summary>
    /// Only GetAuthCredentials does anything. Every other callback returns false or null, or does
    /// nothing, so CEF applies its own behavior for those cases.
    /// </summary>
    public class ProxyAuthRequestHandler : IRequestHandler
    {
        public bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback)
        {
            // Answers only proxy challenges, and only when ProxySetting equals 2 and
            // authentication is enabled. That is the same ProxySetting value InitBrowser uses to
            // pass the proxy-server argument to CEF.
            if (isProxy && NovapointConfiguration.ProxySetting == 2 && NovapointConfiguration.ProxyUseAuthentication)
            {
                // Hands the configured username and password to CEF. Returning true tells CEF that
                // the callback will be used.
                callback.Continue(NovapointConfiguration.ProxyUsername, NovapointConfiguration.ProxyPassword);
                return true;
            }

            // Server challenges, and proxy challenges under other settings, are declined.
            return false;
        }

        public IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
        {
            return null;
        }

        public bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
        {
            return false;
        }

        public bool OnCertificateError(IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
        {
            return false;
        }

        public void OnDocumentAvailableInMainFrame(IWebBrowser chromiumWebBrowser, IBrowser browser)
        {

        }

        public bool OnOpenUrlFromTab(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture)
        {
            return false;
        }

        public void OnPluginCrashed(IWebBrowser chromiumWebBrowser, IBrowser browser, string pluginPath)
        {

        }

        public bool OnQuotaRequest(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, long newSize, IRequestCallback callback)
        {
            return false;
        }

        public void OnRenderProcessTerminated(IWebBrowser chromiumWebBrowser, IBrowser browser, CefTerminationStatus status)
        {

        }

        public void OnRenderViewReady(IWebBrowser chromiumWebBrowser, IBrowser browser)
        {

        }

        public bool OnSelectClientCertificate(IWebBrowser chromiumWebBrowser, IBrowser browser, bool isProxy, string host, int port, X509Certificate2Collection certificates, ISelectClientCertificateCallback callback)
        {
            return false;
        }
    }

    /// <summary>
    /// Groups the Topics view and the BCF view together as a single web browser.
    /// </summary>
    public class TopicsInSameButtonWithBCF : ITopicsView
    {
        /// <summary>
        /// Host control for every control this class creates; Close clears it.
        /// </summary>
        readonly UiViewBase _view;

        /// <summary>
        /// Only stores the view and model; no controls exist until Initialize runs.
        /// </summary>
        public TopicsInSameButtonWithBCF(UiViewBase view, QuadriModel model)
        {
            _view = view;
            CurrentQuadriModel = model;
        }

        public void Initialize(bool whenOpening)
        {
            // Runs once until Close resets IsBrowserInitialized. The non-short-circuit `|`
            // evaluates RibbonButtonChecked even when whenOpening is true.
            if (!IsBrowserInitialized && (RibbonButtonChecked | whenOpening))
            {
                // Captures the calling thread's dispatcher for the bound context, so Initialize
                // needs to run on the view's thread to hand over the UI dispatcher.
                UiDispatcher = Dispatcher.CurrentDispatcher;
                InitBrowser();
                InitHelpers();

                // Set only after both steps finish, so an exception in InitBrowser leaves the flag
                // false and the next call tries again.
                IsBrowserInitialized = true;
            }
        }

        public bool RibbonButtonChecked
        {
            get
            {
                // Looks the button up by tab, chunk and id; a missing item and an unchecked item
                // both give false.
                var treeViewTab = Cyvovo.Core.Application.ApplicationBase.Instance.UI.RibbonManager.FindRibbonItem("ViewsRibbonTab", "ViewsChunk", "Cyvovo.Core.UI.ViewGroupAction_BcfTopicsViewId");
                if (treeViewTab == null)
                    return false;
                if (treeViewTab != null && !treeViewTab.Checked)
                    return false;
                return true;
            }
        }

        public void AfterInitialize()
        {
            // Runs the same refresh path as the try-again button; the handler ignores the null
            // sender and arguments.
            TryAgainButtonClicked(null, null);
        }

        private void InitHelpers()
        {
            // UpdateUI and AccessManager_AccessChanged depend on this helper, so it must exist
            // before any refresh reaches them.
            EasyAccessHelper = new EasyAccessHelper();
        }

        private void InitBrowser()
        {
            // For debugging only 
            if (Novapoint.ShowDeveloperInfo)
            {
                // Added only when ShowDeveloperInfo is set; it opens the browser's developer
                // tools.
                var devToolsButton = new Button { Text = @"Dev Tools", Width = 40, AutoSize = true, Dock = System.Windows.Forms.DockStyle.Bottom };
                devToolsButton.Click += devToolsButton_Click;
                _view.Controls.Add(devToolsButton);
            }
            // For debugging only 

            InfoTextLabel = new Label
            {
                Dock = System.Windows.Forms.DockStyle.Top,
                ForeColor = Color.DimGray,
                Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))),
                AutoSize = false,
                Height = 100,
                Padding = new System.Windows.Forms.Padding(20),
                Visible = false
            };

            _view.Controls.Add(InfoTextLabel);


            // Starts hidden. ShowInfoTextLabel shows it only on request, and a successful UpdateUI
            // hides it again.
            TryAgainButton = new Button
            {
                AutoSize = true,
                Height = 10,
                Dock = System.Windows.Forms.DockStyle.Bottom,
                Text = TopicResources.TryAgainButtonText,
                Font = new Font("Segoe UI", 8.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)))
            };
            TryAgainButton.Click += TryAgainButtonClicked;
            TryAgainButton.Visible = false;
            _view.Controls.Add(TryAgainButton);

            // Registers the add-topic-point interaction handler each time InitBrowser runs.
            ApplicationBase.Instance.FsmInteractionManager.RegisterInteractionHandler(new AddTopicPointInteractionHandler());

            // Marquee bar that UpdateUI shows while it works and hides on every exit path.
            Progress = new ProgressBar
            {
                Dock = System.Windows.Forms.DockStyle.Bottom,
                Height = 5,
                Style = ProgressBarStyle.Marquee,
                Visible = false
            };
            _view.Controls.Add(Progress);

            // CEF can be initialized only once per process, so later views reuse the existing
            // setup.
            if (!Cef.IsInitialized)
            {
                // Set cache folder for CEF
                var cachePath = Path.Combine(NovapointConfiguration.TempFolder, "cefcache");
                var cefLog = Path.Combine(ApplicationBase.Instance.Configuration.ApplicationLogPath, "Novapoint.CEF.log");
                // Cache goes under the temp folder, and only errors are logged to the application
                // log folder.
                var settings = new CefSettings()
                {
                    CachePath = cachePath,
                    LogFile = cefLog,
                    LogSeverity = LogSeverity.Error,
                    UserAgent = "Mozilla/5.0 (Windows NT 6.2; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/69.0.3497.81 Safari/537.36 Novapoint/21.2"
                };

                // Setup proxy server
                if (NovapointConfiguration.ProxySetting == 2)
                {
                    var proxyServer = NovapointConfiguration.ProxyName;
                    var proxyPort = NovapointConfiguration.ProxyPort;
                    // The proxy is passed as "name:port"; for example, name P and port 8080 give
                    // "P:8080".
                    settings.CefCommandLineArgs.Add("proxy-server", $"{proxyServer}:{proxyPort}");
                }

                Cef.Initialize(settings);
            }

            // Falls back to the fixed address below when the environment supplies a null or empty
            // value.
            BaseUrl = Novapoint.Instance.Environment.EnvironmentInfo.QuadriForBrowserUrl;

            if (string.IsNullOrEmpty(BaseUrl))
            {
                BaseUrl = "https://topics-web.example";
            }

            // Created with an empty address and hidden; UpdateUI loads the real page and shows it.
            Browser = new ChromiumWebBrowser("", null) { Dock = System.Windows.Forms.DockStyle.Fill, Visible = false };

            BoundContext = new TopicsBoundContext(Browser, UiDispatcher);
            // A click reported by the page's bound object triggers a refresh through the
            // view-thread path.
            BoundContext.Clicked += BoundContextOnClicked;
            // With legacy binding on, the page receives the object without calling
            // CefSharp.BindObjectAsync. The true flag registers it as an async object, under the
            // name the page script uses.
            Browser.JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;
            Browser.JavascriptObjectRepository.Register("boundContextAsync", BoundContext, true);
            // Once CEF finishes creating the browser this fires and refreshes the view, which
            // loads the page that UpdateUI could not load earlier.
            Browser.IsBrowserInitializedChanged += Browser_IsBrowserInitializedChanged;
            Browser.LifeSpanHandler = new LifeSpanHandler(BaseUrl);
            Browser.MenuHandler = new MenuHandler();
            Browser.RequestHandler = new ProxyAuthRequestHandler();

            // Setup so that the browser can receive keyboard and mouse events
            _view.Controls.Add(Browser);
            // Wheel events on the host view move focus to the browser, so scrolling reaches the
            // page.
            _view.MouseWheel += (s, e) => {
                if (Browser != null)
                    Browser.Focus();
            };
        }

        /// <summary>
        /// Every refresh trigger re-enters UpdateUI on the thread of the view (through its message loop when called from
        /// another), so the WinForms controls are touched only on the UI thread. Mono's WPF dispatcher implements no
        /// InvokeAsync, and no dispatcher loop runs under Windows Forms there.
        /// </summary>
        private async void TryAgainButtonClicked(object sender, EventArgs e)
        {
            await UpdateUIOnViewThread();
        }

        private async void BoundContextOnClicked(TopicsBoundContext topicsBoundContext, EventArgs eventArgs)
        {
            await UpdateUIOnViewThread();
        }

        private async void Browser_IsBrowserInitializedChanged(object sender, EventArgs e)
        {
            await UpdateUIOnViewThread();
        }

        private Task UpdateUIOnViewThread()
        {
            if (!_view.InvokeRequired)
                return UpdateUI();
            var updated = new TaskCompletionSource<bool>();
            _view.BeginInvoke(new Action(async () =>
            {
                await UpdateUI();
                // The boolean value is never read; only the task's completion matters.
                updated.SetResult(true);
            }));
            return updated.Task;
        }

        private void devToolsButton_Click(object sender, EventArgs e)
        {
            if (Browser != null)
                Browser.ShowDevTools();
        }

        public void CurrentSession_TokenChanged(object sender, AccessEventArgs e)
        {

        }

        /// <summary>
        /// Updates the access token according to the new access status and refreshes the view.
        /// </summary>
        public async void AccessManager_AccessChanged(object sender, AccessEventArgs e)
        {
            // The token is cleared for every listed status except SignedIn, which fetches a new
            // one from the session's id token.
            switch (e.AccessResult.Status)
            {
                case AccessStatus.SignedOut:
                    AccessToken = null;
                    break;
                case AccessStatus.SignedIn:
                    try
                    {
                        // Before Initialize the helper is null, so no token is fetched here;
                        // UpdateUI fetches it later when the token is still empty.
                        if (EasyAccessHelper != null)
                        {
                            AccessToken = await EasyAccessHelper.GetAccessToken(ApplicationBase.AccessManager.CurrentSession.Id_token);
                        }
                    }
                    catch (Exception exception)
                    {
                        m_Log.Error("Topics: Unable to get an Access Token", exception);
                        // A failed token fetch shows the offline text with the try-again button,
                        // but UpdateUI below still runs.
                        ShowInfoTextLabel(TopicResources.OfflineInfoText, true);
                    }
                    break;
                case AccessStatus.Offline:
                    AccessToken = null;
                    break;
                case AccessStatus.SignedInWithCompanyNotActive:
                    AccessToken = null;
                    break;
            }

            // Runs for every status so the panel reflects the new access state; it is called
            // directly, not through UpdateUIOnViewThread.
            await UpdateUI();
        }

        /// <summary>
        /// Shows the text and hides the browser. The try-again button is shown only when requested
        /// and is never hidden here, so it stays visible if an earlier call showed it.
        /// </summary>
        private void ShowInfoTextLabel(string text, bool showTryAgainLink = false)
        {
            if (InfoTextLabel != null)
            {
                InfoTextLabel.Text = text;
                InfoTextLabel.Visible = true;
            }

            if (Browser != null)
            {
                Browser.Visible = false;
            }

            if (TryAgainButton != null)
            {
                if (showTryAgainLink)
                {
                    TryAgainButton.Visible = true;
                }
            }
        }

        public async Task UpdateUI()
        {
            // Builds the controls if needed. When the ribbon button is unchecked and nothing was
            // built before, Browser stays null and the method returns.
            Initialize(false);

            if (Browser == null)
                return;

            // An uninitialized but visible browser waits for IsBrowserInitializedChanged to call
            // back in. A hidden one goes on, so the first refresh can still make it visible.
            if (!Browser.IsBrowserInitialized && Browser.Visible)
                return;

            Progress.Visible = true;

            // Checks run in order (sign-in, model, project, token). Each failure shows its own
            // message and hides the progress bar before returning.
            if (!ApplicationBase.AccessManager.IsSignedIn)
            {
                ShowInfoTextLabel(TopicResources.SignInInfoText);
                Progress.Visible = false;
                return;
            }

            if (CurrentQuadriModel == null)
            {
                ShowInfoTextLabel(TopicResources.ActiveModelInfoText);
                Progress.Visible = false;
                return;
            }

            EasyAccessProject eaProject;
            try
            {
                // Looks up the project for the current model with the id token; any exception is
                // treated as being offline.
                eaProject = await EasyAccessHelper.GetEasyAccessProject(CurrentQuadriModel, ApplicationBase.AccessManager.CurrentSession.Id_token);
            }
            catch (Exception e)
            {
                m_Log.Error($"Topics: Unable to get Easy Access Projects", e);
                ShowInfoTextLabel(TopicResources.OfflineInfoText, true);
                Progress.Visible = false;
                return;
            }

            if (eaProject == null)
            {
                ShowInfoTextLabel(TopicResources.ProjectInfoText, true);
                Progress.Visible = false;
                return;
            }

            // The token is fetched lazily when missing, for example when sign-in happened before
            // the helper existed.
            if (string.IsNullOrEmpty(AccessToken))
            {
                if (ApplicationBase.AccessManager.IsSignedIn)
                {
                    try
                    {
                        AccessToken = await EasyAccessHelper.GetAccessToken(ApplicationBase.AccessManager.CurrentSession.Id_token);
                    }
                    catch (Exception e)
                    {
                        m_Log.Error("Topics: Unable to get an Access Token", e);
                        ShowInfoTextLabel(TopicResources.OfflineInfoText, true);
                        Progress.Visible = false;
                        return;
                    }
                }
            }

            if (string.IsNullOrEmpty(AccessToken))
            {
                ShowInfoTextLabel(TopicResources.AccessInfoText);
                Progress.Visible = false;
                return;
            }

            // Example: BaseUrl B, project id 42 and token T give
            // "B/quadri/Project/42/XSTopics?small=true&noChrome=true&token=T".
            var url = $"{BaseUrl}/quadri/Project/{eaProject.Id}/XSTopics?small=true&noChrome=true&token={AccessToken}";

            Browser.Load(url);

            InfoTextLabel.Visible = false;
            TryAgainButton.Visible = false;
            Browser.Visible = true;
            // Load returns without waiting for the page, so the progress bar is kept for a fixed
            // 1.5 seconds instead.
            await Task.Delay(1500);
            Progress.Visible = false;
        }

        public void Close()
        {
            try
            {
                // Resetting the flag first means the next Initialize rebuilds every control,
                // including a new browser.
                IsBrowserInitialized = false;

                _view.Controls?.Clear();

                if (Browser != null)
                {
                    Browser.Dispose();
                    Browser = null;
                }

                if (BoundContext != null)
                {
                    // Removes the topic markers the bound context placed; any exception in Close
                    // is logged and not rethrown.
                    BoundContext.RemoveTopicMarkers();
                }
            }
            catch (Exception e)
            {
                m_Log.Error(e);
            }
        }

        public ChromiumWebBrowser Browser { get; set; }
        public Dispatcher UiDispatcher { get; set; }
        private TopicsBoundContext BoundContext { get; set; }
        private EasyAccessHelper EasyAccessHelper { get; set; }
        private QuadriModel CurrentQuadriModel { get; set; }
        private string AccessToken { get; set; }
        private string BaseUrl { get; set; }
        private Label InfoTextLabel { get; set; }
        private Button TryAgainButton { get; set; }

        private ProgressBar Progress { get; set; }
        /// <summary>
        /// Means this class has built its controls, which is separate from
        /// Browser.IsBrowserInitialized, the CEF browser's own state.
        /// </summary>
        public bool IsBrowserInitialized
        {
            get;
            set;
        }

        /// <summary>
        /// One logger for the declaring type, shared by all instances.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
