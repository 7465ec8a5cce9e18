/*
 * Runs a stored TrimBIM export task in batch mode. PerformTask loads the task into the serializer,
 * copies its options into per-run fields, exports the referenced presentation task to a file, and
 * then uploads it through a connection controller, hands it back to the task, or leaves it at the
 * output path. InitializeOptionsFromSerializer must run before the export, because it fills the
 * view task ID, output path, save name and delivery options that the export and upload steps read.
 * The static ExportToTrimBIM overloads work without an instance: one resolves and checks the task
 * by ID, the other builds a presentation task and passes it to a helper.
 */
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.PresentAs;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.ObjectModel;
using Cyvovo.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using log4net;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.TcConnect.TcService;
using Cyvovo.Novapoint.Tools;
using System.Threading.Tasks;
using Cyvovo.Core.IO.ConnectionService;

namespace Cyvovo.Novapoint.TaskPerformers
{
    internal class PresentAsTrimBIMTaskPerformer : ITaskPerformer
    {
        /// <summary>
        /// Static so the static export methods can log; they have no user logger.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Source of every task option; set once in the constructor and read again on each run.
        /// </summary>
        PresentAsTrimBIMTaskSerializer m_TaskSerializer;

        /// <summary>
        /// Per-run fields below are overwritten from the serializer at the start of each
        /// PerformTask.
        /// </summary>
        private int m_ViewTaskID = 0;
        private string m_OutputTrimBIMFile = "";
        private string m_SaveFileName = "";
        private bool m_savetoTask = false;
        private QuadriTaskDefinition m_TaskDefinition;
        private ExternalDeliveryToolOptions m_ExternalDeliveryOptions;
        private ConnectAccessController m_ConnectAccessController;
        private const string TRIMBIM_MODELS_CACHE_PATH_FOLDER = "TRIMBIM";
        private const string TRIMBIM_FILE_EXTENSION = ".trb";
        private const string BR_FILE_SUFFIX = ".br";
        private const string THUMBNAIL_FILE_SUFFIX = ".png";

        /// <summary>
        /// Filter passed to the connection controller when it picks the upload target.
        /// </summary>
        private static readonly string TrimBIMFilter = "(TrimBIM file|*.trb)";

        public PresentAsTrimBIMTaskPerformer(PresentAsTrimBIMTaskSerializer taskSerializer)
        {
            if (taskSerializer == null) throw new ArgumentNullException(nameof(taskSerializer));

            m_TaskSerializer = taskSerializer;
        }

        public void PerformTask(QuadriTaskDefinition taskDefinition)
        {
            var userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            userLog.Info(Properties.Resources.RunTaskAsBatch);

            m_TaskDefinition = taskDefinition;
            // The definition is stored before this check, so a null call still replaces the
            // previous run's definition.
            if (taskDefinition == null) return;
            ((TaskSerializerBase)m_TaskSerializer).InitializeNormal(taskDefinition);

            InitializeOptions();

            // Null when the active model is not a QuadriModel; ExportToTrimBIM then returns false
            // and the error branch is logged.
            var model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (m_ExternalDeliveryOptions != null && m_ExternalDeliveryOptions.DoExportToConnection)
            {
                // Batch upload to this provider is refused with a warning before anything is
                // exported.
                if (m_ExternalDeliveryOptions.ConnectedServiceProvider == "ProjectWise")
                {
                    userLog.Warn(Properties.Resources.RunAsBatchToPWNotSupportedForTrimBim);
                    return;
                }
                m_ConnectAccessController = ExternalConnectionHelper.GetConnectAccessController(TrimBIMFilter, m_ExternalDeliveryOptions, m_SaveFileName);
                // Replaces the serializer's output path with the controller's chosen path, so the
                // export writes the file the upload step will read.
                m_OutputTrimBIMFile = m_ConnectAccessController.GetSelectedFullPathOutputFileFromOptions();
            }

            // A null LocationalClip or ExportAttributes setting falls back to true.
            var result = ExportToTrimBIM(model, m_ViewTaskID,
                                      m_OutputTrimBIMFile, m_TaskSerializer.LocationalClip.HasValue ? m_TaskSerializer.LocationalClip.Value : true,
                                      m_TaskSerializer.ExportAttributes.HasValue ? m_TaskSerializer.ExportAttributes.Value : true);

            if (result == false)
            {
                userLog.Error(Properties.Resources.UnableToGenerateFileBatchRunNotComplete);
            }
            else
            {
                try
                {
                    // The finally block makes sure EndUpdate runs even if the upload or file
                    // handling throws.
                    model.BeginUpdate();
                    if (m_ExternalDeliveryOptions != null && m_ExternalDeliveryOptions.DoExportToConnection)
                    {
                        // Blocks on the async upload through Task.Run; an exception thrown inside
                        // surfaces wrapped in an AggregateException.
                        IUploadedFileInfo uploadedFileInfo = Task.Run(async () => await m_ConnectAccessController.UploadFileAsBatch()).Result;
                        bool publishResult = uploadedFileInfo.UploadedSuccessfully;

                        // The save name is only updated when the upload reports success.
                        if (publishResult)
                            m_SaveFileName = uploadedFileInfo.Filename;
                    }
                    else if (m_savetoTask)
                    {
                        // The file is handed to the serializer before it is deleted from disk.
                        m_TaskSerializer.ApplyExportedFiles(new[] { m_OutputTrimBIMFile });
                        File.Delete(m_OutputTrimBIMFile);
                    }

                    // Set whenever the export succeeded, whether or not an upload took place or
                    // succeeded.
                    m_TaskDefinition.LastExecution.Time = DateTime.Now;
                }
                finally
                {
                    model.EndUpdate();
                }
                userLog.Info(Properties.Resources.RunTaskAsBatchCompleted);
            }
        }

