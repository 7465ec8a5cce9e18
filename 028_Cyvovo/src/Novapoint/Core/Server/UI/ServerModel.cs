using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using log4net;
using QuadriBIMClientAPI.Model;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// A model (model schema) on a server, reached through a server connection file. The program has one session
    /// with the servers, so logging on to one model ends the session of any other.
    /// </summary>
    public class ServerModel
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(ServerModel));

        private readonly List<ServerProjectModel> m_ServerProjects = new List<ServerProjectModel>();
        private readonly List<ServerProjectTaskType> m_FileExportProjects = new List<ServerProjectTaskType>();
        private ServerProjectInfoModel m_Info = ServerProjectInfoModel.Empty;
        private ServerProjectModel m_ActiveProject;
        private bool m_IsLoggedOn;
        private bool m_ProjectTreeDownloaded;
        private string m_SchemaName = string.Empty;

        /// <param name="fileProperty">The server connection file.</param>
        public ServerModel(Utilities.FileProperties fileProperty)
        {
            FileProperty = fileProperty;
            ServerProperties = Utilities.ReadServerPropertiesFromFile(fileProperty.FullFileName) ?? new ServerProperties();
            ModelName = string.Empty;
            ModelSchemaComments = string.Empty;
            ModelSchemaIsAvailable = true;
            RecentlyUsedUserName = string.Empty;
            RecentlyUsedPassword = string.Empty;
        }

        public Utilities.FileProperties FileProperty { get; private set; }

        /// <summary>
        /// The server's address and account, as the connection file holds them, for the model's schema.
        /// </summary>
        public ServerProperties ServerProperties { get; private set; }

        /// <summary>
        /// The server connection the model was listed by; null for a model of a workset's server.
        /// </summary>
        public ServerEntity ServerEntity { get; internal set; }

        public string ServerName => ServerProperties.ServerName;

        /// <summary>
        /// The model schema on the server; empty until the server's schemas are known.
        /// </summary>
        public string SchemaName
        {
            get { return m_SchemaName; }
            set
            {
                m_SchemaName = value ?? string.Empty;
                ServerProperties.ModelSchemaName = m_SchemaName;
            }
        }

        /// <summary>
        /// The name the schema's model is shown with.
        /// </summary>
        public string ModelName { get; set; }

        public string ModelSchemaComments { get; private set; }

        /// <summary>
        /// False when the server, at the last log on, no longer held the schema.
        /// </summary>
        public bool ModelSchemaIsAvailable { get; private set; }

        public bool IsLoggedOn => m_IsLoggedOn && ServerManagerFactory.Instance().isConnected(ServerProperties);

        public bool HasBeenLoggedOnSuccessfullyInThisSession { get; private set; }

        public string RecentlyUsedUserName { get; private set; }

        public string RecentlyUsedPassword { get; private set; }

        /// <summary>
        /// The server's projects of the model, read from the server at the first use after log on.
        /// </summary>
        public ReadOnlyCollection<ServerProjectModel> ServerProjects
        {
            get
            {
                if (!m_ProjectTreeDownloaded && IsLoggedOn)
                {
                    DownloadProjectTree();
                }
                return m_ServerProjects.AsReadOnly();
            }
        }

        /// <summary>
        /// The model's projects that are file exports, not kept on the server.
        /// </summary>
        public IList<ServerProjectTaskType> FileExportProjects => m_FileExportProjects.AsReadOnly();

        /// <summary>
        /// Why no projects are listed (e.g. not logged on); <see cref="ServerProjectInfoModel.Empty"/> when they are.
        /// </summary>
        public ServerProjectInfoModel Info
        {
            get { return m_Info; }
            private set
            {
                if (value != m_Info)
                {
                    var oldInfo = m_Info;
                    m_Info = value;
                    InfoChanged?.Invoke(this, new ServerInfoEventArgs(oldInfo, value));
                }
            }
        }

        /// <summary>
        /// The project worked in; the one project marked active.
        /// </summary>
        public ServerProjectModel ActiveProject
        {
            get { return m_ActiveProject; }
            set
            {
                if (m_ActiveProject != null)
                {
                    m_ActiveProject.IsActive = false;
                }
                m_ActiveProject = value;
                if (m_ActiveProject != null)
                {
                    m_ActiveProject.IsActive = true;
                }
                NotifyChanged();
            }
        }

        public event EventHandler Changed;
        public event EventHandler<ServerInfoEventArgs> InfoChanged;
        public event EventHandler TaskTreeChanging;
        public event EventHandler TaskTreeChanged;
        public event EventHandler FileExportProjectsChanging;
        public event EventHandler FileExportProjectsChanged;
        public event EventHandler<LocalProjectEventArgs> LocalProjectAdded;
        public event EventHandler<LocalProjectEventArgs> LocalProjectRemoved;

        /// <summary>
        /// Keeps the user name and password a later <see cref="LogOn()"/> logs on with.
        /// </summary>
        public void PrepareForLogOn(string userName, string password)
        {
            RecentlyUsedUserName = userName ?? string.Empty;
            RecentlyUsedPassword = password ?? string.Empty;
        }

        /// <summary>
        /// Logs on with the user name and password last used, or, without them, with those the log on dialog asks
        /// for (the ones remembered for the server when no dialogs are shown). False when the server refuses or the
        /// dialog is cancelled.
        /// </summary>
        public bool LogOn()
        {
            if (IsLoggedOn)
            {
                return true;
            }
            if (RecentlyUsedUserName != string.Empty && LogOn(RecentlyUsedUserName, RecentlyUsedPassword))
            {
                return true;
            }

            var loginForm = new NovapointLoginForm
            {
                UserName = ServerProperties.UserName,
                ServerName = ServerProperties.ServerName,
                ServerPort = ServerProperties.Port,
                ServerQMMWeb = ServerProperties.QMMName,
                ServerUseSSL = ServerProperties.UseSSL,
                ExtraTitleText = ModelName,
            };
            if (!Novapoint.ShowForm)
            {
                loginForm.InitUidAndPwd();
                return LogOn(loginForm.UserName, loginForm.Password);
            }
            while (loginForm.ShowDialog(ApplicationBaseMainForm()) == DialogResult.OK)
            {
                if (LogOn(loginForm.UserName, loginForm.Password))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Logs on to the server's model schema; false when the server refuses the user. Ends the session of any
        /// other model.
        /// </summary>
        public bool LogOn(string userName, string password)
        {
            ServerManager serverManager = ServerManagerFactory.Instance();
            serverManager.logout();
            if (!serverManager.connect(userName, password, ServerProperties))
            {
                m_Log.WarnFormat("The server {0} refused the user {1}", ServerName, userName);
                return false;
            }

            m_IsLoggedOn = true;
            HasBeenLoggedOnSuccessfullyInThisSession = true;
            PrepareForLogOn(userName, password);
            if (SchemaName != string.Empty)
            {
                Dictionary<string, ModelSchemaInfo> schemas = serverManager.getModelSchemaInfos() ?? new Dictionary<string, ModelSchemaInfo>();
                ModelSchemaIsAvailable = schemas.ContainsKey(SchemaName);
                if (ModelSchemaIsAvailable)
                {
                    ModelSchemaComments = schemas[SchemaName].Comments;
                }
            }
            Info = ServerProjectInfoModel.Empty;
            NotifyChanged();
            return true;
        }

        /// <summary>
        /// Logs on again with the user name and password last used, when logged on before but not now.
        /// </summary>
        public void RetryLoginForCurrentSession()
        {
            if (!IsLoggedOn && HasBeenLoggedOnSuccessfullyInThisSession && RecentlyUsedUserName != string.Empty)
            {
                LogOn(RecentlyUsedUserName, RecentlyUsedPassword);
            }
        }

        /// <summary>
        /// Ends the model's session and drops its project list.
        /// </summary>
        /// <param name="forgetCredentials">Whether the user name and password last used are forgotten too.</param>
        public void LogOff(bool forgetCredentials)
        {
            if (IsLoggedOn)
            {
                ServerManagerFactory.Instance().logout();
            }
            m_IsLoggedOn = false;
            if (forgetCredentials)
            {
                PrepareForLogOn(string.Empty, string.Empty);
            }
            if (m_ProjectTreeDownloaded)
            {
                TaskTreeChanging?.Invoke(this, EventArgs.Empty);
                ClearProjects();
                TaskTreeChanged?.Invoke(this, EventArgs.Empty);
            }
            Info = new ServerProjectInfoModel(Resource1.Logon_ServerNode_NotConnected);
            NotifyChanged();
        }

        /// <summary>
        /// Reads the model's projects from the server in place of those read before.
        /// </summary>
        public void DownloadProjectTree()
        {
            List<ServerProject> projects = ServerManagerFactory.Instance().getProjectList();
            TaskTreeChanging?.Invoke(this, EventArgs.Empty);
            string activeProjectName = m_ActiveProject?.TaskType.Name;
            ClearProjects();
            if (projects != null)
            {
                m_ServerProjects.AddRange(projects.Select(project => new ServerProjectModel(this, project)));
                m_ProjectTreeDownloaded = true;
            }
            m_ActiveProject = m_ServerProjects.FirstOrDefault(project => project.TaskType.Name == activeProjectName);
            if (m_ActiveProject != null)
            {
                m_ActiveProject.IsActive = true;
            }
            TaskTreeChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reads the model's projects from the server, again when <paramref name="refresh"/> or not yet read.
        /// </summary>
        public void Download(bool refresh)
        {
            if (refresh || !m_ProjectTreeDownloaded)
            {
                FileExportProjectsChanging?.Invoke(this, EventArgs.Empty);
                DownloadProjectTree();
                FileExportProjectsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The listed project that stands for the server's project; null when none does.
        /// </summary>
        public ServerProjectModel FindServerModelForProject(ServerProject project)
        {
            return ServerProjects.FirstOrDefault(serverProject => serverProject.IsWrapperForProject(project));
        }

        /// <summary>
        /// A server operation ended well: the status of a failed one is cleared.
        /// </summary>
        public void ServerOperationSuccessful()
        {
            Info = ServerProjectInfoModel.Empty;
        }

        private void ClearProjects()
        {
            foreach (ServerProjectModel project in m_ServerProjects)
            {
                project.RemoveTemporaryDrawingObjects();
            }
            m_ServerProjects.Clear();
            m_ProjectTreeDownloaded = false;
        }

        private void NotifyChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        private static Form ApplicationBaseMainForm()
        {
            return Cyvovo.Core.Application.ApplicationBase.Instance?.MainForm;
        }
    }
}
