/*
 * Hosts an embedded Chromium browser panel that shows the Easy Access page only when the user is
 * signed in, a Quadri model is active and an access token can be obtained. Sign-in changes,
 * active-model changes, browser initialization and the Try again button all end in UpdateUI.
 * UpdateUI checks those conditions in order and either shows an info label or loads the base page
 * into the browser. CefSharp is initialized on first construction with a cache folder, a log file
 * and an optional proxy. A script object bound to the browser is exposed to the page together with
 * the UI dispatcher.
 */
using System;
using Cyvovo.Core.CoordinateOperations;
using System.Drawing;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Extensions.EasyAccess.Helpers;
using Cyvovo.Core.UI;
using System.Windows.Threading;
using CyvovoWebServices.VPS.Models.EasyAccess;
using Cyvovo.Core.Extensions.Base.Utils;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Extensions.Trimbim;

namespace Cyvovo.Novapoint.Extensions.EasyAccess.View
{
    public class ServerExplorerViewContainer : UiViewBase
    {
        /// <summary>
        /// The dispatcher must be captured before InitBrowser, which hands it to the bound context.
        /// It is static, so each new view replaces the dispatcher used by all instances.
        /// </summary>
        public ServerExplorerViewContainer()
        {
            UIDispatcher = Dispatcher.CurrentDispatcher;
            InitBrowser();
            InitEventHandlers();
            InitHelpers();
        }

        #region Initialization

        /// <summary>
        /// Builds every child control hidden except the dev tools button; UpdateUI and
        /// ShowInfoTextLabel later decide which of the label, Try again button, progress bar and
        /// browser are visible.
        /// </summary>
        private void InitBrowser()
        {
            // Add in a UI-button to open dev tools.
            var devToolsButton = new Button
            {
                Text = "Dev Tools",
                Width = 40,
                AutoSize = true,
                Dock = DockStyle.Bottom,
            };
            devToolsButton.Click += new EventHandler(devToolsButton_Click);
            Controls.Add(devToolsButton);

            // Add an info-text label.
            InfoTextLabel = new Label
            {
                Dock = DockStyle.Top,
                ForeColor = Color.DimGray,
                Font = new Font("Segoe UI", 11.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))),
                AutoSize = false,
                Height = 100,
                Padding = new Padding(20),
                Visible = false
            };
            Controls.Add(InfoTextLabel);

