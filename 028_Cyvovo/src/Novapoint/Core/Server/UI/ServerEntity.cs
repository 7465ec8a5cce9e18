using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using log4net;
using QuadriBIMClientAPI.Model;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// A server connection: a servers XML file among the server connection files. Logged on, it lists the
    /// server's models (one <see cref="ServerModel"/> a model schema).
    /// </summary>
    public class ServerEntity
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(ServerEntity));

        private readonly Utilities.FileProperties m_FileProperty;
        private readonly ServerProperties m_ServerProperties;
        private List<ServerModel> m_ServerModels = new List<ServerModel>();
        private ServerModelInfo m_Info = ServerModelInfo.Empty;

        /// <param name="fileProperty">The server connection file.</param>
        public ServerEntity(Utilities.FileProperties fileProperty)
        {
            m_FileProperty = fileProperty;
            m_ServerProperties = Utilities.ReadServerPropertiesFromFile(fileProperty.FullFileName) ?? new ServerProperties();
            QuadriAboutText = string.Empty;
        }

        /// <summary>
        /// The connection's name: its file's, without the extension ("Road.Server.xml" gives "Road").
        /// </summary>
        public string Name => m_FileProperty.FileName.Substring(0, m_FileProperty.FileName.Length - QuadriModel.ServerFileExtension.Length);

        public string ServerFileName => m_FileProperty.FullFileName;

        public string ServerName => m_ServerProperties.ServerName;

        public bool IsConnected => ServerManagerFactory.Instance().isConnected(m_ServerProperties);

        /// <summary>
        /// What the server tells of itself; empty until logged on.
        /// </summary>
        public string QuadriAboutText { get; private set; }

        /// <summary>
        /// The server's models, as listed at the last log on.
        /// </summary>
        public IList<ServerModel> ServerModels => m_ServerModels.AsReadOnly();

        /// <summary>
        /// Why no models are listed; <see cref="ServerModelInfo.Empty"/> when they are.
        /// </summary>
        public ServerModelInfo Info
        {
            get { return m_Info; }
            private set
            {
                if (value != m_Info)
                {
                    var oldInfo = m_Info;
                    m_Info = value;
                    InfoChanged?.Invoke(this, new EntityInfoEventArgs(oldInfo, value));
                }
            }
        }

        public event EventHandler<EntityInfoEventArgs> InfoChanged;

        /// <summary>
        /// Raised before the list of models is replaced.
        /// </summary>
        public event EventHandler ServerModelsChanding;

        /// <summary>
        /// Raised after the list of models is replaced.
        /// </summary>
        public event EventHandler ServerModelsChanged;

        /// <summary>
        /// Logs on to the server with the user name and password the log on dialog asks for (those remembered for
        /// the server when no dialogs are shown), and lists the server's models.
        /// </summary>
        /// <param name="onlyAllowAdminUsers">Whether the user must administer the server to list its models.</param>
        /// <param name="forceLogOnDialog">Whether the dialog is shown even when already logged on.</param>
        /// <returns>Cancel when the dialog is cancelled, else OK (<see cref="IsConnected"/> tells whether the
        /// server took the user).</returns>
        public DialogResult LogOn(bool onlyAllowAdminUsers, bool forceLogOnDialog)
        {
            if (IsConnected && !forceLogOnDialog)
            {
                ListServerModels(onlyAllowAdminUsers);
                return DialogResult.OK;
            }

            var loginForm = new NovapointLoginForm
            {
                UserName = m_ServerProperties.UserName,
                ServerName = m_ServerProperties.ServerName,
                ServerPort = m_ServerProperties.Port,
                ServerQMMWeb = m_ServerProperties.QMMName,
                ServerUseSSL = m_ServerProperties.UseSSL,
                ExtraTitleText = Name,
            };
            if (!Novapoint.ShowForm)
            {
                loginForm.InitUidAndPwd();
                LogOn(loginForm.UserName, loginForm.Password, onlyAllowAdminUsers);
                return DialogResult.OK;
            }
            while (loginForm.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance?.MainForm) == DialogResult.OK)
            {
                if (LogOn(loginForm.UserName, loginForm.Password, onlyAllowAdminUsers))
                {
                    return DialogResult.OK;
                }
            }
            return loginForm.DialogResult == DialogResult.Cancel ? DialogResult.Cancel : DialogResult.OK;
        }

        /// <summary>
        /// Ends the session with the server; its models are logged off.
        /// </summary>
        public void LogOff()
        {
            foreach (ServerModel serverModel in m_ServerModels)
            {
                serverModel.LogOff(true);
            }
            if (IsConnected)
            {
                ServerManagerFactory.Instance().logout();
            }
            Info = new ServerModelInfo(Resource1.Logon_ServerNode_NotConnected);
        }

        private bool LogOn(string userName, string password, bool onlyAllowAdminUsers)
        {
            ServerManager serverManager = ServerManagerFactory.Instance();
            serverManager.logout();
            if (!serverManager.connect(userName, password, m_ServerProperties))
            {
                m_Log.WarnFormat("The server {0} refused the user {1}", ServerName, userName);
                return false;
            }
            QuadriAboutText = serverManager.getQuadriInstanceInfo().AboutText;
            ListServerModels(onlyAllowAdminUsers);
            foreach (ServerModel serverModel in m_ServerModels)
            {
                serverModel.PrepareForLogOn(userName, password);
            }
            return true;
        }

        /// <summary>
        /// The server's model schemas, one model each, by model name; with <paramref name="onlyAllowAdminUsers"/>
        /// none unless the user administers the server.
        /// </summary>
        private void ListServerModels(bool onlyAllowAdminUsers)
        {
            ServerManager serverManager = ServerManagerFactory.Instance();
            Dictionary<string, ModelSchemaInfo> schemas = serverManager.getModelSchemaInfos() ?? new Dictionary<string, ModelSchemaInfo>();
            bool allowed = !onlyAllowAdminUsers || serverManager.getQuadriInstanceInfo().UserIsAdministrator;

            ServerModelsChanding?.Invoke(this, EventArgs.Empty);
            m_ServerModels = allowed
                ? schemas.OrderBy(schema => schema.Value.ModelName).Select(schema => new ServerModel(m_FileProperty)
                {
                    SchemaName = schema.Key,
                    ModelName = schema.Value.ModelName,
                    ServerEntity = this,
                }).ToList()
                : new List<ServerModel>();
            ServerModelsChanged?.Invoke(this, EventArgs.Empty);

            Info = m_ServerModels.Count > 0 ? ServerModelInfo.Empty : new ServerModelInfo(Resource1.ModelConnectFormModelUnavailable);
        }
    }
}
