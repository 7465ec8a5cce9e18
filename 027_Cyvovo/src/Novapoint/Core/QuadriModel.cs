using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using Ionic.Zip;
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.Log;

namespace Cyvovo.Novapoint.Core
{
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Collections.Concurrent;

    using Cyvovo.Core.IO;
    using Cyvovo.Core.Math;
    using Cyvovo.Core.Model;
    using Cyvovo.Core.Application;

    /// <summary>
    /// The Quadri Model.
    /// </summary>
    public partial class QuadriModel : ObjectModel, ISelectableObject, IDisposable
    {
        private QuadriBIMClientAPI.Model.ServerUpdates m_ServerUpdates;

        /// <summary>
        /// File extension (extension) for Quadri Model.
        /// </summary>
        public const string FileExtension = ".QuadriModel";

        /// <summary>
        /// Geographical Database file extension.
        /// </summary>
        public const string GddFileExtension = ".GDD";

        /// <summary>
        /// File extension for additional server model information.
        /// </summary>
        public const string ServerFileExtension = ".Server.xml";

        /// <summary>
        /// (.Non-persistent) File extension for the file that is used as a transaction control file when saving the Quadri Project.
        /// The file is also used as a flag on model load to indicate a possibly incomplete save operation.
        /// </summary>
        public const string SaveTransactionControlFileExtension = ".SaveTransactionCtrl";

        internal const string ATTR_GUID = "guid";
        internal const string ATTR_MODEL_ID = "modelid";
        internal const string ATTR_NAME = "name";
        internal const string ATTR_FILENAME = "filename";

        private static QuadriConfigurationParams m_ConfigurationParams = null;

        private static log4net.ILog m_Log = log4net.LogManager.GetLogger(typeof(QuadriModel));

        private static Version m_CurrentModelVersion = new Version(6, 0);
        private static Version m_FirstModelVersionTimeAndUtc = new Version(5, 0);

        /// <summary>
        /// Controls if QuadriModels are opened with Read-only access (file level access on disk).
        /// If <c>true</c>, the access level of created and opened QuadriModels will be Read only.
        /// </summary>
        private static FileAccess m_FileAccessDefault = FileAccess.ReadWrite;

        /// <summary>
        /// Callback method executed in order to get the local type registry file of a model (used when opening an existing model or creating a new one).
        /// This is the local type registry used for models that are not categorized as "Server".
        /// </summary>
        private static TypeRegistryNeededDelegate m_LocalTypeRegistryNeededCallback;

        /// <summary>
        /// Callback method executed in order to get the local type registry file of a model (used when opening an existing model or creating a new one).
        /// This is the local type registry used for models that are categorized as "Server".
        /// </summary>
        private static TypeRegistryNeededDelegate m_ServerTypeRegistryNeededCallback;

        private static Predicate<string> m_ModelPreValidationCallback;

        private static bool m_IsSharingToServer;

        private TaskLockKeeper m_TaskLocks;
        private bool m_Disposed;
        private QuadriProject m_QuadriProject;
        private QuadriTaskTree m_TaskTree;
        private QuadriModel.Info m_Info;
        private string m_NameDisposed;
        private QuadriTaskDefinition m_ActiveTaskDefinition;
        private TemporaryObjectManager m_TemporaryObjectManager;
        private DeletedFeaturesTempObject m_DeletedFeaturesTempObject;
        private TempBoundaryObject m_TempServerBoundaryItem;
        private TempBoundaryObject m_AreaOfInterestItem;
        private int m_BatchUpdateCount;
        private bool m_TaskModelIsChanged;
        private HashSet<int> m_IdsOfModifiedTaskTypes;
        private bool m_IsRecovered;
        private bool m_hasDataToShare;
        private ServerItem m_ServerSource;
        private bool m_ResetModifiedFlagAfterEndUpdate;
        private static Thread m_mainThread;
        private static object m_featureCatalogueInfoListLock;
        private static List<FeatureCatalogueInfo> m_featureCatalogueInfoList;
        private static Dictionary<string, List<FeatureCatalogueInfo>> m_featureCatalogueInfoDict;
        private bool m_isFromNVDB;

        /// <summary>
        /// Released the resources.
        /// </summary>
        private void ReleaseResources()
        {
            // Disposing more than once is harmless. The name is kept so that later errors can
            // still name the model.
            if (!m_Disposed)
            {
                // Release all resources
                QuadriProject localProject = m_QuadriProject;
                if (null != localProject)
                {
                    localProject.Dispose();
                    m_QuadriProject = null;
                }

                Info localInfo = m_Info;
                if (null != localInfo)
                {
                    // The name is captured before the info is disposed, so that EnsureNotDisposed
                    // can report it.
                    m_NameDisposed = localInfo.Name; // Support Name for object after the QuadriModel has been disposed

                    localInfo.Dispose();
                    m_Info = null;
                }

                QuadriTaskTree localTaskTree = m_TaskTree;
                if (null != localTaskTree)
                {
                    localTaskTree.Dispose();
                    m_TaskTree = null;
                }

                m_Disposed = true;
            }
        }


        #region IObjectBase Members

#pragma warning disable 1591

        /// <inheritdoc cref="IObjectBase.CompareTo"/>
        public virtual int CompareTo(IObjectBase other)
        {
            QuadriModel otherModel = other as QuadriModel;
            if (null != otherModel)
            {
                // The other model's id is compared with this one, so ordering runs by descending
                // model id. Non-model objects always sort after.
                return otherModel.ModelId.CompareTo(this.ModelId);
            }
            else
            {
                return 1;
            }
        }

        /// <inheritdoc cref="IObjectBase.Equals"/>
        public virtual bool Equals(IObjectBase other)
        {
            QuadriModel otherModel = other as QuadriModel;
            if (null != otherModel)
            {
                return otherModel.ModelId.Equals(this.ModelId);
            }
            else
            {
                return false;
            }
        }

#pragma warning restore 1591

        #endregion

        /// <summary>
        /// Make sure there is a Composite Folder Task holding document associations.
        /// </summary>
        /// <returns>The folder</returns>
        public QuadriCompositeTaskDefinition EnsureDocumentRoot()
        {
            // The document root is recognised by its definition tag "ProjectDocumentRoot", not by
            // its name. The first match is returned.
            foreach (ITaskType t in m_TaskTree.Root.SubTaskTypes)
            {
                QuadriCompositeTaskDefinition f = t as QuadriCompositeTaskDefinition;
                if (null != f)
                {
                    TaskTypeDefinition d = GenericTaskSerializer.FindTaskTypeDefinition(f.TaskTypeTag);
                    if (null != d && "ProjectDocumentRoot" == d.Tag)
                    {
                        return f;   // Found
                    }
                }
            }

            // If we get here there is no Root Folder -> Create it
            ProjectDocumentRootTaskSerializer projectDocumentRootTaskSerializer = new ProjectDocumentRootTaskSerializer();
            // The folder is created only when none exists, so repeated calls return the same
            // folder.
            return m_TaskTree.Root.CreateCompositeTaskDefinition(projectDocumentRootTaskSerializer.Definition, QuadriStrings.ProjectDocumentRootTaskSerializer_NAME);
        }

        /// <summary> 
        /// Configure the QuadriModel.
        /// </summary>
        /// <param name="params">Configuration parameters</param>
        public static void Configure(QuadriConfigurationParams @params)
        {
            if (null == @params)
            {
                throw new ArgumentNullException("params");
            }
            else
            {
                m_ConfigurationParams = @params;
                m_mainThread = @params.MainThread;

                // If READ-ONLY access configured => Override current settings
                FileAccess accessMethod = (@params.ReadOnlyAccess ? FileAccess.Read : FileAccess.ReadWrite);
                FileAccessDefault = accessMethod;
            }
        }

        /// <summary> 
        /// Unconfigure the QuadriModel.
        /// </summary>
        public static void Unconfigure()
        {
            m_ConfigurationParams = null;
            m_mainThread = null;
            FileAccessDefault = FileAccess.ReadWrite;
        }

        /// <summary>
        /// Returns <c>true</c> if the QuadriModel is configured.
        /// Use Configure() to configure the QuadriModel.
        /// </summary>
        public static bool IsConfigured
        {
            get { return (null != m_ConfigurationParams); }
        }

        /// <summary>
        /// The configuration parameters for the QuadriModel
        /// </summary>
        public static QuadriConfigurationParams ConfigurationParams
        {
            get
            {
                if (null == m_ConfigurationParams)
                {
                    throw new InvalidOperationException("QuadriModel is not configured");
                }

                return m_ConfigurationParams;
            }
        }

        /// <summary>
        /// Create a new unsaved temporary QuadriModel.
        /// </summary>
        /// <param name="name">The name of the QuadriModel</param>
        /// <param name="projectArgs">The project create arguments.</param>
        /// <returns>The temporary QuadriModel</returns>
        public static QuadriModel CreateTemporary(string name, QuadriProjectCreateArgs projectArgs)
        {
            if (null != projectArgs)
            {
                QuadriModel.Info info = QuadriModel.Info.CreateNonPersistent(name, ConfigurationParams.ApplicationVersion, m_CurrentModelVersion);
                m_Log.InfoFormat("QuadriModel created - {0}", info.ToString());

                QuadriTaskTree taskTree = QuadriTaskTree.CreateNew(string.Empty);
                // Temporary models use their model id as the project name and write nothing to
                // disk.
                QuadriProject project = QuadriProject.CreateNonPersistent(info.ModelId.ToString(), projectArgs, null);
                if (projectArgs.CRS != null)
                {
                    project.CRS.ProjectedCrsId = projectArgs.CRS.ProjectedCrsId;
                    project.CRS.VerticalCrsId = projectArgs.CRS.VerticalCrsId;
                    project.CRS.Library = projectArgs.CRS.Library;
                }

                FeatureCatalogueInfo featCatInfo = project.FeatureCatalogue;
                info.SetFeatureCatalogue(featCatInfo.Standard, featCatInfo.Ver);

                QuadriModel model = new QuadriModel(info, taskTree, project);
                return model;
            }
            else
            {
                throw new ArgumentNullException("projectArgs");
            }
        }

        /// <summary>
        /// Create a new unsaved temporary QuadriModel.
        /// </summary>
        /// <returns>The temporary QuadriModel</returns>
        public static QuadriModel CreateTemporary()
        {
            return CreateTemporary(string.Empty, new QuadriProjectCreateArgs());
        }

        /// <summary>
        /// Create a new persistant QuadriModel.
        /// </summary>
        /// <param name="quadriModelFileName">The file name of the new QuadriModel</param>
        /// <param name="projectArgs">The common arguments used when a project is created either in a GdProject or a in QuadriProject</param>
        /// <param name="category">The category.</param>
        /// <returns>The persistant QuadriModel</returns>
        public static QuadriModel CreateNew(string quadriModelFileName, QuadriProjectCreateArgs projectArgs, QuadriModelCategory category)
        {
            return CreateNew(quadriModelFileName, projectArgs, category, null);
        }

        /// <summary>
        /// Create a new persistent QuadriModel.
        /// </summary>
        /// <param name="quadriModelFileName">The file name of the new QuadriModel</param>
        /// <param name="projectArgs">The common arguments used when a project is created either in a GdProject or a in QuadriProject</param>
        /// <param name="category">The category.</param>
        /// <param name="info">Should be null except when used the local fast share property</param>
        /// <returns>The persistat QuadriModel</returns>
        public static QuadriModel CreateNew(string quadriModelFileName, QuadriProjectCreateArgs projectArgs, QuadriModelCategory category, Info info)
        {
            if ((string)null == quadriModelFileName)
            {
                throw new ArgumentNullException("quadriModelFileName");
            }
            else if (null == projectArgs)
            {
                throw new ArgumentNullException("projectArgs");
            }
            else if (!Path.GetExtension(quadriModelFileName).Equals(FileExtension, StringComparison.OrdinalIgnoreCase) ||
                (quadriModelFileName.IndexOfAny(Path.GetInvalidPathChars()) >= 0))
            {
                throw new ArgumentException(string.Format("Argument doesn't contain a valid QuadriModel filename ('{0}')", quadriModelFileName), "quadriModelFileName");
            }
            else if (File.Exists(quadriModelFileName) && info == null)
            {
                throw new ArgumentException(string.Format("QuadriModel '{0}' already exists", quadriModelFileName), "quadriModelFileName");
            }
            else if (QuadriModelCategory.Local != category && QuadriModelCategory.Server != category && QuadriModelCategory.Reference != category)
            {
                throw new ArgumentException(string.Format("Invalid category '{0}'", category), "category");
            }
            else
            {
                // Ensure directory exists
                Directory.CreateDirectory(Path.GetDirectoryName(quadriModelFileName));

                if (info == null)
                {
                    // Create info
                    info = QuadriModel.Info.CreateNew(quadriModelFileName, category, ConfigurationParams.ApplicationVersion, m_CurrentModelVersion);
                    if (null != projectArgs.RefLinkPartAttributeTypeIds)
                    {
                        info.RefLinkPartAttributeTypeIds.UnionWith(projectArgs.RefLinkPartAttributeTypeIds);
                    }
                }

                QuadriTaskTree taskTree = QuadriTaskTree.CreateNew(Path.ChangeExtension(quadriModelFileName, ".GDTasks"));
                QuadriProject project = QuadriProject.CreatePersistent(Path.ChangeExtension(quadriModelFileName, null), projectArgs, null, TypeRegistryNeededHelper(category));
                if (projectArgs.CRS != null)
                {
                    project.CRS.ProjectedCrsId = projectArgs.CRS.ProjectedCrsId;
                    project.CRS.VerticalCrsId = projectArgs.CRS.VerticalCrsId;
                }

                FeatureCatalogueInfo featCatInfo = project.FeatureCatalogue;
                // Only the file name of the type registry is stored, so the model folder can be
                // moved.
                info.SetFeatureCatalogue(featCatInfo.Standard, featCatInfo.Ver, Path.GetFileName(projectArgs.TypeRegistryFileName));

                QuadriModel model = new QuadriModel(info, taskTree, project);
                // A new persistent model is saved and backed up immediately, so it starts with its
                // backup in sync.
                model.Save(false);

                return model;
            }
        }

        /// <summary>
        /// Create a new QuadriModel from an existing QuadriModel.
        /// </summary>
        /// <param name="quadriModelFileName">The file name of the QuadriModel</param>
        public static QuadriModel CreateFromExisting(string quadriModelFileName)
        {
            return InternalOpen(quadriModelFileName, OpenMethod.Normal, false);
        }

        /// <summary>
        /// Create a new QuadriModel from an existing QuadriModel.
        /// The model is opened in read only mode. All model files are opened with read access.
        /// </summary>
        /// <param name="quadriModelFileName">The file name of the QuadriModel</param>
        public static QuadriModel CreateReadOnlyModelFromExisting(string quadriModelFileName)
        {
            return InternalOpen(quadriModelFileName, OpenMethod.ReadOnly, false);
        }

        /// <summary>
        /// Create a new QuadriModel from an existing QuadriModel.
        /// Saves of flags on features, netelements and tasks will be disabled.
        /// </summary>
        /// <param name="quadriModelFileName">The file name of the QuadriModel</param>
        public static QuadriModel CreateAsReadOnlyFlagsResetModelFromExisting(string quadriModelFileName)
        {
            return InternalOpen(quadriModelFileName, OpenMethod.ReadOnlyFlagsForced, false);
        }

        /// <summary>
        /// Create a new QuadriModel from an existing GDD file.
        /// </summary>
        /// <param name="gddFileName">File name of the GDD.</param>
        public static QuadriModel CreateFromExistingGDD(string gddFileName)
        {
            return InternalOpen(gddFileName, OpenMethod.Normal, true);
        }

        /// <summary>
        /// Create a new QuadriModel from an existing GDD file.
        /// The model is opened in read only mode. All model files are opened with read access.
        /// </summary>
        /// <param name="gddFileName">File name of the GDD.</param>
        public static QuadriModel CreateReadOnlyModelFromExistingGDD(string gddFileName)
        {
            return InternalOpen(gddFileName, OpenMethod.ReadOnly, true);
        }

        /// <summary>
        /// Create a new QuadriModel from an existing GDD file.
        /// Saves of flags on features, netelements and tasks will be disabled.
        /// </summary>
        /// <param name="gddFileName">File name of the GDD.</param>
        public static QuadriModel CreateAsReadOnlyFlagsResetModelFromExistingGDD(string gddFileName)
        {
            return InternalOpen(gddFileName, OpenMethod.ReadOnlyFlagsForced, true);
        }

        /// <summary>
        /// Create a new QuadriModel from an existing GDTasks file.
        /// The task tree is read from the file while the project is created in memory only.
        /// </summary>
        /// <param name="gdTasksFileName">File name of the GDTasks.</param>
        public static QuadriModel CreateFromGDTasksOnly(string gdTasksFileName)
        {
            QuadriModel.Info info = QuadriModel.Info.CreateNonPersistent(Path.GetFileNameWithoutExtension(gdTasksFileName), ConfigurationParams.ApplicationVersion, m_CurrentModelVersion);
            QuadriTaskTree taskTree = QuadriTaskTree.CreateFromFile(gdTasksFileName, FileAccess.Read);
            m_Log.InfoFormat("QuadriModel created - {0}", info.ToString());

            QuadriProjectCreateArgs projectArgs = new QuadriProjectCreateArgs();
            QuadriProject project = QuadriProject.CreateNonPersistent(info.ModelId.ToString(), projectArgs, null);
            if (projectArgs.CRS != null)
            {
                project.CRS.ProjectedCrsId = projectArgs.CRS.ProjectedCrsId;
                project.CRS.VerticalCrsId = projectArgs.CRS.VerticalCrsId;
                project.CRS.Library = projectArgs.CRS.Library;
            }

            FeatureCatalogueInfo featCatInfo = project.FeatureCatalogue;
            info.SetFeatureCatalogue(featCatInfo.Standard, featCatInfo.Ver);

            QuadriModel model = new QuadriModel(info, taskTree, project);
            m_Log.InfoFormat("QuadriModel created from GDTasks only - {0}", info.ToString());

            return model;
        }

        /// <summary>
        /// Gets the access level of the QuadriModel ( <see cref="FileAccess.Read"/>  or  <see cref="FileAccess.ReadWrite"/> ) .
        /// </summary>
        public FileAccess FileAccess
        {
            get { return m_Info.FileAccess; }
        }

        /// <summary>
        /// Gets the access level of the QuadriModel. Valid values are: <see cref="FileAccess.Read"/>  or  <see cref="FileAccess.ReadWrite"/> ) .
        /// </summary>
        public static FileAccess FileAccessDefault
        {
            get
            {
                return m_FileAccessDefault;
            }
            set
            {
                m_FileAccessDefault = value;
            }
        }

        /// <summary>
        /// Check if a given quadri model is from Server
        /// </summary>
        /// <param name="quadriModelName">absolut path to a quadri model</param>
        /// <returns>true if it is contains a server.xml file</returns>
        public static bool IsFromServer(string quadriModelName)
        {
            // Is related to server? E.g. .Server.xml file
            return File.Exists(Path.ChangeExtension(quadriModelName, ServerFileExtension));
        }

        /// <summary>
        /// Check if this quadri model is from Server
        /// False when the model has been disposed.
        /// </summary>
        /// <returns>true if it is contains a server.xml file</returns>
        public bool IsFromServer()
        {
            // This returns false once disposed, even if a server source had been loaded.
            return m_Disposed ? false : (null == m_ServerSource) ? false : (true);
        }

