namespace Cyvovo.Core.IO
{
    using Annotations;
    using JetBrains.Annotations;
    using Application;
    using ConnectionService;
    using Model;
    using log4net;
    using System;
    using JetBrains.Annotations;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Xml;

    public class DataManager : IDataManager, IService
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private ModelSet m_CurrentModelSet;
        private IModel m_ActiveModel;

        private int m_UpdateCount;
        private int m_ExternalUpdateCount;
        private readonly KeyedModels m_Models = new KeyedModels();

        private readonly List<IModelFactory> m_ModelFactories = new List<IModelFactory>();
        private readonly Collection<IConnectionServiceClient> m_ConnectionServiceClients = new Collection<IConnectionServiceClient>();

        private readonly ObjectCollection m_AddedObjects = new ObjectCollection();
        private readonly ObjectCollection m_RemovedObjects = new ObjectCollection();
        private readonly ObjectCollection m_UpdatedObjects = new ObjectCollection();
        private readonly List<IModel> m_BatchedModels = new List<IModel>();

        private enum ChangeCategory
        {
            OBJECTSADDED,
            OBJECTSREMOVED,
            OBJECTSUPDATED,
        }

        public event EventHandler<ObjectModelEventArgs> ObjectsAdded;
        public event EventHandler<ObjectModelEventArgs> ObjectsRemoved;
        public event EventHandler<ObjectModelEventArgs> ObjectsUpdated;
        public event EventHandler<ModelEventArgs> ModelAdded;
        public event EventHandler<ModelEventArgs> ModelRemoved;
        public event EventHandler ActiveModelChanged;
        public event EventHandler CurrentModelSetChanged;
        public event EventHandler<ModelEventArgs> BatchUpdateStarting;
        public event EventHandler<ModelListEventArgs> BatchUpdatesPerformed;
        public event EventHandler<ModelEventArgs> ModelReloadStarting;
        public event EventHandler<ModelEventArgs> ModelReloadPerformed;
        public event EventHandler ExternalUpdateStarting;
        public event EventHandler ExternalUpdatePerformed;

        public DataManager()
        {
            m_Models.Changed += ModelsChanged;
        }

        /// <summary>
        /// Debug mode is assumed when no application or debug settings exist.
        /// </summary>
        private static bool IsModeDebug
        {
            get
            {
                var app = ApplicationBase.Instance;
                return app == null || app.DebugSettings == null || app.DebugSettings.ShowDeveloperInfo;
            }
        }

        private void ModelsChanged(object sender, KeyedModelsChangedEventArgs e)
        {
            switch (e.ChangeType)
            {
                case ChangeType.Added:
                    RegModelListeners(e.ChangedItem);
                    OnModelAdded(new ModelEventArgs(e.ChangedItem));
                    break;
                case ChangeType.Removed:
                    UnregModelListeners(e.ChangedItem);
                    OnModelRemoved(new ModelEventArgs(e.ChangedItem));
                    break;
                // A replacement is reported as a removal of the old model followed by an addition
                // of the new one, moving listeners from one to the other.
                case ChangeType.Replaced:
                    UnregModelListeners(e.ChangedItem);
                    OnModelRemoved(new ModelEventArgs(e.ChangedItem));

                    RegModelListeners(e.ReplacedWith);
                    OnModelAdded(new ModelEventArgs(e.ReplacedWith));
                    break;
                case ChangeType.Cleared:
                    // The pool is iterated after the clear, so this only reaches models still
                    // enumerated at that point.
                    foreach (IModel model in m_Models)
                    {
                        UnregModelListeners(model);
                        OnModelRemoved(new ModelEventArgs(e.ChangedItem));
                    }

                    break;
                default:
                    break;
            }
        }

        public void LoadIO(XmlNode ioNode)
        {
            // A null node is ignored; the configuration is loaded with an empty base path.
            if (ioNode == null) return;
            var config = ConfigurationManager.Instance;
            config.LoadConfiguration(ioNode, string.Empty);
        }

        public ICollection<IConnectionServiceClient> ConnectionServiceClients => m_ConnectionServiceClients;

