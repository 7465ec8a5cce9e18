using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Reading, making and saving the task tree: the native task manager holds the task types, the root folder and
    /// the task index wrap them.
    /// </summary>
    public partial class QuadriTaskTree
    {
        /// <summary>
        /// A task tree of the task file <paramref name="fileName"/>; <see cref="Load"/> reads it, <see cref="MakeNew"/>
        /// starts it empty.
        /// </summary>
        public unsafe QuadriTaskTree(String fileName, FileAccess access)
            : base(nvdb.ObjectPool.Create(), null, null)
        {
            if (null == fileName)
                throw new ArgumentNullException("fileName");
            m_FileName = fileName;
            m_FileAccess = access;
            m_TaskTreeId = Interlocked.Increment(ref m_GlobalCounter);
        }

        /// <summary>
        /// The model the tree belongs to.
        /// </summary>
        public new QuadriModel Model
        {
            get { return m_Model; }
            private set { m_Model = value; }
        }

        /// <summary>
        /// Reads the task file.
        /// </summary>
        public void Load()
        {
            EnsureNotDisposed();
            if (!File.Exists(m_FileName))
                throw new ArgumentException(String.Format("Task file '{0}' not found", m_FileName), "fileName");
            if (!IsFileInXmlFormat(m_FileName))
                throw new ArgumentException(String.Format("'{0}' is not a task file", m_FileName), "fileName");
            Attach(nvdb.TaskManagerData.Load(m_FileName));
        }

        /// <summary>
        /// Starts an empty tree: a root folder only.
        /// </summary>
        public void MakeNew()
        {
            EnsureNotDisposed();
            Attach(nvdb.TaskManagerData.CreateNew(m_FileName));
        }

        /// <summary>
        /// Writes the tree to its task file and deletes the attachments of the tasks deleted since.
        /// </summary>
        public void Save()
        {
            if (FileAccess.Read == m_FileAccess)
                throw new InvalidOperationException(String.Format("Task tree '{0}' is opened read only", m_FileName));
            SaveToFile(m_FileName);
            m_AttachmentCleaner.CleanAttachments();
        }

        /// <summary>
        /// Writes the tree to <paramref name="fileName"/>, which becomes its task file.
        /// </summary>
        public void SaveAs(String fileName)
        {
            if (null == fileName)
                throw new ArgumentNullException("fileName");
            m_FileName = fileName;
            m_FileAccess = FileAccess.ReadWrite;
            Save();
        }

        /// <summary>
        /// Writes the tree to <paramref name="fileName"/>; the tree's own task file stays as it is.
        /// </summary>
        public unsafe void SaveToFile(String fileName)
        {
            EnsureNotDisposed();
            if (null == fileName)
                throw new ArgumentNullException("fileName");
            string directory = Path.GetDirectoryName(Path.GetFullPath(fileName));
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            nvdb.NativeStore.Get<nvdb.TaskManagerData>(m_TaskManager).Save(fileName);
        }

        /// <summary>
        /// The task definitions whose last result holds the feature <paramref name="featureId"/>.
        /// </summary>
        public List<QuadriTaskDefinition> GetTaskDefinitions(int featureId)
        {
            List<QuadriTaskDefinition> definitions = new List<QuadriTaskDefinition>();
            QuadriFeatureItem feature = null == Model ? null : Model.Project.GetFeatureItemFromId(featureId);
            if (null == feature)
                return definitions;
            foreach (QuadriTaskDefinition definition in GetAllTaskDefinitions())
            {
                QuadriTaskExecution execution = definition.LastExecution;
                if (null != execution && execution.HasSpecificResult && feature.IsInsideQuery(execution.ResultQuery))
                    definitions.Add(definition);
            }
            return definitions;
        }

        /// <summary>
        /// The first task definition whose last result holds the feature <paramref name="featureId"/>, or null.
        /// </summary>
        public QuadriTaskDefinition GetTaskDefinition(int featureId)
        {
            List<QuadriTaskDefinition> definitions = GetTaskDefinitions(featureId);
            return definitions.Count > 0 ? definitions[0] : null;
        }

        /// <summary>
        /// Checks the result queries of every task execution; <paramref name="mismatchingTasks"/>, when given,
        /// gets the task definitions whose results are of another type than the query asks for.
        /// </summary>
        public bool ValidateResultQueryTypesAndInstances(bool dirtyOnly, ICollection<QuadriTaskDefinition> mismatchingTasks, out bool typeMismatch)
        {
            bool ok = true;
            typeMismatch = false;
            foreach (QuadriTaskDefinition definition in GetAllTaskDefinitions())
            {
                foreach (QuadriTaskExecution execution in definition.Executions)
                {
                    bool mismatch;
                    ok &= execution.ValidateResultQueryTypesAndInstances(out mismatch);
                    if (mismatch)
                    {
                        typeMismatch = true;
                        if (null != mismatchingTasks && !mismatchingTasks.Contains(definition))
                            mismatchingTasks.Add(definition);
                    }
                }
            }
            return ok;
        }

        /// <summary>
        /// Checks the result queries of the executions of the task definitions <paramref name="taskTypeIds"/> names
        /// (all when null), as a share does: false when a query selects a feature type to pick instances of it but
        /// picks none; <paramref name="typeMismatch"/> tells whether a result holds features of another type than its
        /// query selects.
        /// </summary>
        public bool ValidateResultQueryTypesAndInstances(bool dirtyOnly, IEnumerable<int> taskTypeIds, out bool typeMismatch)
        {
            HashSet<int> only = null == taskTypeIds ? null : new HashSet<int>(taskTypeIds);
            bool instancesGiven = true;
            typeMismatch = false;
            foreach (QuadriTaskDefinition definition in GetAllTaskDefinitions())
            {
                if (null != only && !only.Contains(definition.TaskTypeID))
                    continue;
                foreach (QuadriTaskExecution execution in definition.Executions)
                {
                    bool mismatch;
                    execution.ValidateResultQueryTypesAndInstances(out mismatch);
                    typeMismatch |= mismatch;
                    QuadriFeatureQuery query = execution.ResultQuery;
                    if (null != query && EmptyInstanceRequests(query).Count > 0)
                        instancesGiven = false;
                }
            }
            return instancesGiven;
        }

        /// <summary>
        /// Takes out of every execution's result query the feature types it selects to pick instances of but picks
        /// none of (such a request finds nothing, and a share refuses it).
        /// </summary>
        public void RepairQueriesWithEmptyFeatureRequestSets()
        {
            EnsureNotDisposed();
            foreach (QuadriTaskDefinition definition in GetAllTaskDefinitions())
            {
                foreach (QuadriTaskExecution execution in definition.Executions)
                {
                    QuadriFeatureQuery query = execution.ResultQuery;
                    if (null == query)
                        continue;
                    List<int> empty = EmptyInstanceRequests(query);
                    if (empty.Count == 0)
                        continue;
                    m_Log.InfoFormat("Task '{0}': result query's empty instance requests of feature types {1} taken out", definition, string.Join(", ", empty));
                    query.SelectedFeatureTypes.RemoveMultiple(empty);
                    execution.ResultQuery = query;
                }
            }
        }

        private static List<int> EmptyInstanceRequests(QuadriFeatureQuery query)
        {
            List<int> empty = new List<int>();
            foreach (SelectedFeatureType selected in query.SelectedFeatureTypes)
            {
                if (selected.SelectionMode == FeatureTypeSelectionMode.Instances && 0 == selected.FeatureInstanceIDs.Count)
                    empty.Add(selected.FeatureTypeId);
            }
            return empty;
        }

        /// <summary>
        /// True when a task definition, or with <paramref name="removeFolders"/> a task folder, stands under more than
        /// one parent folder (its id is found more than once in the tree). With <paramref name="repair"/> the places
        /// found after the first are kept for <see cref="RepairTaskTypesWithMultipleParents"/> to take away.
        /// </summary>
        public bool HasTaskTypesWithMultipleParents(bool repair, bool removeFolders)
        {
            EnsureNotDisposed();
            List<QuadriTaskType> laterPlaces = new List<QuadriTaskType>();
            HashSet<int> seen = new HashSet<int>();
            Queue<ITaskFolder> folderQueue = new Queue<ITaskFolder>();
            folderQueue.Enqueue(Root);
            while (folderQueue.Count != 0)
            {
                foreach (QuadriTaskType taskType in folderQueue.Dequeue().SubTaskTypes)
                {
                    ITaskFolder folder = taskType as ITaskFolder;
                    if (!seen.Add(taskType.TaskTypeID))
                    {
                        if (null == folder || removeFolders)
                            laterPlaces.Add(taskType);
                    }
                    else if (null != folder)
                    {
                        folderQueue.Enqueue(folder);
                    }
                }
            }
            if (repair)
                m_TaskTypesWithMultipleParents = laterPlaces;
            return laterPlaces.Count > 0;
        }

        /// <summary>
        /// Takes the task types found by <see cref="HasTaskTypesWithMultipleParents"/> (asked to repair) out of every
        /// parent folder but the first.
        /// </summary>
        public void RepairTaskTypesWithMultipleParents()
        {
            EnsureNotDisposed();
            foreach (QuadriTaskType taskType in m_TaskTypesWithMultipleParents)
            {
                ITaskFolderInternal parent = taskType.ParentFolderInternal;
                if (null != parent && parent.Helper.DeleteSubTask(taskType.TaskTypeID))
                    m_Log.WarnFormat("Task type {0} ('{1}') taken out of its second parent folder '{2}'", taskType.TaskTypeID, taskType.Name, ((ITaskFolder)parent).Path);
            }
            m_TaskTypesWithMultipleParents = new List<QuadriTaskType>();
        }

        /// <summary>
        /// Indexes every task type and task execution of the tree anew; a task type whose id or guid stands twice
        /// throws a <see cref="QuadriModel.ModelDoubleParentException"/> naming both places.
        /// </summary>
        public void CheckForDuplicates()
        {
            EnsureNotDisposed();
            QuadriTaskIndex index = new QuadriTaskIndex();
            Queue<ITaskFolder> folderQueue = new Queue<ITaskFolder>();
            folderQueue.Enqueue(Root);
            while (folderQueue.Count != 0)
            {
                foreach (QuadriTaskType taskType in folderQueue.Dequeue().SubTaskTypes)
                {
                    index.Add(taskType);
                    QuadriTaskDefinition definition = taskType as QuadriTaskDefinition;
                    if (null != definition)
                    {
                        foreach (QuadriTaskExecution execution in definition.Executions)
                            index.Add(execution);
                    }
                    ITaskFolder folder = taskType as ITaskFolder;
                    if (null != folder)
                        folderQueue.Enqueue(folder);
                }
            }
        }

        /// <summary>
        /// The bytes the task types take in the task file, of the new or changed ones only when
        /// <paramref name="modifiedOnly"/>.
        /// </summary>
        public ulong GetStreamSize(bool modifiedOnly)
        {
            ulong size = 0;
            foreach (nvdb.TaskTypeData taskType in AllNativeTaskTypes(RootData))
            {
                if (!modifiedOnly || taskType.IsNew || taskType.IsUpdated)
                    size += nvdb.TaskManagerData.GetStreamSize(taskType);
            }
            return size;
        }

        /// <summary>
        /// The bytes each task type (by its id) takes in the task file, without the task types below it.
        /// </summary>
        public Dictionary<int, ulong> GetAllStreamSizes()
        {
            Dictionary<int, ulong> sizes = new Dictionary<int, ulong>();
            foreach (nvdb.TaskTypeData taskType in AllNativeTaskTypes(RootData))
                sizes[taskType.Id] = nvdb.TaskManagerData.GetStreamSize(taskType);
            return sizes;
        }

        /// <summary>
        /// Wraps the native task manager <paramref name="data"/>: its root folder and the index of its task types.
        /// </summary>
        private unsafe void Attach(nvdb.TaskManagerData data)
        {
            if (QuadriModel.IsConfigured)
            {
                EnsureProjectRootTaskTypeRegistration();
                EnsureProjectDocumentTaskTypeRegistration();
            }
            m_TaskManager = nvdb.NativeStore.Allocate<nvdb.TaskManager>(data);
            nvdb.NativeStore.Get<List<IntPtr>>(m_ObjectPool).Add((IntPtr)m_TaskManager);
            nvdb.TaskTypeSet* nativeRoot = nvdb.NativeStore.Allocate<nvdb.TaskTypeSet>(data.Root);
            nvdb.NativeStore.Get<List<IntPtr>>(m_ObjectPool).Add((IntPtr)nativeRoot);
            m_TaskIndex = new QuadriTaskIndex();
            m_AttachmentCleaner = new TaskAttachmentCleaner(this);
            m_Root = new QuadriTaskFolder(null, m_TaskIndex, nativeRoot, null, Model);
        }

        private List<QuadriTaskType> m_TaskTypesWithMultipleParents = new List<QuadriTaskType>();

        /// <summary>
        /// The root folder's native task type.
        /// </summary>
        private nvdb.TaskTypeData RootData
        {
            get { return ((QuadriTaskType)Root).Data; }
        }

        /// <summary>
        /// <paramref name="taskType"/> and every task type below it.
        /// </summary>
        private static IEnumerable<nvdb.TaskTypeData> AllNativeTaskTypes(nvdb.TaskTypeData taskType)
        {
            yield return taskType;
            foreach (nvdb.TaskTypeData child in taskType.Children)
            {
                foreach (nvdb.TaskTypeData below in AllNativeTaskTypes(child))
                    yield return below;
            }
        }

        private unsafe void ReleaseNative()
        {
            if (null != m_TaskTypeObserver)
            {
                nvdb.NativeStore.Free(m_TaskTypeObserver);
                m_TaskTypeObserver = null;
            }
        }
    }
}
