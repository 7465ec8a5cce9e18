/*
 * Hosts an embedded Chromium browser that shows a remote map publishing page for the active model,
 * with a label, a retry button and a marquee progress bar standing in for it until the page can be
 * loaded. The constructor builds these controls and subscribes to sign-in changes. UpdateUI is the
 * single path that decides what to show: it is run when the form is shown, when the browser
 * finishes initializing, when the retry button is clicked and when access changes. It checks
 * sign-in, the active model, the linked project (unless ShowAllProjects is set), the access token
 * and the storage information in that order, then loads a URL built from them. EasyAccessHelper
 * carries the token, project and storage information and is shared with the object that the page's
 * script can call.
 */
using System;
using System.Windows.Forms;
using System.Windows.Threading;
using CefSharp;
using CefSharp.WinForms;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Beldalio.Extensions.EasyAccess.Helpers;
using Cyvovo.Beldalio.Extensions.EasyAccess.TilesetPublisher.Helpers;
using CyvovoWebServices.EasyAccess;
using CyvovoWebServices.EasyAccess.Models;
using CyvovoWebServices.QuadriMapService;
using CyvovoWebServices.VPS.Models.EasyAccess;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Extensions.EasyAccess.Properties;

namespace Cyvovo.Beldalio.Extensions.EasyAccess.TilesetPublisher
{
    public partial class TilesetPublishingForm : Form
    {
        #region Public Properties

        /// <summary>
        /// Read at the start of every UpdateUI run; it selects the window title, skips the project
        /// lookup when true and picks the URL without a project path.
        /// </summary>
        public bool ShowAllProjects { get; set; }

        #endregion

        #region Private Properties

        private EasyAccessHelper EasyAccessHelper { get; set; }
        private QuadriModel CurrentQuadriModel { get; set; }
        
        private String BaseUrl { get; set; }

        private Label InfoTextLabel { get; set; }

        private Button TryAgainButton { get; set; }

        private ProgressBar Progress { get; set; }

        /// <summary>
        /// Static, so every instance shares one dispatcher and the one set by the most recently
        /// constructed form is used.
        /// </summary>
        private static Dispatcher UIDispatcher { get; set; }

        /// <summary>
        /// Guard that makes overlapping UpdateUI calls return at once; every exit path shown in
        /// UpdateUI clears it again.
        /// </summary>
        private bool m_InsideUpdateUI;

        private TilesetPublishingBoundContext BoundContext { get; set; }
        public ChromiumWebBrowser Browser { get; private set; }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        public TilesetPublishingForm()
        {
            InitializeComponent();

            // Captures the dispatcher of the thread building the form, which is later handed to
            // the bound context.
            UIDispatcher = Dispatcher.CurrentDispatcher;

            InitHelpers();
            InitializeBrowser();
            InitEventHandlers();

            // Layout is suspended while the user drags the window edge and resumed once when the
            // drag ends.
            ResizeBegin += (s, e) => SuspendLayout();
            ResizeEnd += (s, e) => ResumeLayout(true);
        }
        
        private void InitHelpers()
        {
            EasyAccessHelper = new EasyAccessHelper();
        }