        public IConnectionServiceClient GetConnectionServiceClient(string connectionServiceClientType)
        {
            // Matches the client type exactly, case-sensitive; the first match wins and null is
            // returned when none matches.
            return ConnectionServiceClients.FirstOrDefault(client => client.ServiceClientType == connectionServiceClientType);
        }

        /// <summary>
        /// A null query or an unknown model yields null; only the unknown model is logged.
        /// </summary>
        public IObjectSet RunQuery(IQuery query)
        {
            IObjectSet resultObjectSet = null;

            if (query != null)
            {
                var model = FindModel(query.ModelId);

                if (model != null)
                {
                    resultObjectSet = model.RunQuery(query);
                }
                else
                {
                    m_Log.Warn($"Could not find model {query.ModelId} for running the query.");
                }
            }

            return resultObjectSet;
        }

        public IObjectSet RunQueryInMemory(IQuery query)
        {
            IObjectSet resultObjectSet = null;

            if (query != null)
            {
                var model = FindModel(query.ModelId);

                if (model != null)
                {
                    resultObjectSet = model.RunQueryInMemory(query);
                }
            }
            return resultObjectSet;
        }

        public Collection<IObjectSet> RunQueries(Collection<IQuery> queries)
        {
            var resultObjectSets = new Collection<IObjectSet>();

            // Queries that return no result are dropped, so the output can be shorter than the
            // input and its positions need not match the input.
            foreach (var query in queries)
            {
                var resultObjectSet = RunQuery(query);
                if (resultObjectSet != null)
                {
                    resultObjectSets.Add(resultObjectSet);
                }
            }

            return resultObjectSets;
        }

        public IModelFactory CreateModelFactory(string classID)
        {
            var factory = CreateFactory("Cyvovo.Core.Model.IObjectModelFactory", classID) as IModelFactory;
            RegisterModelFactory(factory);
            return factory;
        }

        private static object CreateFactory(string type, string classID)
        {
            object obj = null;
            if (type == "Cyvovo.Core.Model.IObjectModelFactory")
            {
                // The type name is resolved case-insensitively and without throwing; an unknown
                // name yields a null factory, which RegisterModelFactory ignores.
                Type idt = Type.GetType(classID, false, true);
                if (null != idt)
                {
                    obj = idt.InvokeMember(null, BindingFlags.CreateInstance, null, null, null);
                }
            }
            return obj;
        }

        private IEnumerable<IModelFactory> ModelFactories => m_ModelFactories.AsReadOnly();

        private void DestroyModelFactory(object obj)
        {
            if (obj is IModelFactory factory)
                DestroyModelFactory(factory);
        }

        public void DestroyModelFactory([NotNull] IModelFactory factory)
        {
            UnregisterModelFactory(factory);
        }

        public bool IsFactoryRegistered(IModelFactory factory)
        {
            if (factory == null)
                return false;
            return IsFactoryRegistered(factory.GetType().FullName);
        }

        public bool IsFactoryRegistered(string classID)
        {
            return ModelFactories.Any(factory => string.Compare(factory.GetType().FullName, classID, StringComparison.InvariantCulture) == 0);
        }

        public void RegisterModelFactory(IModelFactory factory)
        {
            if (factory == null) return;

            // Registration is keyed on the factory's type full name, so a second instance of an
            // already registered factory type is ignored.
            if (!IsFactoryRegistered(factory))
                m_ModelFactories.Add(factory);
        }

        public void UnregisterModelFactory(IModelFactory factory)
        {
            if (factory == null) return;
            // With no current model set this returns early, and the factory stays registered.
            if (CurrentModelSet == null) return;

            if (IsFactoryRegistered(factory))
            {
                var models = CurrentModelSet.FindModelsByType(factory.ModelType);

                foreach (IModel model in models)
                {
                    DestroyModelFactory(model);
                }

                m_ModelFactories.Remove(factory);
            }
        }

        public IModel CreateModel(IModelArgs args)
        {
            IModel newModel = null;
            if (args != null)
            {
                var factory = FindFactoryForModelType(args.ModelType);
                if (factory != null)
                {
                    newModel = factory.CreateModel(args);
                }
            }
            return newModel;
        }