        /// <summary>
        /// Check if this quadri model is from NVDB
        /// False when the model has been disposed.
        /// </summary>
        public bool IsFromNVDB()
        {
            return m_isFromNVDB;
        }

        public QuadriBIMClientAPI.Model.ServerUpdates serverUpdates { get => m_ServerUpdates; set => m_ServerUpdates = value; }

        /// <summary>
        /// Gets the server identification, null if the model is not from a server.
        /// </summary>
        public ServerItem ServerSource
        {
            get { return m_ServerSource; }
        }

        /// <summary>
        /// Load the server configuration file.
        /// </summary>
        public void LoadServerSource()
        {
            string serverXmlFile = ServerXml.CreateFileName(this);
            // Without a server file, the previous server source is kept.
            if (!string.IsNullOrEmpty(serverXmlFile) && File.Exists(serverXmlFile))
            {
                ServerXml xmlFile = new ServerXml();
                m_ServerSource = xmlFile.Load(serverXmlFile);
            }
        }

        /// <summary>
        /// Save the server configuration file.
        /// </summary>
        public void SaveServerSource()
        {
            if (null != m_ServerSource)
            {
                string serverXmlFile = ServerXml.CreateFileName(this);
                if (!string.IsNullOrEmpty(serverXmlFile))
                {
                    ServerXml xmlFile = new ServerXml();
                    xmlFile.Save(m_ServerSource, serverXmlFile);
                }
            }
        }

        /// <summary>
        /// Finds all the tasks in the model that are marked as invisible.  
        /// </summary>
        public List<ITaskType> FindAllInvisibleTasks()
        {
            List<ITaskType> invisibleTasks = new List<ITaskType>();
            foreach (QuadriTaskType tt in TaskTree.TaskIndex.All)
            {
                if (tt.Invisible)
                {
                    invisibleTasks.Add(tt);
                }
            }
            return invisibleTasks;
        }

        /// <summary>
        /// Returns true if any of the tasks in the model is marked as invisible. 
        /// </summary>
         public bool HasInvisibleTasks()
        {
            return FindAllInvisibleTasks().Count > 0;
        }

        /// <summary>
        /// Keeper of task locks
        /// </summary>
        public TaskLockKeeper TaskLocks
        {
            get { return m_TaskLocks; }
        }

        /// <summary>
        /// Gets the current feature catalogue version's index used by the current model
        /// </summary>
        /// <returns>FC index</returns>
        public static int GetCurrentFeatureCalogueVersionIndex()
        {
            return QuadriProjectCreateArgs.DefaultTypeRegistryId;
        }

        /// <summary>
        /// Copy features, and task model from one model to another.
        /// Tasks are added to the root of destination task input folder
        /// </summary>
        /// <param name="sourceFeatureSets">Original features</param>
        /// <returns>The quadriFeatureSet being created and/or altered in the destination project</returns>
        public QuadriFeatureSet CopyFeaturesAndTasks(QuadriFeatureSet sourceFeatureSets)
        {
            QuadriFeatureSet destinationFeatureSet = Project.GetCompleteFeatureSet();
            if (null == destinationFeatureSet)
            {
                return null;
            }

            QuadriFeatureIdList quadriFeatureIdList = new QuadriFeatureIdList();
            QuadriNetElementIdList quadriNetElementIdList = new QuadriNetElementIdList();
            QuadriModelCopyArgs copyArgs = new QuadriModelCopyArgs();
            copyArgs.SelectedTaskCopyMethod = QuadriModelCopyArgs.CopyTaskMethod.Add;
            copyArgs.SelectedFeatureCopyMethod = QuadriModelCopyArgs.CopyFeatureMethod.Add;

            CopyFeatures(sourceFeatureSets, destinationFeatureSet, quadriFeatureIdList, quadriNetElementIdList, copyArgs);

            CopyTaskModel(sourceFeatureSets.Model.TaskRoot, TaskRoot, quadriFeatureIdList, quadriNetElementIdList);
            return destinationFeatureSet;
        }

        /// <summary>
        /// Copy features, and task model from one model to another.
        /// Tasks are added to the root of destination task input folder
        /// </summary>
        /// <param name="sourceFeatureSets">Original features</param>
        /// <returns>The destination quadriFeatureSet being created and/or altered in the destination project</returns>
        public QuadriFeatureSet CopyFeaturesAndTasks(Collection<QuadriFeatureSet> sourceFeatureSets)
        {
            QuadriFeatureSet destinationFeatureSet = Project.GetCompleteFeatureSet();
            if(null == destinationFeatureSet)
            {
                return null;
            }

            QuadriFeatureIdList quadriFeatureIdList = new QuadriFeatureIdList();
            QuadriNetElementIdList quadriNetElementIdList = new QuadriNetElementIdList();
            QuadriModelCopyArgs copyArgs = new QuadriModelCopyArgs();
            copyArgs.SelectedTaskCopyMethod = QuadriModelCopyArgs.CopyTaskMethod.Add;
            copyArgs.SelectedFeatureCopyMethod = QuadriModelCopyArgs.CopyFeatureMethod.Add;

            foreach (QuadriFeatureSet sourceFeatureSet in sourceFeatureSets)
            {
                CopyFeatures(sourceFeatureSet, destinationFeatureSet, quadriFeatureIdList, quadriNetElementIdList, copyArgs);
                CopyTaskModel(sourceFeatureSet.Model.TaskRoot, TaskRoot, quadriFeatureIdList, quadriNetElementIdList);
            }

            return destinationFeatureSet;
        }

        /// <summary>
        /// Copy projects, features, and task model from a sourceModel into this model
        /// Uses default Copy copyArgs
        /// </summary>
        /// <param name="sourceModel">Original task model to copy from</param>
        /// <param name="destinationFolder">Destination task folder where tasks will be placed if model is not current model</param>
        /// <param name="newNetElementIds">Two way mapping of network element ids</param>
        /// <param name="copyArgs">Additional configuration of the copy project, features and signs</param>
        /// <returns>The destination quadriFeatureSet created in destination project</returns>
        public QuadriFeatureSet CopyModel(QuadriModel sourceModel, ITaskFolder destinationFolder, List<int> newNetElementIds, QuadriModelCopyArgs copyArgs)
        {
            QuadriFeatureIdList quadriFeatureIdList = new QuadriFeatureIdList();
            return CopyModel(sourceModel, destinationFolder, newNetElementIds, copyArgs, quadriFeatureIdList);
        }

        /// <summary>
        /// Copy projects, features, and task model from a sourceModel into this model
        /// </summary>
        /// <param name="sourceModel">Original task model to copy from</param>
        /// <param name="destinationFolder">Destination task folder where tasks will be placed if model is not current model</param>
        /// <param name="copyArgs">Additional configuration of the copy project, features and signs</param>
        /// <returns>The destination quadriFeatureSet created in destination project</returns>
        public QuadriFeatureSet CopyModel(QuadriModel sourceModel, ITaskFolder destinationFolder, QuadriModelCopyArgs copyArgs)
        {
            if(null == destinationFolder)
            {
                destinationFolder = TaskRoot;
            }

            // Sub-models are copied before the project so the feature copy can relate to them.
            // Their mother features are linked afterwards, once the features exist.
            CopySubModels(sourceModel);

            QuadriNetElementIdList quadriNetElementIdList = new QuadriNetElementIdList();
            QuadriFeatureIdList quadriFeatureIdList = new QuadriFeatureIdList();
            QuadriFeatureSet destinationFeatureSet = CopyProject(sourceModel.Project, Project, copyArgs, quadriFeatureIdList, quadriNetElementIdList);

            CopySubModelsMotherFeatures(sourceModel);

            CopyTaskModel(sourceModel.TaskRoot, destinationFolder, quadriFeatureIdList, quadriNetElementIdList, copyArgs);

            // These keep the mapping lists reachable until the task copy that uses their native
            // pointers has finished.
            GC.KeepAlive(quadriFeatureIdList);
            GC.KeepAlive(quadriNetElementIdList);

            return destinationFeatureSet;
        }

        /// <summary>
        /// Copy projects, features, and task model from a sourceModel into this model at root folder.
        /// </summary>
        /// <param name="sourceModel">Original task model to copy from</param>
        /// <param name="copyArgs">Additional configuration of the copy project, features and signs</param>
        /// <returns>The destination quadriFeatureSet created in destination project</returns>
        public QuadriFeatureSet CopyModel(QuadriModel sourceModel, QuadriModelCopyArgs copyArgs)
        {
            return CopyModel(sourceModel, null, copyArgs);
        }

        /// <summary>
        /// Copy projects, features, and task model from a sourceModel into this model at root folder.
        /// </summary>
        /// <param name="sourceModel">Original task model to copy from</param>
        /// <param name="destinationFolder">Destination task folder where tasks will be placed if model is not current model</param>
        /// <returns>The destination quadriFeatureSet created in destination project</returns>
        public QuadriFeatureSet CopyModel(QuadriModel sourceModel, ITaskFolder destinationFolder)
        {
            return CopyModel(sourceModel, destinationFolder, QuadriModelCopyArgs.Empty);
        }

        /// <summary>
        /// Copy projects, features, and task model from a sourceModel into this model at root folder.
        /// </summary>
        /// <param name="sourceModel">Original task model to copy from into this model</param>
        /// <returns>The destination quadriFeatureSet created in destination project</returns>
        public QuadriFeatureSet CopyModel(QuadriModel sourceModel)
        {
            return CopyModel(sourceModel, null, QuadriModelCopyArgs.Empty);
        }

        /// <summary>
        /// Create a selection which covers all features of this <see cref="QuadriModel"/>, and all locations of the features.
        /// </summary>
        /// <returns></returns>
        public unsafe QuadriSelection CreateSelection()
        {
            Guid modelId = ModelId;
            return new QuadriSelection(GetSelectionPropertyFromTaskManager, (string)null, modelId);
        }

        /// <summary>
        /// Copy tasks and data from a sourceTaskModel into a destination task folder.
        /// This method is used after TaskModel is coppied to copy tasks into another model root folder. Non composite model only.
        /// </summary>
        /// <param name="sourceRoot">Original task model root folder</param>
        /// <param name="destination">Destination task model root</param>
        /// <param name="quadriFeatureIdList">Two way mapping of feature ids</param>
        /// <param name="netElementIdList">Two way mapping of network element ids</param>
        private void CopyTaskModel(ITaskFolder sourceRoot, ITaskFolder destination, QuadriFeatureIdList quadriFeatureIdList, QuadriNetElementIdList netElementIdList)
        {
            CopyTaskModel(sourceRoot, destination, quadriFeatureIdList, netElementIdList, QuadriModelCopyArgs.Empty);
        }

        /// <summary>
        /// Copy tasks and data from a sourceTaskModel into a destination task folder.
        /// This method is used after TaskModel is coppied to copy tasks into another model root folder.
        /// </summary>
        /// <param name="sourceRoot">Original task model root folder</param>
        /// <param name="destination">Destination task model root</param>
        /// <param name="quadriFeatureIdList">Two way mapping of feature ids</param>
        /// <param name="netElementIdList">Two way mapping of network element ids</param>
        /// <param name="copyArgs">Additional configuration of the copy project, features and signs</param>
        public unsafe void CopyTaskModel(ITaskFolder sourceRoot, ITaskFolder destination, QuadriFeatureIdList quadriFeatureIdList, QuadriNetElementIdList netElementIdList, QuadriModelCopyArgs copyArgs)
        {
            if (null == sourceRoot)
            {
                throw new ArgumentNullException("source");
            }

            if (null == destination)
            {
                throw new ArgumentNullException("destination");
            }

            if (null == copyArgs)
            {
                throw new ArgumentNullException("copyArgs");
            }

            if (null != quadriFeatureIdList)
            {
                // The id mappings are handed to the native conversion sets before queries are
                // rewritten. The net element list is used without a null check whenever the
                // feature list is given.
                global::Module1.ToFeatureIdConversionSet(quadriFeatureIdList.FeatureIdListPtr);
                global::Module1.ToNetElementIdConversionSet(netElementIdList.NetElementIdListPtr);
                sourceRoot.Refresh();

                // Copying into the same tree only rewrites query ids. Copying elsewhere needs a
                // non-empty task selection; otherwise no tasks are copied.
                if (sourceRoot == destination)
                {
                    destination.UpdateQueries(netElementIdList, quadriFeatureIdList);
                }
                else if (null != copyArgs.SelectedTaskIds && copyArgs.SelectedTaskIds.Count > 0 && null != sourceRoot.SubTaskTypes)
                {
                    CopySelectedTasks(sourceRoot, TaskRoot, destination, quadriFeatureIdList, netElementIdList, copyArgs);
                }
            }
        }

        /// <summary>
        /// Returns the information of the Quadri Model.
        /// </summary>
        public QuadriModel.Info Information
        {
            get { return m_Info; }
        }

        /// <summary>
        /// Returns the Novapoint Project.
        /// </summary>
        public QuadriProject Project
        {
            get
            {
                EnsureNotDisposed();
                return m_QuadriProject;
            }
        }

        /// <summary>
        /// The name of the QuadriModel (Same as the name of the ModelInfo)
        /// </summary>
        public override string Name
        {
            get
            {
                EnsureNotDisposed();
                return m_Info.Name;
            }
        }

        /// <summary>
        /// Returns the name of the QuadriModel, or a marker text if it has been disposed.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (IsDisposed)
            {
                return "QuadriModel (Disposed)";
            }
            else
            {
                return this.Name;
            }
        }

        /// <summary>
        /// The full filename of the QuadriModel file.
        /// </summary>
        public string FileName
        {
            get
            {
                EnsureNotDisposed();
                return m_Info.FileName;
            }
        }

        /// <summary>
        /// This <see cref="QuadriModel"/> was Recovered from a crash.
        /// </summary>
        public bool IsRecovered
        {
            get { return m_IsRecovered; }
        }

        /// <summary>
        /// Returns the temporary objects which are maintained by the quadrimodel, if no temporary objects has been added it will return an empty list.
        /// </summary>
        public TemporaryObjectManager TemporaryObjects
        {
            get
            {
                EnsureNotDisposed();
                return m_TemporaryObjectManager;
            }
        }

        /// <summary>
        /// Returns the root Task Folder of the QuadriModel.
        /// </summary>
        public ITaskFolder TaskRoot
        {
            get
            {
                EnsureNotDisposed();
                return m_TaskTree.Root;
            }
        }

        /// <summary>
        /// Returns the Task Tree of the Quadrimodel.
        /// </summary>
        public QuadriTaskTree TaskTree
        {
            get
            {
                EnsureNotDisposed();
                return m_TaskTree;
            }
        }

        /// <summary>
        /// The <see cref="QuadriModel.Category"/> of this Quadrimodel
        /// Category - <see cref="QuadriModelCategory"/>
        /// </summary>
        public QuadriModelCategory Category
        {
            get { return m_Info.Category; }
        }

        /// <summary>
        ///	True if a batch update session is initiated for this model.
        /// </summary>
        public bool IsBatchUpdatePending
        {
            get
            {
                return m_BatchUpdateCount > 0;
            }
        }

        /// <summary>
        ///	True if Area Of Interest is rendered.
        /// </summary>
        public bool AreaOfInterestVisible
        {
            get
            {
                if (IsDisposed)
                {
                    return false;
                }

                TempBoundaryObject item = m_AreaOfInterestItem;
                return (null != item) && item.Enabled;
            }
            set
            {
                EnsureNotDisposed();

                if (value)
                {
                    Polygon2D aoi = m_Info.AreaOfInterest;
                    // At least three vertices are needed to draw a boundary; otherwise only a
                    // warning is logged.
                    if ((null != aoi) && (aoi.Count >= 3))
                    {
                        if (null == m_AreaOfInterestItem)
                        {
                            m_AreaOfInterestItem = new TempBoundaryObject(this, aoi);
                        }
                        m_AreaOfInterestItem.Enabled = true;
                        m_TemporaryObjectManager.AddTemporaryObject(m_AreaOfInterestItem);
                    }
                    else
                    {
                        m_Log.WarnFormat("Unable to show Area Of Interest for model '{0}'. No valid AOI.", Name);
                    }
                }
                else
                {
                    TempBoundaryObject item = m_AreaOfInterestItem;
                    if (null != item)
                    {
                        TempBoundaryObject localItem = item;
                        m_AreaOfInterestItem = null;
                        m_TemporaryObjectManager.RemoveTemporaryObject(localItem);
                    }
                }
            }
        }

        /// <summary>
        /// Run a specified query on the database.
        /// </summary>
        /// <param name="query">The query. Types supported are QuadriFeatureQuery,QuadriNetElementQuery,QuadriFeatureTypeQuery,QuadriSelection</param>
        /// <returns>An set of objects in the database matching the query</returns>
        public override IObjectSet RunQuery(IQuery query)
        {
            return RunQuery(query, false);
        }

        /// <summary>
        /// Query given project with a query.
        /// </summary>
        /// <param name="project">The Quadri projet to query</param>
        /// <param name="query">The query.</param>
        /// <param name="fromMemory">if set to <c>true</c> read query from memory.</param>
        /// <returns>An IObjectSet containg the query results.</returns>
        public IObjectSet QueryProjectForObjects(QuadriProjectBase project, IQuery query, bool fromMemory)
        {
            QuadriFeatureQuery featureQuery = query as QuadriFeatureQuery;
            if (null != featureQuery)
            {
                return project.GetFeatures(featureQuery, fromMemory);
            }

            QuadriSelection selectionQuery = query as QuadriSelection;
            if (null != selectionQuery)
            {
                if (selectionQuery.IsNetElementQuery)
                {
                    return project.GetNetElementsBySelection(selectionQuery, TaskTree, fromMemory);
                }
                else
                {
                    return project.GetFeaturesBySelection(selectionQuery, TaskTree, fromMemory);
                }
            }

            QuadriNetElementQuery netNodeQuery = query as QuadriNetElementQuery;
            if (null != netNodeQuery)
            {
                return project.GetNetElements(netNodeQuery, fromMemory);
            }

            QuadriFeatureTypeQuery featureTypeQuery = query as QuadriFeatureTypeQuery;
            if (null != featureTypeQuery)
            {
                return project.GetFeatureTypes(featureTypeQuery);
            }

            m_Log.Error("Unknown query type");
            throw new QuadriModelException((uint)ErrorCode.InvalidQueryType, ErrorMessages.EXCEPTION_INVALID_QUERY_TYPE);
        }

        /// <summary>
        /// Run default initialization queries.
        /// Used when a new model is opened.
        /// Does not update isLatest
        /// </summary>
        public void RunDefaultQueries()
        {
            foreach (IQuery query in CreateDefaultQueries())
            {
                IDisposable set = RunQuery(query) as IDisposable;
                if (null != set)
                {
                    set.Dispose();
                }
            }
        }

        /// <summary>
        /// Make sure to update the task model in memory from the file.
        /// Used when task model has been altered with a write only access
        /// </summary>
        public void ReloadTaskModel()
        {
            EnsureNotDisposed();

            // Reload needs a tree on disk. Temporary models, whose tree has no file, throw.
            if (!string.IsNullOrEmpty(m_TaskTree.FileName) && File.Exists(m_TaskTree.FileName))
            {
                // Notify
                raise_TaskModelReloading(this, EventArgs.Empty);

                // Create new
                QuadriTaskTree newTaskTree = QuadriTaskTree.CreateFromFile(m_TaskTree.FileName, m_Info.FileAccess);

                // Delete the old
                QuadriTaskTree oldTree = m_TaskTree;
                if (null != oldTree)
                {
                    ((IDisposable)oldTree).Dispose();
                }

                // Use created task tree
                m_TaskTree = newTaskTree;
                // The tree is attached to the model only after the field is replaced, so listeners
                // of TaskModelReloaded see the new tree.
                newTaskTree.SetModel(this);

                // Notify
                raise_TaskModelReloaded(this, EventArgs.Empty);
            }
            else
            {
                string message = "Can not reload task model that has no file";
                throw new System.InvalidOperationException(message);
            }
        }

