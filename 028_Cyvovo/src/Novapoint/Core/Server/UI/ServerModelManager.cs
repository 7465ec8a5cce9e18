/*
 * Keeps one lazily created registry of server entities and server models, and tracks the active
 * model and the active entity. Every change to either collection is re-raised as this class's own
 * Added or Removed events. Server models are kept in step with the server properties files listed
 * by Utilities: new files get a model, and models whose file is gone are logged off and dropped.
 * ExpandServer turns one logged-on model that has no schema into one model per schema the server
 * reports, picks an active model and logs it on with the remembered credentials.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using QuadriBIMClientAPI.Model;
using Cyvovo.Core.Log;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    public class ServerModelManager
    {
        /// <summary>
        /// Backing field for Instance; it is created on the first read of Instance.
        /// </summary>
        private static ServerModelManager m_Instance;

        private readonly ServerEntityCollection m_ServerEntities;
        private readonly ServerModelCollection m_ServerModels;

        /// <summary>
        /// Cached active model. It may stay null until the getter of ActiveServerModelModel picks a
        /// model that has logged on in this session.
        /// </summary>
        private ServerModel m_ActiveServerModel;
        private ServerEntity m_ActiveServerEntity;

        /// <summary>
        /// Both Changing and Changed are subscribed: a Clear is reported from Changing while the
        /// items are still in the collection, and add, remove and replace are reported from
        /// Changed.
        /// </summary>
        private ServerModelManager()
        {
            m_ServerEntities = new ServerEntityCollection();
            m_ServerEntities.Changed += ServerEntitiesChanged;
            m_ServerEntities.Changing += ServerEntitiesChanging;

            m_ServerModels = new ServerModelCollection();
            m_ServerModels.Changed += ServerModelsChanged;
            m_ServerModels.Changing += ServerModelsChanging;
        }

        /// <summary>
        /// The finalizer runs during garbage collection. It detaches the collection handlers, then
        /// logs off every server model.
        /// </summary>
        ~ServerModelManager()
        {
            m_ServerEntities.Changed -= ServerEntitiesChanged;
            m_ServerEntities.Changing -= ServerEntitiesChanging;

            m_ServerModels.Changed -= ServerModelsChanged;
            m_ServerModels.Changing -= ServerModelsChanging;

            EnsureAllServersAreLoggedOff();
        }

        /// <summary>
        /// Calls the parameterless LogOff on each entity. Unlike EnsureAllServersAreLoggedOff, it
        /// is not called from inside this class.
        /// </summary>
        public void EnsureAllEntitiesAreLoggedOff()
        {
            foreach (ServerEntity serverEntity in m_ServerEntities)
            {
                serverEntity.LogOff();
            }
        }

        /// <summary>
        /// Calls LogOff(true) on every model. ClearServers and the finalizer both rely on it.
        /// </summary>
        public void EnsureAllServersAreLoggedOff()
        {
            foreach (ServerModel serverModel in m_ServerModels)
            {
                serverModel.LogOff(true);
            }
        }

        public static ServerModelManager Instance => m_Instance ?? (m_Instance = new ServerModelManager());

        public ServerEntityCollection ServerEntities => m_ServerEntities;

        public ServerModelCollection ServerModels => m_ServerModels;

        public event System.EventHandler ActiveServerModelChanged;

        public event System.EventHandler ActiveServerEntityChanged;

        /// <summary>
        /// Lazy fallback: when no model is set, the getter caches the first model in collection
        /// order that has logged on successfully in this session. This pick raises no
        /// ActiveServerModelChanged event, and the getter returns null if no model qualifies.
        /// </summary>
        public ServerModel ActiveServerModelModel
        {
            get
            {
                if(m_ActiveServerModel == null)
                {
                    foreach (ServerModel serverModel in m_ServerModels)
                    {
                        if (serverModel.HasBeenLoggedOnSuccessfullyInThisSession)
                        {
                            m_ActiveServerModel = serverModel;
                            break;
                        }
                    }
                }

                return m_ActiveServerModel;
            }
            internal set
            {
                // Reference comparison, so setting the same model again raises no event.
                if (value != m_ActiveServerModel)
                {
                    m_ActiveServerModel = value;
                    OnActiveServerModelChanged();
                }
            }
        }

        private void OnActiveServerModelChanged()
        {
            ActiveServerModelChanged?.Invoke(this, new System.EventArgs());
        }

        /// <summary>
        /// Public, so code outside this class can raise ActiveServerEntityChanged with its own
        /// arguments.
        /// </summary>
        public void OnActiveServerEntityChanged(System.EventArgs e)
        {
            ActiveServerEntityChanged?.Invoke(this, e);
        }

        public ServerEntity ActiveServerEntity
        {
            get { return m_ActiveServerEntity; }

            set
            {
                if (m_ActiveServerEntity != value)
                {
                    m_ActiveServerEntity = value;
                    OnActiveServerEntityChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Clear raises ServerEntityRemoved for each old entity through the Changing handler. Each
        /// Add then raises ServerEntityAdded, so subscribers see a full rebuild.
        /// </summary>
        public void LoadServerEntities()
        {
            m_ServerEntities.Clear();

            foreach (var serverPropertiesFile in Utilities.MakeListOfServerPropertiesFiles())
            {
                m_ServerEntities.Add(new ServerEntity(serverPropertiesFile));
            }
        }

        /// <summary>
        /// Runs in three passes. Example: models A.xml and B.xml exist, and the files on disk are
        /// A.xml and C.xml. Pass one collects [A, B]. Pass two finds A, so the list becomes [B],
        /// and adds a model for C. Pass three logs off and removes B. Names are compared without
        /// ".xml", so all models that share one file are kept or removed together.
        /// </summary>
        public void UpdateServersFromLocalCache()
        {
            var modelNameList = new List<string>();
            foreach (var serverModel in m_ServerModels)
            {
                // Replace strips every ".xml" in the name, not only a trailing one.
                var modelName = serverModel.FileProperty.FileName.Replace(".xml", "");
                if (!modelNameList.Contains(modelName))
                {
                    modelNameList.Add(modelName);
                }
            }

            // add new models; names left in the list afterwards belong to models without a file
            foreach (var serverPropertiesFile in Utilities.MakeListOfServerPropertiesFiles())
            {
                // This lookup compares full paths without regard to case, while the name list
                // compares bare file names.
                var model = FindModelFromFileName(serverPropertiesFile);
                if (model == null)
                {
                    model = new ServerModel(serverPropertiesFile);
                    m_ServerModels.Add(model);
                }
                else
                {
                    var modelName = serverPropertiesFile.FileName.Replace(".xml", "");
                    if (modelNameList.Contains(modelName))
                    {
                        modelNameList.Remove(modelName);
                    }
                }
            }

            // Iterates over a ToList snapshot because the loop removes items from m_ServerModels.
            foreach (var serverModel in m_ServerModels.ToList())
            {
                var modelName = serverModel.FileProperty.FileName.Replace(".xml", "");
                if (modelNameList.Contains(modelName))
                {
                    serverModel.LogOff(true);
                    m_ServerModels.Remove(serverModel);
                }
            }
        }

        /// <summary>
        /// Order: log off first, then clear the active model (raising the change event if one was
        /// set), then Clear, which raises ServerModelRemoved for each model.
        /// </summary>
        public void ClearServers()
        {
            EnsureAllServersAreLoggedOff();
            ActiveServerModelModel = null;
            m_ServerModels.Clear();
        }

        /// <summary>
        /// Returns null for null properties; otherwise it looks the model up by FullFileName.
        /// </summary>
        public ServerModel FindModelFromFileName(Utilities.FileProperties fileProperties)
        {
            if (fileProperties == null)
            {
                return null;
            }

            return FindModelFromFileName(fileProperties.FullFileName);
        }

        /// <summary>
        /// Compares without regard to case and returns the first match in collection order. When
        /// ExpandServer has added several models for one file, the first one wins.
        /// </summary>
        private ServerModel FindModelFromFileName(string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                return null;
            }

            ServerModel foundModel = null;
            foreach (ServerModel serverModel in m_ServerModels)
            {
                if (string.Compare(serverModel.FileProperty.FullFileName, filename, true) == 0)
                {
                    foundModel = serverModel;
                    break;
                }
            }

            return foundModel;
        }

        /// <summary>
        /// Refreshes the models from the local cache first, so a newly present properties file
        /// already has a model. A model is returned only when the file modelName + ".Server.xml"
        /// exists and FindServerPropertiesFileIdx returns a non-negative index.
        /// </summary>
        public ServerModel FindServerForModel(QuadriModel model)
        {
            if (model == null)
            {
                return null;
            }
            UpdateServersFromLocalCache();

            ServerModel serverModel = null;
            var modelName = Utilities.GetQuadriModelNameFromQuadriModel(model);
            if (System.IO.File.Exists($"{modelName}.Server.xml"))
            {
                var serverPropertiesFiles = Utilities.MakeListOfServerPropertiesFiles();
                var fileIdx = Utilities.FindServerPropertiesFileIdx(modelName, serverPropertiesFiles,
                    out var path, out var schemaName);

                Utilities.FileProperties fileProperties = null;
                if (fileIdx >= 0)
                {
                    fileProperties = serverPropertiesFiles[fileIdx];
                    serverModel = FindModelFromFileName(fileProperties);
                    // Overwrites the model's schema name with the one read during the properties
                    // file lookup.
                    serverModel.SchemaName = schemaName;
                }
            }

            return serverModel;
        }

        /// <summary>
        /// Returns false for a null model or when no server is found. Otherwise it retries the
        /// login. Because of ||, QuadriDCMConnect is called only when the server is still not
        /// logged on, and its out value is discarded.
        /// </summary>
        internal bool LogOn(QuadriModel quadriModel)
        {
            if (quadriModel == null)
            {
                return false;
            }

            var serverModel = FindServerForModel(quadriModel);
            var modelName = Utilities.GetQuadriModelNameFromQuadriModel(quadriModel);

            if (serverModel != null)
            {
                serverModel.RetryLoginForCurrentSession();
                return serverModel.IsLoggedOn || ServerUI.QuadriDCMConnect(modelName, out _);
            }

            return false;
        }

        /// <summary>
        /// After the server is found, it is expanded into per-schema models, its project tree is
        /// downloaded, and the project with the workset's ProjectId becomes the active project.
        /// That project is set on the active model, which ExpandServer may have switched to a
        /// different model than serverModel.
        /// </summary>
        internal ServerModel GetServerModel(QuadriModel model)
        {
            if (model == null)
            {
                return null;
            }

            var serverModel = FindServerForModel(model);
            // Fetched before the null check of serverModel, so it is read even when no server is
            // found.
            var serverProperties = Utilities.getWorksetProperties(model);
            if (serverModel != null)
            {
                try
                {
                    ExpandServer(serverModel);

                    serverModel.DownloadProjectTree();
                    var project = (ServerProject)ServerManagerFactory.Instance().taskTypeGet(serverProperties.ProjectId);
                    var serverProject = serverModel.FindServerModelForProject(project);
                    SetActiveProjectOnActiveServer(serverProject);
                }
                catch (ServerAccessException serverAccessException)
                {
                    // A handled exception gives null instead of the server model. An unhandled one
                    // is rethrown with its original stack.
                    if (!ServerOperations.HandleServerAccessException(serverAccessException))
                    {
                        throw;
                    }

                    return null;
                }
            }

            return serverModel;
        }

        /// <summary>
        /// Returns null when serverProperties is null or userName is exactly ""; a null userName
        /// passes this check. It also returns null when the logon fails or a handled
        /// ServerAccessException occurs. With SSO, userName and password are not used.
        /// </summary>
        public Dictionary<string, ModelSchemaInfo> GetModelSchemaInfos(string userName, string password, ServerProperties serverProperties)
        {
            if (serverProperties == null || userName == "")
            {
                return null;
            }

            Dictionary<string, ModelSchemaInfo> modelSchemaInfos = null;
            try
            {
                var cancelled = false;
                var isLoggedOn = false;
                if (serverProperties.UseSSOLogin)
                {
                    isLoggedOn = Utilities.DoSingleSignOnLogin(serverProperties, out cancelled);
                }
                else
                {
                    isLoggedOn = ServerManagerFactory.Instance().connect(userName, password, serverProperties);
                }
                if (isLoggedOn)
                {
                    modelSchemaInfos = ServerManagerFactory.Instance().getModelSchemaInfos();
                }
            }
            catch (ServerAccessException serverAccessException)
            {
                if (!ServerOperations.HandleServerAccessException(serverAccessException))
                {
                    throw;
                }
            }

            return modelSchemaInfos;
        }

        /// <summary>
        /// Acts only when the model is logged on and SchemaName is exactly "". Example: the server
        /// reports S1 for "Road" and S2 for "Bridge". Sorted by ModelName, the existing model gets
        /// S2/Bridge, and a new model for S1/Road is added. Each available model can become active,
        /// and the active model is finally logged on with the previous credentials.
        /// </summary>
        public void ExpandServer(ServerModel serverModel)
        {
            if (serverModel.IsLoggedOn && serverModel.SchemaName == "")
            {
                var previousUserName = serverModel.RecentlyUsedUserName;
                var previousUserPassword = serverModel.RecentlyUsedPassword;
                var modelSchemaInfos = GetModelSchemaInfos(previousUserName, previousUserPassword, serverModel.ServerProperties);
                if (modelSchemaInfos != null)
                {
                    // The model is logged off before its schema is reassigned, because its current
                    // session has no schema.
                    serverModel.LogOff(true);

                    var first = true;
                    // Clearing raises ActiveServerModelChanged if a model was active. The later
                    // reads go through the getter, which may still pick a model that logged on
                    // earlier in this session.
                    ActiveServerModelModel = null;
                    foreach (KeyValuePair<string, ModelSchemaInfo> current in modelSchemaInfos.OrderBy(X => X.Value.ModelName))
                    {
                        if (first)
                        {
                            SetModelSchemaInfo(serverModel, current);
                            if (serverModel.ModelSchemaIsAvailable)
                            {
                                ActiveServerModelModel = serverModel;
                            }
                            else
                            {
                                // Unavailable schemas are logged off with false instead of true.
                                serverModel.LogOff(false);
                            }

                            first = false;
                        }
                        else
                        {
                            // New models share the original FileProperty, so the cache sync and
                            // FindModelFromFileName treat them as the same file.
                            var newServerModel = new ServerModel(serverModel.FileProperty);
                            SetModelSchemaInfo(newServerModel, current);
                            if (newServerModel.ModelSchemaIsAvailable)
                            {
                                newServerModel.PrepareForLogOn(previousUserName, previousUserPassword);
                                if (ActiveServerModelModel == null)
                                {
                                    ActiveServerModelModel = newServerModel;
                                }
                            }

                            // Added even when its schema is unavailable; Add raises
                            // ServerModelAdded.
                            ServerModels.Add(newServerModel);
                        }
                    }

                    if (ActiveServerModelModel != null)
                    {
                        ActiveServerModelModel.LogOn(previousUserName, previousUserPassword);
                    }
                }
            }
        }

        private void SetModelSchemaInfo(ServerModel serverModel, KeyValuePair<string, ModelSchemaInfo> modelSchemaInfo)
        {
            serverModel.SchemaName = modelSchemaInfo.Key;
            serverModel.ModelName = modelSchemaInfo.Value.ModelName;
        }

        /// <summary>
        /// Does nothing when there is no active model. Reading ActiveServerModelModel may pick one
        /// lazily.
        /// </summary>
        public void SetActiveProjectOnActiveServer(ServerProjectModel serverProjectModel)
        {
            var serverModel = ActiveServerModelModel;
            if (serverModel != null)
            {
                serverModel.ActiveProject = serverProjectModel;
            }
        }

        /// <summary>
        /// Only a clear is handled here: removal events are raised while the models are still in
        /// the collection.
        /// </summary>
        private void ServerModelsChanging(object sender, Cyvovo.Core.Collections.ObservableCollectionEventArgs<ServerModel> serverModels)
        {
            if (serverModels.ChangeType == Cyvovo.Core.Collections.CollectionChangeType.CollectionClearing)
            {
                foreach (ServerModel serverModel in m_ServerModels)
                {
                    OnServerModelRemoved(serverModel);
                }
            }
        }

        /// <summary>
        /// A replace is reported as a removal of the old item followed by an addition of
        /// ReplacedWith. Other change types are ignored.
        /// </summary>
        private void ServerModelsChanged(object sender, Cyvovo.Core.Collections.ObservableCollectionEventArgs<ServerModel> serverModels)
        {
            if (serverModels.ChangeType == Cyvovo.Core.Collections.CollectionChangeType.Added)
            {
                OnServerModelAdded(serverModels.ChangedItem);
            }
            else if (serverModels.ChangeType == Cyvovo.Core.Collections.CollectionChangeType.Removed)
            {
                OnServerModelRemoved(serverModels.ChangedItem);
            }
            else if (serverModels.ChangeType == Cyvovo.Core.Collections.CollectionChangeType.Replaced)
            {
                OnServerModelRemoved(serverModels.ChangedItem);
                OnServerModelAdded(serverModels.ReplacedWith);
            }
        }

        /// <summary>
        /// Same clearing rule as ServerModelsChanging, applied to the entities.
        /// </summary>
        private void ServerEntitiesChanging(object sender, Cyvovo.Core.Collections.ObservableCollectionEventArgs<ServerEntity> entity)
        {
            if (entity.ChangeType == Cyvovo.Core.Collections.CollectionChangeType.CollectionClearing)
            {
                foreach (ServerEntity serverEntity in m_ServerEntities)
                {
                    OnServerEntityRemoved(serverEntity);
                }
            }
        }

        /// <summary>
        /// Same mapping as ServerModelsChanged, applied to the entities.
        /// </summary>
        private void ServerEntitiesChanged(object sender, Cyvovo.Core.Collections.ObservableCollectionEventArgs<ServerEntity> entity)
        {
            if (entity.ChangeType == Cyvovo.Core.Collections.CollectionChangeType.Added)
            {
                OnServerEntityAdded(entity.ChangedItem);
            }
            else if (entity.ChangeType == Cyvovo.Core.Collections.CollectionChangeType.Removed)
            {
                OnServerEntityRemoved(entity.ChangedItem);
            }
            else if (entity.ChangeType == Cyvovo.Core.Collections.CollectionChangeType.Replaced)
            {
                OnServerEntityRemoved(entity.ChangedItem);
                OnServerEntityAdded(entity.ReplacedWith);
            }
        }

        /// <summary>
        /// Event arguments are created only when there is a subscriber; the same holds for the
        /// three other On methods.
        /// </summary>
        private void OnServerEntityAdded(ServerEntity entity)
        {
            if (ServerEntityAdded != null)
            {
                ServerEntityEventArgs serverEntityEventArgs = new ServerEntityEventArgs(entity);
                ServerEntityAdded.Invoke(this, serverEntityEventArgs);
            }
        }

        private void OnServerEntityRemoved(ServerEntity entity)
        {
            if (ServerEntityRemoved != null)
            {
                ServerEntityEventArgs serverEntityEventArgs = new ServerEntityEventArgs(entity);
                ServerEntityRemoved.Invoke(this, serverEntityEventArgs);
            }
        }

        private void OnServerModelAdded(ServerModel model)
        {
            if (ServerModelAdded != null)
            {
                ServerModelEventArgs serverEntityEventArgs = new ServerModelEventArgs(model);
                ServerModelAdded.Invoke(this, serverEntityEventArgs);
            }
        }

        private void OnServerModelRemoved(ServerModel removedModel)
        {
            if (ServerModelRemoved != null)
            {
                ServerModelEventArgs serverModelEventArgs = new ServerModelEventArgs(removedModel);
                ServerModelRemoved.Invoke(this, serverModelEventArgs);
            }
        }

        /// <summary>
        /// Raised from the collection handlers above, never directly by the public methods.
        /// </summary>
        public event EventHandler<ServerModelEventArgs> ServerModelAdded;
        public event EventHandler<ServerModelEventArgs> ServerModelRemoved;
        public event EventHandler<ServerEntityEventArgs> ServerEntityAdded;
        public event EventHandler<ServerEntityEventArgs> ServerEntityRemoved;
    }
}