        /// <summary>
        /// The XML element's name selects the factory; null is returned when no registered factory
        /// makes a model type with that short name.
        /// </summary>
        public IModel CreateModel(XmlElement element, string basePath)
        {
            if (element == null) throw new ArgumentNullException(nameof(element));

            var factory = FindFactoryForModelTypeName(element.Name);
            if (factory == null) return null;

            var model = factory.CreateModel(element, basePath);
            return model;
        }

        public IModelFactory FindFactoryForModelTypeName(string className)
        {
            // Matches the short type name exactly, as used by XML element names, whereas the other
            // lookups compare full names.
            return !string.IsNullOrEmpty(className) ? ModelFactories.FirstOrDefault(factory => factory.ModelType.Name.Equals(className, StringComparison.Ordinal)) : null;
        }

        public IModelFactory FindFactoryForModelType(Type type)
        {
            if (null == type)
                return null;
            return FindFactoryForModelType(type.FullName);
        }

        public IModelFactory FindFactoryForModelType(string classID)
        {
            return ModelFactories.FirstOrDefault(registeredFactory => string.Compare(registeredFactory.ModelType.FullName, classID, StringComparison.InvariantCulture) == 0);
        }

        public void DestroyModel(IModel model)
        {
            // The active model is cleared first so listeners never see a destroyed model as
            // active.
            if (ReferenceEquals(model, ActiveModel))
            {
                ActiveModel = null;
            }
            // Throws if no model set is current.
            CurrentModelSet.Destroy(model);
            DestroyModelFactory(model);
            m_Models.Remove(model);
        }

        /// <summary>
        /// Only the model type carries over; the new model comes from the registered factory for
        /// that type, and if none is registered nothing is created. The result is not added to the
        /// pool here.
        /// </summary>
        public void ReloadModel(IModel model)
        {
            var newModelArgs = new ModelArgs(model.ModelType);

            DestroyModel(model);

            CreateModel(newModelArgs);
        }

        public IModel FindModel(Guid id)
        {
            // An unknown id returns null rather than throwing.
            return !m_Models.Contains(id) ? null : m_Models[id];
        }

        public IModelFactory FindFactoryByType(Type type)
        {
            if (null == type)
                return null;
            return FindFactoryByType(type.FullName);
        }

        public IModelFactory FindFactoryByType(string classID)
        {
            return ModelFactories.FirstOrDefault(registeredFactory => string.Compare(registeredFactory.GetType().FullName, classID, StringComparison.InvariantCulture) == 0);
        }

        public List<Type> FindSupportedModels()
        {
            return ModelFactories.Select(factory => factory.ModelType).ToList();
        }

        /// <summary>
        /// Throws if modelType is null, unlike the string overload.
        /// </summary>
        public bool IsModelSupported(Type modelType)
        {
            return IsModelSupported(modelType.FullName);
        }

        public bool IsModelSupported(string classID)
        {
            return ModelFactories.Any(factory => string.Compare(factory.ModelType.FullName, classID, StringComparison.InvariantCulture) == 0);
        }

        public bool ModelExists(Guid modelId)
        {
            var modelExists = FindModel(modelId) != null;
            return modelExists;
        }

        public IModel ActiveModel
        {
            get => m_ActiveModel;

            private set
            {
                // Compared by reference: setting the same model again neither raises the event nor
                // reruns its default queries.
                if (!ReferenceEquals(value, m_ActiveModel))
                {
                    m_ActiveModel = value;
                    // Listeners are told of the change before the new model's default queries run.
                    OnActiveModelChanged(EventArgs.Empty);

                    if (m_ActiveModel != null)
                    {
                        foreach (var query in m_ActiveModel.CreateDefaultQueries())
                        {
                            m_ActiveModel.RunQuery(query);
                        }
                    }
                }
            }
        }

        public ICollection<IModel> Models => m_Models;

        public void AddModel(IModel model)
        {
            AddModelToDataManagerPool(model);
        }

