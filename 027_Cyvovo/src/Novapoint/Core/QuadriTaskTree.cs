using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using log4net;
using Cyvovo.Core.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Kept as an object to manage the lifetime and resource 
    /// ownership of the native TaskManager instance.
    /// </summary>
    public partial class QuadriTaskTree : QuadriPooledObject
    {
        /// <summary>
        /// Default file extension for a binary task tree files
        /// </summary>
        public const String FileExtension = ".GDTasks";
        /// <summary>
        /// Default file extension for a xml serialized task tree
        /// </summary>
        public const String FileExtensionXml = ".GDTasks.xml";
        /// <summary>
        /// URIs take the form "nptask:{task GUID in D format}/{file name}"; GetTaskResource parses
        /// exactly what MakeTaskResourceUri builds, so both must change together.
        /// </summary>
        public const string TaskResourceScheme = "nptask:";
        /// <summary>
        /// A path equal to this string, or null or empty, resolves to the root folder in
        /// FindTaskFolderByPath.
        /// </summary>
        internal const String DefaultFolderPath = "/";
        /// <summary>
        /// Specifies the sign to delimit the various folder levels in a task tree hierarchy tree.
        /// This path is *not* used by the XML serialization
        /// </summary>
        internal static char[] FolderPathSeparators = new[] { '\\', '/' };

        /// <summary>
        /// Load a task tree from a file. The task tree support binary serialization for both reading and writing.<br/>
        /// Sharing should be enabled to be able to have a non exclusive stream onto the file.
        /// </summary>
        /// <param name="fileName">The path to the task tree file.</param>
        /// <param name="access">Read or ReadWrite.</param>
        /// <param name="streamVersion">Select a major version number in Version to determine which serialization
        /// version will be read from the task tree stream (compatibility serialization). Always use the latest by
        /// default, version null omit the major version when the stream header is generated for compatibilitity purpose.<br/>
        /// All minors versions are always used and read back from the stream.</param>
        /// <returns>A QuadriTaskTree with the data loaded.</returns>
        public static QuadriTaskTree CreateFromFile(String fileName, FileAccess access, Version streamVersion)
        {
            // Timing covers construction and Load, and is only logged on success.
            Stopwatch stopWatch = Stopwatch.StartNew();

            // The constructor does not read the file; Load does, after the stream version has been
            // set, so the version must be assigned before Load.
            QuadriTaskTree taskTree = new QuadriTaskTree(fileName, access);
            taskTree.m_StreamVersion = streamVersion;
            try
            {
                taskTree.Load();
            }
            catch (ArgumentException)
            {
                // Only ArgumentException suppresses the finalizer; any other exception from Load
                // leaves it registered.
                m_Log.ErrorFormat("Task tree {0} fail to loaded, suppressing finalizer to avoid crashes when deleting native ressources.", fileName);

                // Avoid crashes if the taskTree object has partially initialized,
                // in particular IsDisposed and TaskManager ressources.
                GC.SuppressFinalize(taskTree);
                // The partially built instance is never returned, and the caller receives the
                // original exception.
                throw;
            }
            m_Log.DebugFormat("Task tree {0} loaded in {1} ms [fileAccess:{2}, streamVersion:{3}]", fileName, stopWatch.ElapsedMilliseconds, access, streamVersion);
            return taskTree;
        }

        /// <summary>
        /// Load a task tree from a file. The task tree support binary serialization for both reading and writing.<br/>
        /// Sharing should be enabled to be able to have a non exclusive stream onto the file.
        /// </summary>
        /// <param name="fileName">The path to the task tree file.</param>        
        /// <returns>A QuadriTaskTree with the data loaded.</returns>
        public static QuadriTaskTree CreateFromFile(String fileName, FileAccess access)
        {
            // A null stream version selects the latest serialization version.
            return CreateFromFile(fileName, access, null);
        }

        /// <summary>
        /// Create a new empty taskTree.
        /// </summary>
        /// <returns></returns>
        public static QuadriTaskTree CreateNew(String fileName)
        {
            // ReadWrite is always used because a new tree is meant to be saved later.
            QuadriTaskTree taskTree = new QuadriTaskTree(fileName, FileAccess.ReadWrite);
            taskTree.MakeNew();
            return taskTree;
        }

        /// <summary>
        /// Returns the file name in which this task tree is or will be saved
        /// </summary>
        public String FileName
        {
            get { return m_FileName; }
        }

        /// <summary>
        /// Throws once disposed, because disposal sets the root to null.
        /// </summary>
        public ITaskFolder Root
        {
            get
            {
                EnsureNotDisposed();
                return m_Root;
            }
        }

        /// <summary>
        /// Each definition appears once even when several of its attachments are open; the result
        /// is empty, never null, when none are.
        /// </summary>
        public List<QuadriTaskDefinition> OpenAttachments()
        {
            List<QuadriTaskDefinition> allReadonly = null;
            allReadonly = new List<QuadriTaskDefinition>();
            FindOpenAttachments(Root, ref allReadonly);
            return allReadonly;
        }

        /// <summary>
        /// Get the taskTree global task index.
        /// </summary>
        public ITaskIndex TaskIndex
        {
            get { return m_TaskIndex; }
        }

        /// <summary>
        /// Retrieves a task folder according to it's path (like '/Folder1/Folder2/Folder3').
        /// </summary>
        /// <param name="path">The path must contains at least the top level folder '/Folder1'.</param>
        /// <param name="createIfMissing">Create the folders if they do not exist.</param>
        /// <returns>The task folder or null if creation fails.</returns>
        public ITaskFolder FindTaskFolderByPath(String path, [MarshalAs(UnmanagedType.U1)]Boolean createIfMissing)
        {
            // Starts at the root on every call; relative paths are not supported.
            ITaskFolder parentFolder = m_Root;

            // Accept empty path as root
            if (!String.IsNullOrEmpty(path) && DefaultFolderPath != path)
            {
                // Both separators are accepted, and empty entries are dropped, so "/A//B/" and
                // "\A\B" resolve to the same folder as "A/B".
                String[] folderNames = path.Split(FolderPathSeparators, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < folderNames.Length; ++i)
                {
                    String folderName = folderNames[i];
                    ITaskFolder subFolder = parentFolder.FindSubTaskFolder(folderName);
                    if (null == subFolder)
                    {
                        // Without createIfMissing the walk stops at the first missing level, and
                        // nothing is created.
                        if (!createIfMissing)
                            return null;

                        // Missing levels are created one at a time, so "/A/B/C" with only A
                        // present creates B and then C under it.
                        subFolder = parentFolder.CreateTaskFolder(folderName);
                    }

                    // iterate to sub folder
                    parentFolder = subFolder;
                }
            }
            // Returns the root when the path has no folder names.
            return parentFolder;
        }

        /// <summary>
        /// The model is also pushed into the root folder, and GetTaskResource needs it to build
        /// file paths.
        /// </summary>
        public void SetModel(QuadriModel model)
        {
            this.Model = model;
            ((ITaskTypeInternal)m_Root).SetModel(model);
        }

        /// <summary>
        /// Returns a list of all the task definitions in the tree, at all levels.
        /// </summary>
        /// <returns></returns>
        public List<QuadriTaskDefinition> GetAllTaskDefinitions()
        {
            EnsureNotDisposed();
            List<QuadriTaskDefinition> taskDefs = new List<QuadriTaskDefinition>();
            // Breadth-first walk: definitions come out level by level, root children first.
            Queue<ITaskFolder> folderQueue = new Queue<ITaskFolder>();
            folderQueue.Enqueue(Root);
            while (folderQueue.Count != 0)
            {
                // The front folder is dequeued only after its children are visited, so Peek and
                // Dequeue refer to the same folder.
                foreach (QuadriTaskType taskType in folderQueue.Peek().SubTaskTypes)
                {
                    QuadriTaskDefinition definition = taskType as QuadriTaskDefinition;
                    if (null != definition)
                    {
                        taskDefs.Add(definition);
                    }

                    // One item may be both a definition and a folder, so both checks run
                    // independently.
                    ITaskFolder folderType = taskType as ITaskFolder;
                    if (null != folderType)
                    {
                        folderQueue.Enqueue(folderType);
                    }
                }
                folderQueue.Dequeue();
            }
            return taskDefs;
        }

        public unsafe IntPtr TaskManagerPtr
        {
            get
            {
                EnsureNotDisposed();
                // The pointer is valid only while this tree is not disposed, and the caller must
                // not free it.
                return new IntPtr(m_TaskManager);
            }
        }

        /// <summary>
        /// Convert an attachment URI to an absolute file system path;<br/>
        /// If the URI is not valid returns a FileNotFoundException.
        /// </summary>
        /// <param name="resourceUri"></param>
        /// <returns>an absolute file path if exists, null if the task taskGud corresponding to the URI cannot be found</returns>
        public String GetTaskResource(String resourceUri)
        {
            m_Log.DebugFormat("GetTaskResource({0})", resourceUri);

            if (null == resourceUri)
                throw new ArgumentNullException("resourceUri");

            QuadriModel model = Model;
            if (null == model)
                throw new InvalidOperationException("Model is not set on QuadriTaskTree");

            // The scheme check is case-sensitive and culture-sensitive because StartsWith is given
            // no comparison.
            if (!resourceUri.StartsWith(TaskResourceScheme))
            {
                m_Log.ErrorFormat("GetTaskResource - Not a valid task resource URI ({0})", resourceUri);
                return null;
            }
            // Exactly one '/' is allowed after the scheme; a file name containing '/' fails here.
            String[] path = resourceUri.Substring(TaskResourceScheme.Length).Split(new[] { '/' });
            if (path.Length != 2)
            {
                m_Log.ErrorFormat("GetTaskResource - Not a valid path in task resource URI ({0})", resourceUri);
                return null;
            }
            Guid taskGuid;
            if (!Guid.TryParse(path[0], out taskGuid))
            {
                m_Log.ErrorFormat("GetTaskResource - Invalid GUID in task resource URI ({0}) [{1}]", path[0], resourceUri);
                return null;
            }
            String fileName = path[1];
            QuadriTaskDefinition taskDef = m_TaskIndex.FindTaskDefinition(taskGuid);
            if (null == taskDef)
            {
                m_Log.ErrorFormat("GetTaskResource - Unknown Task GUID in task resource URI ({0})", resourceUri);
                return null;
            }
            // The resolved path is {model path}/{attachment folder of the task}/{file name}.
            String filePath = Path.Combine(
                model.GetModelPath(),
                TaskSerializerBase.GetAttachmentFolderName(taskDef),
                fileName);
            // A well-formed URI whose file is missing returns null with an error log, and no
            // exception is thrown.
            if (!File.Exists(filePath))
            {
                m_Log.ErrorFormat(
                    "GetTaskResource - File attachment '{0}' not found in task '{1}' ({2})", 
                    fileName, 
                    taskDef,
                    taskDef.GUID);
                return null;
            }
            m_Log.DebugFormat("GetTaskResource({0}) => {1}", resourceUri, filePath);
            return filePath;
        }

        /// <summary>
        /// Build a task resource URI for any given task and file name - but doesn't check the validity of the path
        /// on the file system (general use case)
        /// </summary>
        /// <param name="taskGuid">The task GUID</param>
        /// <param name="fileName">The file name as found on the file system</param>
        /// <returns>an URI</returns>
        public static String MakeTaskResourceUri(Guid taskGuid, String fileName)
        {
            if (Guid.Empty == taskGuid)
                throw new ArgumentException("Can not be empty", "taskGuid");
            if (null == fileName)
                throw new ArgumentNullException("fileName");
            if (String.IsNullOrWhiteSpace(fileName))
                throw new ArgumentException("Can not be empty", "fileName");
            // Invalid characters include '/', which keeps the URI splitting into exactly two
            // parts.
            if (-1 != fileName.IndexOfAny(Path.GetInvalidFileNameChars()))
                throw new ArgumentException(String.Format("'{0}' is not a valid file name", fileName), "fileName");

            // For example, "nptask:" followed by a D-format GUID, then "/a.txt".
            String uri = String.Format("{0}{1}/{2}", TaskResourceScheme, taskGuid.ToString("D"), fileName);
            m_Log.InfoFormat("MakeRaskResourceUri(taskGuid:{0}, fileName:{1}) => '{2}'", taskGuid, fileName, uri);
            return uri;
        }

        /// <summary>
        /// Build a task resource URI for any given task and file name - but doesn't check the validity of the path
        /// on the file system (general use case)
        /// </summary>
        /// <param name="task">A task instance</param>
        /// <param name="fileName">The file name as found on the file system</param>
        /// <returns>an URI</returns>
        public static String MakeTaskResourceUri(QuadriTaskDefinition task, String fileName)
        {
            if (null == task)
                throw new ArgumentNullException("task");

            return MakeTaskResourceUri(task.GUID, fileName);
        }

        /// <summary>
        /// Validate all attachments in the tasktree.<br/>
        /// If a file is not found it is flagged as failed.
        /// </summary>
        /// <param name="basePath">The base model path (model path).</param>
        /// <param name="applyReadOnlyAttributeCorrection">Remove Read-only file attribute.</param>
        /// <returns>true if no file is missing</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ValidateAllAttachments(String basePath, [MarshalAs(UnmanagedType.U1)]bool applyReadOnlyAttributeCorrection)
        {
            Stopwatch stopWatch = Stopwatch.StartNew();
            AttachmentValidator validator = new AttachmentValidator(basePath, applyReadOnlyAttributeCorrection);
            // The validator counts failures over every task and does not stop at the first one.
            Root.ForEachTaskDefinition(validator.Validate);
            m_Log.InfoFormat(
            "Attachments in '{0}' validated in {1} ms. {2} missing attachments. Validated {3} tasks and {4} files. {5} Read-only attributes corrected.",
                basePath,
                stopWatch.ElapsedMilliseconds,
                validator.FailedCount,
                validator.ValidatedTasksCount,
                validator.ValidatedFilesCount,
                validator.ReadOnlyAttributeCorrectionCount);
            // True only when nothing failed; read-only corrections do not count as failures.
            return (0 == validator.FailedCount);
        }

        /// <summary>
        /// Validate all attachments in the tasktree.<br/>
        /// If a file is not found it is flagged as failed.
        /// </summary>
        /// <param name="basePath">The base model path (model path).</param>
        /// <returns>true if no file is missing</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ValidateAllAttachments(String basePath)
        {
            return ValidateAllAttachments(basePath, false);
        }

        /// <summary>
        /// Validate all task type tags in the tasktree.<br/>
        /// Unknown task type file is flagged as failed.
        /// </summary>
        /// <returns>true if no file is missing</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ValidateAllTaskTypeTags()
        {
            Stopwatch stopWatch = Stopwatch.StartNew();
            TaskTypeTagValidator validator = new TaskTypeTagValidator();
            Root.ForEachTaskDefinition(validator.Validate);
            m_Log.InfoFormat(
                "All TaskTypeTags in '{0}' validated in {1} ms. {2} unknown tasks. Validated {3} tasks.",
                FileName,
                stopWatch.ElapsedMilliseconds,
                validator.FailedCount,
                validator.ValidatedTasksCount);
            return (0 == validator.FailedCount);
        }

        /// <summary>
        /// Validate all result query resolves to the right type.
        /// </summary>
        /// <param name="dirtyOnly">Only clean based on dirty flag, false will rebuild everything.</param>
        /// <param name="typeMismatch">True if any query resolve to a mismatching type.</param>
        /// <returns>True if all queries rebuilt without crashing.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ValidateResultQueryTypesAndInstances([MarshalAs(UnmanagedType.U1)]bool dirtyOnly, [MarshalAs(UnmanagedType.U1)] out bool typeMismatch)
        {
            // Passes a null third argument, to an overload whose code is not part of this file.
            return ValidateResultQueryTypesAndInstances(dirtyOnly, (ICollection<QuadriTaskDefinition>)null, out typeMismatch);
        }

        #region internal

        /// <summary>
        /// Gets the pointer to the TaskManager ressource to be used as a
        /// parameter to native calls.<br/>
        /// This is only for internal use so:
        /// - no atomically read
        /// - no checking of parameters
        /// - other objects can or cannot have a pointer.
        /// </summary>
        internal unsafe nvdb.TaskManager* GetNativeTaskManager()
        {
            EnsureNotDisposed();
            return m_TaskManager;
        }

        /// <summary>
        /// Will delete the tasks attachments if the task at next save is a new task that is not attached to a peristent task tree.
        /// </summary>
        /// <param name="taskDefinition"></param>
        internal void RegisterForAttachmentDeletion(QuadriTaskDefinition taskDefinition)
        {
            if (null == taskDefinition)
            {
                throw new ArgumentNullException("taskDefinition");
            }
            if (taskDefinition.IsNew)
            {
                // Only new tasks are queued; attachments of tasks already persisted are not
                // deleted this way.
                m_AttachmentCleaner.RegisterDeletedTask(taskDefinition);
            }
        }

        #endregion internal

        unsafe private void DisposeNative()
        {
            if (!IsDisposed())
            {
                // delegate the clean of tasks
                IDisposable decommissionableChild;
                // The root is disposed before the native manager is released, so child objects do
                // not outlive the native memory they reference.
                ITaskFolder task = m_Root;
                if (null != task)
                {
                    decommissionableChild = task as IDisposable;
                    if (decommissionableChild != null)
                    {
                        decommissionableChild.Dispose();
                    }
                    m_Root = null;
                }

                m_TaskManager = null;
                ReleaseNative();
            }
        }

        /// <summary>
        /// The attribute allows corrupted-state exceptions from native cleanup to be caught here,
        /// so base.Dispose still runs.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeNative();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                try
                {
                    // On the finalizer thread managed children must not be touched, so only native
                    // resources are released.
                    ReleaseNative();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        private static void EnsureProjectRootTaskTypeRegistration()
        {
            // The flag is static and is not locked, so concurrent first calls could register
            // twice.
            if (!m_ProjectRootTaskTypeRegistered)
            {
                ProjectRootTaskSerializer projectRootTask = new ProjectRootTaskSerializer();
                QuadriModel.ConfigurationParams.TaskPerformerRegistry.Register(projectRootTask.Definition);
                m_ProjectRootTaskTypeRegistered = true;
            }
        }

        private static void EnsureProjectDocumentTaskTypeRegistration()
        {
            if (!m_ProjectDocumentTaskTypeRegistered)
            {
                ApplicationBase application = ApplicationBase.Instance;

                ITaskPerformerRegistry taskPerformerRegistry = QuadriModel.ConfigurationParams.TaskPerformerRegistry;

                // Register Project document task (start prosjektering)
                ProjectDocumentRootTaskSerializer projectDocumentRootTask = new ProjectDocumentRootTaskSerializer();
                taskPerformerRegistry.Register(projectDocumentRootTask.Definition);

                // Register Project document folder task type
                ProjectDocumentSetTaskSerializer projectDocumentSetTask = new ProjectDocumentSetTaskSerializer();
                taskPerformerRegistry.Register(projectDocumentSetTask.Definition);

                m_ProjectDocumentTaskTypeRegistered = true;
            }
        }

        /// <summary>
        /// LoadFromFile guess from the first 5 characters in the file if the file is a XML file or a NPDCF binary file.
        /// </summary>
        /// <returns>True if the file is decided to be a XML file or false if it is considered to be a NPDCF binary file.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool IsFileInXmlFormat(String filename)
        {
            StreamReader reader = new StreamReader(filename, System.Text.Encoding.UTF8, true);
            try
            {
                // Only the first five characters are compared; a byte order mark is consumed by
                // the reader because detection is enabled.
                const int xmlSize = 5;
                char[] buffer = new char[xmlSize];
                reader.Read(buffer, 0, xmlSize);
                return ((new string(buffer)) == "<?xml");
            }
            finally
            {
                reader.Close();
            }
        }


        private void FindOpenAttachments(ITaskFolder taskFolder, ref List<QuadriTaskDefinition> allReadOnly)
        {
            foreach (QuadriTaskType taskType in taskFolder.SubTaskTypes)
            {
                QuadriTaskDefinition definition = taskType as QuadriTaskDefinition;

                if (null != definition)
                {
                    TaskTypeDefinition taskTypeDef = GenericTaskSerializer.FindTaskTypeDefinition(definition.TaskTypeTag);
                    if (taskTypeDef != null)
                    {
                        GenericTaskSerializer uhSerializer = new GenericTaskSerializer(taskTypeDef);
                        uhSerializer.Initialize(definition);

                        List<String> attachments = new List<string>();
                        foreach(var prop in taskTypeDef.Properties)
                        {
                            if (prop.Datatype != TaskPropertyType.Attachment)
                                continue;
                            
                            String attachmentProperty = uhSerializer.GetAttachmentProperty(prop);
                            if (String.IsNullOrEmpty(attachmentProperty))
                                continue;
                            
                            String fileName = uhSerializer.GetPropertyValue(prop) as String;

                            // Each attachment property is checked, so one open file is enough to
                            // list the task.
                            if (FileUtils.IsFileOpen(fileName))
                            {
                                if (!allReadOnly.Contains(definition))
                                {
                                    allReadOnly.Add(definition);
                                }
                            }
                        }
                    }
                }

                // Search sub folders recursively.
                ITaskFolder def = taskType as ITaskFolder;
                // Depth-first recursion, unlike the breadth-first walk in GetAllTaskDefinitions.
                if (null != def)
                {
                    FindOpenAttachments(def, ref allReadOnly);
                }
            }
        }

        #region private
        private String m_FileName = null;
        /// <summary>
        /// File access attribute.
        /// </summary>
        private FileAccess m_FileAccess;

        /// <summary>
        /// Select the version of the stream to use when reading or writing the task tree.<br/>
        /// When a stream is read only the major version is used (most likely).
        /// When writing the stream is given the major selected version and the latest minor related to it.
        /// </summary>
        private Version m_StreamVersion;

        /// <summary>
        /// Owned native pointer; it is set to null in DisposeNative before ReleaseNative runs.
        /// </summary>
        private unsafe nvdb.TaskManager* m_TaskManager = null;
        private unsafe TaskTypeObserver* m_TaskTypeObserver = null;
        private ITaskFolderInternal m_Root = null;

        private QuadriTaskIndex m_TaskIndex = null;
        private TaskAttachmentCleaner m_AttachmentCleaner = null;

        private static ILog m_Log = LogManager.GetLogger(typeof(QuadriTaskTree));

        /// <summary>
        /// These flags are process-wide and shared by every tree instance.
        /// </summary>
        private static Boolean m_ProjectRootTaskTypeRegistered = false;
        private static Boolean m_ProjectDocumentTaskTypeRegistered = false;

        /// <summary>
        /// Used to identify a task tree instance.
        /// </summary>
        private int m_TaskTreeId = 0;

        private static int m_GlobalCounter = 0;
        #endregion
    }

}
