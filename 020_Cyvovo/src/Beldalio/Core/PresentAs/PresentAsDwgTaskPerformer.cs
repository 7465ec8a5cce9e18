using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.ConnectionService;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Beldalio.Properties;
using Cyvovo.Novapoint.TcConnect.TcService;
using Cyvovo.Beldalio.Toolkits;
using Cyvovo.Beldalio.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.PresentAs;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Novapoint.Toolkits;
using Resources = Cyvovo.Novapoint.Properties.Resources;

namespace Cyvovo.Beldalio.Core.PresentAs
{
    /// <summary>
    /// Performer to perform a "Present As DWG" task.
    /// </summary>
    internal class PresentAsDwgTaskPerformer : ITaskPerformer
    {
        
        private PresentAsDwgTaskSerializer m_TaskSerializer;

        private QuadriTaskDefinition m_TaskDefinition;

        private int m_ViewTaskID;

        private string m_OutputDwgFile = "";

        private FeatureQueryToolOptions m_QueryToolOptions;

        private PresentAsDwgOptions m_DwgOptions;

        private QuadriModel m_Model;

        private ExternalDeliveryToolOptions m_ExternalDeliveryOptions;

        private ConnectAccessController m_ConnectAccessController;

        private string m_SaveFileName = "";
        
        private const string TRIMBIM_MODELS_CACHE_PATH_FOLDER = "TRIMBIM";

        private const string TRIMBIM_FILE_EXTENSION = ".trb";

        private static readonly log4net.ILog m_Log =
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly string TrimBIMFilter = "(TrimBIM file|*" + TRIMBIM_FILE_EXTENSION + ")";
                
        /// <summary>
        /// Create a performer for a "Present As DWG" task.
        /// </summary>
        /// <param name="taskSerializer">Serializer associated with the task.</param>
        public PresentAsDwgTaskPerformer(PresentAsDwgTaskSerializer taskSerializer)
        {
            if (taskSerializer == null)
            {
                throw (new System.ArgumentNullException("taskSerializer"));
            }

            m_TaskSerializer = taskSerializer;
        }

        /// <summary>
        /// The task being performed.
        /// </summary>
        /// <remarks> This is not I/O related task and thus, null is returned</remarks>
        public QuadriTaskDefinition TaskBeingPerformed
        {
            get
            {
                // Always null because this is not an input/output task.
                return null;
            }
        }

        /// <summary>
        /// Optional method used to perform additional tasks before the task is run.
        /// </summary>
        /// <param name="mode">The mode of operation.</param>
        /// <param name="taskDefinition">The task definition for the task that will be performed.</param>
        /// <returns>true if the preparation was accepted, false if cancelled.</returns>
        public bool Prepare(TaskPerformerPrepareMode mode, QuadriTaskDefinition taskDefinition)
        {
            // Always declines preparation, so this performer runs only in batch mode.
            return false;
        }

        /// <summary>
        /// Perform the task in batch mode.
        /// </summary>
        /// <param name="taskDefinition">Definition of the task to be performed.</param>
        public void PerformTask(QuadriTaskDefinition taskDefinition)
        {
            ILog ulog = ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            ulog.Info(Resources.RunTaskAsBatch);

            // Stored before the null check because InitializeOptionsFromSerializer passes it on
            // when applying the boundary query.
            m_TaskDefinition = taskDefinition;

            // A null definition ends the run silently after the start message is logged; no
            // completion message is written.
            if (taskDefinition == null)
            {
                return;
            }

            m_TaskSerializer.InitializeNormal(taskDefinition);
            InitializeOptions();

            //shared the logic between UI and non UI client
            if (!CreateFileHelper.DoCreateOutputFile(m_ViewTaskID, m_DwgOptions, m_QueryToolOptions, m_OutputDwgFile))
            {
                ulog.Error(Resources.UnableToGenerateFileBatchRunNotComplete);

                return;
            }

            // Read-only tasks still produce the output file and may upload it, but never touch the
            // model, the saved output name or the last execution time.
            var ReadOnly = taskDefinition.ReadOnly;


            try
            {
                // BeginUpdate and EndUpdate are both guarded by the same ReadOnly flag, which is
                // read once before the try, so every begun update is ended exactly once even if
                // the upload throws.
                if (!ReadOnly)
                {
                    m_Model.BeginUpdate();
                }

                if (this.m_ExternalDeliveryOptions != null && this.m_ExternalDeliveryOptions.DoExportToConnection)
                {
                    // Blocks this thread until the upload finishes; running it on the thread pool
                    // keeps any captured synchronization context from deadlocking on Result. A
                    // failing upload surfaces as an AggregateException, after the finally block
                    // still ends the model update.
                    var result = Task.Run(m_ConnectAccessController.UploadFileAsBatch).Result;
                    if (result.UploadedSuccessfully)
                    {
                        if (!ReadOnly)
                        {
                            // The serializer is pointed at the uploaded file name only on success
                            // and only for writable tasks, so a failed upload leaves the saved
                            // output path unchanged.
                            m_TaskSerializer.OutputDwgFile = result.Filename;

                        }
                    }
                }

                if (!ReadOnly)
                {
                    m_TaskDefinition.LastExecution.Time = System.DateTime.Now;
                }
            }
            finally
            {
                if (!ReadOnly)
                {
                    m_Model.EndUpdate();
                }
            }

            ulog.Info(Resources.RunTaskAsBatchCompleted);
        }

        

