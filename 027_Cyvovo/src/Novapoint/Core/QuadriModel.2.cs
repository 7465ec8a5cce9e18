#nullable disable annotations

using System;
using System.Collections.Generic;
using System.IO;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriModel: a model made of its information, its task tree and its project, saved and reloaded
    /// as one.
    /// </summary>
    public partial class QuadriModel
    {
        private static string s_InstallOwner;
        private static string s_InstallProducer;

        #region Constructors

        private QuadriModel(QuadriModel.Info info, QuadriTaskTree taskTree, QuadriProject project)
        {
            if (null == info)
            {
                throw new ArgumentNullException("info");
            }
            if (null == taskTree)
            {
                throw new ArgumentNullException("taskTree");
            }
            if (null == project)
            {
                throw new ArgumentNullException("project");
            }

            m_Info = info;
            m_TaskTree = taskTree;
            m_QuadriProject = project;
            ModelId = info.ModelId;
            m_TaskLocks = new TaskLockKeeper();
            m_TemporaryObjectManager = new TemporaryObjectManager(this);
            m_IdsOfModifiedTaskTypes = new HashSet<int>();

            info.SetModel(this);
            project.SetModel(this);
            taskTree.SetModel(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// True once the model has been disposed.
        /// </summary>
        public override bool IsDisposed
        {
            get
            {
                return m_Disposed;
            }
        }

        /// <summary>
        /// The unit system the model is shown in, as its project was made with.
        /// </summary>
        public Cyvovo.Core.UnitConfiguration.UnitSystem UnitSystem
        {
            get
            {
                return (Cyvovo.Core.UnitConfiguration.UnitSystem)Project.NativeData.UnitSystem;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The engine's own log (NCore) goes to the program's log under the name "NCore".
        /// </summary>
        public static void EnableNCoreLogging()
        {
            nvdb.EngineLog.Writer = log4net.LogManager.GetLogger("NCore").Info;
        }

        /// <summary>
        /// The engine's own log goes nowhere again.
        /// </summary>
        public static void DisableNCoreLogging()
        {
            nvdb.EngineLog.Writer = null;
        }

        /// <summary>
        /// The owner and producer the type registries installed next are installed under.
        /// </summary>
        public static void SetOwnerProducer(string owner, string producer)
        {
            s_InstallOwner = owner;
            s_InstallProducer = producer;
        }

        /// <summary>
        /// Installs the type registry file <paramref name="fileName"/> under the owner and producer SetOwnerProducer
        /// gave (or the defaults of new projects). The engine keeps every installed registry in memory alike, so the
        /// two flags that choose how a native database stores it change nothing.
        /// </summary>
        public static void InstallTypeRegistry(string fileName, bool isServerRegistry, bool replaceInstalled)
        {
            InstallTypeRegistry(fileName, s_InstallOwner ?? QuadriProjectCreateArgs.DefaultOwner, s_InstallProducer ?? QuadriProjectCreateArgs.DefaultProducer, isServerRegistry, replaceInstalled);
        }

        /// <summary>
        /// Installs the type registry file <paramref name="fileName"/> under <paramref name="owner"/> and
        /// <paramref name="producer"/>.
        /// </summary>
        public static void InstallTypeRegistry(string fileName, string owner, string producer, bool isServerRegistry, bool replaceInstalled)
        {
            nvdb.TypeRegistryData registry = nvdb.TypeRegistry.Install(fileName, owner, producer);
            m_Log.InfoFormat("Type registry {0} '{1}' installed [{2}/{3}]", registry.Id, registry.Name, owner, producer);
        }

        /// <summary>
        /// A new set of road references of the model, holding none.
        /// </summary>
        public QuadriRoadRefSet CreateRoadRefSet()
        {
            return QuadriRoadRefSet.Create(this, new List<int>());
        }

        /// <summary>
        /// The feature catalogues (type registries) installed under <paramref name="owner"/> and
        /// <paramref name="producer"/>, by id.
        /// </summary>
        public static List<FeatureCatalogueInfo> GetAvailableTypeRegistries(string owner, string producer)
        {
            List<FeatureCatalogueInfo> infos = new List<FeatureCatalogueInfo>();
            foreach (nvdb.TypeRegistryData registry in nvdb.TypeRegistry.FindAll(producer, owner))
            {
                infos.Add(new FeatureCatalogueInfo(registry.Id, registry.Name, registry.Standard, registry.Version, registry.Date, registry.Owner, registry.Producer));
            }
            return infos;
        }

        /// <summary>
        /// Removes the installed type registry <paramref name="typeRegistryId"/> of <paramref name="owner"/> and
        /// <paramref name="producer"/>; true when it is not installed afterwards (also when it was not before).
        /// </summary>
        public static bool UninstallTypeRegistry(int typeRegistryId, string owner, string producer)
        {
            return nvdb.TypeRegistry.Uninstall(typeRegistryId, producer, owner);
        }

        /// <summary>
        /// Saves the project, the task tree and the model information, inside a transaction control file: while it
        /// is active the save has not finished, and opening the model is refused.
        /// </summary>
        private void InternalSave()
        {
            TransactionControlFile transactionControl = global::Module1.CreateTransactionControl(FileName);
            transactionControl.Begin(string.Format("Saving model '{0}'", Name));
            SaveProject();
            SaveTaskTree();
            m_Info.Save();
            transactionControl.End();
        }

        /// <summary>
        /// True when the database file has more than doubled since it was last purged (the engine compacts it on
        /// open when so).
        /// </summary>
        private static bool IsPurgeNeeded(string gddFileName, long lastPurgeFileSize)
        {
            if (!File.Exists(gddFileName))
            {
                return false;
            }
            long size = new FileInfo(gddFileName).Length;
            return lastPurgeFileSize > 0 && size > 2 * lastPurgeFileSize;
        }

        /// <summary>
        /// The operation that makes a workset of the objects of a project downloaded from the model server.
        /// </summary>
        /// <param name="quadriModelFullName">The workset's model, without its extension.</param>
        /// <param name="projectId">The project on the server.</param>
        /// <param name="qmmName">The server's web application.</param>
        public static DownloadedModelOperation GetDownloadedModelOperation(string quadriModelFullName, int projectId, string qmmName)
        {
            return new DownloadedModelOperation(quadriModelFullName, projectId, qmmName);
        }

        /// <summary>
        /// Points the model's project at another feature catalogue (type registry) and reads the model again; the
        /// model is saved first, so that nothing is lost by the reading.
        /// </summary>
        public void PatchTypeRegistryIdAndReloadModel(int typeRegistryId)
        {
            EnsureNotDisposed();
            Save(false);
            QuadriProject.PatchTypeRegistryId(Path.ChangeExtension(FileName, null), typeRegistryId, m_QuadriProject.FeatureCatalogue.Producer);
            ReloadModel();
        }

        /// <summary>
        /// Reads the project and the task tree again from the model's files.
        /// </summary>
        private void ReloadModel()
        {
            EnsureNotDisposed();
            OnReloadModelStarting(new ModelEventArgs(this));

            string typeRegistryFileName = string.IsNullOrEmpty(m_Info.FeatureCatalogueFileName)
                ? null
                : Path.Combine(Path.GetDirectoryName(FileName), m_Info.FeatureCatalogueFileName);
            QuadriProject newProject = QuadriProject.OpenPersistent(Path.ChangeExtension(FileName, null), this, false,
                TypeRegistryNeededHelper(Category), typeRegistryFileName, m_Info);
            QuadriProject oldProject = m_QuadriProject;
            m_QuadriProject = newProject;
            if (null != oldProject)
            {
                ((IDisposable)oldProject).Dispose();
            }

            ReloadTaskModel();
            OnReloadModelPerformed(new ModelEventArgs(this));
        }

        /// <summary>
        /// Makes a new local model in <paramref name="quadriModelFileName"/>, as <see cref="CreateNew(string, QuadriProjectCreateArgs, QuadriModelCategory)"/>.
        /// </summary>
        public static QuadriModel CreateNew(string quadriModelFileName, QuadriProjectCreateArgs projectArgs)
        {
            return CreateNew(quadriModelFileName, projectArgs, QuadriModelCategory.Local);
        }

        /// <summary>
        /// Copies the sub-models, the project (features and net elements) and the task model of
        /// <paramref name="sourceModel"/> into this model, the tasks into <paramref name="destinationFolder"/> (the
        /// root when null); the old and new feature ids go to <paramref name="quadriFeatureIdList"/> and the new net
        /// element ids to <paramref name="newNetElementIds"/>.
        /// </summary>
        public QuadriFeatureSet CopyModel(QuadriModel sourceModel, ITaskFolder destinationFolder, List<int> newNetElementIds, QuadriModelCopyArgs copyArgs, QuadriFeatureIdList quadriFeatureIdList)
        {
            return CopyModel(sourceModel, destinationFolder, newNetElementIds, copyArgs, quadriFeatureIdList, new QuadriNetElementIdList());
        }

        /// <summary>
        /// As CopyModel above; the old and new net element ids go to <paramref name="quadriNetElementIdList"/>.
        /// </summary>
        public QuadriFeatureSet CopyModel(QuadriModel sourceModel, ITaskFolder destinationFolder, List<int> newNetElementIds, QuadriModelCopyArgs copyArgs, QuadriFeatureIdList quadriFeatureIdList, QuadriNetElementIdList quadriNetElementIdList)
        {
            if (null == destinationFolder)
            {
                destinationFolder = TaskRoot;
            }

            CopySubModels(sourceModel);
            QuadriFeatureSet destinationFeatureSet = CopyProject(sourceModel.Project, Project, copyArgs, quadriFeatureIdList, quadriNetElementIdList);
            CopySubModelsMotherFeatures(sourceModel);
            CopyTaskModel(sourceModel.TaskRoot, destinationFolder, quadriFeatureIdList, quadriNetElementIdList, copyArgs);
            if (null != newNetElementIds)
            {
                newNetElementIds.AddRange(quadriNetElementIdList.NewIds);
            }
            return destinationFeatureSet;
        }

        /// <summary>
        /// True when copying <paramref name="sourceModel"/> into this model (as CopyModel does with the same arguments)
        /// changes no read-only object: <paramref name="nTasksLocked"/> counts the read-only task types of
        /// <paramref name="destinationFolder"/> (the root when null) the copy would replace or merge into. The copy adds
        /// net elements and leaves this model's own as they are, so <paramref name="nNetElementsLocked"/> gets none.
        /// </summary>
        public bool CanCopyModel(ref int nTasksLocked, ref int nNetElementsLocked, QuadriModel sourceModel, ITaskFolder destinationFolder,
            List<int> newNetElementIds, QuadriModelCopyArgs copyArgs, QuadriFeatureIdList quadriFeatureIdList)
        {
            EnsureNotDisposed();
            ITaskFolderInternal destination = (destinationFolder ?? (ITaskFolder)TaskRoot) as ITaskFolderInternal;
            QuadriModelCopyArgs.CopyTaskMethod method = copyArgs.SelectedTaskCopyMethod;
            if (null != destination && (QuadriModelCopyArgs.CopyTaskMethod.Replace == method || QuadriModelCopyArgs.CopyTaskMethod.OverwriteSource == method
                || QuadriModelCopyArgs.CopyTaskMethod.UpdateMerge == method))
            {
                foreach (ITaskType subTaskType in sourceModel.TaskRoot.SubTaskTypes)
                {
                    QuadriTaskType source = subTaskType as QuadriTaskType;
                    if (null == source || (null != copyArgs.SelectedTaskIds && !copyArgs.SelectedTaskIds.Contains(source.TaskTypeID)))
                    {
                        continue;
                    }
                    QuadriTaskType existing = destination.Helper.FindMatch(source, copyArgs.MatchByName);
                    if (null != existing && existing.ReadOnly)
                    {
                        nTasksLocked++;
                    }
                }
            }
            return 0 == nTasksLocked && 0 == nNetElementsLocked;
        }

        /// <summary>
        /// Gives this model a sub-model for each sub-model of <paramref name="sourceModel"/> it lacks, with the same
        /// contents (its mother feature is linked once the features are copied).
        /// </summary>
        private unsafe void CopySubModels(QuadriModel sourceModel)
        {
            foreach (QuadriSubModel source in sourceModel.Project.GetAllSubModels())
            {
                QuadriSubModel destination;
                if (m_QuadriProject.HasSubModel(source.GUID))
                {
                    destination = m_QuadriProject.GetSubModel(source.GUID);
                }
                else
                {
                    nvdb.ProjectData data = new nvdb.ProjectData();
                    data.Name = source.Name;
                    data.TypeRegistry = source.NativeData.TypeRegistry;
                    destination = new QuadriSubModel(this, nvdb.NativeStore.Allocate<nvdb.Project>(data), new Guid(source.GUID));
                    m_QuadriProject.SubModelManager.AddWrapper(destination);
                }
                destination.CopyContents(source);
            }
        }

        /// <summary>
        /// The outline of the area a server model was taken from: the area of interest its servers XML gives, or else
        /// the model's own area of interest.
        /// </summary>
        private TempBoundaryObject SetupServerBoundaryItem()
        {
            Cyvovo.Core.Math.Polygon2D boundary = null;
            string serverXmlFile = ServerXml.CreateFileName(this);
            if (!string.IsNullOrEmpty(serverXmlFile) && File.Exists(serverXmlFile))
            {
                System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                document.Load(serverXmlFile);
                boundary = Info.ReadAreaOfInterest(document.SelectSingleNode("//AreaOfInterest") as System.Xml.XmlElement, serverXmlFile);
            }
            return new TempBoundaryObject(this, boundary ?? m_Info.AreaOfInterest);
        }

        /// <summary>
        /// Counts the features, net elements and task types that are new or updated since the model was saved, and the
        /// features deleted since it was opened. The task tree keeps no deleted task types, so none are counted.
        /// </summary>
        public QuadriModelChanges GetQuadriModelChanges()
        {
            EnsureNotDisposed();
            QuadriModelChanges changes = new QuadriModelChanges();
            nvdb.ProjectData data = m_QuadriProject.NativeData;
            foreach (nvdb.FeatureData feature in data.Features.Values)
            {
                if (feature.IsDirty)
                {
                    if (feature.IsSaved)
                    {
                        changes.NumberOfUpdatedFeatures++;
                    }
                    else
                    {
                        changes.NumberOfNewFeatures++;
                    }
                }
            }
            changes.NumberOfDeletedFeatures = data.DeletedFeatureIds.Count;
            foreach (nvdb.NetElementData netElement in data.NetElements.Values)
            {
                if (netElement.IsDirty)
                {
                    if (netElement.IsSaved)
                    {
                        changes.NumberOfUpdatedNetElements++;
                    }
                    else
                    {
                        changes.NumberOfNewNetElements++;
                    }
                }
            }
            foreach (QuadriTaskType taskType in m_TaskTree.TaskIndex.All)
            {
                if (taskType.IsNew)
                {
                    changes.NumberOfNewTasks++;
                }
                else if (taskType.IsUpdated)
                {
                    changes.NumberOfUpdatedTasks++;
                }
            }
            return changes;
        }

        /// <summary>
        /// Copies the features of each of <paramref name="sourceFeatureSets"/> into <paramref name="destinationFeatureSet"/>.
        /// </summary>
        private void CopyFeatures(System.Collections.ObjectModel.Collection<QuadriFeatureSet> sourceFeatureSets, QuadriFeatureSet destinationFeatureSet,
            QuadriFeatureIdList featureIdList, QuadriNetElementIdList netElementIdList, QuadriModelCopyArgs copyArgs)
        {
            foreach (QuadriFeatureSet sourceFeatureSet in sourceFeatureSets)
            {
                CopyFeatures(sourceFeatureSet, destinationFeatureSet, featureIdList, netElementIdList, copyArgs);
            }
        }

        /// <summary>
        /// Copies the features of <paramref name="sourceFeatureSet"/> (with their names, attribute values and geometry)
        /// into the project of <paramref name="destinationFeatureSet"/> and adds them to it, listing each old id with
        /// its new one in <paramref name="featureIdList"/>. Feature types the destination does not know are skipped.
        /// </summary>
        private void CopyFeatures(QuadriFeatureSet sourceFeatureSet, QuadriFeatureSet destinationFeatureSet,
            QuadriFeatureIdList featureIdList, QuadriNetElementIdList netElementIdList, QuadriModelCopyArgs copyArgs)
        {
            nvdb.ProjectData destination = destinationFeatureSet.Project.NativeData;
            foreach (int featureId in sourceFeatureSet.GetFeaturesIdList())
            {
                nvdb.FeatureData source = sourceFeatureSet.Project.NativeData.Features[featureId];
                if (!destination.TypeRegistry.FeatureTypes.ContainsKey(source.FeatureTypeId))
                {
                    continue;
                }

                nvdb.FeatureData copy = destination.CreateFeature(source.FeatureTypeId);
                copy.Name = source.Name;
                foreach (KeyValuePair<int, object> attribute in source.Attributes)
                {
                    copy.Attributes[attribute.Key] = CopyValue(attribute.Value);
                }
                CopyLocationalAttributes(source.LocationalAttributes, copy.LocationalAttributes, netElementIdList);
                foreach (KeyValuePair<int, int> netElementIds in netElementIdList.Pairs)
                {
                    nvdb.NetElementData from, netElement;
                    if (sourceFeatureSet.Project.NativeData.NetElements.TryGetValue(netElementIds.Key, out from) && from.FeatureId == featureId
                        && destination.NetElements.TryGetValue(netElementIds.Value, out netElement))
                    {
                        netElement.FeatureId = copy.Id;
                    }
                }
                featureIdList.Add(featureId, copy.Id);
                destinationFeatureSet.AddFeature(copy);
            }
        }

        /// <summary>
        /// Copies the locational attributes of <paramref name="source"/> that lie on copied net elements into
        /// <paramref name="destination"/>, on the copies (as <paramref name="netElementIdList"/> lists them).
        /// </summary>
        internal static void CopyLocationalAttributes(List<nvdb.LocationalAttributeData> source, List<nvdb.LocationalAttributeData> destination,
            QuadriNetElementIdList netElementIdList)
        {
            foreach (nvdb.LocationalAttributeData from in source)
            {
                if (nvdb.ExtentType.List != from.ExtentType && !netElementIdList.Contains(from.NetElementId))
                {
                    continue;
                }
                nvdb.LocationalAttributeData copy = new nvdb.LocationalAttributeData();
                copy.TypeId = from.TypeId;
                copy.ExtentType = from.ExtentType;
                copy.NetElementId = netElementIdList.GetNewId(from.NetElementId);
                copy.Start = from.Start;
                copy.End = from.End;
                copy.Direction = from.Direction;
                copy.SidePosition = from.SidePosition;
                copy.Lane = from.Lane;
                copy.Lanes = new List<string>(from.Lanes);
                copy.EntryNetElementId = netElementIdList.GetNewId(from.EntryNetElementId);
                copy.EntryStart = from.EntryStart;
                copy.EntryEnd = from.EntryEnd;
                copy.ExitNetElementId = netElementIdList.GetNewId(from.ExitNetElementId);
                copy.ExitStart = from.ExitStart;
                copy.ExitEnd = from.ExitEnd;
                CopyLocationalAttributes(from.Items, copy.Items, netElementIdList);
                destination.Add(copy);
            }
        }

        /// <summary>
        /// A copy of an attribute value that shares nothing with it (geometry and struct or list values are copied
        /// through).
        /// </summary>
        internal static object CopyValue(object value)
        {
            double[][][] geometry = value as double[][][];
            if (null != geometry)
            {
                return Array.ConvertAll(geometry, part => Array.ConvertAll(part, point => (double[])point.Clone()));
            }
            SortedDictionary<int, object> values = value as SortedDictionary<int, object>;
            if (null != values)
            {
                SortedDictionary<int, object> copy = new SortedDictionary<int, object>();
                foreach (KeyValuePair<int, object> subValue in values)
                {
                    copy.Add(subValue.Key, CopyValue(subValue.Value));
                }
                return copy;
            }
            return value;
        }

        /// <summary>
        /// The result of <paramref name="query"/> in the model: temporary objects for a temporary model query, the
        /// sub-model's result for a sub-model query, else the project's.
        /// </summary>
        public IObjectSet RunQuery(IQuery query, bool fromMemory)
        {
            EnsureNotDisposed();
            TemporaryModelQuery temporaryQuery = query as TemporaryModelQuery;
            if (null != temporaryQuery)
            {
                return m_TemporaryObjectManager.RunTemporaryModelQuery(temporaryQuery);
            }

            QuadriSubModelQuery subModelQuery = query as QuadriSubModelQuery;
            if (null != subModelQuery)
            {
                return QueryProjectForObjects(m_QuadriProject, subModelQuery.WrappedQuery, fromMemory);
            }
            return QueryProjectForObjects(m_QuadriProject, query, fromMemory);
        }

        /// <summary>
        /// The selection property named <paramref name="name"/> of the model's task tree (null for the whole model),
        /// made in <paramref name="objectPool"/>.
        /// </summary>
        private unsafe nvdb.SelectionProperty* GetSelectionPropertyFromTaskManager(string name, nvdb.ObjectPool* objectPool)
        {
            EnsureNotDisposed();
            return nvdb.ObjectPool.Allocate<nvdb.SelectionProperty>(objectPool, name ?? string.Empty);
        }

        /// <summary>
        /// Copies the task types of <paramref name="source"/> (searched through its folders) whose ids the copy
        /// arguments name into <paramref name="destination"/>, each with all below it; then the executions of the
        /// tree below <paramref name="root"/> read their results with the new feature and net element ids.
        /// </summary>
        private void CopySelectedTasks(ITaskFolder source, ITaskFolder root, ITaskFolder destination, QuadriFeatureIdList quadriFeatureIdList, QuadriNetElementIdList netElementIdList, QuadriModelCopyArgs copyArgs)
        {
            CopySelectedTasks(source, destination, quadriFeatureIdList, copyArgs);
            root.UpdateQueries(netElementIdList, quadriFeatureIdList);
        }

        private static void CopySelectedTasks(ITaskFolder source, ITaskFolder destination, QuadriFeatureIdList quadriFeatureIdList, QuadriModelCopyArgs copyArgs)
        {
            foreach (ITaskType taskType in new List<ITaskType>(source.SubTaskTypes))
            {
                QuadriTaskType selected = taskType as QuadriTaskType;
                if (null != selected && copyArgs.SelectedTaskIds.Contains(selected.TaskTypeID))
                {
                    destination.CopySelectedTask(source, selected, quadriFeatureIdList, copyArgs);
                    continue;
                }
                ITaskFolder folder = taskType as ITaskFolder;
                if (null != folder)
                {
                    CopySelectedTasks(folder, destination, quadriFeatureIdList, copyArgs);
                }
            }
        }

        #endregion

        /// <summary>
        /// True when the model holds no features and no net elements.
        /// </summary>
        public bool IsEmpty()
        {
            EnsureNotDisposed();
            nvdb.ProjectData project = m_QuadriProject.NativeData;
            return 0 == project.Features.Count && 0 == project.NetElements.Count;
        }

        /// <summary>
        /// Set when the user has agreed that the model is stored in the sqlite format from its next save on (the
        /// engine stand-in stores one format, so the model is saved as before).
        /// </summary>
        public bool SaveAsSqlite { get; set; }

        #region Undo

        /// <summary>
        /// Turns the recording of changes for undo on or off (a tool turns it on while it edits).
        /// </summary>
        public void ActivateUndo(bool active)
        {
            m_UndoActive = active;
        }

        /// <summary>
        /// True while changes to the model are recorded for undo.
        /// </summary>
        public bool IsUndoActive()
        {
            return m_UndoActive;
        }

        /// <summary>
        /// Starts recording the changes of the operation <paramref name="operationName"/> as one undo step; a
        /// recording begun inside another belongs to the outer one.
        /// </summary>
        public void UndoBeginRecordChanges(string operationName)
        {
            if (0 == m_UndoRecordDepth++)
            {
                m_UndoOperationName = operationName;
                if (m_UndoActive)
                {
                    m_UndoSteps.Push(RecordContent());
                    m_RedoSteps.Clear();
                }
            }
        }

        /// <summary>
        /// Ends the recording <see cref="UndoBeginRecordChanges"/> started.
        /// </summary>
        public void UndoEndRecordChanges()
        {
            if (m_UndoRecordDepth > 0)
            {
                m_UndoRecordDepth--;
            }
        }

        /// <summary>
        /// The name of the operation last recorded for undo, or null when none was.
        /// </summary>
        public string UndoGetOperationName()
        {
            return m_UndoOperationName;
        }

        /// <summary>
        /// True when an undo step is recorded (see <see cref="UndoBeginRecordChanges"/>) that <see cref="Undo"/> can
        /// take back.
        /// </summary>
        public bool UndoHasRecordedChanges()
        {
            return m_UndoSteps.Count > 0;
        }

        /// <summary>
        /// Takes back the last undo step: the model's content is put back as it was when the step began (and kept for
        /// <see cref="Redo"/>).
        /// </summary>
        public void Undo()
        {
            EnsureNotDisposed();
            if (m_UndoSteps.Count > 0)
            {
                m_RedoSteps.Push(RecordContent());
                RestoreContent(m_UndoSteps.Pop());
            }
        }

        /// <summary>
        /// True when an undo step was taken back that <see cref="Redo"/> can do again (until a new step is recorded).
        /// </summary>
        public bool RedoHasRecordedChanges()
        {
            return m_RedoSteps.Count > 0;
        }

        /// <summary>
        /// Does the undo step taken back last again: the model's content is put back as it was before that undo.
        /// </summary>
        public void Redo()
        {
            EnsureNotDisposed();
            if (m_RedoSteps.Count > 0)
            {
                m_UndoSteps.Push(RecordContent());
                RestoreContent(m_RedoSteps.Pop());
            }
        }

        /// <summary>
        /// Starts recording the changes made to the model, so that <see cref="EndRecordChanges"/> can keep them or take
        /// them all back; a recording begun inside another belongs to the outer one.
        /// </summary>
        public void BeginRecordChanges()
        {
            EnsureNotDisposed();
            if (0 == m_RecordDepth++)
            {
                m_Recorded = RecordContent();
            }
        }

        /// <summary>
        /// Ends the recording <see cref="BeginRecordChanges"/> started; with <paramref name="revert"/> the changes made
        /// since are taken back.
        /// </summary>
        public void EndRecordChanges(bool revert = false)
        {
            EnsureNotDisposed();
            if (m_RecordDepth > 0 && 0 == --m_RecordDepth)
            {
                if (revert)
                {
                    RestoreContent(m_Recorded);
                }
                m_Recorded = null;
            }
        }

        /// <summary>
        /// True while changes are recorded and the model's content differs from what it was when the recording began.
        /// </summary>
        public bool HasRecordedChanges()
        {
            EnsureNotDisposed();
            return null != m_Recorded && m_Recorded.Item1 != m_QuadriProject.NativeData.Record();
        }

        /// <summary>
        /// Keeps the changes recorded so far: the recording goes on from the model as it is now.
        /// </summary>
        public void DiscardRecordedChanges()
        {
            EnsureNotDisposed();
            if (null != m_Recorded)
            {
                m_Recorded = RecordContent();
            }
        }

        /// <summary>
        /// Marks the model changed for good (saved on the next save), as an edit made on its database directly does.
        /// </summary>
        internal void SetContentModified()
        {
            SetModified(true);
        }

        /// <summary>
        /// The model's content and whether it was modified, to be put back by <see cref="RestoreContent"/>.
        /// </summary>
        private Tuple<string, bool> RecordContent()
        {
            return Tuple.Create(m_QuadriProject.NativeData.Record(), Modified);
        }

        /// <summary>
        /// Puts back the content <paramref name="record"/> holds, and tells the model's listeners it changed.
        /// </summary>
        private void RestoreContent(Tuple<string, bool> record)
        {
            m_QuadriProject.NativeData.Restore(record.Item1);
            SetModified(record.Item2);
            if (0 == m_BatchUpdateCount)
            {
                OnBatchUpdatePerformed(new ObjectModelBatchEventArgs());
            }
        }

        private bool m_UndoActive;
        private int m_UndoRecordDepth;
        private string m_UndoOperationName;
        private readonly Stack<Tuple<string, bool>> m_UndoSteps = new Stack<Tuple<string, bool>>();
        private readonly Stack<Tuple<string, bool>> m_RedoSteps = new Stack<Tuple<string, bool>>();
        private int m_RecordDepth;
        private Tuple<string, bool> m_Recorded;

        #endregion

        /// <summary>
        /// The rest of ModelPreValidationExcetion: made for the model file that failed the check.
        /// </summary>
        public partial class ModelPreValidationExcetion
        {
            public ModelPreValidationExcetion(string modelFileName)
                : base(string.Format("The model '{0}' did not pass the validation before it was opened", modelFileName))
            {
                m_ModelFileName = modelFileName;
            }
        }
    }
}