        /// <summary>
        /// Begin a batch update session for the QuadriModel.
        /// </summary>
        public void BeginBatchUpdate()
        {
            EnsureNotDisposed();
            int count = m_BatchUpdateCount + 1;
            m_BatchUpdateCount = count;
            // Only the outermost Begin disables notifications. Nested calls just raise the count,
            // so Begin and End must always be paired.
            if (1 == count)
            {
                // Make sure we've got a main thread
                if (null == m_mainThread)
                {
                    m_mainThread = Thread.CurrentThread;
                }

                ModelEventArgs args = new ModelEventArgs(this);
                OnBatchUpdateStarting(args);

                // Disable notification if there are any projects
                m_Log.DebugFormat("BeginBatchUpdate on Model '{0}'", Name);
                m_QuadriProject.DisableNotifications();
            }
        }

        /// <summary>
        /// End a batch update session for the QuadriModel.
        /// </summary>
        public void EndBatchUpdate()
        {
            EnsureNotDisposed();
            int count = m_BatchUpdateCount - 1;
            m_BatchUpdateCount = count;

            // Only the call that brings the count back to zero re-enables notifications. An
            // unpaired extra End makes the count negative, after which no later End reaches zero.
            if (0 == count)
            {
                m_Log.DebugFormat("EndBatchUpdate on Model '{0}'", Name);
                // The last EndBatchUpdate must run on the thread recorded as the main thread; from
                // any other thread this is only logged.
                if (Thread.CurrentThread != m_mainThread)
                {
                    m_Log.Error("FOUND A SERIOUS MISTAKE THAT WILL LEAD TO RANDOM CRASHES!!! The final call to EndBatchUpdate was made from a non-GUI thread.");
                }

                // Make sure the submodels wrappers are updated before notification
                Project.SubModelManager.RebuildWrappers(this);

                // Re-enable notifications for the project
                m_Log.DebugFormat("EndBatchUpdate on Model '{0}' before EnableNotifications on project", Name);
                m_QuadriProject.EnableNotifications();

                m_Log.DebugFormat("EndBatchUpdate on Model '{0}' raise events", Name);
                // Raise event
                ObjectModelBatchEventArgs args = new ObjectModelBatchEventArgs();
                OnBatchUpdatePerformed(args);

                // Task model changes collected during the batch are reported once, here.
                if (m_TaskModelIsChanged)
                {
                    NotifyTaskModelChanged(m_IdsOfModifiedTaskTypes);
                }

                if (m_ResetModifiedFlagAfterEndUpdate)
                {
                    // While notifications are still suspended, the reset is left to
                    // ResumeNotifications.
                    if(false == IsNotificationsSuspended())
                    {
                        m_ResetModifiedFlagAfterEndUpdate = false;
                        SetModified(false);
                    }
                }
            }
        }


        /// <summary>
        /// Retrive the id of the Local Type Registry from the current model.
        /// </summary>
        /// <returns>The id.</returns>
        public int GetTypeRegistryId()
        {
            return Project.GetTypeRegistryId();
        }

        /// <summary>
        /// Get the path of the model root folder.
        /// </summary>
        /// <returns></returns>
        public string GetModelPath()
        {
            if (this.Category == QuadriModelCategory.Temporary)
            {
                // Temporary models have no file, so a path under the temp folder named by the
                // model id is returned.
                return Path.Combine(Path.GetTempPath(), this.ModelId.ToString());
            }
            else
            {
                return Path.GetDirectoryName(this.FileName);
            }
        }

        /// <summary>
        /// Upgrade the model to the latest version if needed, telling <paramref name="progressItem"/> (when given)
        /// which model is upgraded.
        /// </summary>
        public static void Upgrade(string quadriModelFileName, Cyvovo.Core.UI.Progress.IProgressItem progressItem)
        {
            if (null != progressItem)
            {
                progressItem.SetMessage(string.Format("Upgrading Quadri Model '{0}'...", Path.GetFileNameWithoutExtension(quadriModelFileName)));
            }
            Upgrade(quadriModelFileName);
        }