        /// <summary>
        /// Indicates if this task performer supports the specified task definition.
        /// </summary>
        /// <param name="taskDefinition">The task to test.</param>
        /// <returns>true if the performer support the task, false otherwise.</returns>
        public bool CanPerformTask(QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null)
            {
                return false;
            }

            // Only definitions with a last execution record can be run, because a successful
            // writable run stamps that record's time.
            return (taskDefinition.LastExecution != null) && (taskDefinition.TaskTypeTag == Tag);
        }
        
        /// <summary>
        /// The type of the task being performed.
        /// </summary>
        public TaskTypeDefinition Definition
        {
            get
            {
                return m_TaskSerializer.Definition;
            }
        }

        /// <summary>
        /// The verb for the performer.
        /// </summary>
        public TaskPerformerVerb Verb
        {
            get
            {
                return TaskPerformerVerb.Export;
            }
        }

        /// <summary>
        /// The tag of the task performed.
        /// </summary>
        public string Tag
        {
            get
            {
                return m_TaskSerializer.Tag;
            }
        }

        #region Private Methods

        /// <summary>
        /// Initialize the options used to perform the task.
        /// </summary>
        private void InitializeOptions()
        {
            // Clears values left from an earlier run, since the same performer instance may run
            // several tasks.
            m_ViewTaskID = 0;
            m_OutputDwgFile = "";

            // Null when the active model is not a QuadriModel; the later calls that use m_Model
            // get that null as it stands.
            m_Model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            InitializeOptionsFromSerializer();
        }

        /// <summary>
        /// Initialize all the options used to produce a DWG file from a serializer.
        /// </summary>
        private void InitializeOptionsFromSerializer()
        {
            m_OutputDwgFile = m_TaskSerializer.OutputDwgFile;
            m_ViewTaskID = m_TaskSerializer.PlanViewTaskID;

            m_DwgOptions = new PresentAsDwgOptions();
            DwgTool.InitializeOptions(m_TaskSerializer, m_DwgOptions, m_Model);
            // Read again after DwgTool.InitializeOptions, which receives the serializer and may
            // have changed its output path.
            m_OutputDwgFile = m_TaskSerializer.OutputDwgFile;
            m_SaveFileName = m_TaskSerializer.OutputDwgFile;

            m_ExternalDeliveryOptions = new ExternalDeliveryToolOptions()
            {
                DoExportToConnection = m_TaskSerializer.DoExportToConnection
            };
            // Connection details are read only when upload is requested; otherwise
            // m_ConnectAccessController keeps its previous value, which PerformTask does not use
            // because the same flag guards the upload.
            if (m_ExternalDeliveryOptions.DoExportToConnection)
            {
                m_ExternalDeliveryOptions.ConnectedServiceProvider = m_TaskSerializer.ConnectedServiceProvider;
                m_ExternalDeliveryOptions.ConnectedProject = m_TaskSerializer.ConnectedProject;
                m_ExternalDeliveryOptions.ConnectedRepositoryId = m_TaskSerializer.ConnectedRepositoryId;

                var connectedObjectsList = new List<string>();
                ExportSerializeDeserializeToolkit.DeserializeConnectedObjects(m_TaskSerializer.ConnectedObjectPath,
                    ref connectedObjectsList);
                m_ExternalDeliveryOptions.ConnectedObjects = connectedObjectsList;
                
                var connectedIdsList = new List<string>();
                ExportSerializeDeserializeToolkit.DeserializeSelectedObjectIdList(m_TaskSerializer.ConnectedObjectIdPath, ref connectedIdsList);
                m_ExternalDeliveryOptions.ConnectedSelectionIdPathList = connectedIdsList;

                m_ConnectAccessController = ExternalConnectionHelper.GetConnectAccessController(TrimBIMFilter, m_ExternalDeliveryOptions, m_SaveFileName);
                // When uploading, the local output path comes from the access controller and
                // replaces the serializer's path for file creation.
                m_OutputDwgFile = m_ConnectAccessController.GetSelectedFullPathOutputFileFromOptions();
            }

            m_QueryToolOptions = new FeatureQueryToolOptions();
            SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(m_TaskSerializer.Boundary, m_QueryToolOptions, m_Model, m_TaskDefinition);
        }

        #endregion

        /// <summary>
        /// Checks only that the model exists and holds a non-deleted task with this ID; the file
        /// name and flag arguments are not used, and no file is written here.
        /// </summary>
        public static bool ExportToDWG(QuadriModel model, int vrPresentationTaskTypeID, string trimBIMFileName, bool locationalClip, bool exportAttributes)
        {
            if (model == null)
            {
                return false;
            }

            var definition = model.TaskTree.TaskIndex.FindTaskDefinition(vrPresentationTaskTypeID);
            if (definition == null)
            {
                return false;
            }

            if (definition.IsDeleted)
            {
                // A deleted task is logged as an error, whereas a missing model or task fails
                // without logging.
                m_Log.Error(Resources.TaskDeleted);

                return false;
            }

            return true;
        }
    }
}
