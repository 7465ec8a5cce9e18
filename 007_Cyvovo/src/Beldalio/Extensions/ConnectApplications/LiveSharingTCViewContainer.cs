/*
 * Hosts a Chromium browser in a view and connects it to the workspace API, so the page at the live
 * sharing URL can call back into the application. Opening the view, or a change of active model or
 * binder while the view is open, runs InitWapi. InitWapi first makes sure the browser exists, then
 * reads the project id and access token. On the first call it builds the client, the shared
 * settings and all API objects; on later calls it only updates project and token on the existing
 * settings. The page is then loaded and shown. Every API object holds the same settings object, so
 * later changes to it reach all of them.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Threading;
using CefSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Brimeto.Connect.WorkspaceApi;
using Brimeto.Connect.WorkspaceApi.APIs;
using Brimeto.Connect.WorkspaceApi.CEF;
using Brimeto.Connect.WorkspaceApi.Models;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.ConnectApplications;
using Avatars = Cyvovo.Novapoint.Extensions.ConnectApplications.Avatars;
using BeldalioConfiguration = Cyvovo.Novapoint.Core.NovapointConfiguration;
using log4net;
using Size = System.Drawing.Size;

namespace Cyvovo.Beldalio.Extensions.ConnectApplications
{
	using Beldalio = Cyvovo.Novapoint.Novapoint;

	public class LiveSharingTCViewContainer : UiViewBase
	{
		#region fields

		/// <summary>
		/// Handler given to the workspace API client; it logs the exceptions the client reports.
		/// </summary>
		private ExceptionHandler ExceptionHandler { get; } = new ExceptionHandler();

		private static readonly ILog m_Log = LogManager.GetLogger(typeof(LiveSharingTCViewContainer));

		#endregion

		#region constructors
		public LiveSharingTCViewContainer()
		{
			IsBrowserInitialized = false;
			InitEventHandlers();
		}
		#endregion

		#region overrides

		/// <summary>
		/// OnOpen passes true, so opening the view always builds the browser; calls from model
		/// changes pass false and build it only if the ribbon button is checked.
		/// IsBrowserInitialized stops the browser from being built twice.
		/// </summary>
		private void Initialize(bool whenOpening)
		{
			if (!IsBrowserInitialized && (RibbonButtonChecked | whenOpening))
			{
				// The calling thread's dispatcher is stored in a static property shared by all
				// instances; WriteToLog later posts log writes to it.
				UiDispatcher = Dispatcher.CurrentDispatcher;
				InitBrowser();
				InitHelpers();
				IsBrowserInitialized = true;
			}
		}

		/// <summary>
		/// False when the ribbon button is not found or is not checked.
		/// </summary>
		private bool RibbonButtonChecked
		{
			get
			{
				const string liveSharingTCButtonId = "LiveSharingTCButtonId";
				var button = (UiRibbonChunkItem)
					ApplicationBase.Instance.UI.RibbonManager.FindRibbonItem("HomeRibbonTab", "ServerModelActions", liveSharingTCButtonId);
				if (button == null)
					return false;
				if (button != null
					&& button.Checked != true)
					return false;
				return true;
			}
		}

		protected override void OnOpen(FormOpenEventArgs e)
		{
			base.OnOpen(e);
			Initialize(true);
			InitWapi();
		}

		private void InitHelpers()
		{
			;
		}

		#endregion

		#region private methods

		private void InitBrowser()
		{
			var devToolsButton = new Button()
			{
				Text = "Dev Tools",
				Width = 40,
				AutoSize = true,
				Dock = DockStyle.Bottom
			};
			devToolsButton.Click += devToolsButton_Click;
			Controls.Add(devToolsButton);

			var testButton = new Button()
			{
				Text = "Test",
				Width = 40,
				AutoSize = true,
				Dock = DockStyle.Bottom
			};
			testButton.Click += testButton_Click;
			Controls.Add(testButton);

			// CefSharp can be initialised only once per process, so the log file, severity, user
			// agent and proxy come from the first view that reaches this point.
			if (!Cef.IsInitialized)
			{
				var logFilePath = Path.Combine(ApplicationBase.Instance.Configuration.ApplicationLogPath, "Beldalio.CEF.log");
				var settings = new CefSharp.WinForms.CefSettings()
				{
					LogFile = logFilePath,
					LogSeverity = CefSharp.LogSeverity.Info,
					UserAgent = "Mozilla/5.0 (Windows NT 6.2; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/69.0.3497.81 Safari/537.36 Beldalio/21.2"
				};

				// Only when the setting equals 2 are the configured proxy name and port passed to
				// Chromium as a proxy-server argument in name:port form.
				if (BeldalioConfiguration.ProxySetting == 2)
				{
					var proxyName = BeldalioConfiguration.ProxyName;
					var proxyPort = BeldalioConfiguration.ProxyPort;
					settings.CefCommandLineArgs.Add("proxy-server", $"{proxyName}:{proxyPort}");
				}
				Cef.Initialize(settings);

			}

			if (string.IsNullOrEmpty(this.BaseUrl))
			{
				this.BaseUrl = GetExtensionUrl();
			}

			// Created with no address and hidden; InitWapi loads BaseUrl and shows the browser
			// once a project and token are known.
			Browser = new CefSharp.WinForms.ChromiumWebBrowser("", null)
			{
				Dock = DockStyle.Fill,
				Visible = false
			};
			Controls.Add(Browser);

			MouseWheel += (s, e) =>
			{
				// wheel on host form acts to webbrowser instead
				// http://stackoverflow.com/questions/7232574/how-to-pass-mouse-wheel-events-from-form-to-webbrowser-ctlr-in-c-sharp
				if (Browser != null)
					Browser.Focus();
			};
		}

		private void devToolsButton_Click(object sender, EventArgs e)
		{
			Browser.ShowDevTools();
		}

		private void testButton_Click(object sender, EventArgs e)
		{
			// Does nothing until InitWapi has created the client.
			if (WorkspaceApiClient == null)
				return;

			var avatarManager = new Avatars.AvatarManager();
			avatarManager.AddAvatar(new Avatars.Avatar()
			{
				Id = "00172dbb-7a88-4c66-af5c-5bd810fff1ea_abf92ac9-31a7-436b-8b80-86aaa274d857",
				Name = "Test User",
				Position = new Vector3() { X = 287507.124393373, Y = 68864.2670936434, Z = 30.6633491955284 }
			});
		}

		private void InitEventHandlers()
		{
			ApplicationBase.DataManager.ActiveModelChanged += DataManagerOnActiveModelChanged;
		}

		/// <summary>
		/// Runs on every active model change but acts only when the current binder differs. The old
		/// binder's handler is removed first, so a binder never holds two subscriptions, and the
		/// page reloads if the view is open.
		/// </summary>
		private void DataManagerOnActiveModelChanged(object sender, EventArgs e)
		{
			if (this.Binder == Beldalio.CurrentBinder)
				return;

			if (this.Binder != null)
			{
				this.Binder.ActiveModelChanged -= this.Binder_ActiveModelChanged;
			}

			this.Binder = Beldalio.CurrentBinder;

			if (this.Binder != null)
			{
				this.Binder.ActiveModelChanged += this.Binder_ActiveModelChanged;
				if (IsOpen)
					InitWapi();
			}
		}

		private void Binder_ActiveModelChanged(object sender, EventArgs e)
		{
			if (IsOpen)
				InitWapi();
		}

		private void InitWapi()
		{
			Initialize(false);
			if (Browser == null)
				return;
			// Returns early when the browser is visible but its page engine is not initialised
			// yet.
			if (!Browser.IsBrowserInitialized && Browser.Visible)
				return;

			string message;
			var parameters = BrimetoConnectParameters.GetParameters(m_Log, out message);

			// Stops without loading anything when no parameters come back and a message is set.
			if (parameters == null && !string.IsNullOrEmpty(message))
			{
				return;
			}

			// Also stops when project id and access token both match the current settings, so a
			// model change within the same project does not reload the page.
			if (parameters == null
				|| (this.WorkspaceApiSettings?.ProjectId == parameters.ProjectId
					&& this.WorkspaceApiSettings?.AccessToken == parameters.AccessToken))
				return;

			m_Log.Debug("AccessToken: " + (string.IsNullOrEmpty(parameters.AccessToken) ? "<none>" : "<hidden>"));
			m_Log.Debug("ProjectId: " + parameters.ProjectId);

			if (WorkspaceApiClient == null)
			{
				// On the first successful call the client is created and the browser window
				// registered with it. One settings object is then built and shared with every API
				// object.
				WorkspaceApiClient = new WorkspaceAPIClientCEF() { ExceptionHandler = ExceptionHandler };

				WorkspaceApiClient.EventLogger += WriteToLog;

				WorkspaceApiClient.AddWindow(Browser);

				this.WorkspaceApiSettings = new WorkspaceApiSettings()
				{
					ProjectId = parameters.ProjectId,
					AccessToken = parameters.AccessToken,
					UiControl = this,
					WorkspaceApiClient = WorkspaceApiClient,
					IsLiveSharingDemo = true
				};
				// The viewer API and the view API share this topics object.
				var bcfTopics = new ViewSupportBcfTopics(WorkspaceApiSettings);
				var viewerSupportApi = new ViewerApi(WorkspaceApiSettings, bcfTopics);
				WorkspaceApiSettings.ViewerApi = viewerSupportApi;

				IDataTableApi dataTable = new DataTableApi();
				IExtensionApi extension = new ExtensionApi(WorkspaceApiSettings);
				IMarkupApi markup = new MarkupApi();
				IProjectApi project = new ProjectApi(WorkspaceApiSettings);
				IPropertyPanelApi propertyPanel = new PropertyPanelApi(WorkspaceApiSettings);
				IUserApi user = new UserApi(WorkspaceApiSettings);
				IViewApi viewApi = new ViewApi(WorkspaceApiSettings, bcfTopics);

				// manually construct API object and give it to WorkspaceApiClient
				WorkspaceApiClient.Api = new Brimeto.Connect.WorkspaceApi.APIs.WorkspaceAPI
				{
					DataTable = dataTable,
					Extension = extension,
					Markup = markup,
					Project = project,
					PropertyPanel = propertyPanel,
					User = user,
					View = viewApi,
					Viewer = viewerSupportApi
				};
			}
			else
			{
				// Later calls only change project and token on the shared settings. Existing API
				// objects, such as the extension API's permission answer, see the new values.
				this.WorkspaceApiSettings.ProjectId = parameters.ProjectId;
				this.WorkspaceApiSettings.AccessToken = parameters.AccessToken;
			}

			// Reading Handle makes WinForms create the browser's window handle, if it does not
			// exist yet, before the page is loaded.
			var handle = this.Browser.Handle;
			Browser.Load(BaseUrl);
			Browser.Visible = true;
		}

		private void WriteToLog(object sender, WorkspaceEventLog message)
		{
			// Client messages are logged only when developer info is on and a UI dispatcher has
			// been captured.
			if (Beldalio.ShowDeveloperInfo == false)
				return;

			if (UiDispatcher == null)
				return;

			UiDispatcher.Invoke(() =>
			{
				m_Log.Info($"[{message.SourceUri}]: {message.MessageJson}\n\n");

			});
		}
		#endregion

		#region members

		private WorkspaceAPIClientCEF WorkspaceApiClient { get; set; }

		private CefSharp.WinForms.ChromiumWebBrowser Browser { get; set; }

		private static Dispatcher UiDispatcher { get; set; }

		private string BaseUrl { get; set; }

		private Label InfoTextLabel { get; set; }

		private WorkspaceApiSettings WorkspaceApiSettings { get; set; }

		private ProgressBar Progress { get; set; }

		private Cyvovo.Core.Model.ModelSet Binder { get; set; }

		private bool IsBrowserInitialized { get; set; }

		#endregion

		#region protected methods

		protected override void Dispose(bool disposing)
		{
			// Unregisters the browser from the client before the references are dropped. Any error
			// is logged so that base.Dispose still runs.
			try
			{
				IsBrowserInitialized = false;
				Controls?.Clear();
				if (WorkspaceApiClient != null)
				{
					WorkspaceApiClient.RemoveWindow(Browser);
				}

				if (Browser != null)
				{
					Browser = null;
					WorkspaceApiClient = null;
					WorkspaceApiSettings = null;
				}
			}
			catch (Exception ex)
			{
				m_Log.Error(ex);
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Public override methods

		/// <summary>
		/// Opens only when the active model is a QuadriModel whose category is not Legacy.
		/// </summary>
		public override bool CanOpen()
		{
			var mod = ApplicationBase.DataManager.ActiveModel as QuadriModel;
			if (mod == null)
				return false;
			if (mod.Category == QuadriModelCategory.Legacy)
				return false;
			return true;
		}

		public override bool IsVisible()
		{
			// Visibility follows the live sharing feature toggle.
			return ApplicationBase.Instance.Environment.FeatureToggles.EnableLiveSharing;
		}

		public override bool ShownInHomeTab => true;

		#endregion

		private string GetExtensionUrl()
		{
			return Beldalio.Instance.Environment.EnvironmentInfo.LiveSharingUrl;
		}
	}
}