        public bool CanPerformTask(QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null) return false;

            // A parent composite task of the same type that is read-only blocks its children as
            // well.
            var compositeTaskDefinition = taskDefinition?.ParentFolder as QuadriCompositeTaskDefinition;
            if (compositeTaskDefinition != null && compositeTaskDefinition.TaskTypeTag == Tag)
            {
                if (compositeTaskDefinition.ReadOnly) return false;
            }

            // LastExecution must exist, because PerformTask writes LastExecution.Time.
            return taskDefinition.ReadOnly != true
                && taskDefinition.LastExecution != null
                && taskDefinition?.TaskTypeTag == Tag;
        }

        public bool Prepare(TaskPerformerPrepareMode mode, QuadriTaskDefinition taskDefinition)
        {
            // No preparation step exists for this task; every mode returns false.
            return false;
        }

        private void InitializeOptions()
        {
            m_ViewTaskID = 0;
            m_OutputTrimBIMFile = "";
            InitializeOptionsFromSerializer();
        }

        private void InitializeOptionsFromSerializer()
        {
            m_ViewTaskID = m_TaskSerializer.ViewTaskID;
            m_OutputTrimBIMFile = m_TaskSerializer.OutputTrimBIMFile;
            m_savetoTask = m_TaskSerializer.SaveToTask;
	        // With SaveToTask, the save name becomes a fresh GUID-based .trb file in the temp
	        // folder, for example TempFolder\<guid>.trb; otherwise it is the configured output
	        // path.
	        if (m_savetoTask)
		        m_SaveFileName = Path.Combine(NovapointConfiguration.TempFolder, Guid.NewGuid().ToString() + TRIMBIM_FILE_EXTENSION);
	        else
		        m_SaveFileName = m_TaskSerializer.OutputTrimBIMFile;
			
            // Recreated on each run so connection settings from an earlier task do not carry over.
            m_ExternalDeliveryOptions = new ExternalDeliveryToolOptions()
            {
                DoExportToConnection = m_TaskSerializer.DoExportToConnection,
            };

            if (m_ExternalDeliveryOptions.DoExportToConnection)
            {
                m_ExternalDeliveryOptions.ConnectedServiceProvider = m_TaskSerializer.ConnectedServiceProvider;
                m_ExternalDeliveryOptions.ConnectedProject = m_TaskSerializer.ConnectedProject;
                var objectFilteringNodesNames = new List<string>();
                // Fills the list with node names decoded from the stored path string.
                ExportSerializeDeserializeToolkit.DeserializeConnectedObjects(m_TaskSerializer.ConnectedObjectPath, ref objectFilteringNodesNames);
                m_ExternalDeliveryOptions.ConnectedObjects = objectFilteringNodesNames;
            }
        }

        public static bool ExportToTrimBIM(QuadriModel model, int vrPresentationTaskTypeID, string trimBIMFileName,
                                                      bool locationalClip, bool exportAttributes)
        {
            if (model == null) return false;

            // Looks up the presentation task by ID; an ID of 0 comes from the reset in
            // InitializeOptions when the serializer supplies none.
            var vrPresentationTaskDefinition = model.TaskTree.TaskIndex.FindTaskDefinition(vrPresentationTaskTypeID);
            if (vrPresentationTaskDefinition == null) return false;

            // A task that is present in the index but marked deleted is rejected and logged.
            if (vrPresentationTaskDefinition.IsDeleted == true)
            {
                m_Log.Error(Properties.Resources.TaskDeleted);
                return false;
            }

            return ExportToTrimBIM(vrPresentationTaskDefinition, trimBIMFileName, locationalClip, exportAttributes);
        }

        public static bool ExportToTrimBIM(QuadriTaskDefinition vrPresentationTaskDefinition, string trimBIMFileName,
                                                     bool locationalClip, bool exportAttributes)
        {

            // Wraps the task definition in the object the presentation helper expects.
            var presentationTask = new NovapointPresentationTask()
            {
                Guid = vrPresentationTaskDefinition.GUID,
                Name = vrPresentationTaskDefinition.Name,
                Task = vrPresentationTaskDefinition,
                TaskTypeID = vrPresentationTaskDefinition.TaskTypeID
            };
            // Cached models live in a TRIMBIM subfolder of the temp folder; the storage helper
            // also gets the .br and .png suffixes for its related files.
            var trimBimCachePath = Path.Combine(NovapointConfiguration.TempFolder, TRIMBIM_MODELS_CACHE_PATH_FOLDER);
            var storageHelper = new TrimbimFileStorageHelper(trimBimCachePath, TRIMBIM_FILE_EXTENSION, BR_FILE_SUFFIX, THUMBNAIL_FILE_SUFFIX);
            var taskHelper = new PresentationTaskHelper(storageHelper);
            var result = taskHelper.ExportTRIMBIM(trimBIMFileName, presentationTask, locationalClip, exportAttributes);

            return true;
        }

        public QuadriTaskDefinition TaskBeingPerformed
        {
            // Always null; this performer does not expose a current task.
            get { return null; }
        }

        public TaskPerformerVerb Verb
        {
            // Reported as an export verb.
            get { return TaskPerformerVerb.Export; }
        }

        public TaskTypeDefinition Definition
        {
            // Type definition and tag both come from the serializer, which CanPerformTask compares
            // against.
            get { return m_TaskSerializer.Definition; }
        }

        public string Tag
        {
            get { return m_TaskSerializer.Tag; }
        }
    }
}
