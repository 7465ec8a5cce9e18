/*
 * Listens for EasyAccess realtime notifications for the project behind the active server model and
 * turns them into user-log entries. The constructor captures the current dispatcher and subscribes
 * to active-model and access changes. When the active model changes, the project is resolved from
 * the model's server properties through VPSProxy, any old connection is stopped, and a new SignalR
 * hub connection with its handlers is built and started. Access changes set or clear Project and
 * then try to start the connection. Starting needs a signed-in user and a known Project, and it
 * joins the project's update channels with the session id token.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Threading;
using log4net;
using Microsoft.AspNet.SignalR.Client;
using QuadriBIMClientAPI.Model;
using CyvovoWebServices.EasyAccess;
using CyvovoWebServices.VPS;
using CyvovoWebServices.VPS.Models.EasyAccess;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Server.UI;
using Cyvovo.Novapoint.Extensions.EasyAccess.Model;
using Cyvovo.Novapoint.Extensions.EasyAccess.Properties;

namespace Cyvovo.Novapoint.Extensions.EasyAccess
{
    /// <summary>
    /// Class for listening to EasyAccess timeline updates for current active Novapoint Server project.
    /// </summary>
    class TimelineUpdateReceiver
    {
        /// <summary>
        /// m_Log receives diagnostic messages, and m_UserLog receives the entries shown to the user
        /// with clickable actions.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly IUserLog m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set by StopConnection so that the next Closed event skips the disconnect warning;
        /// Connection_Closed resets it.
        /// </summary>
        private bool m_ManualStop;

        private VPSProxy m_VPSProxy;

        // EasyAccess realtime hub to receive updates.
        private const string EARealtimeHubServerURI = "https://realtime.example/signalr";

        /// <summary>
        /// Dispatcher.CurrentDispatcher belongs to the thread running this constructor, and every
        /// hub callback is marshalled to that thread.
        /// </summary>
        public TimelineUpdateReceiver()
        {
            m_VPSProxy = new VPSProxy("");

            UIDispatcher = Dispatcher.CurrentDispatcher;
            InitEventHandlers();
        }

        private void InitEventHandlers()
        {
            ApplicationBase.DataManager.ActiveModelChanged += DataManagerOnActiveModelChanged;
            ApplicationBase.AccessManager.AccessChanged += AccessManager_AccessChanged;
        }

        /// <summary>
        /// CurrentQuadriModel and the active model are compared by reference, so the same model
        /// raising the event again does nothing. An active model that is not a QuadriModel becomes
        /// null through the as cast. The project is resolved before the restart because
        /// StartEARealtimeHubConnection needs Project.
        /// </summary>
        private async void DataManagerOnActiveModelChanged(object sender, EventArgs eventArgs)
        {
            if (CurrentQuadriModel == ApplicationBase.DataManager.ActiveModel)
                return;

            CurrentQuadriModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            await GetAndSetEasyAccessProjectForCurrentQuadriModel();

            // Stopping first sets m_ManualStop, so closing the old connection logs no disconnect
            // warning, and its handlers are dropped with it.
            StopConnection();
            InitEARealtimeHub();
            await StartEARealtimeHubConnection();
        }

        private async void AccessManager_AccessChanged(object sender, AccessEventArgs e)
        {
            // Expired, SignOut and Failed clear Project, and Signin resolves it again; any other
            // status leaves it as it is.
            switch (e.AccessResult.Status)
            {
                case AccessStatus.Expired:
                    Project = null;
                    break;
                case AccessStatus.Signin:
                    await GetAndSetEasyAccessProjectForCurrentQuadriModel();
                    break;
                case AccessStatus.SignOut:
                    Project = null;
                    break;
                case AccessStatus.Failed:
                    Project = null;
                    break;
            }
            // With Project null this returns false without touching the connection.
            await StartEARealtimeHubConnection();
        }

        private async Task GetAndSetEasyAccessProjectForCurrentQuadriModel()
        {
            // When the model is not from the server or nobody is signed in, Project keeps its
            // previous value rather than being cleared.
            if (CurrentQuadriModel != null && CurrentQuadriModel.IsFromServer() && ApplicationBase.AccessManager.IsSignedIn)
            {
                try
                {
                    // The properties file name is the model name plus ".Server.xml"; when there is
                    // no result, Project is cleared.
                    var p = Utilities.ReadServerPropertiesFromFile(Utilities.GetQuadriModelNameFromQuadriModel(CurrentQuadriModel) + ".Server.xml");
                    if (p == null)
                    {
                        Project = null;
                        return;
                    }
                    string modelGuid = p.ModelGuid;
                    // ProjectId is formatted with the invariant culture, so the text sent to VPS
                    // does not depend on the user's locale.
                    string projectId = p.ProjectId.ToString(CultureInfo.InvariantCulture);
                    Project = await m_VPSProxy.GetEasyAccessProject(modelGuid, projectId, null, "");
                }
                catch (Exception ex)
                {
                    // Any failure is logged and clears Project, which keeps the hub connection
                    // from starting.
                    m_Log.Error("Unable to get a valid EA Project", ex);
                    Project = null;
                }
            }
        }

        private void InitEARealtimeHub()
        {
            // A fresh HubConnection is created on each model change; the second argument is sent
            // as the connection query string.
            Connection = new HubConnection(EARealtimeHubServerURI, "X-Key=YOUR_API_KEY");
            Connection.Closed += Connection_Closed;
            Connection.Reconnected += Connection_Reconnected;
            // The hub name and the event names below must match the server hub exactly.
            HubProxy = Connection.CreateHubProxy("easyAccessUpdatesHub");

            // Handlers are registered here, before StartEARealtimeHubConnection calls Start, so no
            // early message arrives without a handler.
            HubProxy.On(
                "TimelineUpdate",
                (ItemDTO eaProject, EasyAccess_DAL.Models.TimelineUpdate timelineUpdate) =>
                {
                    // Invoke is synchronous, so the hub callback waits until the UI thread has
                    // written the log entry.
                    UIDispatcher.Invoke(() => {
                        string logText = String.Format(
                            Resources.TimelineUpdateMessage,
                            timelineUpdate.UserFullName,
                            timelineUpdate.TaskUpdatesCount,
                            timelineUpdate.FeatureUpdatesCount,
                            timelineUpdate.Description);
                        UserLogItem userlogitem = new UserLogItem(int.MaxValue, logText);
                        userlogitem.DetailedText = Resources.TimelineUpdateDetailedText;
                        // Item carries the target URL, which is null when Project is null. The
                        // action turns its argument into a string for UserLogCallback.
                        userlogitem.Item = CreateEasyAccessUrl(Project, EasyAccessUrlType.Dashboard);
                        userlogitem.ActionObject = new Action<object>((url) => UserLogCallback(url.ToString()));
                        userlogitem.ActionName = Resources.OpenDashboardActionName;
                        m_UserLog.Info(userlogitem);
                        m_Log.Info(logText);
                    });
                });

            HubProxy.On(
                "PresentationUpdateNew",
                (EasyAccess_DAL.Models.Presentation presentation) =>
                {
                    UIDispatcher.Invoke(() => {
                        string logText = String.Format(
                            Resources.PresentationUpdateNewMessage,
                            presentation.PublisherName,
                            presentation.Name);
                        UserLogItem userlogitem = new UserLogItem(int.MaxValue, logText);
                        userlogitem.Item = CreateEasyAccessUrl(Project, EasyAccessUrlType.Presentation, presentation);
                        userlogitem.ActionObject = new Action<object>((url) => UserLogCallback(url.ToString()));
                        userlogitem.ActionName = Resources.OpenPresentationActionName;
                        m_UserLog.Info(userlogitem);
                        m_Log.Info(logText);
                    });
                });

            HubProxy.On(
                "PresentationUpdateUpdated",
                (EasyAccess_DAL.Models.Presentation presentation) =>
                {
                    UIDispatcher.Invoke(() => {
                        string logText = String.Format(
                            Resources.PresentationUpdateUpdatedMessage,
                            presentation.PublisherName,
                            presentation.Name);
                        UserLogItem userlogitem = new UserLogItem(int.MaxValue, logText);
                        userlogitem.Item = CreateEasyAccessUrl(Project, EasyAccessUrlType.Presentation, presentation);
                        userlogitem.ActionObject = new Action<object>((url) => UserLogCallback(url.ToString()));
                        userlogitem.ActionName = Resources.OpenPresentationActionName;
                        m_UserLog.Info(userlogitem);
                        m_Log.Info(logText);
                    });
                });

            HubProxy.On(
                "PresentationUpdateDeleted",
                (EasyAccess_DAL.Models.Presentation presentation, string username) =>
                {
                    UIDispatcher.Invoke(() => {
                        string logText = String.Format(
                            Resources.PresentationUpdateDeletedMessage,
                            presentation.PublisherName,
                            presentation.Name);
                        UserLogItem userlogitem = new UserLogItem(int.MaxValue, logText);
                        // A deletion entry links to the project's presentations list, because the
                        // deleted presentation has no page to open.
                        userlogitem.Item = CreateEasyAccessUrl(Project, EasyAccessUrlType.Presentations);
                        userlogitem.ActionObject = new Action<object>((url) => UserLogCallback(url.ToString()));
                        userlogitem.ActionName = Resources.GoToPresentationsActionName;
                        m_UserLog.Info(userlogitem);
                        m_Log.Info(logText);
                    });
                });

            HubProxy.On(
                "MapUpdate",
                (EasyAccess_DAL.Models.Map map) =>
                {
                    UIDispatcher.Invoke(() => {
                        // Only maps with Status "FINISHED" produce an entry; other map updates are
                        // dropped silently.
                        if (map.Status == "FINISHED")
                        {
                            string logText = String.Format(
                                Resources.MapUpdateFinishedMessage,
                                map.PublisherName,
                                map.Name);
                            UserLogItem userlogitem = new UserLogItem(int.MaxValue, logText);
                            userlogitem.Item = CreateEasyAccessUrl(Project, EasyAccessUrlType.Map, null, map);
                            userlogitem.ActionObject = new Action<object>((url) => UserLogCallback(url.ToString()));
                            userlogitem.ActionName = Resources.OpenMapActionName;
                            m_UserLog.Info(userlogitem);
                            m_Log.Info(logText);
                        }
                    });
                });
        }

        /// <summary>
        /// Returns null without a project. presentation and map are read only for their own URL
        /// types, and a missing one leaves an empty id. For example, project ID 42 with Map and a
        /// map Id of 7 gives the project's Maps page with mapId=7.
        /// </summary>
        private string CreateEasyAccessUrl(ItemDTO project, EasyAccessUrlType urlType, EasyAccess_DAL.Models.Presentation presentation = null, EasyAccess_DAL.Models.Map map = null)
        {
            if (project == null)
            {
                return null;
            }

            switch (urlType)
            {
                case EasyAccessUrlType.Presentations:
                    return $"http://web-portal.example/portal/Project/{project.ID}/Presentations";
                case EasyAccessUrlType.Presentation:
                    return $"http://web-portal.example/portal/Project/{project.ID}/Presentations#/list/presentations/{presentation?.Id}";
                case EasyAccessUrlType.Map:
                    return $"http://web-portal.example/portal/Project/{project.ID}/Maps?mapId={map?.Id}";
                case EasyAccessUrlType.Dashboard:
                    return $"http://web-portal.example/portal/Project/{project.ID}/";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Null or empty URLs are ignored; otherwise the URL is handed to Process.Start, which
        /// opens it outside the application.
        /// </summary>
        private void UserLogCallback(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            Process.Start(url);
        }

        /// <summary>
        /// Returns true only after Start and the channel join both succeed. It returns false when
        /// nobody is signed in, when there is no project, or when an exception occurs; exceptions
        /// are logged as warnings, not shown to the user.
        /// </summary>
        private async Task<bool> StartEARealtimeHubConnection()
        {
            if (ApplicationBase.AccessManager.IsSignedIn && Project != null)
            {
                try
                {
                    await Connection.Start();
                    // The join sends the current id token and project ID, so the server decides
                    // which project's updates this client receives.
                    await HubProxy.Invoke("JoinProjectUpdateChannelsWithIdToken", ApplicationBase.AccessManager.CurrentSession.Id_token, Project.ID);
                }
                catch (Exception ex)
                {
                    string errorText = Resources.ErrorConnectingMessage;
                    m_Log.Warn(errorText, ex);
                    return false;
                }

                // Project is checked again because the access-change handler can clear it while
                // the awaits above are pending.
                if (Project != null)
                {
                    string connectText = String.Format(Resources.ConnectedMessage, Project.Name);
                    m_Log.Info(connectText);
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Closed fires both for manual stops and for dropped connections; only a drop logs the
        /// warning.
        /// </summary>
        private void Connection_Closed()
        {
            if (m_ManualStop)
            {
                m_ManualStop = false;
                return;
            }
            string disconnectText = Resources.DisconnectedMessage;
            m_Log.Warn(disconnectText);
        }

        /// <summary>
        /// A reconnect message goes to both logs only while a project is known.
        /// </summary>
        private void Connection_Reconnected()
        {
            if (Project != null)
            {
                string reconnectText = String.Format(Resources.AutomaticallyReconnectedMessage, Project.Name);
                m_UserLog.Info(reconnectText);
                m_Log.Info(reconnectText);
            }
        }

        /// <summary>
        /// After Stop and Dispose, Connection still refers to the disposed object until
        /// InitEARealtimeHub replaces it.
        /// </summary>
        public void StopConnection()
        {
            if (Connection != null)
            {
                m_ManualStop = true;
                Connection.Stop();
                Connection.Dispose();
            }
        }

        // VPS project representing current Novapoint server project, corresponding to the same project in EasyAccess.
        private ItemDTO Project { get; set; }
        /// <summary>
        /// Static, so each new receiver replaces the dispatcher used by the callbacks of every
        /// instance.
        /// </summary>
        private static Dispatcher UIDispatcher { get; set; }
        private QuadriModel CurrentQuadriModel { get; set; }
        private HubConnection Connection { get; set; }
        private IHubProxy HubProxy { get; set; }

        /// <summary>
        /// Chooses which portal page CreateEasyAccessUrl builds a URL for.
        /// </summary>
        private enum EasyAccessUrlType
        {
            Presentation = 0,
            Presentations = 1,
            Map = 2,
            Dashboard = 3,
        }
    }
}