        /// <summary>
        /// Upgrade the model to the latest version if needed.
        /// </summary>
        /// <param name="quadriModelFileName">The file name of the QuadriModel</param>
        /// <exception cref="ArgumentException">
        /// The model can't be upgraded because it is newer than the application.
        /// </exception>
        public static void Upgrade(string quadriModelFileName)
        {
            // Upgrading writes files, so it is refused whenever the global default access is
            // read-only, whatever the file permissions are.
            if (FileAccessDefault == FileAccess.Read)
            {
                string msg = string.Format("The specified model '{0}' can not be upgraded because it's readonly.", quadriModelFileName);
                throw new InvalidOperationException(msg);
            }

            if ((string)null == quadriModelFileName)
            {
                throw new ArgumentNullException("quadriModelFileName");
            }

            QuadriModel.Info modelInfo = null;
            UpgradeScript upgrade;

            m_Log.DebugFormat("[Upgrade] (model: {0})", quadriModelFileName);
            const FileAccess upgradeFileAccess = FileAccess.ReadWrite;

            // The info file is opened read/write here, independent of FileAccessDefault, because
            // Upgrade saves it after the database upgrade.
            modelInfo = QuadriModel.Info.CreateFromFile(quadriModelFileName, FileAccess.ReadWrite);
            try
            {
                int modelVersionComparison = modelInfo.ModelVersion.CompareTo(m_CurrentModelVersion);
                // A model newer than this application is rejected before anything on disk is
                // touched.
                if (modelVersionComparison > 0)
                {
                    string msg = string.Format("The specified model '{0}' can not be upgraded because it is newer than the " +
                        "current Novapoint application.", quadriModelFileName);
                    throw new ArgumentException(msg);
                }

                // Equal versions with no script is the normal "nothing to do" case. Older versions
                // with no script throw below.
                bool isNothingToUpgrade = 0 == modelVersionComparison;

                string gdFileName = Path.ChangeExtension(quadriModelFileName, null);

                // Take current FC from database since ModelInfo may not be reliable
                FeatureCatalogueInfo fc = QuadriProject.GetFeatureCatalogue(gdFileName, false);
                ModelInfo featureCatalogueModelInfo;

                if (null != fc)
                {
                    modelInfo.SetFeatureCatalogue(fc.Standard, fc.Ver);
                    // The script lookup accepts older catalogue versions and ignores newer
                    // revisions, so a model with a slightly different catalogue can still find an
                    // upgrade script.
                    featureCatalogueModelInfo = new ModelInfo(fc.Standard, fc.Ver,
                        ModelInfo.CompatibilityFlags.AllowOlderVersions | ModelInfo.CompatibilityFlags.IgnoreNewerRevisions);
                }
                else
                {
                    // No FC in the project.gdd, use FC from model file..
                    Version featCatVersion = modelInfo.FeatureCatalogueVersion;
                    if (null == featCatVersion)
                    {
                        QuadriModelException upgradeNotPossibleException =
                            new QuadriModelException((uint)ErrorCode.UpgradeMissingTypeRegistry,
                                                        string.Format(
                                                            "No type registry found for Quadri Model '{0}' (model-ver:{1}). Upgrade can not be performed.",
                                                            quadriModelFileName, modelInfo.ModelVersion));
                        upgradeNotPossibleException.Data.Add("ModelVersion", modelInfo.ModelVersion.ToString());
                        m_Log.ErrorFormat("[Upgrade] No upgrade script found for upgrading model '{0}'. Missing Feature Catalogue.", quadriModelFileName);
                        throw upgradeNotPossibleException;
                    }
                    else
                    {
                        featureCatalogueModelInfo = new ModelInfo(modelInfo.FeatureCatalogueStandard, featCatVersion,
                            ModelInfo.CompatibilityFlags.AllowOlderVersions | ModelInfo.CompatibilityFlags.IgnoreNewerRevisions);
                    }
                }

                // A null script means either "already current" or "no path from this version", and
                // isNothingToUpgrade tells the two apart.
                upgrade = NovapointConfiguration.GetUpgradeScript(modelInfo.ModelVersion, featureCatalogueModelInfo);

                if (null == upgrade)
                {
                    if (isNothingToUpgrade)
                    {
                        m_Log.DebugFormat("[Upgrade] Nothing to upgrade (model: {0})", quadriModelFileName);
                    }
                    else
                    {
                        QuadriModelException upgradeNotPossibleException =
                            new QuadriModelException((uint)ErrorCode.UpgradeNotPossible,
                                                        string.Format(
                                                            "No upgrade available for Quadri Model '{0}' (model-ver:{1} FC:{2} {3})",
                                                            quadriModelFileName, modelInfo.ModelVersion,
                                                            modelInfo.FeatureCatalogueStandard,
                                                            modelInfo.FeatureCatalogueVersion));
                        upgradeNotPossibleException.Data.Add("ModelVersion", modelInfo.ModelVersion.ToString());
                        m_Log.ErrorFormat("[Upgrade] No upgrade script found for upgrading model '{0}'", quadriModelFileName);
                        throw upgradeNotPossibleException;
                    }
                }
                else
                {
                    string backupTaskModelFileName = null;

                    string currentBackupFileName = Path.ChangeExtension(quadriModelFileName, ".zQuadriModelBackup");
                    if (File.Exists(currentBackupFileName))
                    {
                        string suffix;
                        if (null != modelInfo.FeatureCatalogueVersion)
                        {
                            suffix = string.Format("_FC-{0}", modelInfo.FeatureCatalogueVersion);
                        }
                        else
                        {
                            suffix = string.Empty;
                        }

                        // The existing backup is kept under a versioned name so the new backup
                        // written at the end does not replace it. For example, model version 5.3
                        // with FC 2.1 gives "Name.v5.3_FC-2.1.zQuadriModelBackup".
                        string renamedBackupFileName = Path.ChangeExtension(quadriModelFileName,
                                                                string.Concat(".v", modelInfo.ModelVersion,
                                                                                suffix,
                                                                                ".zQuadriModelBackup"));
                        // Underscores are appended until the name is unused, so earlier versioned
                        // backups are never overwritten.
                        while (File.Exists(renamedBackupFileName))
                        {
                            renamedBackupFileName = string.Concat(renamedBackupFileName, "_");
                        }
                        File.Move(currentBackupFileName, renamedBackupFileName);
                        m_Log.DebugFormat("[Upgrade] Backup renamed to '{0}'", renamedBackupFileName);
                    }

                    if (modelInfo.ModelVersion.CompareTo(m_FirstModelVersionTimeAndUtc) < 0)
                    {
                        string taskModelFileName = Path.ChangeExtension(quadriModelFileName, ".GDTasks");

                        // Backup will overwrite
                        backupTaskModelFileName = string.Concat(Path.ChangeExtension(quadriModelFileName, null), "_upgrbckp", ".GDTasks");
                        m_Log.Debug("[Upgrade] Take temporary backup of the task model");
                        File.Copy(taskModelFileName, backupTaskModelFileName, true);

                        // Need to load with old stream version 1.107 because of Task time serialization.
                        m_Log.Debug("[Upgrade] Load task tree using stream version 1.107");
                        // The stream version is pinned to 1.107 so that times are read in their
                        // pre-5.0 layout; reading them with the current stream version would
                        // interpret them differently.
                        QuadriTaskTree taskTree = QuadriTaskTree.CreateFromFile(taskModelFileName, upgradeFileAccess, new Version(1, 107));
                        try
                        {
                            int numberAdjusted = 0;

                            foreach (QuadriTaskExecution execution in taskTree.TaskIndex.AllTaskExecutions)
                            {
                                DateTime oldValue = execution.Time;
                                DateTime recordedLocalKind = oldValue;

                                // DateTime.MinValue marks an execution with no recorded time, so
                                // it is left as is. Converting it would move it away from
                                // MinValue.
                                if (DateTime.MinValue != oldValue)
                                {
                                    DateTime utc = recordedLocalKind.ToUniversalTime();
                                    // The ticks are shifted to UTC but the kind stays Local. For
                                    // example, 12:00 recorded at UTC+1 is stored as 11:00 with
                                    // Kind Local.
                                    DateTime adjusted = new DateTime(utc.Ticks, DateTimeKind.Local);

                                    execution.Time = adjusted;

                                    numberAdjusted++;
                                }
                            }

                            m_Log.DebugFormat("[Upgrade] Time adjusted from Local to UTC for {0} Task Executions", numberAdjusted);

                            taskTree.Save();
                        }
                        finally
                        {
                            if (null != taskTree)
                            {
                                taskTree.Dispose();
                            }
                        }
                    }

                    try
                    {
                        m_Log.DebugFormat("[Upgrade] Upgrading database version.");

                        // Upgrade FC and Database version by resaving in a new version
                        QuadriProject.UpgradeDb(gdFileName, LocalTypeRegistryNeededCallback);

                        // The type registry id is patched only when the script names a target
                        // catalogue.
                        if (null != upgrade.TargetFeatureCatalog)
                        {
                            QuadriProject.PatchTypeRegistryId(gdFileName, upgrade.TargetFeatureCatalog.PID, upgrade.TargetFeatureCatalog.Producer);
                            m_Log.InfoFormat("[Upgrade] Type registry patched [PID: {0}, Producer: {1}]", upgrade.TargetFeatureCatalog.PID, upgrade.TargetFeatureCatalog.Producer);
                        }

                        // A null catalogue version keeps the catalogue version already stored in
                        // the info file; see Info.Upgrade.
                        Version fcVersion = (null != upgrade.TargetModel.FeatureCatalogue) ? (upgrade.TargetModel.FeatureCatalogue.Version) : null;

                        modelInfo.Upgrade(m_CurrentModelVersion, ConfigurationParams.ApplicationVersion, fcVersion);
                        modelInfo.Save();

                        m_Log.DebugFormat("[Upgrade] Info file '{0}' updated [Model-ver:{1}, App-version:{2}, FC-ver:{3}]",
                                            modelInfo.FileName, modelInfo.ModelVersion,
                                            modelInfo.NovapointVersion, modelInfo.FeatureCatalogueVersion);
                    }
                    catch (Exception)
                    {
                        // This restores the pre-conversion task file only when a temporary copy
                        // was taken, which happens for models older than 5.0. Any other failure is
                        // rethrown with the task file untouched.
                        if (File.Exists(backupTaskModelFileName))
                        {
                            string taskModelFileName = Path.ChangeExtension(quadriModelFileName, ".GDTasks");
                            File.Delete(taskModelFileName);
                            File.Move(backupTaskModelFileName, taskModelFileName);
                        }
                        throw;
                    }

                    // Access task model from file, need to be anywere after the above adjustment
                    QuadriTaskTree taskTree2 = global::Module1.OpenQuadriTaskTree(quadriModelFileName, upgradeFileAccess, false);

                    // Go through and update all file replacement information.
                    // foldersAndTaskNames.Key - The task serilalizer folder name.
                    // foldersAndTaskNames.Value - The original task name (used for logging).
                    Dictionary<string, string> foldersAndTaskNames = new Dictionary<string, string>(); // { serializerAttachmentFolderName => OriginalTaskName }
                    foreach (ITaskType taskType in taskTree2.TaskIndex.All)
                    {
                        QuadriTaskDefinition taskDef = taskType as QuadriTaskDefinition;

                        if (null != taskDef)
                        {
                            // Dictionary.Add throws if two task definitions map to the same
                            // attachment folder name.
                            foldersAndTaskNames.Add(TaskSerializerBase.GetAttachmentFolderName(taskDef), taskDef.Name);
                        }
                    }

                    // Attachments are replaced before the backup so that the new backup holds the
                    // upgraded files.
                    ReplaceUpgradedAttachmentsInModel(quadriModelFileName, upgrade.FileReplacements, foldersAndTaskNames);

                    // Add folder used by the model file itself.
                    string modelFolderName = Path.GetFileNameWithoutExtension(quadriModelFileName);
                    if (Directory.Exists(Path.Combine(Path.GetDirectoryName(quadriModelFileName), Path.GetFileName(modelFolderName))))
                    {
                        // The model's own folder is added after the attachment replacement.
                        // ReplaceUpgradedAttachmentsInModel only visits folders named like a GUID,
                        // and the null value marks this folder as having no task.
                        foldersAndTaskNames.Add(modelFolderName, null);
                    }

                    // Logging and backup
                    List<string> additionalFilesToBackup = new List<string>();
                    if (null != modelInfo.FeatureCatalogueFileName)
                    {
                        additionalFilesToBackup.Add(modelInfo.FeatureCatalogueFileName);
                    }

                    QuadriModelBackup backupTool = new QuadriModelBackup(quadriModelFileName);
                    // The new backup is written only after every upgrade step has succeeded. It
                    // replaces the one renamed above.
                    backupTool.DoBackup(foldersAndTaskNames.Keys, additionalFilesToBackup);

                    // Everything is fine, now we don't need the old backup file if it exists.
                    m_Log.Debug("Upgrade: New zQuadriModel written");
                    // A failure to remove the temporary task copy is only logged, because the
                    // upgrade itself has already completed.
                    try
                    {
                        if (File.Exists(backupTaskModelFileName))
                        {
                            File.Delete(backupTaskModelFileName);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_Log.Error(string.Format("Upgrade: Error removing task model backupfile '{0}'", backupTaskModelFileName), ex);
                    }
                }
            }
            finally
            {
                // The info file stream is held open until here, so the info file stays locked for
                // the whole upgrade.
                if (null != modelInfo)
                {
                    modelInfo.Dispose();
                }
            }
        }

        /// <summary>
        /// The callback that is executed when a request is made for the path to a local type registry file.
        /// The callback is shared by all QuadriModels.
        /// </summary>
        /// <value>The local type registry needed callback.</value>
        public static TypeRegistryNeededDelegate LocalTypeRegistryNeededCallback
        {
            get { return m_LocalTypeRegistryNeededCallback; }
            set { m_LocalTypeRegistryNeededCallback = value; }
        }

        /// <summary>
        /// The callback that is executed when a request is made for the path to a server type registry file.
        /// The callback is shared by all QuadriModels.
        /// </summary>
        /// <value>The server type registry needed callback.</value>
        public static TypeRegistryNeededDelegate ServerTypeRegistryNeededCallback
        {
            get { return m_ServerTypeRegistryNeededCallback; }
            set { m_ServerTypeRegistryNeededCallback = value; }
        }

        /// <summary>
        /// Returns the current model version for the copy of the application.
        /// </summary>
        /// <value>The current model version.</value>
        public static Version CurrentModelVersion
        {
            get { return m_CurrentModelVersion; }
        }

        /// <summary>
        /// Returns the proper type registry callback depending on the projects model category.
        /// </summary>
        /// <param name="category">The model category</param>
        /// <returns></returns>
        public static TypeRegistryNeededDelegate TypeRegistryNeededHelper(QuadriModelCategory category)
        {
            if (category == QuadriModelCategory.Server)
            {
                return QuadriModel.ServerTypeRegistryNeededCallback;
            }
            else
            {
                return QuadriModel.LocalTypeRegistryNeededCallback;
            }
        }

        /// <summary>
        /// Callback used when a server model is opened to determine if
        /// the operation needs to be aborted or not.
        /// The callback is set by each application for what fits the situation.
        /// </summary>
        public static Predicate<string> ModelPreValidationCallback
        {
            get { return m_ModelPreValidationCallback; }
            set { m_ModelPreValidationCallback = value; }
        }

        /// <summary>
        /// Set the modified flag to false in EndBatchUpdate method (at notification time) instead of in SetAllChangesShared()
        /// </summary>
        public void ResetModifiedFlagAfterEndUpdate()
        {
            // A deferred reset needs a pending batch or suspended notifications to carry it out
            // later. Otherwise the flag would never be consumed, so the call throws.
            if (false == IsNotificationsSuspended() && 0 == m_BatchUpdateCount)
            {
                throw new InvalidOperationException("ResetModifiedFlagAfterEndUpdate cannot be called when notifications are active.");
            }
            m_ResetModifiedFlagAfterEndUpdate = true;
        }



        /// <summary>
        /// Gets or sets a value indicating whether the model is being shared to server.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is sharing to server; otherwise, <c>false</c>.
        /// </value>
        public static bool IsSharingToServer
        {
            get
            {
                return m_IsSharingToServer;
            }
            set
            {
                m_IsSharingToServer = value;
            }
        }

        /// <summary>
        /// Gets the path of the corresponding submodel directory.
        /// </summary>
        /// <param name="modelFileName">Name of the model file.</param>
        /// <returns>The path to the directory containing all submodels.</returns>
        public static string GetSubModelDirectoryPath(FileInfo modelFileName)
        {
            // For example, "C:\P\m.QuadriModel" gives "C:\P\m.SubModels".
            string submodelDirectory = Path.GetFileNameWithoutExtension(modelFileName.FullName) + ".SubModels";
            return Path.Combine(modelFileName.DirectoryName, submodelDirectory);
        }

        /// <summary>
        /// Deletes the submodel directory.
        /// </summary>
        /// <param name="modelFileName">Name of the model file.</param>
        public static bool DeleteSubModelDirectory(FileInfo modelFileName)
        {
            Exception lastEx = null;
            string submodelPath = GetSubModelDirectoryPath(modelFileName);
            if (Directory.Exists(submodelPath))
            {
                try
                {
                    m_Log.InfoFormat("Deleting Folder {0}", submodelPath);
                    Directory.Delete(submodelPath, true);
                }
                catch (Exception ex)
                {
                    lastEx = ex;
                    m_Log.Error(string.Format("Exception when removing '{0}' directory", submodelPath), lastEx);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Deletes the specified model file, any attachements from the tasks and an eventual existing folder with the same name as the model file.
        /// </summary>
        /// <param name="modelFileName">Name of the model file.</param>
        /// <returns><c>false</c> if anything goes wrong while removing the different parts.</returns>
        public static bool DeleteModel(FileInfo modelFileName)
        {
            try
            {
                QuadriTaskTree taskTree = global::Module1.OpenQuadriTaskTree(modelFileName.FullName, FileAccess.Read, false);
                foreach (QuadriTaskType taskType in taskTree.TaskIndex.All)
                {
                    QuadriTaskDefinition taskDef = taskType as QuadriTaskDefinition;
                    if (null == taskDef)
                    {
                        continue;
                    }

                    string attachementFolder = TaskSerializerBase.GetAttachmentFolderName(taskDef);
                    string attachementPath = Path.Combine(modelFileName.Directory.FullName, attachementFolder);
                    if (!Directory.Exists(attachementPath))
                    {
                        continue;
                    }

                    m_Log.InfoFormat("Deleting Folder {0}", attachementPath);
                    Directory.Delete(attachementPath, true);
                }

                // Every file named "Name.*" in the folder is deleted, including the backup and
                // server files.
                FileInfo[] fileList = modelFileName.Directory.GetFiles(string.Format("{0}.*", Path.GetFileNameWithoutExtension(modelFileName.FullName)));
                foreach (FileInfo file in fileList)
                {
                    m_Log.InfoFormat("Deleting file {0}", file.FullName);
                    File.Delete(file.FullName);
                }

                // A failure to delete the sub-model folder is only logged and does not change the
                // result.
                DeleteSubModelDirectory(modelFileName);

                string modelFolderName = Path.GetFileNameWithoutExtension(modelFileName.FullName);
                string modelPath = Path.Combine(Path.GetDirectoryName(modelFileName.FullName), Path.GetFileName(modelFolderName));
                if (Directory.Exists(modelPath))
                {
                    m_Log.InfoFormat("Deleting Folder {0}", modelPath);
                    // A non-recursive delete throws if this folder still holds files; the catch
                    // then reports false.
                    Directory.Delete(modelPath);
                }
                return true;
            }
            catch (Exception ex)
            {
                m_Log.Error(string.Format("Exception when removing Model {0}", modelFileName), ex);
                return false;
            }
        }

        /// <summary>
        /// Gets the bounding box.
        /// </summary>
        /// <value>The bounding box.</value>
        public override BoundingBox3D BoundingBox
        {
            get
            {
                EnsureNotDisposed();

                BoundingBox3D bb = m_QuadriProject.BoundingBox;
                // The database extent is used first. The area of interest is used only as a flat,
                // zero-height fallback.
                if ((null != bb) && bb.IsValid)
                {
                    // Use bounding box from the network elements and signs
                    return bb;
                }

                Polygon2D aoi = Information.AreaOfInterest;
                if ((null != aoi) && (aoi.Count >= 3))
                {
                    // Use the Area of interest for the zoom to extents.
                    BoundingBox2D bb2 = aoi.GetBounds();
                    // The area's 2D centre and size are lifted to z = 0.
                    Point3D center = new Point3D(bb2.Center, 0.0);
                    Vec3D size = new Vec3D(bb2.Size, 0.0);

                    return new BoundingBox3D(center, size);
                }
                else
                {
                    // No bounding box available.
                    return null;
                }
            }
        }
        /// <summary>
        /// Runs the query in memory.
        /// </summary>
        /// <param name="query">The query to use</param>
        /// <returns>A collection of the resulting objects matching the provided query parameters</returns>
        public override IObjectSet RunQueryInMemory(IQuery query)
        {
            return RunQuery(query, true);
        }
        /// <summary>
        /// Returns the default queries of the model: a feature selection, a network element query and a temporary object query.
        /// </summary>
        /// <param name="selectAll">If all features shall be selected</param>
        /// <returns>The list of queries</returns>
        public override List<IQuery> CreateDefaultQueries(bool selectAll)
        {
            List<IQuery> queries = new List<IQuery>();

            QuadriSelection modelSelection = new QuadriSelection(this.ModelId);
            modelSelection.FeatureQuery.SelectAll = selectAll;
            modelSelection.FeatureQuery.SelectAllLocations = true;

            QuadriNetElementQuery netElementSelection = new QuadriNetElementQuery(this.ModelId);
            netElementSelection.SelectAll = true;

            TemporaryModelQuery tempFeatureSelection = new TemporaryModelQuery(this.ModelId);

            queries.Add(modelSelection);
            queries.Add(netElementSelection);
            queries.Add(tempFeatureSelection);

            return queries;
        }
        /// <summary>
        /// Saves the persistent data to its persisted location, validates the task attachments and makes a backup.
        /// </summary>
        /// <param name="bSaveMileStone">if there is a need to save an additional milestone of the model.</param>
        public void Save(bool bSaveMileStone)
        {
            // On read-only models Save silently does nothing; QuadriDCMTransactionControlSave
            // throws instead.
            if (FileAccess == FileAccess.ReadWrite)
            {
                EnsureNotDisposed();

                // Temporary models have no files, so a save attempt throws instead of being
                // skipped.
                if (QuadriModelCategory.Temporary != m_Info.Category)
                {
                    InternalSave();

                    // Verify that all attachements are present
                    if (!m_TaskTree.ValidateAllAttachments(System.IO.Path.GetDirectoryName(FileName)))
                    {
                        throw new QuadriModelException((uint)ErrorCode.MissingAttachmentFiles, "One or more task attachments are missing on disk");
                    }

                    // The backup is made after a successful save and validation, and this is what
                    // keeps IsBackupInSync returning 0.
                    MakeBackup(false);
                    m_IsRecovered = false;
                    // Only an actual modification is turned into pending share data. Saving an
                    // unchanged model leaves HasDataToShare as it was.
                    if (Modified)
                    {
                        // only mark as share if modified
                        SetModified(false);
                        HasDataToShare = true;
                    }
                }
                else
                {
                    throw new InvalidOperationException("Can not save a temporary QuadriModel");
                }
            }
            else
            {
                m_Log.DebugFormat("Save skipped for read only model {0}", FileName);
            }
        }
        /// <summary>
        /// Saves the persistent data to its persisted location, validates the task attachments and makes a backup.
        /// </summary>
        public override void Save()
        {
            Save(false);
        }

        #region Autosave
        /// <summary>
        /// Autosaves the persistent data to its persisted location. Exceptions are logged and suppressed.
        /// </summary>
        public virtual void Autosave()
        {
            QuadriModelException quadriException = null;
            Exception exception = null;
            IOException ioException = null;

            if (FileAccess == FileAccess.ReadWrite)
            {
                EnsureNotDisposed();

                if (QuadriModelCategory.Temporary != m_Info.Category)
                {
                    try
                    {
                        InternalSave();
                    }
                    catch (IOException ex)
                    {
                        ioException = ex;
                        m_Log.Error(string.Format("IOException while auto-saving quadri model '{0}'. The user is probably missing access to the file on disk", FileName), ioException);
                        ConfigurationParams.UserLoggerProvider.GetUserLogger(typeof(QuadriModel)).Error(string.Format(ErrorMessages.EXCEPTION_IOEXCEPTION_AUTOSAVE, this.Name));
                    }
                    //Since QuadriModelException inherits from Exception we need this catch block above.
                    catch (QuadriModelException ex)
                    {
                        quadriException = ex;
                        m_Log.Error(string.Format("QuadriModelException while auto-saving quadri model '{0}'", FileName), quadriException);
                        string message;
                        // The purge error gets its own user message; every other model exception
                        // gets the generic autosave message.
                        if (quadriException.ExceptionId == (uint)ErrorCode.PurgeNeededButNotPossible)
                        {
                            message = string.Format(ErrorMessages.EXCEPTION_QUADRIMODEL_8GB, this.Name);
                        }
                        else
                        {
                            message = string.Format(ErrorMessages.EXCEPTION_AUTOSAVE, this.Name);
                        }

                        ConfigurationParams.UserLoggerProvider.GetUserLogger(typeof(QuadriModel)).Fatal(message, quadriException);
                    }
                    catch (Exception ex)
                    {
                        exception = ex;
                        m_Log.Error(string.Format("Unknown Exception while auto-saving quadri model '{0}'", FileName), exception);
                        ConfigurationParams.UserLoggerProvider.GetUserLogger(typeof(QuadriModel)).Fatal(string.Format(ErrorMessages.EXCEPTION_AUTOSAVE, this.Name), exception);
                    }
                }
                else
                {
                    throw new InvalidOperationException("Can not save a temporary QuadriModel");
                }
            }
            else
            {
                m_Log.DebugFormat("Autosave skipped for read only model {0}", FileName);
            }
        }
        #endregion

        /// <summary>
        /// Saves the persistent data to its persisted location.
        /// No backup is made; use MakeBackup for that.
        /// </summary>
        public void QuadriDCMTransactionControlSave()
        {
            if (FileAccess == FileAccess.ReadWrite)
            {
                EnsureNotDisposed();

                if (QuadriModelCategory.Temporary != m_Info.Category)
                {
                    InternalSave();
                }
                else
                {
                    throw new InvalidOperationException("Cannot save a temporary QuadriModel");
                }
            }
            else
            {
                throw new InvalidOperationException("Cannot commit read only model");
            }
        }

        /// <summary>
        /// Create a local backup.
        /// </summary>
        /// <param name="loadTaskListFromFile">Load task list from file.</param>
        /// <remarks>
        /// Should be called after a save operation. Not available for temporary quadrimodels
        /// </remarks>
        public void MakeBackup(bool loadTaskListFromFile)
        {
            MakeBackup(loadTaskListFromFile, null);
        }

        /// <summary>
        /// Create a local backup.
        /// </summary>
        /// <param name="loadTaskListFromFile">Load task list from the '.GDTasks' file if true</param>
        /// <param name="backupName">The name of the backup image optional, default is null.</param>
        /// <remarks>
        /// Should be called after a save operation. Not available for temporary quadrimodels
        /// </remarks>
        public void MakeBackup(bool loadTaskListFromFile, String backupName)
        {
            Stopwatch timer = new Stopwatch();
            timer.Start();

            if (null != backupName)
            {
                // A null name means the standard backup beside the model, while a blank name is an
                // error.
                if (string.IsNullOrWhiteSpace(backupName))
                {
                    throw new ArgumentException("Can not be blank", "backupName");
                }
                else if (backupName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
                {
                    throw new ArgumentException("The backup name contains one or more illegal characters", "backupName");
                }
            }

            EnsureNotDisposed();

            m_Log.DebugFormat("MakeBackup... [FileName:'{0}', loadTaskListFromFile:{1}, backupName:'{2}']", Path.GetFileName(FileName), loadTaskListFromFile, backupName);

            List<string> additionalFoldersToBackup = new List<string>();

            QuadriTaskTree taskTree;
            if (loadTaskListFromFile)
            {
                // Reading the tree from file lets the backup follow the task list on disk rather
                // than the one in memory.
                taskTree = global::Module1.OpenQuadriTaskTree(FileName, FileAccess.Read, false);
            }
            else
            {
                taskTree = m_TaskTree;
            }
            foreach (ITaskType taskType in taskTree.TaskIndex.All)
            {
                QuadriTaskDefinition taskDef = taskType as QuadriTaskDefinition;

                if (null != taskDef)
                {
                    additionalFoldersToBackup.Add(TaskSerializerBase.GetAttachmentFolderName(taskDef));
                }
            }

            // Check if folder exist with the same name as model file.        
            string modelFolderName = Path.GetFileNameWithoutExtension(FileName);
            if (Directory.Exists(Path.Combine(Path.GetDirectoryName(FileName), Path.GetFileName(modelFolderName))))
            {
                additionalFoldersToBackup.Add(modelFolderName);
            }

            List<string> additionalFilesToBackup = new List<string>();
            if (null != Information.FeatureCatalogueFileName)
            {
                additionalFilesToBackup.Add(Information.FeatureCatalogueFileName);
            }

            if (null == backupName)
            {
                QuadriModelBackup backupTool = new QuadriModelBackup(FileName);
                backupTool.DoBackup(additionalFoldersToBackup, additionalFilesToBackup);
            }
            else
            {
                // User has provided a special backup name which means the file should be saved in a subfolder
                string specialBackupFolder = Path.Combine(Path.GetDirectoryName(FileName), "Backups");
                if (!Directory.Exists(specialBackupFolder))
                {
                    Directory.CreateDirectory(specialBackupFolder);
                }

                // Named backups go to a "Backups" folder as "<name>.zip" and replace a zip with
                // the same name.
                string backupZipFileName = Path.Combine(specialBackupFolder, string.Format("{0}.zip", backupName));

                QuadriModelBackup backupTool = new QuadriModelBackup(FileName, backupZipFileName, true);
                backupTool.DoBackup(additionalFoldersToBackup, additionalFilesToBackup);
            }

            timer.Stop();
            m_Log.DebugFormat("MakeBackup completed in {0} seconds [{1}]", timer.Elapsed.TotalSeconds, FileName);
        }

        /// <summary>
        /// Check if backup is in sync.
        /// </summary>
        /// <remarks>
        /// <list type="table">
		/// <listheader>
		/// <term>ReturnCode</term>
		/// <description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>0</term>
		/// <description>Backup and file data is in sync</description>
		/// </item>
        /// <item>
		/// <term>1</term>
		/// <description>Backup and file data is out of sync</description>
		/// </item>
        /// <item>
		/// <term>-1</term>
		/// <description>Backup file is missing</description>
		/// </item>
        /// <item>
		/// <term>-2</term>
		/// <description>Data file is missing or zero size</description>
		/// </item>
        /// <item>
		/// <term>-3</term>
		/// <description>Transactioncontrol file is present -> A save operation has taken place, and the submodels not updated to according to the save operation</description>
		/// </item>
        /// </list>
        /// </remarks>
        public virtual short IsBackupInSync()
        {
            // Temporary models have no backup and always count as in sync.
            if (Category == QuadriModelCategory.Temporary)
            {
                return 0;
            }

            // An active transaction control file takes priority over the backup comparison and
            // returns -3.
            TransactionControlFile tcf = global::Module1.CreateTransactionControl(FileName);
            if (tcf.IsActive)
            {
                m_Log.WarnFormat("Status text from TransationCtrl file:\n{0}", tcf.GetStatusText());
                return -3;
            }

            QuadriModelBackup backupTool = new QuadriModelBackup(FileName);
            return backupTool.IsBackupInSync();
        }

        /// <summary>
        /// Check if this <see cref="QuadriModel"/> needs restoring from the backup.
        /// </summary>
        /// <returns>true if the <see cref="QuadriModel"/> needs Restore, otherwise false</returns>
        /// <remarks>
        /// This call will evaluate the in-memory status and the on disk status.
        /// A Restore is needed if the model is modified, is a Local or Server model and the backup is out of sync.
        /// </remarks>
        public bool NeedRollback()
        {
            // A rollback is offered only for modified Local or Server models whose backup is out
            // of sync (1). A missing backup (-1) or an incomplete save (-3) does not count.
            if (   Modified 
                && (   Category == QuadriModelCategory.Local 
                    || Category == QuadriModelCategory.Server ) 
                && (IsBackupInSync() == 1 ) )
            {
                return true;
            } 
            else 
            {
                return false;
            }            
        }

        /// <summary>
        /// Rollback to last backup and reload the model from this local machines backup files.
        /// </summary>
        public void RollbackAndReload(Action<string> lockedFileCallback)
        {
            string fileName = m_Info.FileName;
            FileAccess fileAccess = m_Info.FileAccess;

            // The info file stream must be closed before the rollback, because the rollback
            // replaces that file on disk.
            Info localInfo = m_Info;
            if (null != localInfo)
            {
                localInfo.Dispose();
            }

            SafeRollBack(fileName, lockedFileCallback);

            m_Info = QuadriModel.Info.CreateFromFile(fileName, fileAccess);
            m_Info.SetModel(this);
            // The catalogue is taken from the in-memory project, as in InternalOpen, not from the
            // restored info file.
            FeatureCatalogueInfo fc = m_QuadriProject.FeatureCatalogue;
            m_Info.SetFeatureCatalogue(fc.Standard, fc.Ver);
            
            ReloadModel();
        }

        /// <summary>
        /// Rollback to last backup from this local machines backup files. This call may throw exceptions.
        /// </summary>
        /// <param name="modelFileName">Model file name.</param>
        public static bool RollBack(string modelFileName)
        {
            if ((string)null == modelFileName)
            {
                throw new ArgumentNullException("modelFileName");
            }

            if (!File.Exists(modelFileName))
            {
                throw new ArgumentException(string.Format("Specified model file not found '{0}'", modelFileName), "modelFileName");
            }

            bool wasRolledback = false;
            QuadriModelBackup backupTool = new QuadriModelBackup(modelFileName);
            if (backupTool.DoRollBack())
            {
                TransactionControlFile tcf = global::Module1.CreateTransactionControl(modelFileName);

                // Complete pending (already attempted rollback, back up may be in sync) transactions.
                if (tcf.IsActive)
                {
                    tcf.End();
                }

                wasRolledback = true;
            }

            return wasRolledback;
        }

        /// <summary>
        /// A 'guarded' roll back for the quadri model.
        /// File access errors are retried; the locked file, if known, is reported through the callback.
        /// </summary>
        /// <param name="modelFileName">Model file name.</param>
        /// <param name="lockedFileCallback"></param>
        public static bool SafeRollBack(string modelFileName, Action<string> lockedFileCallback)
        {
            IDictionary exceptionData;

            bool success = false;
            bool wasRolledback = false;
            // Only access and IO errors are retried, and without limit or delay. The loop ends
            // only on success or another exception type, so a file that stays locked keeps it
            // running.
            while (!success)
            {
                try
                {
                    wasRolledback = RollBack(modelFileName);
                    success = true;
                }
                catch (Exception ex)
                {
                    if (null == ex as UnauthorizedAccessException && null == ex as IOException)
                    {
                        m_Log.Error(string.Format("Unhandled exception during restore of QuadriModel '{0}'", modelFileName), ex);
                        throw;
                    }

                    m_Log.Warn(string.Format("Error during restore of QuadriModel '{0}', {1}: {2}", modelFileName, ex.GetType().Name, ex.Message), ex);

                    exceptionData = ex.Data;
                    object temp = exceptionData["Filename"];
                    if (null != temp)
                    {
                        // The file name is taken from the exception's Data["Filename"] entry. The
                        // callback is invoked only when that entry exists and must not be null
                        // then.
                        lockedFileCallback(temp.ToString());
                    }
                }
            }

            return wasRolledback;
        }

        /// <summary>
        /// Returns true if QuadriModels are opened with read only access.
        /// </summary>
        public static bool ReadOnly => FileAccessDefault == FileAccess.Read;

        /// <summary>
        /// Write meta data relative to the QadriModel
        /// </summary>
        /// <param name="xmlWriter">The XML writer.</param>
        /// <param name="basePath">The base path.</param>
        public override void WriteMetaToXml(XmlWriter xmlWriter, String basePath)
        {
            EnsureNotDisposed();

            m_Info.WriteMetaToXml(xmlWriter, basePath);
        }

        /// <summary>
        /// True if this is a server model with changes that have not been shared yet.
        /// </summary>
        public bool HasDataToShare
        {
            get
            {
                // Unsaved changes count as data to share, so a server model reports true until it
                // is both saved and marked as shared.
                return (QuadriModelCategory.Server == Category) && (m_hasDataToShare || Modified);
            }
            private set
            {
                // The setter ignores non-server models, so their stored flag stays false.
                if (QuadriModelCategory.Server == Category)
                {
                    m_hasDataToShare = value;
                }
            }
        }

        public void SetAllChangesShared()
        {
            SetModified(false);
            HasDataToShare = false;
        }
        /// <summary>
        /// Suspends notifications for this object.
        /// </summary>
        protected override void SuspendNotifications()
        {
            EnsureNotDisposed();
            Project.SuspendNotifications();
        }
        /// <summary>
        /// Reactivates notifications of changes for this object.
        /// </summary>
        protected override void ResumeNotifications()
        {
            EnsureNotDisposed();
            Project.ResumeNotifications();

            if (m_TaskModelIsChanged)
            {
                NotifyTaskModelChanged(m_IdsOfModifiedTaskTypes);
            }

            if (m_ResetModifiedFlagAfterEndUpdate)
            {
                // When a batch is still open, the reset is left for the final EndBatchUpdate.
                if (0 == m_BatchUpdateCount)
                {
                    m_ResetModifiedFlagAfterEndUpdate = false;
                    SetModified(false);
                }
            }
        }
        /// <summary>
        /// Raised when the TaskModel is beeing reloaded.
        /// </summary>
        public event EventHandler TaskModelReloading;

        /// <summary>
        /// Raises on the TaskModelReloading event
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This method is only used internally.")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "This method is only used internally.")]
        protected void raise_TaskModelReloading(object value0, EventArgs value1)
        {
            EventHandler handler = this.TaskModelReloading;
            if (null != handler)
            {
                handler(value0, value1);
            }
        }


        
        /// <summary>
        /// Raised when the TaskModel has been reloaded.
        /// </summary>
        public event EventHandler TaskModelReloaded;

        /// <summary>
        /// Raises on the TaskModelReloaded event
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This method is only used internally.")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "This method is only used internally.")]
        protected void raise_TaskModelReloaded(object value0, EventArgs value1)
        {
            EventHandler handler = this.TaskModelReloaded;
            if (null != handler)
            {
                handler(value0, value1);
            }
        }


        /// <summary>
        /// Occurs when the task model is changed.
        /// </summary>
        /// <remarks>
        /// Task model changes includes added, deleted or updated tasks as well as task ids being added removed from features.
        /// </remarks>
        public event EventHandler TaskModelChanged;

        /// <summary>
        /// Raises on the TaskModelChanged event
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This method is only used internally.")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "This method is only used internally.")]
        protected void raise_TaskModelChanged(object value0, EventArgs value1)
        {
            EventHandler handler = this.TaskModelChanged;
            if (null != handler)
            {
                handler(value0, value1);
            }
        }


        /// <summary>
        /// Send object added notification.
        /// </summary>
        /// <param name="objectItem">The object that was changed.</param>
        /// <param name="isTemporary">If true, the changed object is temporary (i.e. small change).</param>
        internal void NotifyObjectAdded(IObjectBase objectItem, bool isTemporary)
        {
            EnsureNotDisposed();
            // A change for good leaves the model modified, so that it is saved (also inside a batch).
            if (!isTemporary)
            {
                SetModified(true);
            }
            // During a batch, object notifications are dropped, not queued. Listeners get only the
            // single batch-performed event at the end.
            if (0 == m_BatchUpdateCount)
            {
                ObjectModelEventArgs args = new ObjectModelEventArgs(objectItem);
                args.PermanentChange = !isTemporary;
                OnObjectsAdded(args);
            }
        }

        /// <summary>
        /// Send object removed notification.
        /// </summary>
        /// <param name="objectItem">The object that was changed.</param>
        /// <param name="isTemporary">If true, the changed object is temporary (i.e. small change).</param>
        internal void NotifyObjectRemoved(IObjectBase objectItem, bool isTemporary)
        {
            EnsureNotDisposed();
            if (!isTemporary)
            {
                SetModified(true);
            }
            if (0 == m_BatchUpdateCount)
            {
                ObjectModelEventArgs args = new ObjectModelEventArgs(objectItem);
                args.PermanentChange = !isTemporary;
                OnObjectsRemoved(args);
            }
        }

        /// <summary>
        /// Send object updated notification.
        /// </summary>
        /// <param name="objectItem">The object that was changed.</param>
        /// <param name="isTemporary">If true, the changed object is temporary (i.e. small change).</param>
        internal void NotifyObjectUpdated(IObjectBase objectItem, bool isTemporary)
        {
            EnsureNotDisposed();
            if (0 == m_BatchUpdateCount)
            {
                ObjectModelEventArgs args = new ObjectModelEventArgs(objectItem);
                args.PermanentChange = !isTemporary;
                OnObjectsUpdated(args);
            }
        }

        /// <summary>
        /// Send objects added notification.
        /// </summary>
        /// <param name="objectCollection">A collection of the objects that were changed.</param>
        /// <param name="isTemporary">If true, the changed objects are temporary (i.e. small change).</param>
        internal void NotifyObjectsAdded(ObjectCollection objectCollection, bool isTemporary)
        {
            EnsureNotDisposed();
            if (0 == m_BatchUpdateCount)
            {
                ObjectModelEventArgs args = new ObjectModelEventArgs(objectCollection);
                args.PermanentChange = !isTemporary;
                OnObjectsAdded(args);
            }
        }

        /// <summary>
        /// Send objects removed notification.
        /// </summary>
        /// <param name="objectCollection">A collection of the objects that were changed.</param>
        /// <param name="isTemporary">If true, the changed objects are temporary (i.e. small change).</param>
        internal void NotifyObjectsRemoved(ObjectCollection objectCollection, bool isTemporary)
        {
            EnsureNotDisposed();
            if (0 == m_BatchUpdateCount)
            {
                ObjectModelEventArgs args = new ObjectModelEventArgs(objectCollection);
                args.PermanentChange = !isTemporary;
                OnObjectsRemoved(args);
            }
        }

        /// <summary>
        /// Send objects updated notification.
        /// </summary>
        /// <param name="objectCollection">A collection of the objects that were changed.</param>
        /// <param name="isTemporary">If true, the changed objects are temporary (i.e. small change).</param>
        internal void NotifyObjectsUpdated(ObjectCollection objectCollection, bool isTemporary)
        {
            EnsureNotDisposed();
            if (0 == m_BatchUpdateCount)
            {
                ObjectModelEventArgs args = new ObjectModelEventArgs(objectCollection);
                args.PermanentChange = !isTemporary;
                OnObjectsUpdated(args);
            }
        }

        /// <summary>
        /// Send task model changed notification.
        /// </summary>
        /// <remarks>
        /// Task model changes includes added, deleted or updated tasks as well as task ids being added removed from features.
        /// </remarks>
        /// <param name="taskTypeIds">The ids of the task types that were changed (may be null if unknown).</param>
        internal void NotifyTaskModelChanged(IEnumerable<int> taskTypeIds)
        {
            EnsureNotDisposed();
            // While batched or suspended, changed ids are accumulated and the event is raised
            // later from EndBatchUpdate or ResumeNotifications. A null id list still records that
            // a change happened.
            if (0 == m_BatchUpdateCount && !IsNotificationsSuspended())
            {
                // Any task model change marks the model as modified, which feeds HasDataToShare
                // for server models.
                SetModified(true);
                raise_TaskModelChanged(this, new TaskModelChangedEventArgs(taskTypeIds));
                m_TaskModelIsChanged = false;
                m_IdsOfModifiedTaskTypes.Clear();
            }
            else
            {
                m_TaskModelIsChanged = true;
                if (null != taskTypeIds)
                {
                    foreach (int taskId in taskTypeIds)
                    {
                        m_IdsOfModifiedTaskTypes.Add(taskId);
                    }
                }
            }
        }

        /// <summary>
        /// Send the info changed notification.
        /// </summary>
        internal void NotifyModelInfoChanged()
        {
            EnsureNotDisposed();
            // During a batch, info changes do not set Modified.
            if (0 == m_BatchUpdateCount)
            {
                SetModified(true);
            }
        }

        /// <summary>
        /// Ensures the not disposed.
        /// </summary>
        /// <exception cref="ObjectDisposedException"/>
        private void EnsureNotDisposed()
        {
            if (m_Disposed)
            {
                throw new ObjectDisposedException(string.Format("Disposed Model Name '{0}'", m_NameDisposed));
            }
        }

        /// <summary>
        /// Determines the file access.
        /// </summary>
        /// <param name="cat">The category.</param>
        /// <param name="isReadOnly">The is read only.</param>
        /// <returns>File Access Level</returns>
        private static FileAccess GetFileAccessFromCategory(QuadriModelCategory cat, bool isReadOnly)
        {
            FileAccess levelBasedOnCategory;

            switch (cat)
            {
                case QuadriModelCategory.Server:
                    levelBasedOnCategory = FileAccess.ReadWrite;
                    break;
                default:
                    // Server models always open read/write, even when the global default or the
                    // caller asks for read-only.
                    levelBasedOnCategory = (!isReadOnly && FileAccess.Read != m_FileAccessDefault) ? (FileAccess.ReadWrite) : (FileAccess.Read);
                    break;
            }

            return levelBasedOnCategory;
        }

        private int CountTotaltNumberOfTasks(ITaskFolder taskFolder)
        {
            int taskCount = 0;
            foreach (ITaskType taskType in taskFolder.SubTaskTypes)
            {
                ITaskFolder folder = taskType as ITaskFolder;
                if (null != folder)
                {
                    taskCount += CountTotaltNumberOfTasks(folder);
                }

                QuadriTaskDefinition taskDef = taskType as QuadriTaskDefinition;
                if (null != taskDef)
                {
                    taskCount++;
                }
            }
            return taskCount;
        }

        /// <summary>
        /// Replaces the upgraded attachment files used by a model (task sharing folders).
        /// </summary>
        /// <param name="quadriModelFileName">Name of the quadri model file.</param>
        /// <param name="fileReplacements">The file replacements.</param>
        /// <param name="foldersAndTaskNames">The task names that are upgraded.</param>
        private static void ReplaceUpgradedAttachmentsInModel(String quadriModelFileName, UpgradeScript.FileReplacementCollection fileReplacements, Dictionary<string, string> foldersAndTaskNames)
        {
            string taskName = null;

            string appFolder = EnvironmentBase.AppPath;
            IUserLog msgLogger = ConfigurationParams.UserLoggerProvider.GetUserLogger(typeof(QuadriModel));

            int filesOk = 0, filesReplaced = 0, foldersModified = 0, skipped = 0;

            UpgradeScript.FileReplacementReport report = new UpgradeScript.FileReplacementReport();


            DirectoryInfo quadriModelFolder = new DirectoryInfo(Path.GetDirectoryName(quadriModelFileName));

            // Only top-level folders named like a braced GUID are treated as task attachment
            // folders.
            foreach (DirectoryInfo taskDir in quadriModelFolder.EnumerateDirectories("{????????-????-????-????-????????????}", SearchOption.TopDirectoryOnly))
            {
                taskName = null;


                // Folders that belong to no task definition in the model are left untouched.
                if (!foldersAndTaskNames.TryGetValue(taskDir.Name, out taskName))
                {
                    // NVDB-task
                    continue;
                }

                foreach (FileInfo foundFile in taskDir.EnumerateFiles())
                {
                    UpgradeScript.FileReplacement replacement = null;
                    if (fileReplacements.TryGetValue(foundFile.Name, out replacement))
                    {
                        // A file is identified by its CRC32 and length together, and only known
                        // editions are replaced.
                        UpgradeScript.FileEdition foundFileEdition =
                            new UpgradeScript.FileEdition(global::Module1.ComputeFileCrc32(foundFile), foundFile.Length);

                        if (replacement.ContainsFileEdition(foundFileEdition))
                        {
                            if (replacement.IsCurrent(foundFileEdition))
                            {
                                m_Log.DebugFormat("[Upgrade] File '{0}' ({1}) of task '{2}' is up to date",
                                                        foundFile.FullName, foundFileEdition, taskName);
                                filesOk++;
                            }
                            else
                            {
                                // The replacement is copied from the application folder over the
                                // task's file.
                                File.Copy(Path.Combine(appFolder, replacement.GetReplacementFile(foundFileEdition)), foundFile.FullName, true);
                                m_Log.InfoFormat("[Upgrade] File '{0}' ({1}) of task '{2}' replaced",
                                                    foundFile.FullName, foundFileEdition, taskName);
                                filesReplaced++;
                            }
                        }
                        else
                        {
                            // Files with unknown content are treated as user edits. They are left
                            // as they are and listed in the report.
                            m_Log.WarnFormat("[Upgrade] File '{0}' ({1}) of task '{2}' has unknown content (modified by user) and wasn't upgraded",
                                                foundFile.FullName, foundFileEdition, taskName);
                            msgLogger.WarnFormat(ErrorMessages.WARNING_MODIFIED_CONVERSION_FILE_NOT_UPGRADED, foundFile.FullName, taskName);
                            report.AddUnknownContentItem(Path.Combine(taskDir.Name, foundFile.Name), foundFileEdition, taskName);
                            skipped++;
                        }
                    }
                }

                // The count includes every matched folder, even when none of its files changed.
                foldersModified++;
            }

            m_Log.InfoFormat("[Upgrade] Attachments upgraded [{0} attachment folders, {1} files upgraded, {2} files up to date, {3} files modified by user (skipped)]", foldersModified, filesReplaced, filesOk, skipped);

            // The report is written and opened in its default viewer only when at least one file
            // was skipped.
            if (skipped > 0)
            {
                FileInfo reportFile = new FileInfo(Path.Combine(quadriModelFolder.FullName, Path.GetFileNameWithoutExtension(quadriModelFileName) + "_UpgradeReport_v" + m_CurrentModelVersion + ".txt"));
                report.SaveReportForUnknownContent(reportFile);

                Process.Start(reportFile.FullName);
            }
        }

        /// <summary>
        /// Verifies that the model version of quadriModelFileName is compatible with CurrentModelVersion
        /// if not a <see cref="QuadriModelException"/> is thrown with a correct errorcode.
        /// </summary>
        /// <param name="quadriModelFileName">
        /// Name of the quadri model file.
        /// </param>
        /// <param name="category">
        /// The category.
        /// </param>
        /// <exception cref="QuadriModelException">
        /// if model version is missmatching
        /// </exception> 
        private static void VerifyModelVersion(string quadriModelFileName, QuadriModelCategory category)
        {
            if ((string)null == quadriModelFileName)
            {
                throw new ArgumentNullException("quadriModelFileName");
            }

            QuadriModel.Info modelInfo = QuadriModel.Info.CreateFromFile(quadriModelFileName, FileAccess.Read, category);
            try
            {
                Version modelVersion = modelInfo.ModelVersion;

                // An exactly matching version skips every check. A newer model is always rejected,
                // whatever the category.
                if (modelVersion != m_CurrentModelVersion)
                {
                    QuadriModelException quadriModelVersionException;
                    string message = null;
                    uint errorCode = 0;
                    bool isIncompatible = false;

                    if (m_CurrentModelVersion < modelVersion)
                    {
                        message = ErrorMessages.ERROR_MODEL_VERSION_TOO_NEW;
                        errorCode = (uint)ErrorCode.ModelVersionIsTooNew;
                        isIncompatible = true;
                    }
                    else if ((category == QuadriModelCategory.Server) || (FileAccess.Read == m_FileAccessDefault))
                    {
                        if ((m_CurrentModelVersion.Major != modelVersion.Major))
                        {
                            message = string.Format("Not able to open Quadri Model '{0}' because it is made with an " +
                                                    "earlier version of NovapointDCM (model version {1} vs {2}).",
                                                    quadriModelFileName, modelVersion, m_CurrentModelVersion);
                            // The error code is chosen by category. A non-server category gets
                            // OpenServerModelNotCompatible and a server category gets
                            // OpenModelNotCompatible.
                            errorCode = (category != QuadriModelCategory.Server) ? (uint)ErrorCode.OpenServerModelNotCompatible : (uint)ErrorCode.OpenModelNotCompatible;
                            isIncompatible = true;
                        }
                    }
                    else
                    {
                        // Minor versions are compared in groups of ten. With current 6.20, model
                        // 6.15 (group 1) is rejected as too old, while model 6.25 cannot reach
                        // this point because it is newer.
                        if ((m_CurrentModelVersion.Major != modelVersion.Major) || (modelVersion.Minor / 10 < m_CurrentModelVersion.Minor / 10))
                        {
                            message = string.Format("Not able to open Quadri Model '{0}' because it is made with an " +
                                                    "earlier version of NovapointDCM (model version {1} vs {2}). The model should be upgraded.",
                                                    quadriModelFileName, modelVersion, m_CurrentModelVersion);
                            errorCode = (uint)ErrorCode.ModelVersionIsTooOld;
                            isIncompatible = true;
                        }
                    }

                    if (isIncompatible)
                    {
                        quadriModelVersionException = new QuadriModelException(errorCode, message);
                        quadriModelVersionException.Data.Add("CurrentVersion", m_CurrentModelVersion.ToString());
                        quadriModelVersionException.Data.Add("ModelVersion", modelVersion.ToString());
                        throw quadriModelVersionException;
                    }
                }
            }
            finally
            {
                if (null != modelInfo)
                {
                    modelInfo.Dispose();
                    modelInfo = null;
                }
            }
        }


        /// <summary>
        /// Helper method to create the QuadriModel from an existing file or GDD.
        /// Parameters of opening methodology.
        /// </summary>
        /// <param name="modelFileName">Name of the model file.</param>
        /// <param name="openMethod">The open method.</param>
        /// <param name="gddOnly">if set to <c>true</c> [GDD only].</param>
        /// <returns>QuadriModel</returns>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="FileNotFoundException"/>
        /// <exception cref="InvalidOperationException"/>
        /// <exception cref="ArgumentException"/>
        private static QuadriModel InternalOpen(string modelFileName, OpenMethod openMethod, bool gddOnly)
        {
            QuadriModel.Info modelInfo = null;

            if ((string)null == modelFileName)
            {
                throw new ArgumentNullException("modelFileName");
            }
            else if (!File.Exists(modelFileName))
            {
                throw new FileNotFoundException(string.Format("File '{0}' doesn't exist", modelFileName));
            }

            // An active transaction control file means an earlier save did not finish, so opening
            // is refused before any file is read.
            TransactionControlFile tcf = global::Module1.CreateTransactionControl(modelFileName);
            if (tcf.IsActive)
            {
                m_Log.WarnFormat("Status text from TransationCtrl file:\n{0}", tcf.GetStatusText());
                throw new QuadriModelException((uint)ErrorCode.InvalidModelMissingSvaeData, "The model is not valid due to an incomplete save operation");
            }

            // GdProject file name
            string gdFileName = modelFileName;

            // ModelInfo file name
            string infoFileName = modelFileName;

            if (gddOnly)
            {
                // When opening from a GDD, a .QuadriModel file must not exist yet, because a new
                // info file is created beside the GDD unless the open is read-only.
                infoFileName = Path.ChangeExtension(modelFileName, QuadriModel.FileExtension);
                if (File.Exists(infoFileName))
                {
                    throw new InvalidOperationException("Can not create QuadriModel from GDD file when QuadriModel file exists");
                }
            }
            else
            {
                gdFileName = Path.ChangeExtension(modelFileName, QuadriModel.GddFileExtension);
            }

            string modelFileWithoutFolder = Path.GetFileName(modelFileName);

            Stopwatch openInfoTime = Stopwatch.StartNew();

            // The category comes only from the presence of the .Server.xml file; the category
            // stored in the info file is overridden (see Info.CreateFromFile).
            QuadriModelCategory category = (IsFromServer(modelFileName)) ? (QuadriModelCategory.Server) : (QuadriModelCategory.Local);
            bool isReadOnly = (openMethod == OpenMethod.ReadOnly) || (openMethod == OpenMethod.ReadOnlyFlagsForced);
            FileAccess access = GetFileAccessFromCategory(category, isReadOnly);

            if (gddOnly)
            {
                // A read-only GDD open creates no info file on disk, so the model gets a
                // non-persistent info with a new id.
                if (openMethod == OpenMethod.ReadOnly)
                {
                    modelInfo = QuadriModel.Info.CreateNonPersistent(Path.GetFileNameWithoutExtension(modelFileName), ConfigurationParams.ApplicationVersion, m_CurrentModelVersion);
                }
                else
                {
                    modelInfo = QuadriModel.Info.CreateNew(infoFileName, category, ConfigurationParams.ApplicationVersion, m_CurrentModelVersion);
                }
            }
            else
            {
                VerifyModelVersion(modelFileName, category);
                // The pre-validation callback runs only for server models, and only after the
                // version check. A false result aborts the open before the info file is kept open.
                if ((category == QuadriModelCategory.Server) && (null != QuadriModel.ModelPreValidationCallback) && (false == QuadriModel.ModelPreValidationCallback(infoFileName)))
                {
                    throw new ModelPreValidationExcetion(infoFileName);
                }

                modelInfo = QuadriModel.Info.CreateFromFile(modelFileName, access, category);
            }

            // The task tree is loaded on a worker thread while the project opens on this thread.
            // The helper's Result must not be read before Wait below.
            TaskLoaderHelper taskLoderHelper = new TaskLoaderHelper(infoFileName, access);
            Task loaderTask = new Task(new Action(taskLoderHelper.Execute));
            loaderTask.Start();

            QuadriProject project = null;
            try
            {
                bool doPurge = false;
                // A purge is considered only for read/write, non-GDD opens, because it rewrites
                // the database.
                if (!gddOnly && (access == FileAccess.ReadWrite))
                {
                    doPurge = IsPurgeNeeded(gdFileName, modelInfo.LastPurgeFileSize);
                }

                string featCatFileName;
                if (string.IsNullOrEmpty(modelInfo.FeatureCatalogueFileName))
                {
                    featCatFileName = null;
                }
                else
                {
                    featCatFileName = Path.Combine(Path.GetDirectoryName(modelFileName), modelInfo.FeatureCatalogueFileName);
                }

                if (access == FileAccess.Read)
                {
                    project = QuadriProject.OpenAsReadOnlyPersistent(Path.ChangeExtension(modelFileName, null), null, TypeRegistryNeededHelper(category), featCatFileName, modelInfo);
                }
                else
                {
                    project = QuadriProject.OpenPersistent(Path.ChangeExtension(modelFileName, null), null, doPurge, TypeRegistryNeededHelper(category), featCatFileName, modelInfo);
                }
                m_Log.DebugFormat("Project created for model '{0}' [{1}]", modelFileWithoutFolder, access);

                FeatureCatalogueInfo featCatInfo = project.FeatureCatalogue;
                modelInfo.SetFeatureCatalogue(featCatInfo.Standard, featCatInfo.Ver);

                // The purge size and date are saved straight away, so the next open measures
                // growth from the purged size.
                if (doPurge)
                {
                    modelInfo.UpdateLastPurgeFileSize(gdFileName);
                    modelInfo.Save();
                }

                project.RunDefaultQueries();

                Stopwatch waitTimeWatch = Stopwatch.StartNew();

                // Wait rethrows a loader failure as an AggregateException. The catch below then
                // disposes the project and the info.
                loaderTask.Wait();

                m_Log.DebugFormat("Waited in {0}ms for the task loading to finish.", waitTimeWatch.ElapsedMilliseconds);
            }
            catch (Exception)
            {
                if (null != project)
                {
                    ((IDisposable)project).Dispose();
                    project = null;
                }

                if (null != modelInfo)
                {
                    modelInfo.Dispose();
                    modelInfo = null;
                }

                throw;
            }


            QuadriTaskTree taskTree = taskLoderHelper.Result;

            QuadriModel model = new QuadriModel(modelInfo, taskTree, project);

            // Sub-models are loaded after the model exists because they are given the model
            // itself.
            project.LoadSubModels(model);
            // A workset knows its server from the server file beside it.
            model.LoadServerSource();

            Stopwatch stopWatch = Stopwatch.StartNew();
            // Server models recompute HasDataToShare from the database on every open, so unshared
            // changes from an earlier session are still reported.
            model.ReloadChangesToShare();

            TimeSpan elapsed = openInfoTime.Elapsed;
            m_Log.InfoFormat("QuadriModel '{0}' opened in {1}. [ReloadChangesToShare took {2}]", modelFileWithoutFolder, elapsed, stopWatch.Elapsed);

            return model;
        }

        /// <summary>
        /// Save the project (Geographical database, Network Elements, Catalogue Features) to its respective file.
        /// </summary>
        private void SaveProject()
        {
            Stopwatch saveTimer = null;

            QuadriModelException qmExc = null;

            string gddFile = Path.ChangeExtension(FileName, GddFileExtension);

            // Save project file
            try
            {
                m_Log.DebugFormat("Saving Project ['{0}']...", gddFile);

                saveTimer = Stopwatch.StartNew();
                m_QuadriProject.Save();
                m_Log.DebugFormat("Saved Project in {0} ms ['{1}']", saveTimer.ElapsedMilliseconds, gddFile);
            }
            catch (QuadriModelException ex)
            {
                qmExc = ex;
                if (qmExc.ExceptionId == (uint)ErrorCode.ErrorWhenSavingProject && File.Exists(gddFile))
                {
                    // The damaged GDD is kept as "Name_CORRUPT.GDD" for later inspection and is
                    // overwritten on each failure. Modified is set again so the data is not
                    // treated as saved.
                    string bkupFileName = string.Concat(Path.ChangeExtension(FileName, null), "_CORRUPT", Path.GetExtension(GddFileExtension));
                    File.Copy(gddFile, bkupFileName, true);
                    m_Log.InfoFormat("GDD-file copied to '{0}'", bkupFileName);
                }

                SetModified(true);
                throw;
            }
        }

        /// <summary>
        /// Save the TaskModel to its respective file.
        /// </summary>
        private void SaveTaskTree()
        {
            m_TaskTree.Save();
        }

        private void RefreshAreaOfInterestVisualization()
        {
            EnsureNotDisposed();
            TempBoundaryObject visualization = m_AreaOfInterestItem;

            // A boundary is refreshed only if one is currently shown. Its enabled state is kept,
            // and it is dropped if the new area has fewer than three points.
            if (null != visualization)
            {
                bool wasEnabled = visualization.Enabled;
                m_TemporaryObjectManager.RemoveTemporaryObject(m_AreaOfInterestItem);

                Polygon2D aoi = m_Info.AreaOfInterest;
                if ((null != aoi) && (aoi.Count >= 3))
                {
                    TempBoundaryObject temporaryObject = new TempBoundaryObject(this, aoi);
                    m_AreaOfInterestItem = temporaryObject;
                    temporaryObject.Enabled = wasEnabled;
                    m_TemporaryObjectManager.AddTemporaryObject(m_AreaOfInterestItem);
                }
            }
        }


        /// <summary>
        /// Returns the path of the parent folder of the task with the given id, or an empty string if no such task exists.
        /// </summary>
        /// <param name="guid">Uniqe task identifier.</param>
        private string GetExistingTaskParentPath(Guid guid)
        {
            QuadriTaskDefinition srcTaskDef = TaskRoot.TaskIndex.FindTaskDefinition(guid);
            return (null != srcTaskDef)
                        ? (srcTaskDef.ParentFolder.Path)
                        : "";
        }

        /// <summary>
        /// Test for task duplication errors.
        /// </summary>
        /// <param name="srcTaskDef">Definition of the source task.</param>
        /// <returns>
        /// True when a task with the same identity already exists in this model.
        /// False when no such task exist.
        /// </returns>
        private bool IsExistingTaskByGuid(QuadriTaskDefinition srcTaskDef)
        {
            Guid guid = srcTaskDef.GUID;
            return (null != TaskRoot.TaskIndex.FindTaskDefinition(guid));
        }


        /// <summary>
        /// Read the changes we want to share to server.
        /// </summary>
        /// <returns>true if there e.g. modification that can be commited</returns>
        private bool ReloadChangesToShare()
        {
            if (QuadriModelCategory.Server == Category)
            {
                int nrModifiedOrDeleted;
                QuadriModelChanges changedElements = GetQuadriModelChanges();
                // Any new, updated or deleted feature, net element or task counts as data to
                // share.
                nrModifiedOrDeleted = changedElements.NumberOfDeletedFeatures;
                nrModifiedOrDeleted += changedElements.NumberOfDeletedNetElements;
                nrModifiedOrDeleted += changedElements.NumberOfDeletedTasks;
                nrModifiedOrDeleted += changedElements.NumberOfNewFeatures;
                nrModifiedOrDeleted += changedElements.NumberOfNewNetElements;
                nrModifiedOrDeleted += changedElements.NumberOfNewTasks;
                nrModifiedOrDeleted += changedElements.NumberOfUpdatedFeatures;
                nrModifiedOrDeleted += changedElements.NumberOfUpdatedNetElements;
                nrModifiedOrDeleted += changedElements.NumberOfUpdatedTasks;
                HasDataToShare = nrModifiedOrDeleted > 0;
                return HasDataToShare;
            }

            return false;
        }

        /// <summary>
        /// Copy information from all the sources to the destination project.
        /// No copy method is specified and default copying method will be used.
        /// </summary>
        /// <param name="sourceSubModel">Original sub model to copy from</param>
        /// <param name="destinationSubModel">Destination project to copy into</param>
        /// <returns>Set of features that were copied to the target project</returns>
        private QuadriFeatureSet CopyProject(QuadriSubModel sourceSubModel, QuadriSubModel destinationSubModel)
        {
            QuadriFeatureIdList quadriFeatureIdList = new QuadriFeatureIdList();
            QuadriNetElementIdList quadriNetElementIdList = new QuadriNetElementIdList();
            QuadriFeatureSet retSet = CopyProject(sourceSubModel, destinationSubModel, null, quadriFeatureIdList, quadriNetElementIdList);
            GC.KeepAlive(quadriFeatureIdList);
            GC.KeepAlive(quadriNetElementIdList);
            return retSet;
        }

        /// <summary>
        /// Copy information from all the sources to the destination project.
        /// </summary>
        /// <param name="sourceProject">Original project to copy from</param>
        /// <param name="destinationProject">Destination project to copy into</param>
        /// <param name="copyArgs">copying arguments.</param>
        /// <param name="featureIdsConversion">Two way mapping object for features</param>
        /// <param name="netElementIdsConversion">Two way mapping object for net_elements</param>
        /// <returns>
        /// The complete feature set of the destination project.
        /// </returns>
        private QuadriFeatureSet CopyProject(QuadriProjectBase sourceProject, QuadriProjectBase destinationProject, QuadriModelCopyArgs copyArgs, QuadriFeatureIdList featureIdsConversion, QuadriNetElementIdList netElementIdsConversion)
        {
            QuadriFeatureSet destFeatureSet = destinationProject.GetCompleteFeatureSet();
            QuadriNetElementSet destNetSet = destinationProject.GetEmptyNetElementSet();

            QuadriFeatureSet sourceFeatureSet;
            QuadriNetElementSet sourceNetSet;
            if (null != copyArgs && copyArgs.UseSelection)
            {
                sourceFeatureSet = copyArgs.SelectedQuadriFeatures;
            }
            else
            {
                sourceFeatureSet = sourceProject.GetCompleteFeatureSet();
            }

            // ConnectedOnly copies only the net elements used by the chosen features; otherwise
            // every net element of the source is copied.
            if (null != copyArgs && QuadriModelCopyArgs.CopyNetworkElementMethod.ConnectedOnly == copyArgs.NetworkElementCopyMethod)
            {
                sourceNetSet = sourceFeatureSet.GetAllConnectedNetElements();
            }
            else
            {
                sourceNetSet = sourceProject.GetCompleteNetElementSet();
            }

            destNetSet.CopyFrom(sourceNetSet, netElementIdsConversion);

            CopyFeatures(sourceFeatureSet, destFeatureSet, featureIdsConversion, netElementIdsConversion, copyArgs);

            // The sets and mappings are kept alive until CopyFeatures returns, because their
            // native data is in use until then.
            GC.KeepAlive(destNetSet);
            GC.KeepAlive(sourceNetSet);
            GC.KeepAlive(sourceFeatureSet);
            GC.KeepAlive(netElementIdsConversion);

            return destFeatureSet;
        }

        /// <summary>
        /// Set the mother features of the copied sub models in this model.
        /// </summary>
        /// <param name="sourceModel">Original task model to copy from</param>
        private void CopySubModelsMotherFeatures(QuadriModel sourceModel)
        {
            foreach (QuadriSubModel source in sourceModel.Project.GetAllSubModels())
            {
                if (null != source.MotherFeature)
                {
                    int motherFeatureId = source.MotherFeature.FeatureId;
                    QuadriSubModel destinationSubModel = Project.SubModelManager.GetSubModel(source.GUID);

                    QuadriFeatureItem item = Project.GetFeatureItemFromId(motherFeatureId);
                    if (null == item)
                    {
                        // The whole copy fails if a mother feature was not copied, so sub-models
                        // are never left without their parent.
                        throw new InvalidOperationException("Cannot copy sub model contents because mother feature does not exist in destination model");
                    }

                    destinationSubModel.MotherFeature = item;
                }
            }
        }

        /// <summary>
        /// Removes the selected tasks from the composite tasks that has been added.
        /// </summary>
        /// <param name="folder">The folder.</param>
        private void RemoveSelectedTasksInCompositeSelection(ITaskFolder folder, QuadriModelCopyArgs copyArgs)
        {
            if (null != copyArgs.SelectedTaskIds)
            {
                List<int> tasksToBeRemoved = new List<int>();

                foreach (int selectedTask in copyArgs.SelectedTaskIds)
                {
                    if (null == folder.TaskIndex)
                    {
                        continue;
                    }

                    QuadriCompositeTaskDefinition taskDef = folder.TaskIndex.FindTaskDefinition(selectedTask) as QuadriCompositeTaskDefinition;
                    if (null == taskDef)
                    {
                        continue;
                    }

                    IEnumerable<ITaskType> subTaskTypes = taskDef.SubTaskTypes;
                    GetSelectedTasksInCompositeSelection(subTaskTypes, copyArgs, tasksToBeRemoved);
                }

                // Removal is done after the scan so that the selection is not changed while it is
                // being iterated.
                foreach (int taskId in tasksToBeRemoved)
                {
                    copyArgs.SelectedTaskIds.Remove(taskId);
                }

                tasksToBeRemoved.Clear();
            }
        }

        /// <summary>
        /// Gets the selected tasks in composite folders that needs to be removed.
        /// </summary>
        /// <param name="subTaskTypes">The sub task types.</param>
        /// <param name="copyArgs">The copy arguments.</param>
        /// <param name="taskIds">The task ids.</param>
        private void GetSelectedTasksInCompositeSelection(IEnumerable<ITaskType> subTaskTypes, QuadriModelCopyArgs copyArgs, List<int> taskIds)
        {
            foreach (QuadriTaskType taskType in subTaskTypes)
            {
                //Only remove task in compositetask that are directly selected.
                if (copyArgs.SelectedTaskIds.Contains(taskType.TaskTypeID))
                {
                    taskIds.Add(taskType.TaskTypeID);
                }
                ITaskFolder folder = taskType as ITaskFolder;
                if (null == folder)
                {
                    continue;
                }

                GetSelectedTasksInCompositeSelection(folder.SubTaskTypes, copyArgs, taskIds);
            }
        }

        /// <summary>
        /// Removes the tasks not selected
        /// </summary>
        private void RemoveTasksNotSelected(QuadriModelCopyArgs copyArgs)
        {
            //Remove the tasks that the user has not selected in diff model and conflicting tasks
            if (null != copyArgs.TasksToBeRemoved)
            {
                foreach (Guid guidToRemove in copyArgs.TasksToBeRemoved)
                {
                    if (null == TaskRoot.TaskIndex)
                    {
                        continue;
                    }

                    QuadriTaskDefinition taskToRemove = TaskRoot.TaskIndex.FindTaskDefinition(guidToRemove);
                    if (null == taskToRemove)
                    {
                        continue;
                    }

                    taskToRemove.Delete();
                }
            }
        }

        /// <summary>
        /// The features of the model that are in the result of no task definition.
        /// </summary>
        public IEnumerable<QuadriFeatureItem> FindFeaturesWithoutTasks()
        {
            HashSet<int> featuresInTasks = new HashSet<int>();
            TaskRoot.ForEachTaskDefinition(definition =>
            {
                if (definition.HasSpecificResult && null != definition.LastExecution.ResultQuery)
                {
                    featuresInTasks.UnionWith(Project.GetFeatures(definition.LastExecution.ResultQuery, true).GetFeaturesIdList());
                }
            });
            List<QuadriFeatureItem> featuresWithoutTasks = new List<QuadriFeatureItem>();
            foreach (QuadriFeatureItem feature in Project.GetCompleteFeatureSet())
            {
                if (!featuresInTasks.Contains(feature.FeatureId))
                {
                    featuresWithoutTasks.Add(feature);
                }
            }
            return featuresWithoutTasks;
        }

        /// <summary>
        /// Gets a value indicating whether this instance has NVDB file.
        /// False if the model has benn disposed.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance has NVDB file; otherwise, <c>false</c>.
        /// </returns>
        private bool HasNVDBFile()
        {
            if (m_Disposed || string.IsNullOrEmpty(FileName))
            {
                return false;
            }

            // The file checked is the model file name with a .nvdb extension.
            return File.Exists(Path.ChangeExtension(FileName, ".nvdb"));
        }

        private void RefreshTemporaryServerObjects()
        {
            DeletedFeaturesTempObject oldDelFeatObject = m_DeletedFeaturesTempObject;
            if (null != oldDelFeatObject)
            {
                m_TemporaryObjectManager.RemoveTemporaryObject(oldDelFeatObject);
                oldDelFeatObject.Dispose();
            }

            // A new deleted-features marker always replaces the old one. A server boundary is
            // added only for server models.
            DeletedFeaturesTempObject delFeatObject = new DeletedFeaturesTempObject(this);
            m_DeletedFeaturesTempObject = delFeatObject;
            m_TemporaryObjectManager.AddTemporaryObject(delFeatObject);

            if (m_Info.Category == QuadriModelCategory.Server)
            {
                TempBoundaryObject oldServerBoundary = m_TempServerBoundaryItem;
                if (null != oldServerBoundary)
                {
                    m_TemporaryObjectManager.RemoveTemporaryObject(oldServerBoundary);
                }

                TempBoundaryObject serverBoundary = SetupServerBoundaryItem();
                m_TempServerBoundaryItem = serverBoundary;
                m_TemporaryObjectManager.AddTemporaryObject(serverBoundary);
            }
        }

        /// <summary>
        /// Releases the resources of the model.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources.</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    // The base is disposed even if releasing the project, info or task tree
                    // throws.
                    base.Dispose();
                }
            }
        }

        /// <summary>
        /// Disposes the model.
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// An exception which is triggered as a modelPrevalidation has failed.
        /// </summary>
        public partial class ModelPreValidationExcetion : Exception
        {
            private string m_ModelFileName;

            /// <summary>
            /// The file name
            /// </summary>
            public string ModelFileName
            {
                get { return m_ModelFileName; }
            }
        }

        /// <summary>
        /// An exception which is triggered as a double parent problem occurs.
        /// </summary>
        public class ModelDoubleParentException : Exception
        {
            private string m_ModelFileName;

            /// <summary>
            /// Made for a task type found under a second parent in the model's task index.
            /// </summary>
            /// <param name="modelFileName">The model (empty when the task type belongs to none)</param>
            /// <param name="firstPath">Path of the task type already in the index</param>
            /// <param name="secondPath">Path of the task type added with the same id or guid</param>
            public ModelDoubleParentException(string modelFileName, string firstPath, string secondPath)
                : base(string.Format("The task '{0}' of the model '{1}' has the same id as the task '{2}'", secondPath, modelFileName, firstPath))
            {
                m_ModelFileName = modelFileName;
            }

            /// <summary>
            /// The file name
            /// </summary>
            public string ModelFileName
            {
                get { return m_ModelFileName; }
            }
        }

        #region Additional classes and enums used by the QuadriModel class

        /// <summary>
        /// Provides data for the event <see cref="QuadriModel.TaskModelChanged"/>.
        /// </summary>
        public class TaskModelChangedEventArgs : EventArgs
        {
            private ReadOnlyCollection<int> m_IdsOfModifiedTaskTypes;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="TaskModelChangedEventArgs"/> class.
            /// </summary>
            /// <param name="idsOfModifiedTaskTypes">The IDs of the modified task types (may be null if unknown).</param>
            public TaskModelChangedEventArgs(IEnumerable<int> idsOfModifiedTaskTypes)
            {
                List<int> temp;
                if (null != idsOfModifiedTaskTypes)
                {
                    // The ids are copied, so later clearing of the model's set does not change the
                    // event data.
                    temp = idsOfModifiedTaskTypes.ToList();
                }
                else
                {
                    temp = new List<int>(0);
                }
                

                m_IdsOfModifiedTaskTypes = new ReadOnlyCollection<int>(temp);
            }

            /// <summary>
            /// Gets the IDs of the modified task types (may be an empty list).
            /// </summary>
            /// <value>The IDs of the modified task types.</value>
            public ReadOnlyCollection<int> IdsOfModifiedTaskTypes
            {
                get { return m_IdsOfModifiedTaskTypes; }
            }
        }
        #endregion

        #region Open Method

        /// <summary>
        /// Type of opening mode
        /// </summary>
        private enum OpenMethod
        {
            /// <summary>
            /// Open model with the access given by its category and the default access.
            /// </summary>
            Normal,

            /// <summary>
            /// Open model as read only.
            /// </summary>
            ReadOnly,

            /// <summary>
            /// Open model as read only with saves of flags on features, netelements and tasks disabled.
            /// </summary>
            ReadOnlyFlagsForced
        };

        #endregion

        #region Info nested class

        /// <summary>
        /// This class contains the needed information about the QuadriModel.
        /// </summary>
        public class Info : QuadriBase, IQuadriProjectConfiguration
        {
            /// <summary>
            /// The initial format version.
            /// </summary>
            private static Version m_FormatVersion20 = new Version(2, 0);

            /// <summary>
            /// The version of the QuadriModel store format in 3.X.
            /// </summary>
            private static Version m_FormatVersion30 = new Version(3, 0);

            /// <summary>
            /// The version of the QuadriModel store format in 4.0.
            /// </summary>
            private static Version m_FormatVersion40 = new Version(4, 0);

            /// <summary>
            /// The version of the QuadriModel store format in 4.1.
            /// </summary>
            private static Version m_FormatVersion41 = new Version(4, 1);

            /// <summary>
            /// Current format version.
            /// </summary>
            private static Version m_CurrentFormatVersion = m_FormatVersion40;

            /// <summary>
            /// Last known format version.
            /// </summary>
            private static Version m_LastKnownFormatVersion = m_FormatVersion41;

            /// <summary>
            /// Lowest format version that is written to the info file.
            /// </summary>
            private static Version m_MinFormatVersionToStore = m_FormatVersion40;

            /// <summary>
            /// Version of NovapointDCM assumed for models in format version 2.0.
            /// </summary>
            private static Version m_NovapointVersion1900 = new Version(19, 0);

            /// <summary>
            /// Version of QuadriModel in 4.0.X version.
            /// </summary>
            private static Version m_ModelVersion400 = new Version(4, 0);

            private string m_Name;
            private string m_FileName;
            private Guid m_ModelId;
            private QuadriModelCategory m_Category;
            private string m_FeatureCatalogueStandard;
            private Version m_FeatureCatalogueVersion;
            private string m_FeatureCatalogueFileName;
            private Version m_NovapointVersion;
            private Version m_FormatVersion;
            private Version m_ModelVersion;
            private string m_InternalStreamVersion;
            private Polygon2D m_AreaOfInterest;
            private long m_LastPurgeFileSize;
            private DateTime m_LastPurgeDate;
            private HashSet<int> m_RefLinkPartAttributeTypeIds;
            private FileStream m_FileStream;
            private FileAccess m_FileAccess;
            private bool m_Initialized;
            private bool m_IOProblems;

            /// <summary>
            /// The name of the QuadriModel (Same as the name of the ModelInfo)
            /// </summary>
            public string Name
            {
                get { return m_Name; }
            }

            /// <summary>
            /// The file name of the QuadriModel
            /// null if not from file
            /// </summary>
            public string FileName
            {
                get { return m_FileName; }
            }

            /// <summary>
            /// Model id of the QuadriModel
            /// </summary>
            public Guid ModelId
            {
                get { return m_ModelId; }
            }

            /// <summary>
            /// Size of the file just after the last purge.
            /// If optimization / purge of geodatabase have not been made the value zero.
            /// </summary>
            public long LastPurgeFileSize
            {
                get { return m_LastPurgeFileSize; }
            }

            /// <summary>
            /// Time and date for the last optimization / purge of the geodatabase.
            /// </summary>
            public DateTime LastPurgeDate
            {
                get { return m_LastPurgeDate; }
            }

            /// <summary>
            /// The category of the QuadriModel.
            /// </summary>
            public QuadriModelCategory Category
            {
                get { return m_Category; }
            }

            /// <summary>
            /// The database feature catalogue standard used with this model.
            /// </summary>
            public string FeatureCatalogueStandard
            {
                get { return m_FeatureCatalogueStandard; }
            }

            /// <summary>
            /// The database feature catalogue version used by this model.
            /// </summary>
            public Version FeatureCatalogueVersion
            {
                get { return m_FeatureCatalogueVersion; }
            }

            /// <summary>
            /// The database feature catalogue file used by this model, may be null for older models
            /// </summary>
            public string FeatureCatalogueFileName
            {
                get { return m_FeatureCatalogueFileName; }
            }

            /// <summary>
            /// The version of NovapointDCM that saved this model.
            /// </summary>
            public Version NovapointVersion
            {
                get { return m_NovapointVersion; }
            }

            /// <summary>
            /// The version of the .QuadriModel file.
            /// </summary>
            public Version FormatVersion
            {
                get { return m_FormatVersion; }
            }

            /// <summary>
            /// The version of the QuadriModel content included in format.
            /// </summary>
            public Version ModelVersion
            {
                get { return m_ModelVersion; }
            }

            /// <summary>
            /// The internal stream version stored with the model (e.g. 1.107).
            /// </summary>
            public string InternalStreamVersion
            {
                get { return m_InternalStreamVersion; }
                set
                {
                    if (value != m_InternalStreamVersion)
                    {
                        m_InternalStreamVersion = value;
                        // Info objects attached to a model forward changes, so the model becomes
                        // Modified and is saved with them.
                        if (null != m_Model)
                        {
                            m_Model.NotifyModelInfoChanged();
                        }
                    }
                }
            }

            /// <summary>
            /// Get the polygon for the Area of Interest.
            /// </summary>
            public Polygon2D AreaOfInterest
            {
                get
                {
                    return m_AreaOfInterest;
                }
                set
                {
                    m_AreaOfInterest = value;
                    if (null != m_Model)
                    {
                        // The drawn boundary is rebuilt so that it follows the new polygon.
                        m_Model.RefreshAreaOfInterestVisualization();
                        m_Model.NotifyModelInfoChanged();
                    }
                }
            }

            /// <summary>
            /// Gets the access level of the QuadriModel info file.
            /// </summary>
            public FileAccess FileAccess
            {
                get { return m_FileAccess; }
                set { m_FileAccess = value; }
            }

            /// <summary>
            /// The HashSet of <see cref="RefLinkPartAttributeTypeIds"/>.
            /// </summary>
            public virtual HashSet<int> RefLinkPartAttributeTypeIds
            {
                get { return m_RefLinkPartAttributeTypeIds; }
            }

            /// <summary>
            /// Releases the file stream of the model info.
            /// </summary>
            /// <remarks>
            /// <c>Note:</c> This does not call Save().
            /// </remarks>
            private void ReleaseResources()
            {
                if (!IsDisposed())
                {
                    FileStream locFileStream = m_FileStream;
                    if (null != locFileStream)
                    {
                        locFileStream.Close();
                        m_FileStream = null;
                    }
                }
            }

            /// <summary>
            /// Saves the QuadriModel Info.
            /// </summary>
            public void Save()
            {
                EnsureNotDisposed();

                if (!m_Initialized)
                {
                    throw new InvalidOperationException("Can't save QuadriModel file. Quadri Model Info is not initialized");
                }

                // A missing stream is acceptable only after an IO failure, where the file is
                // recreated instead.
                if ((null == m_FileStream) && (false == m_IOProblems))
                {
                    throw new InvalidOperationException("Can't save QuadriModel file. " +
                                                        "No file stream available");
                }

                m_Log.DebugFormat("Saving QuadriModel file '{0}'", m_FileName);
                if (m_IOProblems)
                {
                    // Recreating truncates the file and takes an exclusive write lock again,
                    // keeping the read-share of the original open.
                    m_FileStream = new FileStream(m_FileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
                    m_IOProblems = false;
                }
                else
                {
                    //setting file size to 0 to support writing to existing smaller file.
                    try
                    {
                        // Truncating first keeps leftover bytes from a longer earlier version out
                        // of a shorter new content.
                        m_FileStream.SetLength(0);
                    }
                    catch (Exception ex)
                    {
                        m_Log.Error(string.Format("Unable to access QuadriModel file '{0}'. File will be reopened.", m_FileName), ex);

                        // Make sure the file is closed
                        if (null != m_FileStream)
                        {
                            m_FileStream.Dispose();
                        }
                        m_FileStream = null;

                        m_IOProblems = true;

                        // Save is called once more with m_IOProblems set, so the next attempt
                        // recreates the file instead of retrying the truncate.
                        Save();

                        return;
                    }
                }

                XmlWriterSettings writerSettings = new XmlWriterSettings();
                writerSettings.Indent = true;
                // A fragment writer emits no XML declaration.
                writerSettings.ConformanceLevel = ConformanceLevel.Fragment;

                XmlWriter writer = XmlWriter.Create(m_FileStream, writerSettings);
                WriteToXml(writer);
                writer.Close();
                // The stream stays open after writing, which keeps the file locked against other
                // writers until Dispose.
                m_FileStream.Flush();
                m_Log.InfoFormat("QuadriModel file '{0}' saved", m_FileName);
            }

            /// <summary>
            /// Write meta data to xml writer element.
            /// </summary>
            /// <param name="xmlWriter">The xml writer.</param>
            /// <param name="basePath">The base path.</param>
            public void WriteMetaToXml(XmlWriter xmlWriter, string basePath)
            {
                if (null == xmlWriter)
                {
                    throw new ArgumentNullException("xmlWriter");
                }

                EnsureNotDisposed();

                if (Category != QuadriModelCategory.Temporary)
                {
                    xmlWriter.WriteStartElement("QuadriModel");

                    xmlWriter.WriteAttributeString(ATTR_MODEL_ID, ModelId.ToString("B"));
                    xmlWriter.WriteAttributeString(ATTR_NAME, this.Name);

                    // Make the file name relative to the base path
                    string fileName = FileName;
                    // Paths under the base path are written relative to it, with the leading
                    // separator removed. For example, base "C:\P" and file "C:\P\a\m.QuadriModel"
                    // give "a\m.QuadriModel".
                    if ((null != basePath) && (fileName.StartsWith(basePath, StringComparison.OrdinalIgnoreCase)))
                    {
                        fileName = fileName.Substring(basePath.Length);
                        fileName = fileName.TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                    }

                    xmlWriter.WriteAttributeString(ATTR_FILENAME, fileName);

                    xmlWriter.WriteEndElement();
                }
            }

            /// <summary>
            /// Creates the QuadriModel info from an existing file with the given category.
            /// </summary>
            /// <returns>A QuadriModel Info object</returns>
            public static QuadriModel.Info CreateFromFile(string fileName, FileAccess access, QuadriModelCategory category)
            {
                if ((string)null != fileName)
                {
                    QuadriModel.Info modelInfo = new Info(fileName, access);
                    modelInfo.InitFromFile();

                    // The given category overrides the one in the file
                    modelInfo.m_Category = category;

                    return modelInfo;
                }
                else
                {
                    throw new ArgumentNullException("fileName");
                }
            }

            /// <summary>
            /// Creates the QuadriModel info from an existing file.
            /// </summary>
            /// <param name="fileName">The name of the file.</param>
            /// <param name="access">The access method.</param>
            /// <returns>A QuadriModel Info object</returns>
            public static QuadriModel.Info CreateFromFile(string fileName, FileAccess access)
            {
                if ((string)null != fileName)
                {
                    QuadriModel.Info modelInfo = new Info(fileName, access);
                    modelInfo.InitFromFile();

                    // This overload does not override the category, and it fills in the
                    // application version for 2.0 files.
                    if (modelInfo.FormatVersion == m_FormatVersion20)
                    {
                        // Version 2.0 doesn't have a NovapointVersion
                        modelInfo.m_NovapointVersion = m_NovapointVersion1900;
                    }

                    return modelInfo;
                }
                else
                {
                    throw new ArgumentNullException("fileName");
                }
            }

            /// <summary>
            /// Create a new QuadriModel Info file and write it to disk.
            /// </summary>
            /// <param name="fileName">The file name.</param>
            /// <param name="category">The category.</param>
            /// <param name="novapointVersion">Version of the novapoint.</param>
            /// <param name="modelVersion">Version of the model.</param>
            /// <returns>A new QuadriModel Info object</returns>
            public static QuadriModel.Info CreateNew(string fileName, QuadriModelCategory category, Version novapointVersion, Version modelVersion)
            {
                if ((string)null != fileName)
                {
                    QuadriModel.Info modelInfo = new Info(fileName, FileAccess.ReadWrite);
                    modelInfo.InitNew(true, Path.GetFileNameWithoutExtension(fileName));

                    Guid newModelId = Guid.NewGuid();
                    modelInfo.m_ModelId = newModelId;
                    modelInfo.m_Category = category;
                    modelInfo.m_NovapointVersion = novapointVersion;
                    modelInfo.m_ModelVersion = modelVersion;
                    modelInfo.Save();

                    return modelInfo;
                }
                else
                {
                    throw new ArgumentNullException("fileName");
                }
            }

            /// <summary>
            /// Create a non persistent QuadriModel Info.
            /// </summary>
            /// <param name="name">The name.</param>
            /// <param name="novapointVersion">Version of the novapoint.</param>
            /// <param name="modelVersion">Version of the model.</param>
            /// <returns>NonPersistent QuadriModelInfo object</returns>
            public static QuadriModel.Info CreateNonPersistent(string name, Version novapointVersion, Version modelVersion)
            {
                QuadriModel.Info modelInfo = new Info(null, FileAccess.ReadWrite);

                Guid newModelId = Guid.NewGuid();

                // An empty name falls back to the new model id as text.
                if (string.IsNullOrEmpty(name))
                {
                    name = newModelId.ToString();
                }

                modelInfo.InitNew(false, name);
                modelInfo.m_ModelId = newModelId;
                modelInfo.m_Category = QuadriModelCategory.Temporary;
                modelInfo.m_NovapointVersion = novapointVersion;
                modelInfo.m_ModelVersion = modelVersion;

                return modelInfo;
            }

            /// <summary>
            /// The version of the project streams the model engine of this build writes.
            /// </summary>
            public static string GetCompiledInternalStreamVersion()
            {
                return nvdb.ProjectData.StreamVersion;
            }

            /// <summary>
            /// Gets the internal stream version from file.
            /// </summary>
            /// <param name="fileName">Name of the file.</param>
            /// <returns>Version as string</returns>
            public static string GetInternalStreamVersionFromFile(string fileName)
            {
                using (QuadriModel.Info info = CreateFromFile(fileName, FileAccess.Read))
                {
                    string value = info.InternalStreamVersion;
                    return value;
                }
            }

            /// <summary>
            /// Sets the internal stream version in file.
            /// </summary>
            /// <param name="fileName">Name of the file.</param>
            /// <param name="value">The value string.</param>
            public static void SetInternalStreamVersionInFile(string fileName, string value)
            {
                using (QuadriModel.Info info = CreateFromFile(fileName, FileAccess.ReadWrite))
                {
                    info.InternalStreamVersion = value;
                    info.Save();
                }
            }

            /// <summary>
            /// Upgrade the data stored in the info file.
            /// </summary>
            /// <param name="newModelVersion">New model version.</param>
            /// <param name="newNovapointVersion">New novapoint version.</param>
            /// <param name="newFeatureCatalogueVersion">New feature catalogue version. Value of null will keep the old feature catalogue version.</param>
            public void Upgrade(Version newModelVersion, Version newNovapointVersion, Version newFeatureCatalogueVersion)
            {
                if ((Version)null == newModelVersion)
                {
                    throw new ArgumentNullException("newModelVersion");
                }
                else if ((Version)null == newNovapointVersion)
                {
                    throw new ArgumentNullException("newNovapointVersion");
                }
                else
                {
                    m_ModelVersion = newModelVersion;
                    m_FormatVersion = m_CurrentFormatVersion;
                    if ((Version)null != newFeatureCatalogueVersion)
                    {
                        m_FeatureCatalogueVersion = newFeatureCatalogueVersion;
                    }

                    m_NovapointVersion = newNovapointVersion;
                }
            }

            /// <summary>
            /// Returns a string containing name, Id and model version of the ModelInfo.
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0} [ModelId:{1}, Model Version:{2}]", m_Name, m_ModelId, m_ModelVersion);
            }

            /// <summary>
            /// Reads the area of interest from xml.
            /// The value is &quot;null&quot; if the XML do not contain the area information.
            /// </summary>
            /// <param name="aoiElement">The XML node containing the AreaOfInterest.</param>
            /// <param name="referenceName">Name of the model - used for logging only.</param>
            /// <returns>
            /// The area.
            /// </returns>
            public static Polygon2D ReadAreaOfInterest(XmlElement aoiElement, string referenceName)
            {
                if (null == aoiElement)
                {
                    return null;
                }

                Polygon2D area = new Polygon2D();

                foreach (XmlElement vertextElement in aoiElement.SelectNodes(string.Concat("child::", "Vertex")).Cast<XmlElement>())
                {
                    // Coordinates use invariant culture to match WriteAreaOfInterest.
                    double x = double.Parse(vertextElement.GetAttribute("x"), CultureInfo.InvariantCulture.NumberFormat);
                    double y = double.Parse(vertextElement.GetAttribute("y"), CultureInfo.InvariantCulture.NumberFormat);
                    Point2D vertex = new Point2D(x, y);

                    area.Add(vertex);
                }

                // A polygon with zero area, including one with fewer than three vertices, is
                // treated as no area of interest.
                if (0.0 == area.GetArea())
                {
                    m_Log.ErrorFormat("Invalid Area Of Interest in '{0}'\n{1}", referenceName, aoiElement.OuterXml);
                    return null;
                }
                else
                {
                    return area;
                }
            }

            /// <summary>
            /// Writes the area of interest to xml.
            /// </summary>
            /// <param name="aoi">The aoi.</param>
            /// <param name="xmlWriter">The xml writer.</param>
            public static void WriteAreaOfInterest(Polygon2D aoi, XmlWriter xmlWriter)
            {
                if (null == aoi)
                {
                    throw new ArgumentNullException("aoi");
                }

                if (null == xmlWriter)
                {
                    throw new ArgumentNullException("xmlWriter");
                }

                xmlWriter.WriteStartElement("AreaOfInterest");

                foreach (Point2D vertex in aoi)
                {
                    xmlWriter.WriteStartElement("Vertex");
                    xmlWriter.WriteAttributeString("x", vertex.X.ToString(CultureInfo.InvariantCulture));
                    xmlWriter.WriteAttributeString("y", vertex.Y.ToString(CultureInfo.InvariantCulture));
                    xmlWriter.WriteEndElement();
                }

                xmlWriter.WriteEndElement();
            }
            /// <summary>
            /// Sets the feature catalog reference with fileName
            /// </summary>
            /// <param name="standard">Feature catalogue standard.</param>
            /// <param name="version">Feature catalogue version.</param>
            /// <param name="fileName">Feature catalogue filename, may be null.</param>
            internal void SetFeatureCatalogue(string standard, Version version, string fileName)
            {
                SetFeatureCatalogue(standard, version);
                m_FeatureCatalogueFileName = fileName;
            }
            /// <summary>
            /// Sets the feature catalogue.
            /// </summary>
            /// <param name="standard">Feature catalogue standard.</param>
            /// <param name="version">Feature catalogue version.</param>
            internal void SetFeatureCatalogue(string standard, Version version)
            {
                if ((string)null == standard)
                {
                    throw new ArgumentNullException("standard");
                }
                else if ((Version)null == version)
                {
                    throw new ArgumentNullException("version");
                }
                else
                {
                    m_FeatureCatalogueStandard = standard;
                    m_FeatureCatalogueVersion = version;
                }
            }

            /// <summary>
            /// Update the file size value for last purge with the value in the described file.
            /// Set LpDateTime.
            /// </summary>
            /// <param name="fileName">Full path of the file to reflect last purge size.</param>
            internal void UpdateLastPurgeFileSize(string fileName)
            {
                FileInfo fi = new FileInfo(fileName);
                m_LastPurgeFileSize = fi.Length;
                DateTime now = DateTime.UtcNow;
                m_LastPurgeDate = now;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="Info"/> class.
            /// </summary>
            /// <param name="fileName">Name of the file.</param>
            /// <param name="access">The access method.</param>
            private Info(string fileName, FileAccess access)
                : base(null, null)
            {
                m_FileName = fileName;
                m_FeatureCatalogueStandard = null;
                m_FeatureCatalogueVersion = null;
                m_FeatureCatalogueFileName = null;
                m_NovapointVersion = null;
                m_FormatVersion = null;
                m_LastPurgeFileSize = 0;
                m_LastPurgeDate = DateTime.MinValue;
                m_RefLinkPartAttributeTypeIds = new HashSet<int>();

                m_FileStream = null;
                m_FileAccess = access;
                m_Initialized = false;
            }

            /// <summary>
            /// Initializes a new modelInfo in memory or file
            /// </summary>
            /// <param name="persistent">true = create an info file as named.</param>
            /// <param name="name">Name of the project in the model info.</param>
            /// <exception cref="ArgumentNullException">If an argument is null.</exception>
            private void InitNew(bool persistent, string name)
            {
                EnsureNotDisposed();

                if (m_Initialized)
                {
                    return;
                }

                if ((string)null == name)
                {
                    throw new ArgumentNullException(ATTR_NAME);
                }

                if (persistent)
                {
                    if (!string.IsNullOrEmpty(m_FileName))
                    {
                        m_Log.DebugFormat("InitNew:Open file {0} [{1}]", m_FileName, m_FileAccess);
                        switch (m_FileAccess)
                        {
                            case FileAccess.ReadWrite:
                                // CreateNew throws if the info file already exists.
                                m_FileStream = new FileStream(m_FileName, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read);
                                break;

                            default:
                                m_FileStream = new FileStream(m_FileName, FileMode.CreateNew, m_FileAccess, FileShare.ReadWrite);
                                break;
                        }
                    }
                    else
                    {
                        throw new InvalidOperationException("No file name specified for the QuadriModel info");
                    }
                }

                m_Name = name;
                m_FormatVersion = m_CurrentFormatVersion;

                m_Initialized = true;
            }

            /// <summary>
            /// Initializes a new instance from file.
            /// </summary>
            private void InitFromFile()
            {
                EnsureNotDisposed();

                if (m_Initialized)
                {
                    return;
                }

                if (!string.IsNullOrEmpty(m_FileName))
                {
                    m_Log.DebugFormat("InitFromFile:Open file {0}", m_FileName);
                    switch (m_FileAccess)
                    {
                        case FileAccess.ReadWrite:
                            // Read/write opens share only reading, so a second writer cannot open
                            // the same model.
                            m_FileStream = new FileStream(m_FileName, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
                            break;

                        default:
                            // Read-only opens share writing, so they can coexist with a writer.
                            m_FileStream = new FileStream(m_FileName, FileMode.Open, m_FileAccess, FileShare.ReadWrite);
                            break;
                    }

                    XmlDocument doc = new XmlDocument();
                    doc.Load(m_FileStream);

                    XmlElement quadriModel = doc.DocumentElement;

                    if ((null != quadriModel) && (quadriModel.LocalName == "QuadriModel"))
                    {
                        ReadFromXml(quadriModel);
                    }
                    else
                    {
                        throw new XmlException(string.Format("No <QuadriModel> root tag found in '{0}'", m_FileName));
                    }

                    m_Initialized = true;
                }
                else
                {
                    throw new InvalidOperationException("No file name specified for the Quadri Model Info");
                }
            }

            /// <summary>
            /// Writes the Info to file.
            /// </summary>
            /// <param name="xmlWriter">The XmlTextWriter.</param>
            private void WriteToXml(XmlWriter xmlWriter)
            {
                // Reference-link attribute ids exist only from format 4.1, so a non-empty set
                // raises the written format to 4.1.
                if ((m_FormatVersion < m_FormatVersion41) && (m_RefLinkPartAttributeTypeIds.Count > 0))
                {
                    m_FormatVersion = m_FormatVersion41;
                }

                // Older formats are never written back. A file read as 2.0 or 3.0 is saved as 4.0.
                if (m_FormatVersion < m_MinFormatVersionToStore)
                {
                    m_FormatVersion = m_MinFormatVersionToStore;
                }

                xmlWriter.WriteStartElement("QuadriModel");
                // The format is written as two components, for example 4.1, which ReadFromXml
                // parses back.
                xmlWriter.WriteAttributeString("version", m_FormatVersion.ToString(2));

                if (m_FormatVersion >= m_FormatVersion30)
                {
                    xmlWriter.WriteStartElement("VersionInfo");
                    {
                        if ((null != m_FeatureCatalogueStandard) && (null != (object)m_FeatureCatalogueVersion))
                        {
                            xmlWriter.WriteStartElement("FeatureCatalogue");
                            {
                                xmlWriter.WriteStartElement("Standard");
                                xmlWriter.WriteString(m_FeatureCatalogueStandard);
                                xmlWriter.WriteEndElement();

                                xmlWriter.WriteStartElement("Version");
                                xmlWriter.WriteString(m_FeatureCatalogueVersion.ToString(2));
                                xmlWriter.WriteEndElement();

                                if (null != m_FeatureCatalogueFileName)
                                {
                                    xmlWriter.WriteStartElement("FileName");
                                    xmlWriter.WriteString(m_FeatureCatalogueFileName);
                                    xmlWriter.WriteEndElement();
                                }
                            }
                            xmlWriter.WriteEndElement();
                        }

                        xmlWriter.WriteStartElement("NovapointVersion");
                        xmlWriter.WriteString(m_NovapointVersion.ToString());
                        xmlWriter.WriteEndElement();

                        xmlWriter.WriteStartElement("ModelVersion");
                        xmlWriter.WriteString(m_ModelVersion.ToString());
                        xmlWriter.WriteEndElement();

                        if (!string.IsNullOrWhiteSpace(m_InternalStreamVersion))
                        {
                            xmlWriter.WriteStartElement("InternalStreamVersion");
                            xmlWriter.WriteString(m_InternalStreamVersion);
                            xmlWriter.WriteEndElement();
                        }
                    }
                    xmlWriter.WriteEndElement();
                }

                xmlWriter.WriteStartElement("ModelId");
                xmlWriter.WriteString(m_ModelId.ToString("B"));
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Name");
                xmlWriter.WriteString(m_Name);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Category");
                xmlWriter.WriteString(m_Category.ToString());
                xmlWriter.WriteEndElement();

                Polygon2D aoi = m_AreaOfInterest;
                if (null != aoi)
                {
                    WriteAreaOfInterest(aoi, xmlWriter);
                }

                if (m_FormatVersion >= m_FormatVersion40)
                {
                    xmlWriter.WriteStartElement("LastPurgeFileSize");
                    // The size is written with the installed UI culture but read back with
                    // Convert.ToInt64, which uses the current culture.
                    xmlWriter.WriteString(m_LastPurgeFileSize.ToString(CultureInfo.InstalledUICulture));
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement("LastPurgeDate");
                    // The purge date is written as UTC in the "u" pattern, for example "2000-01-01
                    // 00:00:00Z", which ReadFromXmlVer40 parses exactly.
                    xmlWriter.WriteString(m_LastPurgeDate.ToUniversalTime().ToString("u"));
                    xmlWriter.WriteEndElement();
                }

                if (m_RefLinkPartAttributeTypeIds.Count > 0)
                {
                    xmlWriter.WriteStartElement("RefLinkPartAttributeTypes");
                    xmlWriter.WriteString(string.Join(",", m_RefLinkPartAttributeTypeIds));
                    xmlWriter.WriteEndElement();
                }

                xmlWriter.WriteEndElement();
            }

            /// <summary>
            /// Reads the Info from file.
            /// </summary>
            /// <param name="quadriModelNode">The quadri model node.</param>
            private void ReadFromXml(XmlElement quadriModelNode)
            {
                if (null == quadriModelNode)
                {
                    throw new ArgumentNullException("quadriModelNode");
                }

                string fileVersionStr = quadriModelNode.GetAttribute("version");
                m_FormatVersion = new Version(fileVersionStr);

                // Format 2.0 has no version block, so the application and model versions are
                // filled with fixed values.
                if (m_FormatVersion == m_FormatVersion20)
                {
                    ReadFromXmlVer20(quadriModelNode);
                }
                else if (m_FormatVersion <= m_FormatVersion30)
                {
                    ReadFromXmlVer30(quadriModelNode);
                }
                else if (m_FormatVersion <= m_FormatVersion40)
                {
                    ReadFromXmlVer40(quadriModelNode);
                }
                else if (m_FormatVersion <= m_LastKnownFormatVersion)
                {
                    ReadFromXmlLatestVersion(quadriModelNode);
                }
                else
                {
                    NotSupportedException version = new NotSupportedException(string.Format("QuadriModel file version is not supported ({0})", m_FormatVersion));
                    // The raw version string is attached so that callers can report exactly what
                    // was in the file.
                    version.Data["FormatVersion"] = fileVersionStr;
                    throw version;
                }
            }

            /// <summary>
            /// Reads from XML ver20.
            /// </summary>
            /// <param name="quadriModelNode">The quadri model node.</param>
            private void ReadFromXmlVer20(XmlElement quadriModelNode)
            {
                ReadBasicModelInfoFromXml(quadriModelNode);

                m_NovapointVersion = m_NovapointVersion1900;
                m_ModelVersion = m_ModelVersion400;
            }

            /// <summary>
            /// Reads from XML ver30.
            /// </summary>
            /// <param name="quadriModelNode">The quadri model node.</param>
            private void ReadFromXmlVer30(XmlElement quadriModelNode)
            {
                ReadBasicModelInfoFromXml(quadriModelNode);
                ReadVersionInfoFromXml(global::Module1.GetChildElement(quadriModelNode, "VersionInfo", false));

                m_AreaOfInterest = ReadAreaOfInterest(global::Module1.GetChildElement(quadriModelNode, "AreaOfInterest", true), this.FileName);
            }

            /// <summary>
            /// Reads from XML ver40.
            /// </summary>
            /// <param name="quadriModelNode">The quadri model node.</param>
            private void ReadFromXmlVer40(XmlElement quadriModelNode)
            {
                ReadFromXmlVer30(quadriModelNode);

                string size = global::Module1.GetRequiredChildText(quadriModelNode, "LastPurgeFileSize");
                m_LastPurgeFileSize = Convert.ToInt64(size);

                string lpDateTimeString = global::Module1.GetRequiredChildText(quadriModelNode, "LastPurgeDate");
                DateTime lpDateTime = DateTime.ParseExact(lpDateTimeString, "u", CultureInfo.InvariantCulture);
                m_LastPurgeDate = lpDateTime;
            }

            /// <summary>
            /// Reads from XML latest version.
            /// </summary>
            /// <param name="quadriModelNode">The quadri model node.</param>
            private void ReadFromXmlLatestVersion(XmlElement quadriModelNode)
            {
                ReadFromXmlVer40(quadriModelNode);

                string refLinkPartAttributeTypes = global::Module1.GetOptionalChildText(quadriModelNode, "RefLinkPartAttributeTypes");
                if (null != refLinkPartAttributeTypes)
                {
                    // The ids are a comma list such as "12,40". int.Parse throws on an empty or
                    // non-numeric entry, and duplicates collapse in the set.
                    string[] refLinkPartAttributeTypeIdStrings = refLinkPartAttributeTypes.Split(new char[] { ',' });
                    m_RefLinkPartAttributeTypeIds.Clear();
                    for (int i = 0; i < refLinkPartAttributeTypeIdStrings.Length; i++)
                    {
                        string refLinkPartAttributeTypeIdString = refLinkPartAttributeTypeIdStrings[i];
                        m_RefLinkPartAttributeTypeIds.Add(int.Parse(refLinkPartAttributeTypeIdString));
                    }
                }
            }

            /// <summary>
            /// Reads basic model info from XML.
            /// </summary>
            /// <param name="quadriModelNode">The quadri model node.</param>
            private void ReadBasicModelInfoFromXml(XmlElement quadriModelNode)
            {
                string modelIdStr = global::Module1.GetRequiredChildText(quadriModelNode, "ModelId");
                Guid modelId = new Guid(modelIdStr);
                m_ModelId = modelId;
                m_Name = global::Module1.GetRequiredChildText(quadriModelNode, "Name");
                // The category name is matched case-insensitively.
                m_Category = (QuadriModelCategory)Enum.Parse(typeof(QuadriModelCategory), global::Module1.GetRequiredChildText(quadriModelNode, "Category"), true);
            }

            /// <summary>
            /// Reads version information from XML.
            /// </summary>
            /// <param name="versionElement">The version element.</param>
            private void ReadVersionInfoFromXml(XmlElement versionElement)
            {
                m_NovapointVersion = Version.Parse(global::Module1.GetRequiredChildText(versionElement, "NovapointVersion"));
                m_ModelVersion = Version.Parse(global::Module1.GetRequiredChildText(versionElement, "ModelVersion"));

                XmlElement featCatalogInfoElement = global::Module1.GetChildElement(versionElement, "FeatureCatalogue", true);
                if (null != featCatalogInfoElement)
                {
                    m_FeatureCatalogueStandard = global::Module1.GetRequiredChildText(featCatalogInfoElement, "Standard");
                    m_FeatureCatalogueVersion = Version.Parse(global::Module1.GetRequiredChildText(featCatalogInfoElement, "Version"));
                    m_FeatureCatalogueFileName = global::Module1.GetOptionalChildText(featCatalogInfoElement, "FileName");
                }
                else
                {
                    m_FeatureCatalogueStandard = null;
                    m_FeatureCatalogueVersion = null;
                    m_FeatureCatalogueFileName = null;
                }

                XmlElement internalStreamVersion = global::Module1.GetChildElement(versionElement, "InternalStreamVersion", true);
                // A missing element becomes an empty string, which WriteToXml then omits.
                m_InternalStreamVersion = (null != internalStreamVersion) ? internalStreamVersion.InnerText : string.Empty;
            }
            /// <summary>
            /// Releases unmanaged and - optionally - managed resources
            /// </summary>
            /// <param name="disposing">
            /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
            /// </param>
            [HandleProcessCorruptedStateExceptions]
            protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    try
                    {
                        ReleaseResources();
                    }
                    finally
                    {
                        base.Dispose(true); // Call the base class
                    }
                }
                else
                {
                    base.Dispose(false);
                }
            }
        }

        #endregion
    }
}