            // Add Try Again button.
            TryAgainButton = new System.Windows.Forms.Button
            {
                AutoSize = true,
                Height = 10,
                Dock = System.Windows.Forms.DockStyle.Bottom,
                Text = "Try again",
                Font = new Font("Segoe UI", 8.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)))
            };
            TryAgainButton.Click += new EventHandler(TryAgainButton_Clicked);
            TryAgainButton.Visible = false;
            Controls.Add(TryAgainButton);

            var testButton = new System.Windows.Forms.Button
            {
                AutoSize = true,
                Height = 10,
                Dock = System.Windows.Forms.DockStyle.Bottom,
                Text = "Test TrimBIM -->",
                Font = new Font("Segoe UI", 8.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)))
            };
            testButton.Click += new EventHandler(TestButton_Click);

            // Add a progress bar.
            Progress = new ProgressBar
            {
                Dock = DockStyle.Bottom,
                Height = 5,
                Style = ProgressBarStyle.Marquee,
                Visible = false,
            };
            Controls.Add(Progress);

            // Cef.Initialize may run only once per process, so later views skip this block and
            // reuse the existing setup.
            if (!Cef.IsInitialized)
            {
                var cachePath = System.IO.Path.Combine(NovapointConfiguration.TempFolder, "cefcache");
                var logfile = System.IO.Path.Combine(ApplicationBase.Instance.Configuration.ApplicationLogPath, "Novapoint.CEF.log");

                var settings = new CefSettings()
                {
                    //By default CefSharp will use an in-memory cache, you need to specify a Cache Folder to persist data
                    CachePath = cachePath,
                    LogFile = logfile,
                    LogSeverity = LogSeverity.Error,
                    UserAgent = "Mozilla/5.0 (Windows NT 6.2; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/69.0.3497.81 Safari/537.36 Novapoint/21.2"
                };

                // With ProxySetting 2, the configured proxy name and port are passed to Chromium
                // as host:port; for example, name proxy and port 8080 give proxy-server
                // proxy:8080.
                if (NovapointConfiguration.ProxySetting == 2)
                {
                    var proxy = NovapointConfiguration.ProxyName;
                    var port = NovapointConfiguration.ProxyPort;

                    settings.CefCommandLineArgs.Add("proxy-server", $"{proxy}:{port}");
                }
                Cef.Initialize(settings);
            }

            BaseUrl = "https://sdk.example/";

            // Add a browser.
            Browser = new ChromiumWebBrowser("")
            {
                Dock = DockStyle.Fill,
                Visible = false,

            };

            // The bound context receives the browser and the dispatcher and is exposed to page
            // scripts under the exact name boundContextAsync.
            BoundContext = new ServerExplorerBoundContext(Browser, UIDispatcher);
            Browser.RegisterAsyncJsObject("boundContextAsync", BoundContext);
            // Browser initialization completes asynchronously, and this handler triggers an
            // UpdateUI once its state changes.
            Browser.IsBrowserInitializedChanged += Browser_IsBrowserInitializedChanged;

            Controls.Add(Browser);
            // Focus the browser whenever a mouse scroll event occurs.
            this.MouseWheel += (s, e) =>
            {
                Browser.Focus();
            };
        }

        /// <summary>
        /// Creates a TrimbimModel from a fixed file path using the active Quadri project's
        /// coordinate system, adds it to the binder's models and opens it in a new 3D window.
        /// </summary>
        private void TestButton_Click(object sender, EventArgs e)
        {
            const string path = @"C:\temp\e18bygninger.trb";

            IDataManager dataManager = ApplicationBase.DataManager;
            ICrsData crs = ((QuadriProjectBase)CurrentQuadriModel.Project).CRS;

            // Create the model.
            var args = new ModelArgs(
                  typeof(Novapoint.Extensions.Trimbim.TrimbimModel));
            var newModel = dataManager.CreateModel(args) as TrimbimModel;
            newModel.Name = path;
            newModel.SourceFile = path;
            newModel.CrsData = crs;
            // Process the model.
            Binder.Current.Models.Add(newModel);
            
            var myDefNew = ApplicationBase.Instance.UI.WindowManager.FindWindowDefinitionByType(WINDOW_TYPE3_D);
            NovapointCreator.Instance.OpenNewWindow(myDefNew, newModel);
        }

        /// <summary>
        /// Active-model and sign-in changes both lead to UpdateUI through these handlers.
        /// </summary>
        private void InitEventHandlers()
        {
            ApplicationBase.DataManager.ActiveModelChanged += DataManagerOnActiveModelChanged;
            ApplicationBase.AccessManager.AccessChanged += AccessManager_AccessChanged;
        }

        private void InitHelpers()
        {
            EasyAccessHelper = new EasyAccessHelper();
        }

        #endregion Initialization


        #region Event Handlers

        private async void DataManagerOnActiveModelChanged(object sender, EventArgs eventArgs)
        {
            // Don't do anything if this window is active (not likely to happen because this window has no access to models).
            if (CurrentQuadriModel == ApplicationBase.DataManager.ActiveModel) return; 
                    
            // The as-cast turns a non-Quadri active model into null, which UpdateUI then reports
            // as No active model.
            CurrentQuadriModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;

            await UpdateUI();
        }

        /// <summary>
        /// When a browser exists, CefSharp is shut down for the whole process before the browser
        /// itself is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (Browser != null)
            {
                Cef.Shutdown();
                Browser.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Only SignedIn fetches a new token; every other listed status clears it, and the default
        /// leaves it unchanged. UpdateUI runs afterwards in every case.
        /// </summary>
        private async void AccessManager_AccessChanged(object sender, AccessEventArgs e)
        {

            switch (e.AccessResult.Status)
            {
                case AccessStatus.SignedOut:
                    AccessToken = null;
                    break;
                case AccessStatus.SignedIn:
                    try
                    {
                        // On failure the token is left unchanged and the error label with Try
                        // again is shown; UpdateUI below then repeats the fetch if the token is
                        // still empty.
                        AccessToken = await EasyAccessHelper.GetAccessToken(ApplicationBase.AccessManager.CurrentSession.Id_token);
                    }
                    catch (Exception ex)
                    {
                        m_Log.Error($"Topics: Unable to get an Access Token", ex);
                        ShowInfoTextLabel("Please make sure you are connected to the internet.", true);
                    }
                    break;
                case AccessStatus.Error:
                    AccessToken = null;
                    break;
                case AccessStatus.SignedOut_AuthenticationInProgress:
                    AccessToken = null;
                    break;
                default:
                    break;
            }

            await UpdateUI();
        }

        private void devToolsButton_Click(object sender, EventArgs e)
        {
            Browser.ShowDevTools();
        }

        /// <summary>
        /// Runs UpdateUI through the dispatcher captured in the constructor, so its control changes
        /// happen on that dispatcher's thread.
        /// </summary>
        private async void TryAgainButton_Clicked(object sender, EventArgs e)
        {
            await UIDispatcher.InvokeAsync(async () =>
            {
                await UpdateUI();
            });
        }

        /// <summary>
        /// Routed through the same dispatcher as Try again, so the first page load also happens on
        /// that thread.
        /// </summary>
        private async void Browser_IsBrowserInitializedChanged(object sender, IsBrowserInitializedChangedEventArgs e)
        {
            await UIDispatcher.InvokeAsync(async () =>
            {
                await UpdateUI();
            });
        }

        #endregion Event Handlers


        #region UI Functions

        /// <summary>
        /// Checks sign-in, an active Quadri model and an access token, in that order. At the first
        /// failure it shows a message and hides the progress bar; when all pass it loads BaseUrl
        /// and shows the browser. The opening guard returns only when the browser is both
        /// uninitialized and visible, so while it is hidden, as it starts, the checks still run.
        /// </summary>
        private async System.Threading.Tasks.Task UpdateUI()
        {
            // Do nothing until the browser is ready.
            if (!Browser.IsBrowserInitialized && Browser.Visible) return;

            // Show progress bar.
            Progress.Visible = true;

            if (!ApplicationBase.AccessManager.IsSignedIn)
            {
                ShowInfoTextLabel("Please make sure you are signed in.");
                Progress.Visible = false;
                return;
            }

            if (CurrentQuadriModel == null)
            {
                ShowInfoTextLabel("No active model.");
                Progress.Visible = false;
                return;
            }

            // A token is fetched only when none is held, so once obtained it is reused on later
            // updates until a sign-out or error status clears it.
            if (string.IsNullOrEmpty(AccessToken) && ApplicationBase.AccessManager.IsSignedIn)
            {
                try
                {
                    AccessToken = await EasyAccessHelper.GetAccessToken(ApplicationBase.AccessManager.CurrentSession.Id_token);
                }
                catch (Exception ex)
                {
                    m_Log.Error($"Topics: Unable to get an Access Token", ex);
                    // A failed fetch is the only case in UpdateUI that offers Try again.
                    ShowInfoTextLabel("Please make sure you are connected to the internet.", true);
                    Progress.Visible = false;
                    return;
                }
            }

            // Reached when the request returned an empty token; this is reported as missing
            // project access rather than as a connection error.
            if (string.IsNullOrEmpty(AccessToken))
            {
                ShowInfoTextLabel("You don't have access.\r\nPlease ask an admin to add you to this Easy Access Project.");
                Progress.Visible = false;
                return;
            }

            // Browse to URL with updated token etc.
            Browser.Load(BaseUrl);

            // Make sure things are shown/hidden correctly.
            InfoTextLabel.Visible = false;
            // Hides a Try again button left visible by an earlier failure, since ShowInfoTextLabel
            // never hides it.
            TryAgainButton.Visible = false;
            Browser.Visible = true;

            // Keeps the progress bar visible for 1.5 seconds after the load starts; Browser.Load
            // returns without waiting for the page to finish.
            await System.Threading.Tasks.Task.Delay(1500);
            
            // Hide progress bar.
            Progress.Visible = false;

        }

        /// <summary>
        /// Showing the label always hides the browser. The Try again button is shown only here, and
        /// only a successful UpdateUI hides it again.
        /// </summary>
        private void ShowInfoTextLabel(string text, bool showTryAgainLink = false)
        {
            InfoTextLabel.Text = text;
            InfoTextLabel.Visible = true;
            Browser.Visible = false;

            // Only show 'try again' link if explicitly told to.
            if (showTryAgainLink)
            {
                this.TryAgainButton.Visible = true;
            }
        }

        #endregion UI Functions


        #region Properties

        private ServerExplorerBoundContext BoundContext { get; set; }
        private ChromiumWebBrowser Browser { get; set; }
        /// <summary>
        /// Static, so it is shared by every instance and reset by each constructor to the
        /// dispatcher of the thread that built the view.
        /// </summary>
        private static Dispatcher UIDispatcher { get; set; }
        private string BaseUrl { get; set; }
        private Label InfoTextLabel { get; set; }
        private Button TryAgainButton { get; set; }
        private ProgressBar Progress { get; set; }
        private QuadriModel CurrentQuadriModel { get; set; }
        private EasyAccessHelper EasyAccessHelper { get; set; }

        /// <summary>
        /// The Access Token is a <see cref="Guid"/> that we pass to the EasyAccess website
        /// enabling the website to access the database based on our security permissions.
        /// This is the same concept as Identity/Id-token used in the Authentication/Authorization server.
        /// The difference is that the Access Token should be revoked when logging out,
        /// as we don't have a logged out state in CYVOVO ID.
        /// </summary>
        private string AccessToken { get; set; }

        #endregion Properties

        private const string WINDOW_TYPE3_D = "Cyvovo.Novapoint.Core.UI.OSG.Window3D";
        #region Log

        /// <summary>
        /// The logger is named after this class, which reflection finds from within the static
        /// initializer.
        /// </summary>
        static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

    }
}