        private void InitializeBrowser()
        {
            // The Chromium runtime can be initialized only once per process, so later forms reuse
            // the existing settings.
            if (!Cef.IsInitialized)
            {
                var eaCachePath = System.IO.Path.Combine(BeldalioConfiguration.TempFolder, "cefcache");
                var cefLogPath = System.IO.Path.Combine(ApplicationBase.Instance.Configuration.ApplicationLogPath, "Beldalio.CEF.log");

                var settings = new CefSettings
                {
                    //Set the default cache folder to one that is writable for all users
                    CachePath = eaCachePath,
                    LogFile = cefLogPath,
                    LogSeverity = LogSeverity.Error,
                    UserAgent = "Mozilla/5.0 (Windows NT 6.2; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/69.0.3497.81 Safari/537.36 Beldalio/21.2"
                };

                Cef.Initialize(settings);
            }

            BaseUrl = "https://web.mapportal.example";

            // Add dev tools for developers
            if (Beldalio.ShowDeveloperInfo)
            {
                var devToolsButton = new Button() { Text = "Dev Tools", Width = 40, AutoSize = true, Dock = DockStyle.Bottom };
                devToolsButton.Click += devToolsButton_Click;
                Controls.Add(devToolsButton);
            }
            
            TryAgainButton = new Button()
            {
                AutoSize = true,
                Dock = DockStyle.Bottom,
                Text = Resources.TryAgainButtonText,
                Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)))
            };
            TryAgainButton.Click += TryAgainButton_Clicked;
            TryAgainButton.Visible = false;
            browserPanel.Controls.Add(TryAgainButton);

            // Starts with no address and hidden; UpdateUI loads the real page and makes it visible
            // once all checks pass.
            Browser = new ChromiumWebBrowser("")
            {
                Dock = DockStyle.Fill,
                Visible = false
            };

            BoundContext = new TilesetPublishingBoundContext(Browser, UIDispatcher, EasyAccessHelper);
            BoundContext.Clicked += BoundContextOnClicked;

            // The bound context is registered here, before any page is loaded, so page script can
            // reach it as boundContextAsync.
            Browser.RegisterAsyncJsObject("boundContextAsync", BoundContext);
            Browser.LifeSpanHandler = new LifeSpanHandler("");
            Browser.MenuHandler = new MenuHandler();
            Browser.IsBrowserInitializedChanged += Browser_IsBrowserInitializedChanged;
            
            browserPanel.Controls.Add(Browser);

            InfoTextLabel = new Label()
            {
                Dock = DockStyle.Fill,
                ForeColor = System.Drawing.Color.DimGray,
                Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))),
                AutoSize = false,
                Height = 100,
                Padding = new Padding(20),
                Text = Resources.Loading,
                Visible = true
            };
            
            browserPanel.Controls.Add(InfoTextLabel);

            Progress = new ProgressBar()
            {
                Dock = DockStyle.Bottom,
                Height = 5,
                Style = ProgressBarStyle.Marquee,
                Visible = false
            };

            browserPanel.Controls.Add(Progress);
        }

        private async void Browser_IsBrowserInitializedChanged(object sender, IsBrowserInitializedChangedEventArgs e)
        {
            await UpdateUI();
        }

        private async void TryAgainButton_Clicked(object sender, EventArgs e)
        {
            await UpdateUI();
        }

        private void devToolsButton_Click(object sender, EventArgs e)
        {
            Browser.ShowDevTools();
        }

        private void InitEventHandlers()
        {
            ApplicationBase.AccessManager.AccessChanged += AccessManager_AccessChanged;
        }

        /// <summary>
        /// Updates the token to match the new sign-in state, then reruns UpdateUI so the form
        /// reflects it.
        /// </summary>
        private async void AccessManager_AccessChanged(object sender, Cyvovo.Core.AccessManagement.AccessEventArgs e)
        {
            // Get Access Token, if signed in
            switch (e.AccessResult.Status)
            {
                // SignOut
                case Cyvovo.Core.AccessManagement.AccessStatus.SignedOut:
                    EasyAccessHelper.AccessToken = null;
                    break;
                case Cyvovo.Core.AccessManagement.AccessStatus.SignedIn:
                    try
                    {
                        // If this call throws, the assignment does not happen and any earlier
                        // token is kept; UpdateUI below then tries to fetch one again.
                        EasyAccessHelper.AccessToken = await EasyAccessHelper.GetAccessToken(null, null, ApplicationBase.AccessManager.CurrentSession.Id_token);
                    }
                    catch (Exception ex)
                    {
                        m_Log.Error("Topics: Unable to get an Access Token", ex);
                        ShowInfoTextLabel(Resources.OfflineInfoText, true);
                    }

                    break;
                case Cyvovo.Core.AccessManagement.AccessStatus.Canceled:
                    EasyAccessHelper.AccessToken = null;
                    break;
                case Cyvovo.Core.AccessManagement.AccessStatus.Failed:
                    EasyAccessHelper.AccessToken = null;
                    break;
            }

            await UpdateUI();
        }

        /// <summary>
        /// Swaps the browser out for the message; passing false does not hide a retry button shown
        /// earlier, which stays until a successful load hides it.
        /// </summary>
        private void ShowInfoTextLabel(string text, bool showTryAgainLink = false)
        {
            InfoTextLabel.Text = text;
            InfoTextLabel.Visible = true;
            Browser.Visible = false;

            if (showTryAgainLink)
            {
                TryAgainButton.Visible = true;
            }
        }

        private async System.Threading.Tasks.Task UpdateUI()
        {
            if (m_InsideUpdateUI)
            {
                return;
            }

            m_InsideUpdateUI = true;

            // && binds tighter than ||, so this returns when the form itself is hidden, or when
            // the browser is visible but not yet initialized.
            if ((!Browser.IsBrowserInitialized)
                && Browser.Visible
                || !Visible)  //Not this form 
            {
                m_InsideUpdateUI = false;
                return;
            }

            // Copies the current mode into the bound context so page callbacks see the same choice
            // as this run.
            BoundContext.ShowAllProjects = ShowAllProjects;

            // Set the window title
            if (ShowAllProjects)
            {
                Text = Resources.TilesetPublishingFormTitleVPS;
            }
            else
            {
                Text = Resources.TilesetPublishingFormTitleEA;
            }

            Progress.Visible = true;

            // Signed in?
            if (!ApplicationBase.AccessManager.IsSignedIn)
            {
                ShowInfoTextLabel(Resources.SignInInfoText);
                Progress.Visible = false;
                m_InsideUpdateUI = false;
                return;
            }

            // Valid Immediate Project?
            CurrentQuadriModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;

            if (CurrentQuadriModel == null)
            {
                ShowInfoTextLabel(Resources.ActiveModelInfoText);
                Progress.Visible = false;
                m_InsideUpdateUI = false;
                return;
            }
            
            // Get Easy Access Project, if connected to "Easy Access"
            EasyAccessProject eaProject = null;
            // Only in project mode is the model's linked project looked up; a failure offers a
            // retry, and no linked project shows the project message with a retry.
            if (!ShowAllProjects)
            {
                try
                {
                    eaProject = await EasyAccessHelper.GetEasyAccessProject(CurrentQuadriModel);
                    EasyAccessHelper.Project = eaProject;
                }
                catch (Exception ex)
                {
                    m_Log.Error("Topics: Unable to get Easy Access Projects", ex);
                    ShowInfoTextLabel(Resources.OfflineInfoText, true);
                    Progress.Visible = false;
                    m_InsideUpdateUI = false;
                    return;
                }

                if (eaProject == null)
                {
                    ShowInfoTextLabel(Resources.ProjectInfoText, true);
                    Progress.Visible = false;
                    m_InsideUpdateUI = false;
                    return;
                }
            }
            
            // Get the Access Token, if not already present
            if (string.IsNullOrEmpty(EasyAccessHelper.AccessToken) && ApplicationBase.AccessManager.IsSignedIn)
            {
                try
                {
                    EasyAccessHelper.AccessToken = await EasyAccessHelper.GetAccessToken(null, null, ApplicationBase.AccessManager.CurrentSession.Id_token);
                }
                catch (Exception ex)
                {
                    m_Log.Error("Topics: Unable to get an Access Token", ex);
                    ShowInfoTextLabel(Resources.OfflineInfoText, true);
                    Progress.Visible = false;
                    m_InsideUpdateUI = false;
                    return;
                }
            }

            // Must have an Access Token to continue (is empty if not)
            if (string.IsNullOrEmpty(EasyAccessHelper.AccessToken))
            {
                ShowInfoTextLabel(Resources.AccessInfoText, false);
                Progress.Visible = false;
                m_InsideUpdateUI = false;
                return;
            }

            try
            {
                var server = new QuadriMapServiceAPIProxy("https://mapservice.example/");

                // Fetched on every run and stored on the shared helper.
                EasyAccessHelper.StorageInformation = await server.GetStorageInformation(EasyAccessHelper.AccessToken);
            }
            catch (EasyAccessAPIException ex)
            {
                ShowInfoTextLabel(Resources.NoStorageInformationText, false);
                m_Log.Error("Tileset Publisher: unable to get storage information", ex);
                Progress.Visible = false;
                m_InsideUpdateUI = false;
                return;
            }

            String newUrl = String.Empty;
            
            // Get url to show. Either logged into Easy Access and an Easy Access project is opened or showing VPS’
            if (ShowAllProjects)
            {
                // The token travels as a query parameter, so the page receives it directly from
                // the URL.
                newUrl = $"{BaseUrl}/quadri/MapPublisher?&token={EasyAccessHelper.AccessToken}";
            }
            else
            {
                // eaProject is not null here, because in project mode a null project returned
                // earlier; for example, project Id 42 puts 42 into the path and its name goes into
                // the projectName parameter.
                newUrl = $@"{BaseUrl}/quadri/Project/{@eaProject.Id}/MapPublisher?noChrome=true&token={EasyAccessHelper.AccessToken}&projectName={@eaProject.Name}";
            }

            // The page loads asynchronously; the message label and retry button are hidden at once
            // rather than waiting for load completion.
            Browser.Load(newUrl);
            InfoTextLabel.Visible = false;
            TryAgainButton.Visible = false;
            Browser.Visible = true;

            // Keeps the progress bar visible and the reentry guard set for 1.5 seconds after the
            // load starts, so calls made in that window are ignored.
            await System.Threading.Tasks.Task.Delay(1500);

            Progress.Visible = false;
            m_InsideUpdateUI = false;
        }
        
        /// <summary>
        /// Handles the bound context's Clicked event by writing a line to the console only.
        /// </summary>
        private void BoundContextOnClicked(TilesetPublishingBoundContext topicsBoundContext, EventArgs eventArgs)
        {
            Console.WriteLine("Clicked!");
        }

        /// <summary>
        /// First UpdateUI run happens here, because before the form is shown its Visible check
        /// makes UpdateUI return early.
        /// </summary>
        private async void TilesetPublishingForm_Shown(object sender, EventArgs e)
        {
            await UpdateUI();
        }
    }
}
