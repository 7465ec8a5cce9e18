/*
 * Hosts an embedded Chromium browser in a UI view to show a BCF topics web page, and links it to
 * the desktop application through a workspace API client. Initialize builds the controls, the CEF
 * runtime and a topic-point interaction handler once. UpdateUI then either shows an info label (no
 * model, file model, not signed in, parameter error) or loads the page. Access and token events
 * are queued onto the UI dispatcher: a token change sends the new token through the client and
 * re-runs UpdateUI, while an access change tears everything down with Close and rebuilds it. The
 * client and its settings are created on the first page load and dropped by Close.
 */
using CefSharp;
using CefSharp.WinForms;
using log4net;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Threading;
using Brimeto.Connect.WorkspaceApi;
using Brimeto.Connect.WorkspaceApi.APIs;
using Brimeto.Connect.WorkspaceApi.CEF;
using Brimeto.Connect.WorkspaceApi.Models;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.ConnectApplications.Properties;
using Cyvovo.Novapoint.Extensions.Topics;
using Cyvovo.Novapoint.Extensions.Topics.Tools;
using Button = System.Windows.Forms.Button;
using Label = System.Windows.Forms.Label;
using ToolOptions = Brimeto.Connect.WorkspaceApi.APIs.ToolOptions;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications {
    using Cyvovo.Beldalio.Extensions.ConnectApplications;
    using ExceptionHandler = Cyvovo.Beldalio.Extensions.ConnectApplications.ExceptionHandler;

    /// <summary>
    /// Keeps its state across Close and Initialize cycles, so one instance can be torn down and
    /// rebuilt many times.
    /// </summary>
    public class BcfTopicsView : ITopicsView {
        /// <summary>
        /// Host for every control this class creates; Close clears its Controls collection.
        /// </summary>
        private UiViewBase _view;

        /// <summary>
        /// Set by InitHelpers and run by QueryButton_Click; the lookup may return null, which is
        /// why the call uses the null-conditional operator.
        /// </summary>
        private ActionBase Action;
        private ExceptionHandler ExceptionHandler { get; } = new ();
        /// <summary>
        /// The logger is registered under the BcfTopicsViewContainer type, so entries appear under
        /// that name rather than this class.
        /// </summary>
        private static readonly ILog s_Log = LogManager.GetLogger(typeof(BcfTopicsViewContainer));
        /// <summary>
        /// Created on the first successful page load in UpdateUI and set to null in Close, together
        /// with WorkspaceApiSettings.
        /// </summary>
        private WorkspaceAPIClientCEF WorkspaceApiClient { get; set; }
        public ChromiumWebBrowser Browser { get; set; }
        /// <summary>
        /// Holds the project id and access token of the last page load; UpdateUI compares them with
        /// fresh parameters to decide whether to reload.
        /// </summary>
        private WorkspaceApiSettings WorkspaceApiSettings { get; set; }
        /// <summary>
        /// Captured in Initialize from the calling thread; before the first Initialize it is null,
        /// so the event handlers that use it quietly do nothing.
        /// </summary>
        public Dispatcher UiDispatcher { get; set; }
        private string BaseUrl { get; set; }
        private System.Windows.Forms.Label InfoTextLabel { get; set; }
        private System.Windows.Forms.Button TryAgainButton { get; set; }
        private System.Windows.Forms.Label ErrorTextLabel { get; set; }
        private Button ErrorOKButton { get; set; }
        private AddTopicPointInteractionHandler TopicPointInteractionHandler { get; set; }
        /// <summary>
        /// Guards Initialize so controls are built only once; Close sets it back to false so a
        /// later Initialize rebuilds them.
        /// </summary>
        public bool IsBrowserInitialized { get; set; }

        public BcfTopicsView(UiViewBase view)
        {
            _view = view;
        }

        public void Initialize(bool whenOpening)
        {
            // UpdateUI passes false, so a view whose ribbon toggle is unchecked stays unbuilt;
            // RefreshEverything passes true to force the build.
            if (!IsBrowserInitialized && (RibbonButtonChecked || whenOpening))
            {
                UiDispatcher = Dispatcher.CurrentDispatcher;
                InitBrowser();
                InitHelpers();
                IsBrowserInitialized = true;
            }
        }

        public bool RibbonButtonChecked
        {
            get
            {
                // Yields false when the ribbon item cannot be found.
                var ribbonItem = ApplicationBase.Instance.UI.RibbonManager.FindRibbonItem("ViewsRibbonTab", "ViewsChunk", "Cyvovo.Core.UI.ViewGroupAction_BcfTopicsViewId");
                return ribbonItem != null && ribbonItem.Checked;
            }
        }

        /// <summary>
        /// Intentionally empty; RefreshEverything still calls it after Initialize.
        /// </summary>
        public void AfterInitialize()
        {
        }

        private void InitHelpers()
        {
            Action = ApplicationBase.Instance.ActionManager.Find("Cyvovo.Novapoint.Core.Tools.SelectionByQueryTool");
        }

        private void InitButtons()
        {
            var devToolsButton = new Button
            {
                Text = @"Dev Tools",
                Width = 40,
                AutoSize = true,
                Dock = DockStyle.Bottom,
            };

            devToolsButton.Click += devToolsButton_Click;
            _view.Controls.Add(devToolsButton);

            devToolsButton.Visible = Novapoint.ShowDeveloperInfo;

            // Starts hidden; ShowInfoTextLabel fills in its text and shows it, and UpdateUI hides
            // it again once the browser is shown.
            InfoTextLabel = new System.Windows.Forms.Label
                        {
                            Dock = DockStyle.Top,
                            ForeColor = Color.DimGray,
                            Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, byte.MinValue),
                            AutoSize = false,
                            Height = 200,
                            Padding = new Padding(20),
                            Visible = false
                        };
            _view.Controls.Add(InfoTextLabel);


            // Starts hidden; only ShowInfoTextLabel with showTryAgainLink set to true shows it.
            TryAgainButton = new System.Windows.Forms.Button
                             {
                                 AutoSize = true,
                                 Height = 10,
                                 Dock = DockStyle.Bottom,
                                 Text = Resources.TryAgainButtonText,
                                 Font = new System.Drawing.Font("Segoe UI", 8.75F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, byte.MinValue),
                             };
            TryAgainButton.Click += TryAgainButton_Clicked;
            TryAgainButton.Visible = false;
            _view.Controls.Add(TryAgainButton);
        }

        private void InitBrowser()
        {
            // The buttons and label are added to the view before the browser control.
            InitButtons();

            // Create a new interaction FSM to add topicPoint
            var interactionMgr = ApplicationBase.Instance.FsmInteractionManager;

            // A new handler is registered on every InitBrowser run; Close unregisters it before
            // the next rebuild.
            TopicPointInteractionHandler = new AddTopicPointInteractionHandler();
            interactionMgr.RegisterInteractionHandler(TopicPointInteractionHandler);

            // CefSharp allows Cef.Initialize only once per process, so settings are applied only
            // on the first build; later changes to cache, log or proxy settings have no effect
            // until restart.
            if (!Cef.IsInitialized)
            {
                var cachePath = Path.Combine(NovapointConfiguration.TempFolder, "cefcache");
                var logFile = Path.Combine(ApplicationBase.Instance.Configuration.ApplicationLogPath, "Novapoint.CEF.log");

                var cefSetting = new CefSettings
                {
                    CachePath = cachePath, 
                    LogFile = logFile, 
                    LogSeverity = LogSeverity.Info, // Change to Verbose if debugging CEF
                    UserAgent = "Mozilla/5.0 (Windows NT 6.2; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/69.0.3497.81 Safari/537.36 Novapoint/21.2"
                };
                if (NovapointConfiguration.ProxySetting == 2) // proxy is set
                {
                    var proxyHostname = NovapointConfiguration.ProxyName;
                    var proxyPort = NovapointConfiguration.ProxyPort;
                    // The proxy is passed as a Chromium command-line switch in host:port form.
                    cefSetting.CefCommandLineArgs.Add("proxy-server", $"{proxyHostname}:{proxyPort}");
                }

                Cef.Initialize(cefSetting);
            }

            BaseUrl = Novapoint.Instance.Environment.EnvironmentInfo.BrimetoConnectTopicsUrl;

            // Removes the slash after the query flag: "...?modelselection=true/" becomes
            // "...?modelselection=true".
            if (BaseUrl != null && BaseUrl.Contains("modelselection=true/"))
            {
                BaseUrl = BaseUrl.Replace("modelselection=true/", "modelselection=true");
            }

            // Runs after the slash fix, so a configured URL that is null or empty falls back to
            // the default topics address.
            if (string.IsNullOrEmpty(BaseUrl))
            {
                BaseUrl = "https://web.connect.brimeto.com/embeddedtopics";
            }

            // Starts with an empty address and hidden; UpdateUI loads BaseUrl and shows it.
            Browser = new ChromiumWebBrowser("", null) { Dock = DockStyle.Fill, Visible = false };
            _view.Controls.Add(Browser);

            // Wheel events on the host view move focus into the browser; Browser is read when the
            // event fires, so the null check covers the time after Close.
            _view.MouseWheel += (s, e) => {
                if (Browser != null)
                {
                    Browser.Focus();
                }
            };
        }

        private void TryAgainButton_Clicked(object sender, EventArgs e)
        {
            // Queued rather than run inline; when Initialize has never run, UiDispatcher is null
            // and the click does nothing.
            UiDispatcher?.InvokeAsync(RefreshEverything);
        }

        private void devToolsButton_Click(object sender, EventArgs e)
        {
            Browser?.ShowDevTools();
        }

        private void QueryButton_Click(object sender, EventArgs e)
        {
            // Runs the selection tool in Execute mode only when the active model is a QuadriModel.
            var quadriModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (quadriModel == null)
            {
                return;
            }

            var args = new ToolActivationArgs(quadriModel, ToolMode.Execute);

            Action?.Execute(args);
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            // Open the browser with the url
            var startInfo = new ProcessStartInfo("https://help.example/Quadri-for-Windows/Home/Topics-HOME/Quadri-BCF-Topics-Tools")
            {
                UseShellExecute = true
            };
            // UseShellExecute lets the operating system open the URL in the default browser.
            Process.Start(startInfo);
        }

        public void CurrentSession_TokenChanged(object sender, AccessEventArgs e)
        {
            s_Log.Debug($"CurrentSession_TokenChanged");

            if (ApplicationBase.AccessManager != null && ApplicationBase.AccessManager.CurrentSession != null)
            {
                s_Log.Debug($"Current session expires in: {ApplicationBase.AccessManager.CurrentSession.Expires_in}");
            }

            // The expiry is only logged; the token itself is passed on by UpdateToken.
            UpdateToken();
        }

        public void AccessManager_AccessChanged(object sender, AccessEventArgs e)
        {
            s_Log.Debug($"AccessManager_AccessChanged");

            // A full rebuild rather than UpdateOnly, because RefreshEverything closes and
            // recreates the browser and client.
            UiDispatcher?.InvokeAsync(RefreshEverything);
        }

        /// <summary>
        /// Returns early when there is no session or no client yet; otherwise it sends the access
        /// token as an event through the client, then queues UpdateOnly if a dispatcher exists.
        /// </summary>
        private void UpdateToken()
        {
            if (ApplicationBase.AccessManager == null || ApplicationBase.AccessManager.CurrentSession == null)
            {
                return;
            }

            var session = ApplicationBase.AccessManager.CurrentSession;

            if (WorkspaceApiClient == null)
            {
                return;
            }

            var callback = new ExtensionAccessTokenCallback
                {
                    Data = session.Access_token
                };
            WorkspaceApiClient.SendEvent(callback);
            if (UiDispatcher != null)
            {
                UiDispatcher.InvokeAsync(UpdateOnly);
            }
        }

        /// <summary>
        /// async void, so callers cannot await it and exceptions from UpdateUI are not passed back
        /// to them. Close must come first, since Initialize does nothing while IsBrowserInitialized
        /// is still true.
        /// </summary>
        private async void RefreshEverything()
        {
            Close();
            Initialize(true);
            AfterInitialize();
            await UpdateUI();

            if (ApplicationBase.AccessManager != null && ApplicationBase.AccessManager.CurrentSession != null)
            {
                s_Log.Debug(
                    $"Current session expires in: {ApplicationBase.AccessManager.CurrentSession.Expires_in}");
            }
        }

        /// <summary>
        /// Re-runs UpdateUI without tearing down the browser, so a loaded page and client are
        /// reused.
        /// </summary>
        private async void UpdateOnly()
        {
            await UpdateUI();

            if (ApplicationBase.AccessManager != null && ApplicationBase.AccessManager.CurrentSession != null)
            {
                s_Log.Debug($"Current session expires in: {ApplicationBase.AccessManager.CurrentSession.Expires_in}");
            }
        }

        public async Task UpdateUI()
        {
            // Builds the view lazily, only if the ribbon toggle is checked; if it is not, Browser
            // stays null and the method returns next.
            Initialize(false);

            if (Browser == null) return;

            // A visible browser that is still starting up ends the update early; a hidden one
            // passes on, so a label can still be shown or a load started.
            if (!Browser.IsBrowserInitialized && Browser.Visible)
            {
                return;
            }

            // The checks run in order: active model, file model, sign-in, connect parameters; the
            // first that fails picks the label.
            var quadriModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (quadriModel == null)
            {
                ShowInfoTextLabel(Resources.ActiveModelInfoText);
                return;
            }

            if (quadriModel.Category == QuadriModelCategory.File)
            {
                ShowInfoTextLabel(Resources.LocalModelText, true);
                return;
            }

            if (!ApplicationBase.AccessManager.IsSignedIn)
            {
                ShowInfoTextLabel(Resources.SignInInfoText);
                return;
            }

            var connectParameters = BrimetoConnectParameters.GetParameters(s_Log, out var errorMessage);
            // The error label appears only when parameters are missing and a message was given;
            // null parameters with no message fall into the next branch, which just shows the
            // browser.
            if (connectParameters == null && !string.IsNullOrEmpty(errorMessage))
            {
                ShowInfoTextLabel(errorMessage, true);
                return;
            }

            // With an existing client and unchanged project and token, the page is already loaded;
            // the browser is only revealed. For example, a token refresh with the same value makes
            // no reload.
            if (connectParameters == null ||
                (WorkspaceApiSettings?.ProjectId == connectParameters.ProjectId &&
                 WorkspaceApiSettings?.AccessToken == connectParameters.AccessToken &&
                 WorkspaceApiClient != null))
            {
                Browser.Visible = true;
                InfoTextLabel.Visible = false;
                TryAgainButton.Visible = false;
                return;
            }

            s_Log.Debug("Brimeto Connect ProjectId: " + connectParameters.ProjectId);

            // The client is built once; a later project or token change reuses it and only updates
            // the settings before reloading.
            if (WorkspaceApiClient == null)
            {
                InitWorkspaceApiClient(connectParameters);
            }

            // Redundant right after InitWorkspaceApiClient, but needed when an existing client is
            // reused for a new project or token.
            WorkspaceApiSettings.ProjectId = connectParameters.ProjectId;
            WorkspaceApiSettings.AccessToken = connectParameters.AccessToken;

            Browser.Load(BaseUrl);
            Browser.Visible = true;

            // Fire-and-forget on the thread pool; the result and any exception are discarded.
            _ = Task.Run(() => WorkspaceApiSettings.ViewerApi.GetModels(""));

            InfoTextLabel.Visible = false;
            TryAgainButton.Visible = false;

            // Callers that await UpdateUI resume only after this short delay.
            await Task.Delay(150);
        }

        /// <summary>
        /// Connects the client to the browser window and builds the API set; ViewerApi and ViewApi
        /// share one ViewSupportBcfTopics, and the settings refer back to both the client and the
        /// host view.
        /// </summary>
        private void InitWorkspaceApiClient(BrimetoConnectParameters connectParameters)
        {
            // Init the WorkspaceAPIClient
            WorkspaceApiClient = new WorkspaceAPIClientCEF
            {
                ExceptionHandler = ExceptionHandler
            };

            WorkspaceApiClient.EventLogger += WriteToLog;
            WorkspaceApiClient.AddWindow(Browser);

            // Create WorkSpaceApiSettings to be used by the Apis
            WorkspaceApiSettings = new WorkspaceApiSettings
            {
                ProjectId = connectParameters.ProjectId,
                ProjectName = connectParameters.ProjectName,
                Location = connectParameters.Location,
                AccessToken = connectParameters.AccessToken,
                UiControl = _view,
                WorkspaceApiClient = WorkspaceApiClient,
                IsLiveSharingDemo = false
            };

            var viewSupport = new ViewSupportBcfTopics(WorkspaceApiSettings);

            // Add the api services that we are using here
            var viewerApi = new ViewerApi(WorkspaceApiSettings, viewSupport);
            // Also stored on the settings because UpdateUI calls GetModels through it; Close casts
            // the client's Viewer back to ViewerApi, which holds only while this instance is in
            // place.
            WorkspaceApiSettings.ViewerApi = viewerApi;
            var dataTableApi = new DataTableApi();
            var extensionApi = new ExtensionApi(WorkspaceApiSettings);
            var markupApi = new MarkupApi();
            var projectApi = new ProjectApi(WorkspaceApiSettings);
            var propertyPanelApi = new PropertyPanelApi(WorkspaceApiSettings);
            var userApi = new UserApi(WorkspaceApiSettings);
            var viewApi = new ViewApi(WorkspaceApiSettings, viewSupport);

            var workspaceApi = new Brimeto.Connect.WorkspaceApi.APIs.WorkspaceAPI
            {
                DataTable = dataTableApi,
                Extension = extensionApi,
                Markup = markupApi,
                Project = projectApi,
                PropertyPanel = propertyPanelApi,
                User = userApi,
                View = viewApi,
                Viewer = viewerApi
            };

            WorkspaceApiClient.Api = workspaceApi;
        }

        /// <summary>
        /// Always hides the browser; the try-again button is only ever shown here, never hidden, so
        /// it stays visible until UpdateUI hides it.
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


            if (TryAgainButton == null)
            {
                return;
            }

            if (showTryAgainLink)
            {
                TryAgainButton.Visible = true;
            }
        }

        /// <summary>
        /// Does nothing unless both error controls exist.
        /// </summary>
        internal void ShowErrorPanel(string text)
        {
            if (ErrorTextLabel != null && ErrorOKButton != null)
            {
                ErrorTextLabel.Visible = true;
                ErrorOKButton.Visible = true;
                ErrorTextLabel.Text = text;
            }
        }


        /// <summary>
        /// Skipped unless developer info is on and the view has a window handle; Invoke runs the
        /// log write on the view's thread and blocks the calling thread until it finishes.
        /// </summary>
        private void WriteToLog(object sender, WorkspaceEventLog message)
        {
            if (Novapoint.ShowDeveloperInfo != true)
            {
                return;
            }

            if (!_view.IsHandleCreated)
            {
                return;
            }

            _view.Invoke((System.Action) (() =>
            {
                s_Log.Info("[" + message.SourceUri + "]: " + message.MessageJson + "\n\n");
            }));
        }

        /// <summary>
        /// The order matters: the viewer tool is reset to selection and the browser is removed from
        /// the client before the references are dropped. Any exception is logged, not rethrown, so
        /// teardown may stop partway.
        /// </summary>
        public void Close()
        {
            try
            {
                IsBrowserInitialized = false;
                _view.Controls?.Clear();

                if (WorkspaceApiClient != null)
                {
                    ((ViewerApi)WorkspaceApiClient.Api.Viewer).MarkerSupportBcfTopics.ActivateTool("selection", new ToolOptions());
                    WorkspaceApiClient.RemoveWindow(Browser);
                }

                // The client and settings are only cleared when a browser exists.
                if (Browser != null)
                {
                    Browser = null;
                    WorkspaceApiClient = null;
                    WorkspaceApiSettings = null;
                }

                if (TopicPointInteractionHandler != null)
                {
                    ApplicationBase.Instance.FsmInteractionManager.UnregisterInteractionHandler(TopicPointInteractionHandler);
                }

                var activeModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
                if (activeModel != null)
                {
                    // Topic markers on the active model are removed after the client has been
                    // detached.
                    MarkerSupportBcfTopics.RemoveMarkersByIds(activeModel, null);
                }
            }
            catch (Exception e)
            {
                s_Log.Error(e);
            }
        }
    }

    /// <summary>
    /// An event callback with a string payload, identified by the event id below.
    /// </summary>
    public class ExtensionTestCallback : EventCallback<string>
    {
        public override string EventId => "extension.test";
    }
}
