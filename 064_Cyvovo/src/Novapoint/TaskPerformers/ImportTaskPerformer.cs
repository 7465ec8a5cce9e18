/*
 * Re-runs an earlier import task in batch mode: the task's stored settings are read from the
 * serializer into file, conversion, CRS, query and EDS option objects, and a format adapter is
 * chosen for the stored format. RunImportTask then gets the input, reads it into a temporary
 * model, and converts it and transforms its CRS when needed. It applies the area of interest,
 * removes what the earlier run created through a copy process, copies into the destination model
 * and updates the task. The steps share state through the m_ fields, so PerformTask must set the
 * task and initialize the serializer before InitializeOptions, and InitializeOptions must run
 * before RunImportTask.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.IO;
using Cyvovo.Core.Tools;

using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Tools;


using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Core.IO.FeatureConverter;
using Cyvovo.Beldalio.Toolkits;
using QuadriCompositeTaskDefinition = Cyvovo.Beldalio.Core.QuadriCompositeTaskDefinition;

namespace Cyvovo.Novapoint.TaskPerformers 
{
    /// <summary>
    /// Performs a Import defined in a task definition
    /// also performs tasks that need further setup, like evaluating AOI.
    /// Usage: Import the tags in the taskDefinition.
    /// </summary>
    internal class ImportTaskPerformer : ITaskPerformer
    {
        /// <summary>
        /// Class-wide log4net logger for developer diagnostics; user-facing messages go through the
        /// IUserLog fetched inside each method instead.
        /// </summary>
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once in the constructor; Deserialize reads the task's stored settings from it, and
        /// Tag and Definition come from it.
        /// </summary>
        private ImportProcessTaskSerializer m_TaskSerializer;
        /// <summary>
        /// Task being re-run; set at the start of PerformTask and read throughout RunImportTask and
        /// CanDelete/SetTaskUpdatePolicy calls.
        /// </summary>
        private QuadriTaskDefinition m_TaskDefinition;
        /// <summary>
        /// Recreated on every PerformTask; it is passed by ref to several helpers so they can
        /// replace the instance, which is why later steps always read it back through this field.
        /// </summary>
        private OpenFileToolOptions m_FileOptions;
        /// <summary>
        /// Its SelectedConversionFiles decide whether a conversion runs, and on success its
        /// ResultModel becomes the working temporary model.
        /// </summary>
        private ConvertModelToolOptions m_ConvertOptions;
        /// <summary>
        /// After DoTransform it carries the failure flag, the transformed model and the transform's
        /// feature id mapping.
        /// </summary>
        private AssignCrsToolOptions m_AssignCrsOptions;
        /// <summary>
        /// Holds the stored selection query and the model that queries run against.
        /// </summary>
        private FeatureQueryToolOptions m_QueryOptions;
        private EDSTaskToolOptions m_EdsTaskOptions;
        /// <summary>
        /// Built in InitializeOptionsFromSerializer from the service manager; supplies the file
        /// toolkit for adapter lookup and is handed to the connection helpers.
        /// </summary>
        private FileHandlingPolicies m_Policy;

        /// <summary>
        /// Constructor, takes a serializer with declared contents and setup
        /// </summary>
        /// <param name="taskSerializer"></param>
        public ImportTaskPerformer(ImportProcessTaskSerializer taskSerializer)
        {
            // A null serializer is rejected at once, since PerformTask, Tag and Definition all
            // dereference it.
            m_TaskSerializer = taskSerializer ?? throw new ArgumentNullException("taskSerializer");
        }

        /// <summary>
        /// Do the task as defined.
        /// </summary>
        /// <param name="taskDefinition">Task that defines the behaviour of this import</param>
        public void PerformTask(QuadriTaskDefinition taskDefinition)
        {
            // User log; messages here reach the user, unlike m_Log.
            IUserLog log = ApplicationBase.GetUserLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
            log.Info(Properties.Resources.RunTaskAsBatch);
            // Assigned before the null check, so a null call also clears the previously stored
            // task.
            m_TaskDefinition = taskDefinition;
            if (taskDefinition == null)
            {
                return;
            }
            // Loads the task's stored settings into the serializer; InitializeOptions reads them,
            // so this must come first.
            m_TaskSerializer.InitializeNormal(taskDefinition);
            InitializeOptions();

            // The feature query that is used to retrieve the selected features from the execution
            QuadriFeatureQuery selectionQuery = taskDefinition.LastExecution.ResultQuery;
            QuadriNetElementQuery networkQuery = taskDefinition.LastExecution.NetElementResultQuery;

            // The user log is silenced for the whole import run, so the helpers' messages stay out
            // of the user log; it is switched back on once RunImportTask returns, also after its
            // early returns.
            log.Silent(true);
            RunImportTask();
            log.Silent(false);
            log.Info(Properties.Resources.RunTaskAsBatchCompleted);
        }

        /// <summary>
        /// Check if task can be performed
        /// </summary>
        /// <param name="taskDefinition">Task that defines the behaviour of this import</param>
        /// <returns>bool on whether the task can be performed</returns>
        public bool CanPerformTask(QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null)
            {
                return false;
            }

            // A task inside a read-only folder of this same task type cannot be re-run, whatever
            // its own flags say.
            QuadriCompositeTaskDefinition parentfolder = taskDefinition.ParentFolder as QuadriCompositeTaskDefinition;
            if ( parentfolder != null && parentfolder.TaskTypeTag == Tag && parentfolder.ReadOnly )
                return false;

            // Otherwise the task must be writable, must have run at least once (the previous
            // result queries come from LastExecution) and must carry this performer's tag; a
            // writable, executed task with another tag gives false.
            if (!taskDefinition.ReadOnly && taskDefinition.LastExecution != null)
                return taskDefinition?.TaskTypeTag == Tag;
            return false;
        }

        /// <summary>
        /// Not used in this context
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="taskDefinition"></param>
        /// <returns></returns>
        public bool Prepare(TaskPerformerPrepareMode mode, QuadriTaskDefinition taskDefinition)
        {
            // Always false; no preparation is done by this performer.
            return false;
        }

        /// <summary>
        /// Fresh option objects per run keep nothing from an earlier task; they are filled from the
        /// serializer and then pointed at the task's model.
        /// </summary>
        private void InitializeOptions()
        {
            m_FileOptions = new OpenFileToolOptions();
            m_ConvertOptions = new ConvertModelToolOptions();
            m_AssignCrsOptions = new AssignCrsToolOptions();
            m_QueryOptions = new FeatureQueryToolOptions();
            m_EdsTaskOptions = new EDSTaskToolOptions();
            InitializeOptionsFromSerializer();

            // The destination is always the task's own model, and the conversion target format is
            // the standard of that model's project feature catalogue.
            m_FileOptions.DestinationModel = m_TaskDefinition.Model;
            m_ConvertOptions.DestinationFormat = m_TaskDefinition.Model.Project.FeatureCatalogue.Standard;
        }

        /// <summary>
        /// Resets the options, restores the stored settings, then resolves the format adapter and
        /// builds its reader options from them.
        /// </summary>
        private void InitializeOptionsFromSerializer()
        {
            m_FileOptions.Reset();
            m_ConvertOptions.Reset();
            m_AssignCrsOptions.Reset();
            m_QueryOptions.Reset();
            Deserialize();

            m_Policy = new FileHandlingPolicies(Cyvovo.Core.ServiceManager.Instance);

            FileHandlingToolkit fileToolkit = m_Policy.FileToolkit;
            // Adapter lookup key: the stored template filter when there is one, otherwise the
            // stored format.
            string wiFile = m_FileOptions.TemplateFilter ?? m_FileOptions.Format;
            // An adapter matching the filter exactly is preferred; matching by filter extensions
            // is only the fallback.
            ImExFormatAdapterBase imExAdapter =
                fileToolkit.AdapterManager.FindAdapterWithFilter(wiFile)
                ?? fileToolkit.AdapterManager.FindAdapterFromFilterExtensions(wiFile);

            // The resolved adapter has to derive from ImExNovapointFormatAdapterBase, because the
            // following lines call into it directly.
            m_FileOptions.Adapter = imExAdapter as ImExNovapointFormatAdapterBase;
            // The adapter builds its reader options from the serialized adapter options string;
            // the stored reader settings are then applied on top.
            m_FileOptions.ReaderOptions =
                (ReadOptionsBase)m_FileOptions.Adapter.CreateReaderOptions(m_FileOptions.SerializedAdapterOptions);
            ImportSerializeDeserializeToolkit.DeserializeReaderOptions(m_TaskSerializer, m_FileOptions.ReaderOptions);

            // Unit settings are restored only for adapters that allow choosing the reader unit.
            if (m_FileOptions.Adapter.EnableReaderUnitSelection)
            {
                ImportSerializeDeserializeToolkit.DeserializeUnitOptions(m_TaskSerializer, m_FileOptions);
            }

            Cyvovo.Core.CoordinateOperations.ICrsData crsData = m_FileOptions.CrsData;
            if (m_FileOptions.HasUserDefinedCrs)
            {
                crsData = m_FileOptions.UserDefinedCrsData;
            }
        }

        /// <summary>
        /// Restores each stored setting into the matching option object; file names must be
        /// restored before they are copied into OriginalFiles below.
        /// </summary>
        private void Deserialize()
        {
            ImportSerializeDeserializeToolkit.DeserializeConversionfileNames(m_TaskSerializer, m_ConvertOptions);
            ImportSerializeDeserializeToolkit.DeserializeFilenames(m_TaskSerializer, m_FileOptions);
            ImportSerializeDeserializeToolkit.DeserializeFileVersions(m_TaskSerializer, m_FileOptions);
            ImportSerializeDeserializeToolkit.DeserializeImportFromConnection(m_TaskSerializer, m_FileOptions);
            ImportSerializeDeserializeToolkit.DeserializeConnectedProject(m_TaskSerializer, m_FileOptions);
            ImportSerializeDeserializeToolkit.DeserializeConnectedObjects(m_TaskSerializer, m_FileOptions);
            ImportSerializeDeserializeToolkit.DeserializeConnectedSelectionIdPathList(m_TaskSerializer, m_FileOptions);
            ImportSerializeDeserializeToolkit.DeserializeConnectedServiceProvider(m_TaskSerializer, m_FileOptions);
            ImportSerializeDeserializeToolkit.DeserializeConnectedRepositoryId(m_TaskSerializer, m_FileOptions);
            ImportSerializeDeserializeToolkit.DeserializeIsFeatureService(m_TaskSerializer, m_FileOptions);
            ImportSerializeDeserializeToolkit.DeserializeSelectedFileInfo(m_TaskSerializer, m_FileOptions);
            ImportSerializeDeserializeToolkit.DeserializeSelectedRootInfo(m_TaskSerializer, m_FileOptions);
            // Stored file names are appended to OriginalFiles and that list is flagged as changed.
            if (m_FileOptions.Filenames != null)
            {
                m_FileOptions.OriginalFiles.AddRange(m_FileOptions.Filenames.ToList());
                m_FileOptions.IsOriginalFilesChanged = true;
            }

            ImportSerializeDeserializeToolkit.DeserializeFileFormat(m_TaskSerializer, m_FileOptions);
            ImportSerializeDeserializeToolkit.DeserializeCrsData(m_TaskSerializer, m_FileOptions);
            ImportSerializeDeserializeToolkit.DeserializeAdapterOptions(m_TaskSerializer, m_FileOptions);
            ImportSerializeDeserializeToolkit.DeserializeEdsMap(m_TaskSerializer, m_EdsTaskOptions);
            ImportSerializeDeserializeToolkit.DeserializeSelection(m_TaskSerializer, m_QueryOptions);
            ImportSerializeDeserializeToolkit.DeserializeSelectAllFromFolder(m_TaskSerializer, m_FileOptions);
            ImportSerializeDeserializeToolkit.DeserializeRemoveFeaturesOutsideAoi(m_TaskSerializer, m_FileOptions);
            ImportSerializeDeserializeToolkit.DeserializeToolOptionsFromExtension(m_TaskSerializer, m_FileOptions, null);
        }

        //---------------------- run import as batch ----------------------------
        private void RunImportTask()
        {
            // Each stage below can end the run with a plain return; the working model moves from
            // read model to converted model to transformed model through tempModel.
            m_Log.Info("Run Import as batch started");

            // tempModel is the model each stage works on; assignModel is the destination;
            // resultFeatures holds what was copied, and stays null when reading is skipped.
            QuadriModel tempModel = null;
            QuadriModel assignModel = null;
            QuadriFeatureSet resultFeatures = null;
            List<int> resultNetElementIds = new List<int>();
            IUserLog log = ApplicationBase.GetUserLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
            var notRetryOnFileChange = true;

            // Adapters that use the DBS doublet check are refused in batch mode with a warning,
            // before any input is fetched.
            if (m_FileOptions.Adapter.UseDbsDoubletCheck())
            {
                log.Warn(Properties.Resources.BatchNotForDbs);
                return;
            }

            // Input acquisition: a feature service delivers a file into the options; one named
            // service provider uses PreReadFromConnection; other connections use
            // PreReadFilesFromConnection; otherwise the stored local files are used. Only the
            // service path checks FatalError here.
            if (m_FileOptions.IsFeatureService)
            {
                ExternalConnectionHelper
                    .GetFileWithFeaturesFromService(ref m_FileOptions, m_Policy);
                if (m_FileOptions.FatalError)
                {
                    return;
                }
            }
            else if (m_FileOptions.ConnectedServiceProvider == "ProjectWise")
            {
                ExternalConnectionHelper.PreReadFromConnection(
                    m_FileOptions,
                    ImportExecutionMode.TASK_RERUN,
                    m_Policy, notRetryOnFileChange);
            }
            else if (m_FileOptions.ImportFromConnection)
            {
                ExternalConnectionHelper.PreReadFilesFromConnection(
                    m_FileOptions,
                    ImportExecutionMode.TASK_RERUN,
                    m_Policy, notRetryOnFileChange);
            }

            m_FileOptions.Model = ImportTaskHelper.SetInputModel(m_Policy, m_FileOptions);

            // Zipped input is unpacked through the ref options; a false result ends the run. The
            // unpacked temp files are removed at the end of this method.
            if (!ZippedFileUtilities.UnZippIfZipped(ref m_FileOptions))
                return;

            ImportPolicyController controller = new ImportPolicyController();
            // The policy works in TASK_RERUNBATCH mode; it compares files and task status and
            // writes its findings back into the options before anything is read.
            ImportPolicy importPolicy = ImportPolicyController.CreateImportPolicy(m_FileOptions, ImportExecutionMode.TASK_RERUNBATCH);
            importPolicy.UpdateFileAndTaskStatus(m_TaskDefinition, ref m_FileOptions);
            importPolicy.EvaluateAndReportFileAndTaskStatus(m_TaskDefinition, ref m_FileOptions);
            // If objects created by the earlier run cannot be deleted, the run stops with a
            // warning naming the task.
            if (!importPolicy.CanDeleteObjectsfromTasks(m_TaskDefinition, m_FileOptions))
            {
                log.WarnFormat(Cyvovo.Novapoint.Properties.Resources.BatchReadOnlyObjects, m_TaskDefinition.Name);
                return;
            }

            List<int> taskIdsFromPreviousImport = new List<int>();
            List<int> readOnlyTaskIdsFromPreviousImport = new List<int>();

            // Find the query that was used to import/copy and delete the features that was imported in the previous import. 
            QuadriFeatureQuery previousFeatureQuery = m_TaskDefinition.LastExecution.ResultQuery;
            QuadriNetElementQuery previousNetElementQuery = m_TaskDefinition.LastExecution.NetElementResultQuery;
            // Get a list of tasks that were extracted/copied in the previous import. This way, the task that created the features can be updated with the imported features.                
            ICollection<int> taskIdsFromPreviousExecution = ImportFileTaskAndFeatureToolkit.GetTaskIdsFromPreviousImport(previousFeatureQuery, previousNetElementQuery);

            // Created before reading so that PreCopyProcess can later clear the earlier run's
            // output and PostCopyProcess can update the tasks.
            CopyProcessing copyProcess = PreCopyProcessMaker.CreateCopyProcess(m_FileOptions, importPolicy, ImportExecutionMode.TASK_RERUNBATCH, m_TaskDefinition);

            // When the policy forbids reading, everything up to the task update is skipped,
            // leaving assignModel and resultFeatures null.
            if (importPolicy.CanProceedReadingFiles(m_FileOptions))
            {
                // Silent mode keeps the reader from asking the user anything during a batch run.
                m_FileOptions.ReaderOptions.InSilentMode = true;
                // For the ChangedFilesOnly and Files re-import methods only the files chosen for
                // this execution are read, otherwise all stored names; e.g. three stored files
                // with one changed under ChangedFilesOnly gives one FileInfo.
                m_FileOptions.ReaderOptions.Files = 
                    (m_FileOptions?.ReaderOptions?.ReImportMethod == ImportProcessTaskSerializer.ReImportReadMethod.ChangedFilesOnly ||
                        m_FileOptions?.ReaderOptions?.ReImportMethod == ImportProcessTaskSerializer.ReImportReadMethod.Files
                        ? m_FileOptions?.FilesReadForCurrentExecution
                        : m_FileOptions?.Filenames
                    ).Select(
                        file => new System.IO.FileInfo(file)).ToList();
                var readerOptions = m_FileOptions.ReaderOptions;
                // The adapter adjusts the reader options from the file list before reading; the
                // result is stored back on the options.
                m_FileOptions.Adapter.PrepareOptionsFromFiles(readerOptions);
                m_FileOptions.ReaderOptions = readerOptions;
                // Reads the files into m_FileOptions.Model; FatalError then ends the run.
                ReadFileHelper.ReadFiles(ref m_FileOptions);

                if (m_FileOptions.FatalError)
                {
                    return;
                }

                tempModel = m_FileOptions.Model as QuadriModel;
                // Copying straight from the file model is allowed only when it matches the
                // destination model and the adapter needs no conversion; otherwise the conversion
                // branch below must succeed.
                m_FileOptions.AllowCopyFromFilesModel =
                    ImportTaskHelper.IsFilesAndDestinationModelEqual(m_FileOptions, m_FileOptions.DestinationModel)
                    && !m_FileOptions.Adapter.IsConversionRequired();

                CrsTransformationHelper.SetCrsSourceInfoFromModel(tempModel, ref m_FileOptions);

                assignModel = m_FileOptions.DestinationModel;

                // success stays false when no conversion files are selected, so that case is
                // logged as an error and ends the run too.
                if (!m_FileOptions.AllowCopyFromFilesModel)
                {
                    bool success = false;
                    if (m_ConvertOptions.SelectedConversionFiles.Count > 0)
                    {
                        // When tasks are not matched by name, destination conflicts and the
                        // feature comparison are checked on the read model before converting.
                        if (!m_FileOptions.Adapter.DoMatchTasksByName())
                        {
                            if (ImportFileTaskAndFeatureToolkit.AnyDestinationModelConflict(m_FileOptions, m_QueryOptions, tempModel, assignModel))
                            {
                                return;
                            }
                            if (!m_FileOptions.Adapter.IsQuadriImport() && m_FileOptions.Adapter.FeatureComparison)
                            {
                                FeatureComparisonHelper.ApproveFeatureComparisonResultSilent(ref m_FileOptions, m_QueryOptions, tempModel);
                            }
                        }
                        // Must precede ConvertModel: it sets the adapter, the import folder and
                        // the selection the conversion uses.
                        SetOptionsForConvertTool();

                        // convert file to model (deserialize to FormatElements, filter and transform)
                        success = ConvertHelper.ConvertModel(
                            m_FileOptions.Model as QuadriModel,
                            m_FileOptions.DestinationModel,
                            m_ConvertOptions);

                        // The converted model replaces tempModel and becomes the model later
                        // queries run against.
                        if (success)
                        {
                            tempModel = m_ConvertOptions.ResultModel;
                            m_QueryOptions.CurrentModel = tempModel;
                        }
                    }
                    if (!success)
                    {
                        // The failure is written to both the user log and the developer log.
                        log.ErrorFormat(Cyvovo.Novapoint.Properties.Resources.NoObjectsConvertedForBatch, m_TaskDefinition.Name);
                        m_Log.ErrorFormat(Cyvovo.Novapoint.Properties.Resources.NoObjectsConvertedForBatch, m_TaskDefinition.Name);
                        return;
                    }
                }

                // Selection is applied while assigning only if the conversion did not already
                // apply it; a CRS transform below also turns it off.
                bool assignToSelection = !m_ConvertOptions.UseSelection;

                // evaluate spatial feature transform
                if (!m_FileOptions.Adapter.IsQuadriImport())
                {
                    //This is here since it needs a tempmodel to filter selection on. 
                    if (ImportFileTaskAndFeatureToolkit.AnyDestinationModelConflict(m_FileOptions, m_QueryOptions, tempModel, assignModel))
                    {
                        // A conflict with the destination model stops the run before anything is
                        // copied; the check sees tempModel as it is now, possibly converted.
                        return;
                    }
                    if (m_FileOptions.Adapter.FeatureComparison)
                    {
                        FeatureComparisonHelper.ApproveFeatureComparisonResultSilent(ref m_FileOptions, m_QueryOptions, tempModel);
                    }
                }

                if (m_FileOptions.IsTransformationRequired())
                {
                    // options starts as the same object as m_AssignCrsOptions; it is passed by ref
                    // so SetOptionsFromModel can fill it from the destination model.
                    AssignCrsToolOptions options = m_AssignCrsOptions;

                    CrsTransformationHelper.SetOptionsFromModel(assignModel, ref options);
                    CrsTransformationHelper.DoTransform(
                        assignToSelection,
                        tempModel,
                        m_FileOptions.Adapter,
                        m_AssignCrsOptions,
                        m_QueryOptions);
                    // On a failed transform the temporary models are freed and the run stops
                    // before the destination is touched.
                    if (m_AssignCrsOptions.TransformationFailed)
                    {
                        CleanupModels();
                        return;
                    }

                    tempModel = m_AssignCrsOptions.TransformModel;
                    assignToSelection = false; // we have allready assigned to selection by transforming.
                }

                // evaluate AOI
                AreaOfInterestHelper.EvaluateAreaOfInterestSilent(tempModel, assignModel, m_FileOptions, m_QueryOptions);

                // evaluate tasks and delete tasks and features that were copied in previous import. 
                if (!copyProcess.PreCopyProcess())
                {
                    // If the earlier output cannot be cleared, temporary models are freed and the
                    // run stops before the destination is changed.
                    CleanupModels();
                    return;
                }

                // Filled by CopyTempToDestModel, then used for location attributes and handed to
                // the copy process.
                QuadriFeatureIdList mappedFeatureIdList = new QuadriFeatureIdList();

                // Paired with the EndUpdate call after the task update further down.
                m_FileOptions.DestinationModel.BeginUpdate();

                // Copies the working model into the destination, filling resultNetElementIds and
                // mappedFeatureIdList as it goes.
                resultFeatures =
                    ModelHelper.CopyTempToDestModel(m_TaskDefinition,
                        assignToSelection,
                        m_FileOptions,
                        m_ConvertOptions,
                        m_AssignCrsOptions,
                        m_QueryOptions,
                        resultNetElementIds,
                        mappedFeatureIdList);

                m_Log.Info("Copy of batch run to destination model completed");

                TaskCreatorHelper.RemovePreviousImportTaskExecutions(m_TaskDefinition);

                if (tempModel != null)
                {

                    MultiFeatureIdList mappedList = null;
                    // When the CRS transform produced its own id mapping it is combined with the
                    // copy mapping; otherwise only the copy mapping is used.
                    if (m_AssignCrsOptions.TrasformMappedFeatureIdList == null)
                    {
                        mappedList = new MultiFeatureIdList(mappedFeatureIdList);
                    }
                    else
                    {
                        mappedList = new MultiFeatureIdList(m_AssignCrsOptions.TrasformMappedFeatureIdList, mappedFeatureIdList);
                    }

                    // Location attributes are built from the simple-geometry temp file of
                    // tempModel, using the combined mapping to reach the copied features.
                    KilometricUtils.createLocationAttribute(ImportTaskHelper.SimpleGeometriesTempFileName(tempModel), m_FileOptions.DestinationModel, mappedList);
                    ConvertHelper.CreateLocationalAttributesFromSimpleGeometryTempFile(false, m_AssignCrsOptions, tempModel, assignModel, null);
                }

                // Copy results are handed to the copy process, which uses them in PostCopyProcess.
                copyProcess.PrePostCopyProperties.MappedFeatureIdList = mappedFeatureIdList;
                copyProcess.PrePostCopyProperties.ResultFeatures = resultFeatures;
                copyProcess.PrePostCopyProperties.ResultNetElementIds = resultNetElementIds;
                copyProcess.PrePostCopyProperties.TaskDefinition = m_TaskDefinition;
                copyProcess.PrePostCopyProperties.SetIsSingleTask();

                importPolicy.SetTaskUpdatePolicy(m_TaskDefinition);
            }

            // Usage reports start whether or not files were read.
            AnalyticsHelper.InitiateUsageReports(m_FileOptions);

            // Task update runs only when the policy allows it; the update policy is set again here
            // because reading may have been skipped.
            if (importPolicy.CanProceedUpdateTask(m_FileOptions))
            {
                importPolicy.SetTaskUpdatePolicy(m_TaskDefinition);

                copyProcess.PostCopyProcess();

                // Adapter post-processing gets the destination model and the copied features; both
                // are null when reading was skipped.
                m_FileOptions.Adapter.ImportPostProcess(assignModel, resultFeatures, m_TaskDefinition);

                CleanupModels();
                m_Log.Info("Run Import as batch completed");
            }
            m_FileOptions.DestinationModel.EndUpdate();

            // Connected imports remove their downloaded temp files; other imports remove the files
            // unpacked from zips.
            if (m_FileOptions.ImportFromConnection)
            {
                ZippedFileUtilities.CleanupConnectedTempFiles(m_FileOptions);
            }
            else
            {
                ZippedFileUtilities.CleanupUnzippedTempFiles(m_FileOptions);
            }
        }

        /// <summary>
        /// Fills conversion options from the file and query options; must run before
        /// ConvertHelper.ConvertModel.
        /// </summary>
        private void SetOptionsForConvertTool()
        {
            m_ConvertOptions.Adapter = m_FileOptions.Adapter;
            // Importing into a separate task folder applies only to Quadri imports whose re-import
            // option asks for it.
            m_ConvertOptions.ImportTasksToFolder = m_FileOptions.Adapter.IsQuadriImport() && m_FileOptions.ReaderOptions.ReImportOption.InsertSelectedTasksToImportFolder;
            if (m_ConvertOptions.ImportTasksToFolder)
            {
                // Folder name: several files give "Import", one file "roads.xml" gives
                // "Import_roads"; with no files the name is left as it was.
                if (m_FileOptions.Filenames.Count > 1)
                {
                    m_ConvertOptions.ParallelFolderName = "Import";
                }
                else if (m_FileOptions.Filenames.Count == 1)
                {
                    m_ConvertOptions.ParallelFolderName = "Import_" + System.IO.Path.GetFileNameWithoutExtension(m_FileOptions.Filenames[0]);
                }
            }
            // Selection is used only for Quadri imports with chosen task ids or with a feature
            // query that does not select everything.
            m_ConvertOptions.UseSelection = m_FileOptions.Adapter.IsQuadriImport() && (m_QueryOptions.SelectionQuery.ChoosenTaskDefinitionIds.Count > 0 || !m_QueryOptions.SelectionQuery.FeatureQuery.SelectAll);

            if (!m_ConvertOptions.UseSelection)
            {
                return;
            }
            // The selection query runs against the read file model, not the destination.
            m_QueryOptions.CurrentModel = m_FileOptions.Model as QuadriModel;
            m_ConvertOptions.SelectedQuadriFeatures = m_QueryOptions.RunCurrentQuery(true);
            if (m_QueryOptions.SelectionQuery.ChoosenTaskDefinitionIds.Count > 0)
            {
                m_ConvertOptions.SelectedTaskIds = new List<int>();
                foreach (int taskId in m_QueryOptions.SelectionQuery.ChoosenTaskDefinitionIds)
                {
                    m_ConvertOptions.SelectedTaskIds.Add(taskId);
                }
            }

            // An empty feature result with no chosen tasks switches selection off again.
            if (m_ConvertOptions.SelectedQuadriFeatures.Count == 0 && m_QueryOptions.SelectionQuery.ChoosenTaskDefinitionIds.Count == 0)
            {
                m_ConvertOptions.UseSelection = false;
                return;
            }

            m_ConvertOptions.UpdateSelectedTasks();
            // Reached only when UseSelection is true, which needs a Quadri import, so this gives
            // the same value as the earlier assignment.
            m_ConvertOptions.ImportTasksToFolder = m_FileOptions.ReaderOptions.ReImportOption.InsertSelectedTasksToImportFolder;
        }

        /// <summary>
        /// Read-only features and net elements are reported first, but deletion is attempted
        /// anyway; the return value reflects feature deletion only, and net elements are handled
        /// only for a non-null query.
        /// </summary>
        internal bool RemovePreviousFeaturesAndNetElements(QuadriFeatureQuery previousResultQuery, QuadriNetElementQuery previousNetElementQuery)
        {
            var deletedExisting = false;

            if (!ImportFileTaskAndFeatureToolkit.CanDeletePreviousImportedFeatures(previousResultQuery))
            {
                ImportFileTaskAndFeatureToolkit.ReportReadOnlyFeatures(previousResultQuery);
            }

            // Delete the features that was imported(copied) in the previous import.
            deletedExisting = ImportFileTaskAndFeatureToolkit.DeletePreviousImportedFeatures(previousResultQuery);

            if (previousNetElementQuery != null &&
                !ImportFileTaskAndFeatureToolkit.CanDeletePreviousNetElements(previousNetElementQuery))
            {
                IUserLog log = ApplicationBase.GetUserLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
                log.Error(Cyvovo.Novapoint.Properties.Resources.DeleteReadOnlyNetElementsErrorMessage);
            }

            if (previousNetElementQuery != null)
            {
                ImportFileTaskAndFeatureToolkit.DeletePreviousImportedNetElements(previousNetElementQuery);
            }

            return deletedExisting;
        }

        /// <summary>
        /// Frees the temporary models held by the CRS, conversion and file options.
        /// </summary>
        private void CleanupModels()
        {
            m_AssignCrsOptions.CleanupModel();
            m_ConvertOptions.CleanupModels();
            m_FileOptions.CleanupModel();
        }

        #region Task

        /// <summary>
        /// Currently not applicable
        /// </summary>
        public QuadriTaskDefinition TaskBeingPerformed
        {
            get
            {
                // Always null; this performer does not expose a running task.
                return null;
            }
        }

        /// <summary>
        /// Verb = To Insert
        /// </summary>
        public TaskPerformerVerb Verb
        {
            get
            {
                // Always Insert.
                return TaskPerformerVerb.Insert;
            }
        }

        /// <summary>
        /// Definition of the task type performed by this task performer
        /// </summary>
        public TaskTypeDefinition Definition
        {
            get
            {
                // Taken from the serializer, as is Tag below.
                return m_TaskSerializer.Definition;
            }
        }

        /// <summary>
        /// Tag attached to task done by this task performer
        /// </summary>
        public string Tag
        {
            get
            {
                return m_TaskSerializer.Tag;
            }
        }

        #endregion
    }
}