        public ModelSet CurrentModelSet
        {
            get => m_CurrentModelSet;
            set
            {
                // Assigning the same set again does nothing and raises no event.
                if (!ReferenceEquals(value, m_CurrentModelSet))
                {
                    if (m_CurrentModelSet != null)
                    {
                        UnregModelSetListeners();
                        // The old set's models leave the pool before the field changes, so
                        // ModelRemoved fires while the old set is still current.
                        ClearCurrentModelSetModels();
                    }
                    var currentModelSet = m_CurrentModelSet;
                    m_CurrentModelSet = value;
                    try
                    {
                        if (m_CurrentModelSet != null)
                        {
                            ApplyCurrentModelSetModels();
                            // ActiveModel is assigned before the set's listeners are attached, so
                            // the set's own active model is picked up directly rather than through
                            // ModelSetActiveModelChanged.
                            ActiveModel = value.ActiveModel;
                            RegModelSetListeners();
                        }
                        else
                        {
                            ActiveModel = null;
                        }
                    }
                    catch (Exception)
                    {
                        // If applying the new set fails, the field is restored, but the old set's
                        // models and listeners stay removed, and models of the new set added
                        // before the failure remain pooled.
                        m_CurrentModelSet = currentModelSet;
                        throw;
                    }

                    OnCurrentModelSetChanged(EventArgs.Empty);
                }
            }
        }

        private void ApplyCurrentModelSetModels()
        {
            foreach (var model in CurrentModelSet.Models)
            {
                AddModelToDataManagerPool(model);
            }
        }

        private void ClearCurrentModelSetModels()
        {
            foreach (var model in CurrentModelSet.Models)
            {
                m_Models.Remove(model);
            }
        }

        private void UnregModelSetListeners()
        {
            m_CurrentModelSet.ActiveModelChanged -= ModelSetActiveModelChanged;
            m_CurrentModelSet.ModelAdded -= ModelSetModelAdded;
            m_CurrentModelSet.ModelRemoved -= ModelSetModelRemoved;
        }

        private void RegModelSetListeners()
        {
            m_CurrentModelSet.ActiveModelChanged += ModelSetActiveModelChanged;
            m_CurrentModelSet.ModelAdded += ModelSetModelAdded;
            m_CurrentModelSet.ModelRemoved += ModelSetModelRemoved;
        }

        private void ModelSetModelRemoved(object sender, ModelSetEventArgs e)
        {
            m_Models.Remove(e.Model);
        }

        private void ModelSetModelAdded(object sender, ModelSetEventArgs e)
        {
            AddModelToDataManagerPool(e.Model);
        }

        private void AddModelToDataManagerPool(IModel model)
        {
            // Unloaded proxies never enter the pool, so they get no listeners and raise no
            // ModelAdded.
            var isProxy = model is UnloadedModelProxy;

            if (isProxy)
            {
                m_Log.DebugFormat("Proxy model not added [{0}]", model.Name);
                return;
            }

            m_Models.Add(model);
        }

        private void RegModelListeners(IModel model)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            model.ObjectsAdded += ModelObjectsAddedListener;
            model.ObjectsRemoved += ModelObjectsRemovedListener;
            model.ObjectsUpdated += ModelObjectsUpdatedListener;
            model.BatchUpdateStarting += ModelBatchUpdateStartingListener;
            model.BatchUpdatePerformed += ModelBatchUpdatePerformedListener;

            model.ReloadModelStarting += ReloadModelStartingListener;
            model.ReloadModelPerformed += ReloadModelPerformedListener;
        }

        private void UnregModelListeners(IModel model)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            model.ObjectsAdded -= ModelObjectsAddedListener;
            model.ObjectsRemoved -= ModelObjectsRemovedListener;
            model.ObjectsUpdated -= ModelObjectsUpdatedListener;
            model.BatchUpdateStarting -= ModelBatchUpdateStartingListener;
            model.BatchUpdatePerformed -= ModelBatchUpdatePerformedListener;

            model.ReloadModelStarting -= ReloadModelStartingListener;
            model.ReloadModelPerformed -= ReloadModelPerformedListener;
        }

        private void ModelBatchUpdateStartingListener(object sender, ModelEventArgs e)
        {
            var model = sender as IModel;
            if (model != null)
                BatchUpdateStartingNotify(model);
        }

        private void ModelBatchUpdatePerformedListener(object sender, ObjectModelBatchEventArgs e)
        {
            var model = sender as IModel;
            if (model != null)
                BatchUpdatePerformedNotify(model);
        }

        private void ModelObjectsUpdatedListener(object sender, ObjectModelEventArgs e)
        {
            Changed(ChangeCategory.OBJECTSUPDATED, e.ObjectCollection);
        }

        private void ModelObjectsRemovedListener(object sender, ObjectModelEventArgs e)
        {
            Changed(ChangeCategory.OBJECTSREMOVED, e.ObjectCollection);
        }

        private void ModelObjectsAddedListener(object sender, ObjectModelEventArgs e)
        {
            Changed(ChangeCategory.OBJECTSADDED, e.ObjectCollection);
        }

        private void ModelSetActiveModelChanged(object sender, ModelSetEventArgs e)
        {
            ActiveModel = CurrentModelSet.ActiveModel;
        }

        private void ReloadModelStartingListener(object sender, ModelEventArgs e)
        {
            var model = sender as IModel;
            if (model != null)
                ModelReloadStarting?.Invoke(this, e);
        }

        private void ReloadModelPerformedListener(object sender, ModelEventArgs e)
        {
            var model = sender as IModel;
            if (model != null)
                ModelReloadPerformed?.Invoke(this, e);
        }

        public IConnection CreateModelConnection(Type modelType, ConnectionTypes connectionType)
        {
            IConnection connection = null;
            var factory = FindFactoryForModelType(modelType);
            if (factory != null)
            {
                connection = factory.CreateConnection(connectionType);
            }
            return connection;
        }

        /// <summary>
        /// Each call must be paired with EndUpdate; every pooled model is suspended too, so counts
        /// stay in step with the models.
        /// </summary>
        public void BeginUpdate()
        {
            foreach (var model in m_Models.Where(model => model != null))
            {
                model.BeginUpdate();
            }

            m_UpdateCount++;
        }

        public void EndUpdate()
        {
            // A call without a matching BeginUpdate throws and leaves all state unchanged.
            if (m_UpdateCount > 0)
            {
                foreach (var model in m_Models.Where(model => model != null))
                {
                    model.EndUpdate();
                }
                m_UpdateCount--;

                if (m_UpdateCount == 0)
                {
                    if (m_RemovedObjects.Count > 0)
                    {
                        Changed(ChangeCategory.OBJECTSREMOVED, m_RemovedObjects);
                        // Each set is cleared only after its event has been raised; if a handler
                        // throws, the rest of the pending changes stay queued for the next
                        // outermost EndUpdate.
                        m_RemovedObjects.Clear();
                    }

                    if (m_AddedObjects.Count > 0)
                    {
                        Changed(ChangeCategory.OBJECTSADDED, m_AddedObjects);
                        m_AddedObjects.Clear();
                    }

                    if (m_UpdatedObjects.Count > 0)
                    {
                        Changed(ChangeCategory.OBJECTSUPDATED, m_UpdatedObjects);
                        m_UpdatedObjects.Clear();
                    }

                    if (m_BatchedModels.Count > 0)
                    {
                        // Passing null adds no model; it only flushes the models that reported a
                        // batch while updates were suspended, now that the count is zero.
                        BatchUpdatePerformedNotify(null);
                    }
                }
            }
            else
            {
                throw new InvalidOperationException(
                    "EndUpdate called without a prior corresponding call to BeginUpdate");
            }
        }

        /// <summary>
        /// Starts signalled, so waiting returns at once when no external update is open.
        /// </summary>
        private readonly EventWaitHandle m_ExternalUpdateSync = new EventWaitHandle(true, EventResetMode.ManualReset);

        public void BeginExternalUpdate()
        {
            // Nested external updates are counted; only the first one resets the wait handle and
            // raises ExternalUpdateStarting.
            m_ExternalUpdateCount++;
            if (m_ExternalUpdateCount == 1)
            {
                m_ExternalUpdateSync.Reset();
                OnExternalUpdateStarting();
            }

            // An external update also suspends ordinary notifications, so it must be closed with
            // EndExternalUpdate rather than EndUpdate to keep both counters balanced.
            BeginUpdate();
        }

        public void EndExternalUpdate()
        {
            if (m_ExternalUpdateCount == 0)
            {
                throw new InvalidOperationException("Cannot call EndExternalUpdate with BeginExternalUpdate.");
            }

            // EndUpdate runs before the external count drops, so batched change events are raised
            // while waiters are still blocked and before ExternalUpdatePerformed.
            EndUpdate();

            m_ExternalUpdateCount--;
            if (m_ExternalUpdateCount == 0)
            {
                // Setting the manual-reset handle releases every thread blocked in
                // WaitWhileExternalUpdating.
                m_ExternalUpdateSync.Set();
                OnExternalUpdatePerformed();
            }
            m_Log.DebugFormat("EndExternalUpdate [UpdateCount:{0}, ExUpdateCount:{1}]", m_UpdateCount, m_ExternalUpdateCount);
        }

        /// <summary>
        /// Blocks with no time limit until the outermost external update ends.
        /// </summary>
        public bool WaitWhileExternalUpdating()
        {
            return m_ExternalUpdateSync.WaitOne();
        }

        /// <summary>
        /// Timeout is in milliseconds; returns false if the external update is still open when it
        /// expires.
        /// </summary>
        public bool WaitWhileExternalUpdating(int timeout)
        {
            return m_ExternalUpdateSync.WaitOne(timeout);
        }

        private void Changed(ChangeCategory changeCategory, ObjectCollection changeSet)
        {
            // While any BeginUpdate is outstanding, changes are merged into the pending sets
            // instead of being raised, so many small model notifications become one event per
            // category.
            if (m_UpdateCount > 0)
            {
                switch (changeCategory)
                {
                    case ChangeCategory.OBJECTSADDED:
                        m_AddedObjects.Merge(changeSet);
                        break;
                    case ChangeCategory.OBJECTSREMOVED:
                        m_RemovedObjects.Merge(changeSet);
                        break;
                    case ChangeCategory.OBJECTSUPDATED:
                        m_UpdatedObjects.Merge(changeSet);
                        break;
                }
            }
            else
            {
                switch (changeCategory)
                {
                    case ChangeCategory.OBJECTSADDED:
                        OnObjectsAdded(new ObjectModelEventArgs(changeSet));
                        break;
                    case ChangeCategory.OBJECTSREMOVED:
                        OnObjectsRemoved(new ObjectModelEventArgs(changeSet));
                        break;
                    case ChangeCategory.OBJECTSUPDATED:
                        OnObjectsUpdated(new ObjectModelEventArgs(changeSet));
                        break;
                }
            }
        }

        private void BatchUpdateStartingNotify(IModel model)
        {
            var e = new ModelEventArgs(model);
            OnBatchUpdateStarting(e);
        }

        private void BatchUpdatePerformedNotify(IModel model)
        {
            // A model is recorded at most once, however many batches it completes during one
            // suspended period.
            if (model != null && !m_BatchedModels.Contains(model))
            {
                m_BatchedModels.Add(model);
            }

            // The accumulated list is raised only when no update is open; the copy is taken and
            // the list cleared before raising, so a handler that starts another batch begins with
            // an empty list.
            if (m_UpdateCount <= 0 && m_BatchedModels.Count > 0)
            {
                var bm = new List<IModel>(m_BatchedModels);
                m_BatchedModels.Clear();

                var args = new ModelListEventArgs(bm.AsReadOnly());
                OnBatchUpdatesPerformed(args);
            }
        }

        private void OnObjectsAdded(ObjectModelEventArgs e)
        {
            var invocationList = ObjectsAdded;
            if (invocationList != null)
            {
                // In debug mode each handler is called separately, so a debugger can step into
                // them one by one; both paths call the same handlers in the same order.
                if (IsModeDebug)
                {
                    foreach (var handler in invocationList.GetInvocationList().Cast<EventHandler<ObjectModelEventArgs>>())
                    {
                        handler(this, e);
                    }
                }
                else
                {
                    invocationList(this, e);
                }
            }
        }

        private void OnObjectsRemoved(ObjectModelEventArgs e)
        {
            var invocationList = ObjectsRemoved;
            if (invocationList != null)
            {
                if (IsModeDebug)
                {
                    foreach (var handler in invocationList.GetInvocationList().Cast<EventHandler<ObjectModelEventArgs>>())
                    {
                        handler(this, e);
                    }
                }
                else
                {
                    invocationList(this, e);
                }
            }
        }

        private void OnObjectsUpdated(ObjectModelEventArgs e)
        {
            var invocationList = ObjectsUpdated;
            if (invocationList != null)
            {
                if (IsModeDebug)
                {
                    foreach (var handler in invocationList.GetInvocationList().Cast<EventHandler<ObjectModelEventArgs>>())
                    {
                        handler(this, e);
                    }
                }
                else
                {
                    invocationList(this, e);
                }
            }
        }

        private void OnModelAdded(ModelEventArgs e)
        {
            var invocationList = ModelAdded;
            if (invocationList != null)
            {
                if (IsModeDebug)
                {
                    foreach (var handler in invocationList.GetInvocationList().Cast<EventHandler<ModelEventArgs>>())
                    {
                        handler(this, e);
                    }
                }
                else
                {
                    invocationList(this, e);
                }
            }
        }

        private void OnModelRemoved(ModelEventArgs e)
        {
            var invocationList = ModelRemoved;
            if (invocationList != null)
            {
                if (IsModeDebug)
                {
                    foreach (var handler in invocationList.GetInvocationList().Cast<EventHandler<ModelEventArgs>>())
                    {
                        handler(this, e);
                    }
                }
                else
                {
                    invocationList(this, e);
                }
            }
        }

        private void OnActiveModelChanged(EventArgs e)
        {
            var invocationList = ActiveModelChanged;
            if (invocationList != null)
            {
                if (IsModeDebug)
                {
                    foreach (var handler in invocationList.GetInvocationList().Cast<EventHandler>())
                    {
                        handler(this, e);
                    }
                }
                else
                {
                    invocationList(this, e);
                }
            }
        }

        private void OnCurrentModelSetChanged(EventArgs e)
        {
            var invocationList = CurrentModelSetChanged;
            if (invocationList != null)
            {
                if (IsModeDebug)
                {
                    foreach (var handler in invocationList.GetInvocationList().Cast<EventHandler>())
                    {
                        handler(this, e);
                    }
                }
                else
                {
                    invocationList(this, e);
                }
            }
        }

        private void OnBatchUpdatesPerformed(ModelListEventArgs e)
        {
            var invocationList = BatchUpdatesPerformed;
            if (invocationList != null)
            {
                // Time is measured across all handlers and logged at debug level.
                var sw = Stopwatch.StartNew();
                if (IsModeDebug)
                {
                    foreach (var handler in invocationList.GetInvocationList().Cast<EventHandler<ModelListEventArgs>>())
                    {
                        handler(this, e);
                    }
                }
                else
                {
                    invocationList(this, e);
                }
                sw.Stop();
                m_Log.Debug($"BatchUpdatesPerformed event. All delegates called. [Time spent: {sw}]");
            }
        }

        private void OnBatchUpdateStarting(ModelEventArgs e)
        {
            var invocationList = BatchUpdateStarting;
            if (invocationList != null)
            {
                if (IsModeDebug)
                {
                    foreach (var handler in invocationList.GetInvocationList().Cast<EventHandler<ModelEventArgs>>())
                    {
                        handler(this, e);
                    }
                }
                else
                {
                    invocationList(this, e);
                }
            }
        }

        protected virtual void OnExternalUpdateStarting()
        {
            ExternalUpdateStarting?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnExternalUpdatePerformed()
        {
            ExternalUpdatePerformed?.Invoke(this, EventArgs.Empty);
        }
    }
}
