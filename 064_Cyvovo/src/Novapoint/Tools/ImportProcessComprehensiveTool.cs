/*
 * Runs an import wizard that reads source files, optionally converts and CRS-transforms them, and
 * copies the result into the current model under a task. The class owns six sub-tools (open file,
 * convert, assign CRS, feature query, EDS task selection, DCM connection) and keeps their option
 * objects in step through Changed event handlers and Transfer* helpers. Progress is tracked in a
 * shared ImportProcessStateProperties (read, converted, transformed), and GetInputModel uses it to
 * pick the most advanced model. Preview and Confirm both first invalidate stale stages and then
 * run ReadThenConvert; Confirm then runs a duplicate check, a pre-copy process, the model copy, a
 * post-copy process and adapter post-processing. InitializeOptions restores a saved task as a
 * template or a rerun, and m_ImportExecutionMode (MANUAL, TEMPLATE, TASK_RERUN) changes how
 * reading, task matching and copying behave.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.IO;
using Cyvovo.Core.IO.ConnectionService;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Annotations;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.IO.FeatureConverter;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.TaskPerformers;
using Cyvovo.Beldalio.DoubletChecker;
using Cyvovo.Novapoint.DoubletChecker;
using Cyvovo.Beldalio.Toolkits;
using QuadriCompositeTaskDefinition = Cyvovo.Beldalio.Core.QuadriCompositeTaskDefinition;
using QuadriAssociationAttribute = Cyvovo.Beldalio.Core.QuadriAssociationAttribute;
using ISelectionOption = Cyvovo.Beldalio.Tools.ISelectionOption;
using UiWindowDefinition = Cyvovo.Core.UI.UiWindowDefinition;
using IConnectToolOptions = Cyvovo.Core.IO.ConnectionService.IConnectOptions;

namespace Cyvovo.Novapoint.Tools
{
    public class ImportProcessComprehensiveTool : TaskPerformerComprehensiveTool
    {
        #region Fields

        /// <summary>
        /// Sub-tool instances created in SetupSubTools. Preview and Confirm throw
        /// InvalidDataException when some of them are null, InitializeFunctionReadiness and
        /// CleanupModels skip the null ones, and most other methods assume SetupSubTools has
        /// already run.
        /// </summary>
        private OpenFileTool m_OpenFileTool;
        private ConvertModelTool m_ConvertModelTool;
        private AssignCrsTool m_AssignCrsTool;
        private FeatureQueryTool m_QueryTool;
        private EDSTaskSelectionTool m_EDSTaskSelectionTool;
        private QuadriDcmConnectionTool m_QuadriDcmConnectionTool;
        /// <summary>
        /// Shared stage flags (IsRead, IsConverted, IsTransformed, IsDeferredAoiPerformed,
        /// InConfirm and others). GetInputModel, GetSelectionModel and the Step methods read them,
        /// and they are reset whenever files, CRS, reader options or conversion rules change, so
        /// the next run starts again from the read step.
        /// </summary>
        private ImportProcessStateProperties m_ImportProcessState;

        /// <summary>
        /// Readiness flag written by InitializeOptions and the options-changed handlers. Every
        /// branch of CanConfirm ANDs it with the base result, so no other check can enable Confirm
        /// while it is false.
        /// </summary>
        private bool m_CanConfirm;
        /// <summary>
        /// Ids of features and net elements that lie outside the destination model's area of
        /// interest. EvaluateAreaOfIntrest or the deferred evaluation in
        /// ContinueBasedOnAreaOfInterestCheck fills them, and Reset clears them.
        /// </summary>
        private List<int> m_FeaturesOutside = new List<int>();
        private List<int> m_NetElementsOutside = new List<int>();
        /// <summary>
        /// Developer log for this class. Messages meant for the user go through IUserLog from
        /// ApplicationBase.GetUserLogger instead.
        /// </summary>
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// File handling policy built anew on every Enter. Reading, conversion and SetInputModel
        /// use it, so it is null until the tool has been entered once.
        /// </summary>
        private FileHandlingPolicies m_Policy;
        /// <summary>
        /// Exit sets MANUAL and InitializeOptions sets TEMPLATE or TASK_RERUN. The mode decides
        /// whether options are reset on entry, whether tasks are matched by name, and whether
        /// earlier task results steer the copy.
        /// </summary>
        private ImportExecutionMode m_ImportExecutionMode;
        /// <summary>
        /// Id of the file task reported by CheckRemoveFileTask in the CopyFrom* methods.
        /// SetCopyArgs leaves this id out of the selected task ids so that the copy does not
        /// reference it.
        /// </summary>
        private int m_RemovedTaskId;
        /// <summary>
        /// Set by InitializeFunctionReadiness and cleared by Reset. InitializeOptions uses it to
        /// tell a template load on an entered tool (true) from a task rerun (false).
        /// </summary>
        private bool m_IsInitialized;

        #endregion Fields

        #region Construction

        /// <summary>
        /// Creates a new instance of ImportProcessComprehensiveTool class.
        /// </summary>
        public ImportProcessComprehensiveTool()
            : base(null, true)
        {
            // This serializer instance is only used for its Tag.
            var serializer = new ImportProcessTaskSerializer();
            // Registers an import task performer, with its own serializer, so the task registry
            // can run import tasks created by this wizard.
            Novapoint.TaskPerformerRegistry.Register(new TaskPerformers.ImportTaskPerformer(new ImportProcessTaskSerializer()));

            // do not preview duplicate objects in Import Process Wizard, preview always in Duplicate Object Indentify Wizard
            DoubletEnvironment.Instance.Settings.LoadFromConfig();
            var taskPerformer = Novapoint.TaskPerformerRegistry.FindTaskPerformer(serializer.Tag, TaskPerformerVerb.Modify);

            // The state object must exist before Reset runs, because Reset calls
            // m_ImportProcessState.Reset().
            m_ImportProcessState = new ImportProcessStateProperties();
            Reset();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Evaluates if the import process can perform any operation on the taskDefinition given
        /// </summary>
        /// <param name="taskDefinition">The Task Definition to be evaluated</param>
        /// <returns>
        /// True if the process can import the files to the taskDefinition.
        /// False if the taskDefinition is readonly or if the proper parent folder is readonly.
        /// </returns>
        public override bool CanPerformTask(QuadriTaskDefinition taskDefinition)
        {
            // The base result can only be narrowed here. A null task, a missing parent, a parent
            // that is not a composite folder, or a parent with a different task type all return
            // the base result unchanged.
            bool baseEnabled = base.CanPerformTask(taskDefinition);

            if (taskDefinition == null)
            {
                return baseEnabled;
            }

            if (taskDefinition.ParentFolder == null)
            {
                return baseEnabled;
            }

            QuadriCompositeTaskDefinition parent = taskDefinition.ParentFolder as QuadriCompositeTaskDefinition;
            if (parent == null)
            {
                return baseEnabled;
            }

            // Only a parent folder with the same task type tag can block the task. For example, a
            // read-only import folder holding an import task makes the result false, while a
            // read-only folder of another type has no effect.
            if (parent.TaskTypeTag != taskDefinition.TaskTypeTag)
            {
                return baseEnabled;
            }

            return (!parent.ReadOnly && baseEnabled);
        }

        /// <summary>
        /// Allow initialization when entering toolmode
        /// </summary>
        protected override void Enter()
        {
            // A fresh policy on every entry, so reads in this session use the current service
            // state.
            m_Policy = new FileHandlingPolicies(ServiceManager.Instance);

            foreach (ToolBase tool in Tools)
            {
                ComprehensiveTool subtool = tool as ComprehensiveTool;

                if (subtool == null)
                {
                    continue;
                }

                // Removing the handler before adding it keeps one subscription per sub-tool,
                // however many times Enter runs. Without the removal, each re-entry would add
                // another call of SubToolConfirmedAndExited.
                subtool.ConfirmedAndExited -= SubToolConfirmedAndExited;
                subtool.ConfirmedAndExited += SubToolConfirmedAndExited;
            }

            // Options must be reset and the destination model set before base.Enter shows the
            // tool.
            InitializeFunctionReadiness();
            base.Enter();
        }

        /// <summary>
        /// Allow "cleanup" after exiting the toolmode
        /// </summary>
        protected override void Exit()
        {
            //store the current model - since cleanup will remove the featuresset in the wizard
            QuadriModel currentModel = Helper.GetCurrentModel();

            // Frees the read, converted and transformed models held by the sub-tool options and
            // detaches the query tool's model before state is reset.
            CleanupModels();

            // Goes back to MANUAL so that the next Enter resets every option; a TASK_RERUN mode
            // would keep the deserialized options.
            m_ImportExecutionMode = ImportExecutionMode.MANUAL;
            Reset();

            m_OpenFileTool.Options.ResetTemplateFilter();
            m_OpenFileTool.Options.EnableTaskCheckBox = false;
            m_OpenFileTool.Options.SplitImportTaskFromTaskTree = false;

            // Temporary files are removed according to their origin: files downloaded from a
            // connection, or files unpacked from an archive.
            if (m_OpenFileTool.Options.ImportFromConnection)
            {
                ZippedFileUtilities.CleanupConnectedTempFiles(m_OpenFileTool.Options);
            }
            else
            {
                ZippedFileUtilities.CleanupUnzippedTempFiles(m_OpenFileTool.Options);
            }

            // Lets the adapter's current reader release its resources; nothing happens when there
            // is no adapter or no reader.
            CleanUpFromAdapters(m_OpenFileTool.Options.Adapter);

            base.Exit();
        }

        /// <summary>
        /// Setup all subtools
        /// </summary>
        /// <param name="subTools">Empty subtool list</param>
        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            // The order of the Add calls below sets the order of the base Tools list, which Enter
            // walks to wire the confirmation handlers.
            m_OpenFileTool = new OpenFileTool();
            m_QueryTool = new FeatureQueryTool("SelectFromConverted", true);
            m_ConvertModelTool = new ConvertImportModelTool();
            m_AssignCrsTool = new AssignCrsTool();
            m_EDSTaskSelectionTool = new EDSTaskSelectionTool();
            m_QuadriDcmConnectionTool = new QuadriDcmConnectionTool();
            m_ConvertModelTool.Options.Mode = ConvertModelToolOptions.ConversionMode.Import;

            subTools.Add(m_OpenFileTool);
            subTools.Add(m_ConvertModelTool);
            subTools.Add(m_AssignCrsTool);
            subTools.Add(m_QueryTool);
            subTools.Add(m_EDSTaskSelectionTool);
            subTools.Add(m_QuadriDcmConnectionTool);

            // Only these four option objects raise Changed into this tool; the EDS and DCM tool
            // options are read directly where needed.
            m_OpenFileTool.Options.Changed += OpenFileOptionsChanged;
            m_ConvertModelTool.Options.Changed += ConvertModelOptionsChanged;
            m_AssignCrsTool.Options.Changed += AssignCrsOptionsChanged;
            m_QueryTool.Options.Changed += QueryOptionsChanged;
        }

        /// <summary>
        /// Initialize function and button status
        /// </summary>
        private void InitializeFunctionReadiness()
        {
            // Returns early when called before SetupSubTools, leaving m_IsInitialized false.
            if (m_OpenFileTool == null)
            {
                return;
            }
            m_IsInitialized = true;
            // Outside a rerun, every option is reset and the converter is aimed at the current
            // model's feature catalogue. A rerun keeps the options that InitializeOptions
            // deserialized.
            if (m_ImportExecutionMode != ImportExecutionMode.TASK_RERUN)
            {
                m_OpenFileTool.Options.Reset();

                if (m_ConvertModelTool != null)
                {
                    m_ConvertModelTool.Options.Reset();
                    var standard = Helper.GetCurrentModel().Project.FeatureCatalogue.Standard;
                    // A catalogue standard of "QuadriDCM", in any letter case, is converted to the
                    // destination format "QuadriModel". For example, "quadridcm" becomes
                    // "QuadriModel", and any other standard is passed through unchanged.
                    if (string.Compare(
                        standard,
                        "QuadriDCM",
                        StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        standard = "QuadriModel";
                    }
                    m_ConvertModelTool.Options.DestinationFormat = standard;
                    m_ConvertModelTool.Options.DestinationVersion = Helper.GetCurrentModel().Project.FeatureCatalogue.Version;
                    m_ConvertModelTool.Options.DestinationFeatureCatalogue =
                        Helper.GetCurrentModel().Project.FeatureCatalogue;
                }

                if (m_AssignCrsTool != null)
                {
                    m_AssignCrsTool.Options.Reset();
                }

                if (m_EDSTaskSelectionTool != null)
                {
                    m_EDSTaskSelectionTool.Options.Reset();
                    m_EDSTaskSelectionTool.Options.CurrentModel = Helper.GetCurrentModel();
                    // Sets the EDS WMS default using task index 0, the same call the format-change
                    // handler makes for non-geotechnical formats.
                    EdsTaskHelper.SetWmsDefault(0, m_OpenFileTool.Options,
                        m_EDSTaskSelectionTool.Options);
                }

                if (m_QueryTool != null)
                {
                    // Selection stays disabled until a read makes a model available;
                    // TransferModelsToQueryTool enables it again.
                    m_QueryTool.Enabled = false;
                }

                // Confirmation waits until files and conversion rules make it possible again.
                m_CanConfirm = false;
                m_OpenFileTool.Options.IsTaskReRun = false;
                DestinationModel = Helper.GetCurrentModel();
                m_OpenFileTool.Options.DestinationModel = DestinationModel;
            }
            else
            {
                // In a rerun the destination is the model that owns the task's earlier result. If
                // there is no result query, DestinationModel keeps whatever value it had.
                m_OpenFileTool.Options.IsTaskReRun = true;
                if(Helper.CurrentTaskResultQuery != null)
                {
                    DestinationModel = ApplicationBase.DataManager.FindModel(Helper.CurrentTaskResultQuery.ModelId) as QuadriModel;
                    m_OpenFileTool.Options.DestinationModel = DestinationModel;
                }
            }
            
            // Stage flags are cleared in both branches, so a new session always starts with
            // nothing read.
            m_ImportProcessState.Reset();

            if (m_QuadriDcmConnectionTool != null)
            {
                // The DCM connection tool always works against the current model, whatever the
                // mode.
                m_QuadriDcmConnectionTool.Options.CurrentModel = Helper.GetCurrentModel();
            }
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new ImportProcessTaskSerializer();
        }

        /// <summary>
        /// Restores a saved import task into the sub-tool options. Every option is reset, the
        /// serializer's values are applied, the adapter is found, the reader options are rebuilt
        /// and m_CanConfirm is worked out. If the tool was initialized the load counts as a
        /// template; otherwise it counts as a rerun.
        /// </summary>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            try
            {
                OpenFileToolOptions fileOptions = m_OpenFileTool.Options;
                ConvertModelToolOptions convertOptions = m_ConvertModelTool.Options;
                EDSTaskToolOptions taskOptions = m_EDSTaskSelectionTool.Options;
                FeatureQueryToolOptions queryOptions = m_QueryTool.Options;
                AssignCrsToolOptions assignCrsOptions = m_AssignCrsTool.Options;

                // A serializer of any other type returns before anything is reset.
                if (!(taskSerializer is ImportProcessTaskSerializer serializer))
                {
                    return;
                }
                // Everything is cleared before deserializing, so no file list, rule or selection
                // from an earlier session mixes with the saved one.
                m_ImportProcessState.Reset();
                fileOptions.CleanupModel();
                fileOptions.Reset();
                convertOptions.CleanupModels();
                convertOptions.Reset();
                m_QuadriDcmConnectionTool.Options.Reset();
                queryOptions.Reset();
                assignCrsOptions.Reset();
                taskOptions.Reset();
                

                // m_IsInitialized is only true after InitializeFunctionReadiness ran on Enter, so
                // a load into an entered tool is a template. A load before Enter is taken as a
                // rerun.
                if (m_IsInitialized)
                {
                    m_ImportExecutionMode = ImportExecutionMode.TEMPLATE;
                    fileOptions.IsTemplate = true;
                }
                else
                {
                    m_ImportExecutionMode = ImportExecutionMode.TASK_RERUN;
                }

                ImportSerializeDeserializeToolkit.DeserializeConversionfileNames(serializer, convertOptions);
                ImportSerializeDeserializeToolkit.DeserializeFilenames(serializer, fileOptions);
                ImportSerializeDeserializeToolkit.DeserializeFileVersions(serializer, fileOptions);
                ImportSerializeDeserializeToolkit.DeserializeImportFromConnection(serializer, fileOptions);
                ImportSerializeDeserializeToolkit.DeserializeConnectedProject(serializer, fileOptions);
                ImportSerializeDeserializeToolkit.DeserializeConnectedObjects(serializer, fileOptions);
                ImportSerializeDeserializeToolkit.DeserializeConnectedSelectionIdPathList(serializer, fileOptions);
                ImportSerializeDeserializeToolkit.DeserializeConnectedServiceProvider(serializer, fileOptions);
                ImportSerializeDeserializeToolkit.DeserializeConnectedRepositoryId(serializer, fileOptions);
                ImportSerializeDeserializeToolkit.DeserializeSelectedFileInfo(serializer, fileOptions);
                ImportSerializeDeserializeToolkit.DeserializeSelectedRootInfo(serializer, fileOptions);
                // The deserialized file names become the original file list, and the change flag
                // tells the open-file tool to update from it.
                if (fileOptions.Filenames != null)
                {
                    fileOptions.OriginalFiles.AddRange(fileOptions.Filenames.ToList());
                    fileOptions.IsOriginalFilesChanged = true;
                }
                ImportSerializeDeserializeToolkit.DeserializeFileFormat(serializer, fileOptions);
                ImportSerializeDeserializeToolkit.DeserializeCrsData(serializer, fileOptions);
                ImportSerializeDeserializeToolkit.DeserializeAdapterOptions(serializer, fileOptions);
                ImportSerializeDeserializeToolkit.DeserializeEdsMap(serializer, taskOptions);
                ImportSerializeDeserializeToolkit.DeserializeSelection(serializer, queryOptions);
                ImportSerializeDeserializeToolkit.DeserializeSelectAllFromFolder(serializer, fileOptions);
                ImportSerializeDeserializeToolkit.DeserializeRemoveFeaturesOutsideAoi(serializer, fileOptions);
                ImportSerializeDeserializeToolkit.DeserializeToolOptionsFromExtension(serializer, fileOptions, Tools);
                ImportSerializeDeserializeToolkit.DeserializeIsFeatureService(serializer, fileOptions);
                
                // Outside template mode, exactly one warning is written: an old-version warning
                // when the serializer version equals OldVersion, and the previous-query warning
                // otherwise. Template loads write neither.
                if (serializer != null && serializer.Version.Equals(ImportProcessTaskSerializer.OldVersion) && m_ImportExecutionMode != ImportExecutionMode.TEMPLATE)
                {
                    IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    log.Warn(Cyvovo.Novapoint.Properties.Resources.OldSelectionQuery);
                }
                else
                {
                    if (m_ImportExecutionMode != ImportExecutionMode.TEMPLATE)
                    {
                        IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        log.Warn(Cyvovo.Novapoint.Properties.Resources.PreviousQueryContainedInstances);
                    }

                }

                taskOptions.CurrentModel = Helper.GetCurrentModel();
                // Unlike the reset path, this uses the EDS task index restored from the
                // serializer.
                EdsTaskHelper.SetWmsDefault(taskOptions.SelectedEDSTask, fileOptions, taskOptions);

                // The destination format is the catalogue standard exactly as stored. Version and
                // catalogue are only filled in when the serializer left them as an empty string or
                // null.
                convertOptions.DestinationFormat = Helper.GetCurrentModel().Project.FeatureCatalogue.Standard;
                if (convertOptions.DestinationVersion == "")
                {
                    convertOptions.DestinationVersion = Helper.GetCurrentModel().Project.FeatureCatalogue.Version;
                }

                if (convertOptions.DestinationFeatureCatalogue == null)
                {
                    convertOptions.DestinationFeatureCatalogue = Helper.GetCurrentModel().Project.FeatureCatalogue;
                }

                // When opened from a task, the file dialog does not open automatically. The import
                // counts as multi-import when that task is a composite folder that has import
                // sub-tasks.
                if (Helper.CurrentTaskDefinition != null)
                {
                    fileOptions.AutomaticOpenFileDialog = false;
                    fileOptions.IsMultiImportFromOrigin = Helper.CurrentTaskDefinition is QuadriCompositeTaskDefinition folder
                                                          && TaskCreatorHelper.AnyImportSubTasks(folder);
                }

                FileHandlingPolicies policy = new FileHandlingPolicies(ServiceManager.Instance);

                // A rerun updates the file list with the saved re-import method and forces a fresh
                // Replace read. When the task has run before, it also collects the task ids
                // produced by that run from the feature and net element result queries.
                if (m_ImportExecutionMode == ImportExecutionMode.TASK_RERUN)
                {

                    m_OpenFileTool.UpdateWithAvailableFiles(serializer.ReImportMethod);

                    fileOptions.AreFilesRead = false;
                    fileOptions.IsRepeatRead = true;

                    fileOptions.IsTaskReRun = true;
                    fileOptions.RepeatMethod = OpenFileToolOptions.ReadRepeatMethod.Replace;

                    if (Helper?.CurrentTaskDefinition?.LastExecution != null)
                    {
                        fileOptions.PreviousSelectedTaskIds =
                            ImportFileTaskAndFeatureToolkit.GetTaskIdsFromPreviousImport(Helper.CurrentTaskResultQuery, Helper.CurrentTaskNetElementResultQuery);
                    }
                }

                FileHandlingToolkit fileToolkit = policy.FileToolkit;

                //Obtain the correct importadapter
                string filter = fileOptions.TemplateFilter ?? fileOptions.Format;

                ImExFormatAdapterBase adapter;

                if (string.IsNullOrEmpty(filter))
                {
                    adapter = policy.FindSelectedAdapter();
                }
                else
                {
                    adapter = fileToolkit.AdapterManager.FindAdapterWithFilter(filter) ?? fileToolkit.AdapterManager.FindAdapterFromFilterExtensions(filter);
                }

                ImExNovapointFormatAdapterBase typedAdapter = adapter as ImExNovapointFormatAdapterBase;

                // Without a Novapoint adapter, a fatal error is raised only when files are listed.
                // With no files the method returns quietly, leaving the adapter unset and
                // m_CanConfirm unchanged.
                if (typedAdapter == null)
                {
                    if (fileOptions.OriginalFiles.Count != 0)
                    {
                        m_ImportProcessState.FatalError = true;

                        IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        userLog.Error(
                            Cyvovo.Novapoint.Properties.Resources.NoAvailableAdapterText);
                    }
                    return;
                }

                fileOptions.Adapter = typedAdapter;
                // Only plain file imports load the input model here: always in a rerun, and in
                // template mode only when files are listed. Feature services and connections
                // obtain their model in Step1ReadFiles.
                if (!m_OpenFileTool.Options.IsFeatureService && !m_OpenFileTool.Options.ImportFromConnection)
                {
                    if ((m_ImportExecutionMode == ImportExecutionMode.TASK_RERUN || (m_ImportExecutionMode == ImportExecutionMode.TEMPLATE && fileOptions.Filenames.Count > 0)))
                        m_OpenFileTool.SetInputModel(policy);
                }
                DestinationModel = Helper.GetCurrentModel();
                m_OpenFileTool.Options.DestinationModel = DestinationModel;
                // A direct copy from the files model is allowed only when the files model matches
                // the destination model and the adapter needs no conversion.
                fileOptions.AllowCopyFromFilesModel =
                    ImportTaskHelper.IsFilesAndDestinationModelEqual(fileOptions, DestinationModel) &&
                    !typedAdapter.IsConversionRequired();

                // Confirm is allowed only if there are files, and either a direct copy or at least
                // one conversion file, and no needed transformation is missing. For example, one
                // file, no conversion files and an adapter that needs conversion gives false.
                if (fileOptions.Filenames.Count > 0)
                {
                    if (fileOptions.AllowCopyFromFilesModel || convertOptions.SelectedConversionFiles.Count > 0)
                    {
                        if ((fileOptions.IsTransformationNeeded && !fileOptions.IsTransformationAvailable))
                        {
                            m_CanConfirm = false;
                        }
                        else
                        {
                            m_CanConfirm = true;
                        }
                    }
                    else
                    {
                        m_CanConfirm = false;
                    }
                }
                else
                {
                    m_CanConfirm = false;
                }

                // Reader options are rebuilt from the serialized adapter options and stored on the
                // file options before the remote and local branches adjust them.
                var readerOptions = (ReadOptionsBase)fileOptions.Adapter.CreateReaderOptions(fileOptions.SerializedAdapterOptions);
                fileOptions.ReaderOptions = readerOptions;

                // For remote sources, the first stored file name is used as the URL when the
                // reader options carry a URL. Local sources instead restore reader and unit
                // options, and get one FileInfo per file name, marked for a repeated read.
                if (fileOptions.Adapter.AdapterType == ImExType.Remote)
                {
                    RemoteLocationHelper.SetupRemoteSelection(DestinationModel, readerOptions as ISelectionOption);
                    // use url from task if url have not been changed
                    if (fileOptions.ReaderOptions is IUrl url && fileOptions.Filenames != null && fileOptions.Filenames.Count > 0)
                    {
                        url.Url = fileOptions.Filenames[0];
                    }
                }
                else
                {
                    ImportSerializeDeserializeToolkit.DeserializeReaderOptions(serializer, readerOptions);
                    fileOptions.ReaderOptions = readerOptions;
                    if (fileOptions.Adapter.EnableReaderUnitSelection)
                    {
                        ImportSerializeDeserializeToolkit.DeserializeUnitOptions(serializer, fileOptions);
                    }


                    // FileInfo objects are only path wrappers; files that no longer exist are not
                    // detected at this point.
                    readerOptions.Files = fileOptions.Filenames.Select(file => new FileInfo(file)).ToList();
                    if (readerOptions.Files.Any())
                    {
                        readerOptions.FileInfo = readerOptions.Files.First();
                    }

                    // RepeatedFiles is replaced, not extended, so it holds exactly the stored file
                    // names in their order.
                    fileOptions.RepeatedFiles.Clear();

                    foreach (string file in fileOptions.Filenames)
                    {
                        fileOptions.RepeatedFiles.Add(file);
                    }
                    fileOptions.IsRepeatRead = true;
                }

                // The DCM connection tool shares the same file options object, so later changes
                // are visible to it.
                m_QuadriDcmConnectionTool.Options.FileOptions = fileOptions;

            }

            catch (QuadriModelException ex)
            {
                m_Log.Error(ex);
                // The adapter's type registry id identifies the source in the exception report,
                // and "Unknown" is used when no adapter was set.
                string blackBoardId = "Unknown";
                if (m_OpenFileTool != null && m_OpenFileTool.Options.Adapter != null)
                {
                    blackBoardId = m_OpenFileTool.Options.Adapter.TypeRegistryID.ToString(CultureInfo.InvariantCulture);
                }

                QuadriModelExceptionHandler.HandleQuadriModelException(ex,
                    Cyvovo.Novapoint.Properties.Resources.UnableToOpenFile + Cyvovo.Novapoint.Properties.Resources.SourceModelNotCreated,
                    blackBoardId);
            }
            catch (NullReferenceException ex)
            {
                // A null reference while restoring is reported to the user as an unavailable file
                // and logged with its exception for developers; the exception is not rethrown.
                string msg = Cyvovo.Novapoint.Properties.Resources.FileNotAvailableMessage;

                IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(msg);

                m_Log.Error(msg, ex);
            }
        }

        /// <summary>
        /// Looks only at the current task's own read-only flag, unlike IsCurrentTaskReadOnly, which
        /// also checks a parent of the same type.
        /// </summary>
        private bool IsAnyTaskReadOnly => Helper?.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly;
        /// <summary>
        /// Applies the same parent rule as CanPerformTask. The task is read-only when it is marked
        /// so itself, or when its composite parent has the same type tag and is read-only.
        /// </summary>
        private bool IsCurrentTaskReadOnly
        {
            get
            {
                if (Helper.CurrentTaskDefinition == null)
                {
                    return false;
                }
                if (Helper.CurrentTaskDefinition.ReadOnly)
                {
                    return true;
                }
                QuadriCompositeTaskDefinition parent = Helper.CurrentTaskDefinition.ParentFolder as QuadriCompositeTaskDefinition;
                if (parent == null)
                {
                    return false;
                }
                return parent.TaskTypeTag == Helper.CurrentTaskDefinition.TaskTypeTag && parent.ReadOnly;
            }
        }

        protected override bool CanConfirm()
        {
            // A fatal open-file error exits the tool and cancels the active tool, and the checks
            // below still run afterwards.
            if (m_OpenFileTool.Options.FatalError)
            {
                Exit();
                //Cancel the ImportProcessWizard
                Novapoint.Instance.ToolManager.CancelActiveTool();
            }

            // The base result is required in every branch below.
            bool canConfirm = base.CanConfirm();

            //To fix AUT-1291 - use criteria to open the Import Wizard to the task we want to import to
            bool fileOptionsOK = !FatalError && !m_OpenFileTool.Options.FatalError;
            bool filenamesHaveContent = m_OpenFileTool.Options.Filenames != null && m_OpenFileTool.Options.Filenames.Count > 0;

            bool previewClicked = m_OpenFileTool.Options.PreviewButtonClicked;
            bool previewedAfterRead = m_OpenFileTool.Options.IsPreviewedAfterRead;

            // Both flags stay false without an adapter. A false notDbsAdapter means a DBS adapter,
            // or no adapter at all, which must be previewed before Confirm.
            bool notDbsAdapter = false;
            bool isNetworkAdapter = false;
            bool isFeatureService = m_OpenFileTool.Options.IsFeatureService;
            if (m_OpenFileTool.Options.Adapter != null)
            {
                notDbsAdapter = m_OpenFileTool.Options.Adapter.SupportedFormatName != "DBS";
                isNetworkAdapter = m_OpenFileTool.Options.Adapter.AdapterType == ImExType.Remote;
            }
            bool doConfirm;
            // Remote sources skip the file and read-only checks, but a DBS adapter must first be
            // previewed. A new feature-service import also needs its first file to exist on disk,
            // while a feature-service rerun does not. Local files need content and, for DBS, a
            // preview click or a preview after read. For example, a local DBS file that has never
            // been previewed gives false.
            if (isNetworkAdapter)
            {
                doConfirm = canConfirm && m_CanConfirm && fileOptionsOK &&
                            (notDbsAdapter || previewClicked);
            }
            else if (isFeatureService && !m_OpenFileTool.Options.IsTaskReRun)
            {
                doConfirm = canConfirm && !IsAnyTaskReadOnly && m_CanConfirm && fileOptionsOK &&
                            filenamesHaveContent && File.Exists(m_OpenFileTool.Options.Filenames[0]);
            }
            else if (isFeatureService && m_OpenFileTool.Options.IsTaskReRun)
            {
                doConfirm = canConfirm && !IsAnyTaskReadOnly && m_CanConfirm && fileOptionsOK &&
                            filenamesHaveContent;
            }
            else
            {
                doConfirm = canConfirm && !IsAnyTaskReadOnly && m_CanConfirm && fileOptionsOK &&
                            filenamesHaveContent && (notDbsAdapter || previewClicked || previewedAfterRead);
            }
            return doConfirm;
        }

        public virtual bool CanPreview()
        {
            // Uses the base readiness check only, without the import-specific flags that
            // CanConfirm adds.
            if (!base.CanConfirm())
                return false;

            ImExFormatAdapterBase adapter = m_OpenFileTool.Options.Adapter;

            // A remote source can be previewed as soon as a URL is known, taken from the wizard's
            // reader options or else from the adapter's reader options. Without a URL it falls
            // through to the file-name test.
            if (adapter?.AdapterType == ImExType.Remote)
            {
                IUrl readerOptionsUrl = null;
                if (m_OpenFileTool.Options.ReaderOptions == null)
                    return false;

                readerOptionsUrl = m_OpenFileTool.Options.ReaderOptions as IUrl;
                if (readerOptionsUrl == null && adapter.ReaderOptions is IUrl url)
                    readerOptionsUrl = url;

                if (readerOptionsUrl != null && !string.IsNullOrEmpty(readerOptionsUrl.Url))
                    return true;
            }

            if (m_OpenFileTool.Options.Filenames == null)
                return false;

            // A local preview needs at least one file name and no fatal error.
            return m_OpenFileTool.Options.Filenames.Count > 0 && !FatalError;
        }

        /// <summary>
        /// Reading is offered until the state records a completed read.
        /// </summary>
        public virtual bool CanRead()
        {
            //Return true if ReadPerformed is false
            return !m_ImportProcessState.IsRead;
        }

        /// <summary>
        /// Choosing conversion rules only makes sense for an adapter that needs conversion and has
        /// files listed. The FatalError property blocks it.
        /// </summary>
        public virtual bool CanSelectConversionRule()
        {
            OpenFileToolOptions fileOptions = m_OpenFileTool.Options;

            return fileOptions.Adapter != null &&
                   fileOptions.Adapter.IsConversionRequired() &&
                   fileOptions.Filenames.Count > 0 &&
                   !FatalError;
        }

        /// <summary>
        /// The converted model can be transformed when it holds features or net elements, or tasks
        /// other than import tasks.
        /// </summary>
        private bool CanTransformConverted()
        {
            QuadriModel resultModel = m_ConvertModelTool.Options.ResultModel;
            return resultModel != null
                && (resultModel.Project.GetFeatureCount() > 0
                || resultModel.Project.GetNetElementCount() > 0
                || ImportFileTaskAndFeatureToolkit.HasTasksOtherThanImport(resultModel.TaskRoot.TaskIndex.All.ToList()));
        }

        /// <summary>
        /// The conversion produced content if the result model has features, net elements, or more
        /// than two entries in its task index. A result with no features, no net elements and two
        /// tasks counts as empty.
        /// </summary>
        private bool AnyConverted(QuadriModel filesModel, QuadriModel convertedModel)
        {
            return convertedModel != null &&
                    (convertedModel.Project.GetFeatureCount() > 0 ||
                     convertedModel.Project.GetNetElementCount() > 0 ||
                     convertedModel.TaskTree.TaskIndex.All.Count() > 2);
        }

        /// <summary>
        /// Preview the selected file in a temporary model
        /// </summary>
        [ActionMethod("Preview", AllowedToRunMethodName = "CanPreview")]
        public void Preview()
        {
            // Unlike the query tool, the open, convert and assign-CRS tools are checked, and a
            // missing one stops Preview with an exception.
            if (m_OpenFileTool == null)
            {
                throw new InvalidDataException("OpenFileTool cannot be null!");
            }
            if (m_ConvertModelTool == null)
            {
                throw new InvalidDataException("ConvertTool cannot be null!");
            }
            if (m_AssignCrsTool == null)
            {
                throw new InvalidDataException("TransformTool cannot be null!");
            }
            OpenFileToolOptions fileOptions = m_OpenFileTool.Options;
            ConvertModelToolOptions convertOptions = m_ConvertModelTool.Options;
            AssignCrsToolOptions assignCrsOptions = m_AssignCrsTool.Options;
            FeatureQueryToolOptions queryOptions = m_QueryTool.Options;

            // After a read, a CRS, option or rule change discards every model and resets the stage
            // flags. A changed CRS is first copied back from the assign-CRS tool, and the input
            // model is set up again, so the pipeline below reads from scratch.
            if (fileOptions.AreFilesRead)
            {
                if (fileOptions.IsCrsChanged || fileOptions.IsOptionsChanged || convertOptions.RulesChangedForReRead)
                {
                    //--IK902 Fix issue where preview button is still working before import has been completed - added cleanup and reset in CleanupModels() --

                    CleanupModels();

                    fileOptions.ResetOptionsForReRead();
                    convertOptions.ResetOptionsForReRead();
                    assignCrsOptions.ResetOptionsForReRead();

                    if (fileOptions.IsCrsChanged)
                    {
                        TransferCrsToFileOptionsTool();
                    }
                    
                    // JP3305: May need reconversion after a new read operation

                    m_OpenFileTool.SetInputModel(m_Policy);
                    m_ImportProcessState.Reset();
                }
            }

            // New conversion rules make the conversion and transformation outdated. The
            // transformed model is dropped and locational attributes are marked as not yet
            // created.
            if (convertOptions.RulesChanged)
            {
                m_ImportProcessState.IsConverted = false;
                m_ImportProcessState.IsTransformed = false;
                assignCrsOptions.ResetOptionsForReRead();
                assignCrsOptions.CleanupModel();

                m_ImportProcessState.AreLocationalAttributesCreated = false;
            }

            // A changed selection drops the transformed model. For Quadri imports that compare
            // features, it also drops the conversion and passes the new selection to the
            // converter.
            if (fileOptions.IsSelectionChanged)
            {
                if (assignCrsOptions != null)
                {
                    assignCrsOptions.CleanupModel();
                    assignCrsOptions.ResetOptionsForReRead();
                    m_ImportProcessState.IsTransformed = false;
                }
                // else rethink... CleanupModel not required but the right thing to do
                fileOptions.IsSelectionChanged = false;
                if (fileOptions.Adapter.IsQuadriImport() && fileOptions.Adapter.FeatureComparison)
                {
                    //clear conversion of data due to new selection
                    convertOptions.CleanupModels();
                    convertOptions.ResetOptionsForReRead();
                    m_ImportProcessState.IsConverted = false;
                    // AUT- 1358/1595 Set new selection for new convert
                    TransferOptionsToConvertTool(fileOptions, convertOptions);
                }
            }

            // A CRS change forces a fresh read with the input model set up again.
            if (fileOptions.IsCrsChanged)
            {
                fileOptions.ResetOptionsForReRead();
                fileOptions.CleanupModel();
                // JP3305: May need reconversion after a new read operation
                m_OpenFileTool.SetInputModel(m_Policy);
                m_ImportProcessState.IsRead = false;
            }
            // Recorded before the pipeline runs. CanConfirm accepts this flag as the required
            // preview for DBS adapters.
            fileOptions.PreviewButtonClicked = true;

            //At this point, the reading options are set to read the features

            ImportPolicy importPolicy = ImportPolicyController.CreateImportPolicy(fileOptions, m_ImportExecutionMode);
            
            // When the pipeline stops, Preview ends, except for DBS adapters, which still go on to
            // show what is available.
            if(!ReadThenConvert(importPolicy, ref fileOptions, convertOptions))
            {
                if(fileOptions.Adapter.SupportedFormatName != "DBS")
                    return;
            }

            //handle a result flag, that can be transferred to confirm functionality => if true don't set models
            fileOptions.IsCrsChanged = false;
            fileOptions.IsOptionsChanged = false;
            fileOptions.IsSelectionChanged = false;

            // Nothing is previewed with an empty selection; the user is told instead.
            if (m_QueryTool.Options.SelectionQuery.IsEmpty())
            {
                string errorMessage = Cyvovo.Novapoint.Properties.Resources.NoSelection;

                IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                userLog.Error(errorMessage);
                return;
            }
            InitiatePreviewForAvailableModels(fileOptions, convertOptions, assignCrsOptions);
        }

        /// <summary>
        /// Shows the most advanced stage available: transformed, then converted, then read. Nothing
        /// is shown before a read. The drawing rule comes from the adapter.
        /// </summary>
        private void InitiatePreviewForAvailableModels(
                    OpenFileToolOptions fileOptions,
                    ConvertModelToolOptions convertOptions,
                    AssignCrsToolOptions transformOptions)
        {
            string ruleBase = fileOptions.GetDrawingRuleBasedOnAdapter();
            List<IQuery> queries = GetQueries();

            if (m_AssignCrsTool.Options.TransformationCompleted)
            {
                transformOptions.PreviewFeaturesIfAvailable(queries, ruleBase);
            }
            else if (m_ImportProcessState.IsConverted)
            {
                convertOptions.PreviewFeaturesIfAvailable(queries, ruleBase);
            }
            else if (m_ImportProcessState.IsRead)
            {
                fileOptions.PreviewFeaturesIfAvailable(queries, ruleBase);
            }
        }

        /// <summary>
        /// Builds the preview queries: the EDS WMS task query if there is one, then either the
        /// user's selection or queries covering the whole input model. The selection is only used
        /// when the query tool's model has the same ModelId as the input model.
        /// </summary>
        private List<IQuery> GetQueries()
        {
            IQuery task = EdsTaskHelper.GetWmsTaskQuery(m_EDSTaskSelectionTool.Options);

            QuadriSelection quadriSelection = m_QueryTool.Options.SelectionQuery;

            QuadriModel inputModel = GetInputModel();

            List<IQuery> queries = new List<IQuery>();
            if (task != null)
            {
                queries.Add(task);
            }

            // Only use selection model if it has same modelId as previewed model.
            if (m_QueryTool.Options.CurrentModel != null && quadriSelection != null &&
                m_QueryTool.Options.CurrentModel.ModelId == inputModel.ModelId)
            {
                queries.Add(quadriSelection);
                // The net element query copies only the geographic part of the feature selection,
                // and adds nodes whenever the selection is partial.
                var netElemSelection = new QuadriNetElementQuery(quadriSelection.ModelId);
                netElemSelection.Assign(quadriSelection.FeatureQuery); // since only geoselection is used
                if (!netElemSelection.SelectAll)
                {
                    netElemSelection.SelectNodes = true;
                }
                queries.Add(netElemSelection);
            }
            else if (inputModel != null)
            {
                // Without a matching selection, every source query produced for the input model is
                // previewed.
                List<SourceDisplayDataPair> pairs = NovapointCreator.MakeQueriesFromModel(inputModel).ToList();
                queries.AddRange(pairs.Select(pair => pair.Source.Query));
            }
            return queries;
        }

        /// <summary>
        /// Convert the features and/or network elements of the selected file
        /// </summary>
        protected override void Confirm(ref bool doConfirm)
        {

            // Confirm needs the open and convert tools; the assign-CRS, query and EDS tools are
            // read below without a check.
            if (m_OpenFileTool == null)
            {
                throw new InvalidDataException("OpenFileTool cannot be null!");
            }
            if (m_ConvertModelTool == null)
            {
                throw new InvalidDataException("ConvertTool cannot be null!");
            }

            // Marks that a confirm is running, for code that reads the shared state.
            m_ImportProcessState.InConfirm = true;

            Stopwatch sw = Stopwatch.StartNew();
            OpenFileToolOptions fileOptions = m_OpenFileTool.Options;
            ConvertModelToolOptions convertOptions = m_ConvertModelTool.Options;
            AssignCrsToolOptions assignCrsOptions = m_AssignCrsTool.Options;
            FeatureQueryToolOptions queryOptions = m_QueryTool.Options;
            EDSTaskToolOptions taskOptions = m_EDSTaskSelectionTool.Options;

            // Becomes false when the pipeline fails but deleted tasks still need updating. The
            // read and copy steps are then skipped, and only task updating and the post-copy
            // process run.
            bool read = true;

            // Determine state for moving forward
            EvaluateAndSetImportState();

            // evaluate if task may be reimported and if task contain readonly 
            if (!ReadFileHelper.IsLegalReImport(Helper.CurrentTaskDefinition, fileOptions, m_ImportExecutionMode))
            {
                doConfirm = Helper.CurrentTaskDefinition != null;
                FatalError = true;
                return; //do not move to next wizard page if import task already contains files
            }

            ImportPolicy importPolicy = ImportPolicyController.CreateImportPolicy(fileOptions, m_ImportExecutionMode);

            QuadriFeatureSet changedFeaturesForParallelReImport = null;
            List<int> netElementIds = new List<int>();
            QuadriFeatureIdList featureIdList = new QuadriFeatureIdList();
            bool didRemoveFeatures = false;


            //Read file (and select from converted data as param or use selection)
            if (!ReadThenConvert(importPolicy, ref fileOptions, convertOptions))
            {
                doConfirm = true;
                if (Helper.CurrentTaskDefinition == null)
                {
                    doConfirm = false;
                    return;
                }
                if (fileOptions.PreviewButtonClicked)
                {
                    doConfirm = false;
                    return;
                }
                
                var taskSerializer = (ImportProcessTaskSerializer)Helper.TaskSerializer;

                TaskCreatorHelper.UpdateTaskPropertiesFromSettings(Helper.CurrentTaskDefinition, taskSerializer, fileOptions, convertOptions);
                if (!importPolicy.AnyDeletedTasksToUpdate(fileOptions))
                {
                    return; // no files to import
                }
                read = false;
            }

            // The pre-copy process is built for both the read and the update-only paths, because
            // PostCopyProcess at the end runs on both.
            CopyProcessing preCopyProcess = PreCopyProcessMaker.CreateCopyProcess(
                fileOptions,
                importPolicy,
                m_ImportExecutionMode,
                Helper.CurrentTaskDefinition);

            if (read && importPolicy.CanProceedReadingFiles(fileOptions))
            {
                // for external adapters (DBS) input model comes from adapter
                if (m_ImportExecutionMode == ImportExecutionMode.MANUAL || m_ImportExecutionMode == ImportExecutionMode.TEMPLATE || importPolicy.CanProceedReadingFiles(fileOptions))
                {
                    // When the duplicate check stops the import, the wizard step follows the
                    // DoConfirm value that DoubletsCheck sets on its early-exit paths, and
                    // FatalError is raised.
                    if (!DoubletsCheck(fileOptions, queryOptions, convertOptions.SelectedConversionFiles))
                    {
                        doConfirm = fileOptions.DoConfirm;
                        FatalError = true;
                        return;
                    }

                    // Step4ServerLock returns true only when a needed server lock could not be
                    // extended.
                    if (Step4ServerLock(ref doConfirm, ref didRemoveFeatures, fileOptions))
                    {
                        doConfirm = false;
                        FatalError = true;
                        return;
                    }

                    if (!preCopyProcess.PreCopyProcess())
                    {
                        doConfirm = false;
                        FatalError = true;
                        return;
                    }
                    // Makes sure the current task has an execution before the serializer and the
                    // copy record results into it.
                    Helper.EnsureTaskExecution(true);

                    ImportProcessTaskSerializer taskSerializer = (ImportProcessTaskSerializer)Helper.TaskSerializer;
                    // The serializer is filled before the copy and again after the copy has run
                    // InitializeNormal, so the stored task reflects the final options.
                    TaskCreatorHelper.CreateAndUpdateTaskSerializer(ref taskSerializer, fileOptions, convertOptions, queryOptions, taskOptions);

                    // Opens an update batch on the destination model. The copy-failure path, the
                    // rerun abort and the normal end each close it with EndUpdate.
                    fileOptions.DestinationModel.BeginUpdate();

                    // A null result means the copy failed or was refused. The current task is then
                    // deleted unless it already is, the batch is closed, and the wizard stays.
                    changedFeaturesForParallelReImport = StepCopyModel(fileOptions, netElementIds, featureIdList);

                    if (changedFeaturesForParallelReImport == null)
                    {
                        doConfirm = false;
                        if (!Helper.CurrentTaskDefinition.IsDeleted)
                        {
                            // hot fix for fixing "onbuttonClicked" and hot fix for XTG check
                            Helper.CurrentTaskDefinition.Delete(); // remove to avoid two tasks with same id #74 11-10-2018
                        }
                        fileOptions.DestinationModel.EndUpdate();
                        return;
                    }
                    //intial previous import 
                    TaskCreatorHelper.RemovePreviousImportTaskExecutions(Helper.CurrentTaskDefinition);
                    taskSerializer.InitializeNormal(Helper.CurrentTaskDefinition);
                    TaskCreatorHelper.CreateAndUpdateTaskSerializer(ref taskSerializer, fileOptions, convertOptions, queryOptions, taskOptions);

                    // The id mapping, copied features, net element ids and task are passed to the
                    // post-copy process, which runs after the update batch.
                    preCopyProcess.PrePostCopyProperties.MappedFeatureIdList = featureIdList;
                    preCopyProcess.PrePostCopyProperties.ResultFeatures = changedFeaturesForParallelReImport;
                    preCopyProcess.PrePostCopyProperties.ResultNetElementIds = netElementIds;
                    preCopyProcess.PrePostCopyProperties.TaskDefinition = Helper.CurrentTaskDefinition;

                    //do this in serializer also, and set serializer if parallell import
                    preCopyProcess.PrePostCopyProperties.SetIsSingleTask();
                    importPolicy.SetTaskUpdatePolicy(Helper.CurrentTaskDefinition);

                    // After a conversion, locational attributes are created from the id mapping.
                    // If the transformation produced its own mapping, it is chained in front of
                    // the copy mapping, so ids can be followed from the converted model through
                    // the transform to the destination.
                    if (m_ImportProcessState.IsConverted)
                    {
                        MultiFeatureIdList multiFeatureIdLists;
                        if (m_AssignCrsTool.Options.TrasformMappedFeatureIdList == null)
                        {
                            multiFeatureIdLists = new MultiFeatureIdList(featureIdList);
                        }
                        else
                        {
                            multiFeatureIdLists = new MultiFeatureIdList(
                                m_AssignCrsTool.Options.TrasformMappedFeatureIdList,
                                featureIdList);
                        }
                        LocationHelper.CreateLocationalAttributesFromFile(Helper.GetCurrentModel(),
                            DestinationModel, multiFeatureIdLists, m_AssignCrsTool?.Options);
                    }
                }

                AnalyticsHelper.InitiateUsageReports(fileOptions);

                // A rerun whose task cannot be updated stops after the copy, closing the update
                // batch.
                if (m_ImportExecutionMode == ImportExecutionMode.TASK_RERUN)
                {
                    if (!importPolicy.CanProceedUpdateTask(fileOptions))
                    {
                        doConfirm = false;
                        fileOptions.DestinationModel.EndUpdate();
                        return;
                    }
                }
            }

            if (importPolicy.CanProceedUpdateTask(fileOptions))
            {
                importPolicy.SetTaskUpdatePolicy(Helper.CurrentTaskDefinition);
            }

            // Step 6 - Post copy to model
            preCopyProcess.PostCopyProcess();

            fileOptions.DestinationModel.EndUpdate();

            // The update-only path ends here, without adapter post-processing and without opening
            // a window.
            if (!read)
            {
                return;
            }
            // The reader options are copied back to the adapter so that its post-processing sees
            // the options used for this read.
            fileOptions.Adapter.ReaderOptions = (ImExFormatAdapterOptionsBase)fileOptions.ReaderOptions;
            fileOptions.Adapter.ImportPostProcess(DestinationModel, changedFeaturesForParallelReImport, Helper.CurrentTaskDefinition);
            OpenWindow();
        }

        private void CleanUpFromAdapters(ImExFormatAdapterBase adapter)
        {
            if (adapter == null)
            {
                return;
            }
            var reader = adapter.CurrentReader;
            if (reader == null)
            {
                return;
            }
            reader.CleanUp();
        }

        /// <summary>
        /// Import Task readiness function
        /// The default behavior is to prepare the various import steps by assuring step n is valid when step n-1 is valid
        /// However the use of xml files, which can be preread and preconverted per default, changes the situation and
        /// therefore the behavior - so partly n and n-1 can be out of sync - this is handled in this method.
        /// </summary>
        private void EvaluateAndSetImportState()
        {
            // Runs before Confirm's pipeline and applies the same invalidation rules as Preview.
            // The difference is that, when nothing changed, it marks the read stage as done;
            // Step1ReadFiles still reads when AreFilesRead is false.
            OpenFileToolOptions fileOptions = m_OpenFileTool.Options;
            ConvertModelToolOptions convertOptions = m_ConvertModelTool.Options;
            AssignCrsToolOptions assignCrsOptions = m_AssignCrsTool.Options;


            if (fileOptions.IsCrsChanged || fileOptions.IsOptionsChanged || convertOptions.RulesChangedForReRead)
            {
                CleanupModels();

                fileOptions.ResetOptionsForReRead();
                convertOptions.ResetOptionsForReRead();

                if (fileOptions.IsCrsChanged)
                {
                    TransferCrsToFileOptionsTool();
                }
                
                // JP3305: May need reconversion after a new read operation

                m_OpenFileTool.SetInputModel(m_Policy);
                m_ImportProcessState.Reset();
            }
            else
            {
                m_ImportProcessState.IsRead = true;
            }

            // New rules make the conversion outdated. Unlike Preview, this keeps the transformed
            // model and the IsTransformed flag.
            if (convertOptions.RulesChanged)
            {
                m_ImportProcessState.IsConverted = false;
                m_ImportProcessState.AreLocationalAttributesCreated = false;
            }

            // A new selection drops the transformed model. For Quadri imports that compare
            // features, it also discards the conversion and passes the selection to the converter.
            if (fileOptions.IsSelectionChanged)
            {
                if (assignCrsOptions != null)
                {
                    assignCrsOptions.CleanupModel();
                    assignCrsOptions.ResetOptionsForReRead();
                    m_ImportProcessState.IsTransformed = false;
                }
                // else rethink... CleanupModel not required but the right thing to do.. ?

                fileOptions.IsSelectionChanged = false;

                if (fileOptions.Adapter.IsQuadriImport() && fileOptions.Adapter.FeatureComparison)
                {
                    //clear conversion of data due to new selection
                    convertOptions.CleanupModels();
                    convertOptions.ResetOptionsForReRead();
                    m_ImportProcessState.IsConverted = false;
                    // AUT- 1358 Set new selection for new convert
                    TransferOptionsToConvertTool(fileOptions, convertOptions);
                }
            }

            // A CRS change makes the earlier read invalid. The file model is cleared and the input
            // model is set up again for a new read.
            if (fileOptions.IsCrsChanged)
            {
                fileOptions.ResetOptionsForReRead();
                fileOptions.CleanupModel();
                // JP3305: May need reconversion after a new read operation
                m_OpenFileTool.SetInputModel(m_Policy);
                m_ImportProcessState.IsRead = false;
            }
            
        }

        /// <summary>
        /// Returns false (go on) when nothing was converted and no direct copy is allowed.
        /// Otherwise it returns true and clears doConfirm only when ExtendServerLockIfNeeded
        /// reports failure, which the shown implementation never does. didRemoveFeatures is not
        /// changed.
        /// </summary>
        private bool Step4ServerLock(ref bool doConfirm, ref bool didRemoveFeatures, OpenFileToolOptions fileOptions)
        {
            if (!m_ImportProcessState.IsConverted && !fileOptions.AllowCopyFromFilesModel)
            {
                return false;
            }

            if (!ExtendServerLockIfNeeded())
            {
                doConfirm = false;
                return true;
            }
            return false;

        }

        /// <summary>
        /// Returns true to go on with the import, false to stop. DBS-style adapters use the fully
        /// qualified Novapoint doublet checker with rules from DoubletRuleBuilder. Other adapters
        /// use the unqualified DoubletCheck and DoubletRegister with rules built from the enabled
        /// adapter settings. The found doublets are stored on the file options for SetCopyArgs.
        /// </summary>
        private bool DoubletsCheck(OpenFileToolOptions fileOptions, FeatureQueryToolOptions queryOptions, Collection<string> selectedConversionFiles)
        {
            var adapter = fileOptions.Adapter;
            var dbsDoubletCheck = fileOptions.Adapter.UseDbsDoubletCheck();

            // load general doublet preview rule from config
            // will not work for QI(Quadri) and VPlusDwg, but they have another doublet preview solution
            DoubletEnvironment.Instance.Settings.LoadFromConfig();

            // load doublet preview rules specified in conversion file
            // if not present in conversion file, then will not overwrite rules loaded from from config
            DoubletEnvironment.Instance.Settings.LoadFromConversionFiles(selectedConversionFiles, fileOptions.Format, false);
            // Other adapters skip the check and go on when doublet checking is off, or when no
            // enabled adapter setting has the file's format name.
            if (!dbsDoubletCheck)
            {
                if (!DoubletEnvironment.Instance.Settings.HasDoubletCheck)
                {
                    return true;
                }
                
                if (!DoubletEnvironment.Instance.Settings.AdapterSettings.Exists(x =>
                                                                                    x.AdapterName == fileOptions.Format && x.Enable))
                {
                    return true;
                }
            }
            

            // remember changed and new objects
            if (fileOptions.IsTaskReRun)
            {
                Cyvovo.Novapoint.DoubletChecker.PreviousTaskExecution.Instance.IsReImport = true;
                if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.LastExecution != null)
                    Cyvovo.Novapoint.DoubletChecker.PreviousTaskExecution.Instance.FeatureInstances = Helper.CurrentTaskDefinition.LastExecution.ResultQuery.GetFeatureInstancesFromTypeQuery();
            }
            else
            {
                Cyvovo.Novapoint.DoubletChecker.PreviousTaskExecution.Instance.IsReImport = false;
                Cyvovo.Novapoint.DoubletChecker.PreviousTaskExecution.Instance.FeatureInstances.Clear();
            }

            // No input model means nothing to compare, so the import goes on.
            QuadriModel sourceModel = GetInputModel();
            if (sourceModel == null)
            {
                return true;
            }
            // Both registers are cleared so that only doublets from this check are reported and
            // copied.
            DoubletRegister.Register.DoubletsByType.Clear();
            Cyvovo.Novapoint.DoubletChecker.DoubletRegister.Register.DoubletsByType.Clear();

            QuadriFeatureSet importFeatures = null;

            // if file is read auto from QDCMTools (bypass optionsfrom preview)
            if (sourceModel == queryOptions.CurrentModel)
            {
                importFeatures = queryOptions.RunCurrentQuery(true);
            }
            else
            {
                importFeatures = sourceModel.Project.GetCompleteFeatureSet();
            }

            // AUT-289 it is usefull to get existing in the whole model, and filter whether or not to copy or not  ========>
            QuadriFeatureSet existingFeatures;
            // With general doublet checking, the whole destination model is compared. Otherwise
            // only destination features inside the source's bounding box are compared.
            if (!dbsDoubletCheck && DoubletEnvironment.Instance.Settings.HasDoubletCheck)
            {
                existingFeatures = fileOptions.DestinationModel.Project.GetCompleteFeatureSet();
            }
            else
            {
                existingFeatures = ImportFileTaskAndFeatureToolkit.GetDestFeaturesWithinSourceBoundingBox(importFeatures, fileOptions.DestinationModel);
            }

            if (fileOptions.IsTaskReRun && !dbsDoubletCheck)
            {
                // check which features ahve been read from file in last run.
                QuadriFeatureSet prevFeatures = GetFeaturesFromPreviousRun();

                if (prevFeatures != null && prevFeatures.Count > 0) // can be 0?
                {
                    QuadriFeatureSet emptyFeatures = prevFeatures.Model.Project.GetEmptyFeatureSet();

                    var prevIds = new HashSet<Guid>();

                    for (var i = 0; i < prevFeatures.Count; ++i)
                    {
                        var elem = prevFeatures.GetItem(i);
                        prevIds.Add(elem.Guid);
                    }
                }
            }
            // <=======

            if (existingFeatures == null || existingFeatures.Count == 0) // can be 0?
            {
                return true; // no doublets possible, continue import, no existing features
            }

            AdapterSetting adapterSetting = DoubletEnvironment.Instance.Settings.AdapterSettings.Find(x => x.AdapterName == fileOptions.Format);

            bool ret = false;
            // Adds one rule for each enabled rule setting of the matching adapter setting, based
            // on the setting's concrete type, together with its feature type id and name attribute
            // id. The adapter's own duplicate rules form the starting set.
            if (!dbsDoubletCheck)
            {
                CompareRules compareRules = adapter.GetDuplicateRules();
                if (adapterSetting != null && adapterSetting.Enable)
                {
                    foreach (RuleSetting r in adapterSetting.RuleSettings)
                    {
                        if (r.Enable)
                        {
                            FeatureRule rule = null;
                            int featureTypeId = 0;
                            int nameId = 0;
                            if (r.GetType() == typeof(FeatureRuleStringAttributeSetting))
                            {
                                var rs = r as FeatureRuleStringAttributeSetting;

                                // This is how we create our rule. We only support for one RuleType (must copy if...endif) if we are using a list instead.
                                var fr = new FeatureRuleStringAttribute(r, RuleTypeEnum.StandardReplace, rs.FeatureTypeId, StringComparison.OrdinalIgnoreCase);
                                fr.AttributeTypeId = rs.AttributeTypeId; // set the type id to compare.

                                rule = fr;
                                featureTypeId = rs.FeatureTypeId;
                                nameId = rs.NameId;
                            }
                            else if (r is FeatureRuleNameSetting)
                            {
                                var rn = r as FeatureRuleNameSetting;
                                var fr = new FeatureRuleName(r, StringComparison.OrdinalIgnoreCase);
                                rule = fr;
                                featureTypeId = rn.FeatureTypeId;
                                nameId = rn.NameId;
                            }
                            else if (r is FeatureRuleGuidSetting)
                            {
                                var rg = r as FeatureRuleGuidSetting;
                                var fr = new FeatureRuleGuid(r);
                                rule = fr;
                                featureTypeId = rg.FeatureTypeId;
                                nameId = rg.NameId;
                            }
                            else if (r is FeatureRuleMultipleStringAttributeSetting)
                            {
                                var rs = r as FeatureRuleMultipleStringAttributeSetting;

                                // This is how we create our rule. We only support for one RuleType (must copy if...endif) if we are using a list instead.
                                var fr = new FeatureRuleMultipleStringAttribute(r, RuleTypeEnum.OrReplace, rs.AttributeTypeIdList, StringComparison.OrdinalIgnoreCase);

                                rule = fr;
                                featureTypeId = rs.FeatureTypeId;
                                nameId = rs.NameId;
                            }
                            else if (r is FeatureRuleGeneralListSetting)
                            {
                                var rs = r as FeatureRuleGeneralListSetting;

                                // This is how we create our rule. We only support for one RuleType (must copy if...endif) if we are using a list instead.
                                var fr = new FeatureRuleGeneralList(r, RuleTypeEnum.StandardReplace, rs.ElementName, StringComparison.OrdinalIgnoreCase);

                                rule = fr;
                                featureTypeId = rs.FeatureTypeId;
                                nameId = rs.NameId;
                            }
                            // The name attribute is recorded for the feature type even when no
                            // rule was built. A setting of an unknown type therefore writes key 0
                            // with value 0.
                            DoubletRegister.Register.NameAttributes[featureTypeId] = nameId;
                            // Add rule to list of rules.
                            if (rule != null)
                            {
                                // Add rule to dictionary (using the featuretype as a key).
                                FeatureRules fs = null;
                                // Rules are collected per feature type, and each type is listed
                                // once for replace-when-equal. For example, two enabled rules for
                                // type 10 leave both in RulesPerFeatureType[10] and 10 once in
                                // ReplaceWhenEqualType.
                                if (!compareRules.RulesPerFeatureType.ContainsKey(featureTypeId))
                                {
                                    fs = new FeatureRules();
                                }
                                else
                                {
                                    fs = compareRules.RulesPerFeatureType[featureTypeId];
                                }

                                fs.Add(rule);
                                compareRules.RulesPerFeatureType[featureTypeId] = fs;

                                if (!compareRules.ReplaceWhenEqualType.Contains(featureTypeId))
                                {
                                    compareRules.ReplaceWhenEqualType.Add(featureTypeId);
                                }
                            }
                        }
                    }
                }

                // Check against existing features - step 1: filtering any unchanged source testpoints and regular sources
                QuadriFeatureSet destFeatures = DoubletCheck.FilterExistingFeatures(existingFeatures, compareRules);
                // If filtering leaves no candidate destination features, there are no doublets.
                if (destFeatures == null || destFeatures.Count == 0) // can be 0?
                {
                    return true; // no doublets, continue import
                }
                ret = DoubletCheck.Check(importFeatures, destFeatures, compareRules, DoubletEnvironment.Instance.Settings.AttributeTypeIDs);
            }
            else
            {
                // DBS-style adapters use the rules from the rule builder instead of the settings.
                var doubletRuleBuilder = new Cyvovo.Novapoint.DoubletChecker.DoubletRuleBuilder();
                var compareRules = doubletRuleBuilder.GetRules();
                var destFeatures = Cyvovo.Novapoint.DoubletChecker.DoubletCheck.FilterExistingFeatures(existingFeatures, compareRules);
                if (destFeatures == null || destFeatures.Count == 0) // can be 0?
                {
                    return true; // no doublets, continue import
                }
                ret = Cyvovo.Novapoint.DoubletChecker.DoubletCheck.Check(importFeatures, destFeatures, compareRules);
            }

            // Doublets where nothing is new or changed stop the import with an info message, and
            // doublets that would modify read-only data stop it with an error. DoConfirm is true
            // for DBS adapters and false otherwise. If neither happens, the register is stored for
            // SetCopyArgs.
            if (dbsDoubletCheck)
            {
                if (Cyvovo.Novapoint.DoubletChecker.DoubletRegister.Register.DoubletsByType.Any()
                    && !Cyvovo.Novapoint.DoubletChecker.DoubletRegister.Register.AnyChangedOrNew())
                {
                    IUserLog logger =
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    logger.Info(Cyvovo.Novapoint.Properties.Resources.NoNewOrChangedFeatures);
                    fileOptions.DoConfirm = true;
                    return false;
                }

                if (Cyvovo.Novapoint.DoubletChecker.DoubletRegister.Register.DoubletsByType.Any()
                     && Cyvovo.Novapoint.DoubletChecker.DoubletRegister.Register.AnyImportExistingReadOnly())
                {
                    IUserLog logger =
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    logger.Error(Cyvovo.Novapoint.Properties.Resources.ModificationsOnReadOnly);
                    fileOptions.DoConfirm = true;
                    return false;
                }

                fileOptions.DbsDoubletsByType = Cyvovo.Novapoint.DoubletChecker.DoubletRegister.Register.DoubletsByType;
            }
            else
            {
                if (DoubletRegister.Register.DoubletsByType.Any()
                     && !DoubletRegister.Register.AnyChangedOrNew())
                {
                    IUserLog logger =
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    logger.Info(Cyvovo.Novapoint.Properties.Resources.NoNewOrChangedFeatures);
                    fileOptions.DoConfirm = false;
                    return false;
                }

                if (DoubletRegister.Register.DoubletsByType.Any()
                     && DoubletRegister.Register.AnyImportExistingReadOnly())
                {
                    IUserLog logger =
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    logger.Error(Cyvovo.Novapoint.Properties.Resources.ModificationsOnReadOnly);
                    fileOptions.DoConfirm = false;
                    return false;
                }

                fileOptions.DoubletsByType = DoubletRegister.Register.DoubletsByType;
            }
            // Otherwise the result of the doublet comparison decides.
            return ret;
        }

        private QuadriFeatureSet GetFeaturesFromPreviousRun()
        {
            if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.LastExecution != null)
            {
                // Runs the last execution's result query against the destination model in memory
                // to get the features that run produced.
                return (QuadriFeatureSet)DestinationModel.RunQueryInMemory(Helper.CurrentTaskDefinition.LastExecution.ResultQuery);
            }
            return null;
        }
        /// <summary>
        /// Collects attribute ids depth-first. A true bSelected takes every attribute; otherwise
        /// only selected ones are taken. The import attribute id is used before the existing one,
        /// and children are visited whether or not their parent was taken.
        /// </summary>
        private void AddSelectedAttributes(List<int> ret, List<DoubletAttribute> doubletAttributes, bool bSelected)
        {
            foreach (DoubletAttribute doubletAttribute in doubletAttributes)
            {
                if (bSelected || doubletAttribute.Selected)
                {
                    if (doubletAttribute.ImportAttribute != null)
                    {
                        ret.Add(doubletAttribute.ImportAttribute.GetId());
                    }
                    else if (doubletAttribute.ExistingAttribute != null)
                    {
                        ret.Add(doubletAttribute.ExistingAttribute.GetId());
                    }
                }
                if (doubletAttribute.ChildAttributes != null)
                {
                    AddSelectedAttributes(ret, doubletAttribute.ChildAttributes, bSelected);
                }
            }
        }

        /// <summary>
        /// Finds the first selected doublet in the general register whose existing feature has this
        /// id and has attributes, and returns its attribute ids. An empty list is returned when
        /// none matches.
        /// </summary>
        private List<int> GetSelectedAttributeFromDoublets(int featureId, bool bSelected)
        {
            List<int> ret = new List<int>();
            foreach (var kvp in DoubletRegister.Register.DoubletsByType)
            {
                // Get type
                DoubletFeatures types = kvp.Value;
                if (types != null)
                {
                    // Enumerate doublets for certain type.
                    foreach (DoubletFeature doublet in types)
                    {
                        if (doublet.Selected && doublet.ExistingFeature != null && doublet.ExistingFeature.FeatureId == featureId)
                        {
                            if (doublet.DoubletAttributes != null)
                            {
                                AddSelectedAttributes(ret, doublet.DoubletAttributes, bSelected);
                                return ret;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        private DoubletFeature GetDoubletFeature(int featureId)
        {
            // Returns the first doublet in the general register, selected or not, whose existing
            // feature has the given id; null if none.
            foreach (var kvp in DoubletRegister.Register.DoubletsByType)
            {
                // Get type
                DoubletFeatures types = kvp.Value;
                if (types != null)
                {
                    // Enumerate doublets for certain type.
                    foreach (DoubletFeature doublet in types)
                    {
                        if (doublet.ExistingFeature != null && doublet.ExistingFeature.FeatureId == featureId)
                        {
                            return doublet;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gathers, recursively and without duplicates, the destination feature ids reached from
        /// these attributes: those under child attributes, the existing features of associated
        /// doublets and their attributes, and features linked by association attributes marked
        /// Child. A null list gives null.
        /// </summary>
        private List<int> GetAssociatedFeatures(List<DoubletAttribute> attrs)
        {
            if (attrs == null)
                return null;

            var ret = new List<int>();

            foreach (var da in attrs)
            {
                List<int> l = GetAssociatedFeatures(da.ChildAttributes);
                if (l != null && l.Count > 0)
                    ret.AddRange(l);

                if (da.AssociatedFeatures != null)
                {
                    foreach (DoubletFeature af in da.AssociatedFeatures)
                    {
                        l = GetAssociatedFeatures(af.DoubletAttributes);
                        if (l != null && l.Count > 0)
                            ret.AddRange(l);

                        if (af.ExistingFeature != null)
                        {
                            ret.Add(af.ExistingFeature.FeatureId);
                        }
                    }
                }

                var aa = da.ExistingAttribute as QuadriAssociationAttribute;
                if (aa != null)
                {
                    if (aa.AffiliationTypeForAssociatedFeature == QuadriAffiliationType.Child)
                    {
                        ret.Add(aa.AssociatedFeatureId);
                    }
                }
            }

            return ret.Distinct().ToList();
        }

        /// <summary>
        /// For each type, removes the existing features of selected doublets that are Removed or
        /// marked ExportExisting. A feature is kept when a selected doublet of the same type has an
        /// import feature with its Guid and is New, or is Changed while the candidate's
        /// ImportAction is ReplaceExistingWithImport. Selected unchanged doublets whose existing
        /// feature has type id 1500007 are also removed. For example, a Removed doublet with Guid G
        /// is kept when a selected New doublet imports a feature with Guid G.
        /// </summary>
        private List<int> GetDbsFeaturesToRemove(
            Dictionary<int, DoubletFeatures> doubletsByType)
        {
            var removedfeatures = new List<int>();
            foreach (var item in doubletsByType)
            {
                removedfeatures.AddRange(
                    item.Value.Select(
                        doublet =>
                            new
                            {
                                doublet,
                                newFeatureNames = item.Value.Where(newDoublet =>
                                        (newDoublet.ChangeStatus == ChangeStatusEnum.New ||
                                         (newDoublet.ChangeStatus == ChangeStatusEnum.Changed &&
                                          doublet.ImportAction ==
                                          DoubletAction.ReplaceExistingWithImport)) &&
                                        newDoublet.Selected)
                                    .Select(newDoublet =>
                                        newDoublet.ImportFeature.Guid)
                            })
                        .Where(a => (a.doublet.ChangeStatus == ChangeStatusEnum.Removed ||
                                     (a.doublet.ExistingFeature != null &&
                                      a.doublet.ExistingAction ==
                                      DoubletAction.ExportExisting)) &&
                                    a.doublet.Selected && !a.newFeatureNames.Contains(a.doublet.ExistingFeature.Guid))
                        .Select(a => a.doublet.ExistingFeature.FeatureId));
                removedfeatures.AddRange(item.Value.Where(doublet => doublet.Selected && doublet.ExistingFeature != null &&
                                                                     doublet.ChangeStatus ==
                                                                     ChangeStatusEnum.Unchanged &&
                                                                     doublet.ExistingFeature.FeatureTypeId ==
                                                                     1500007)
                    .Select(doublet => doublet.ExistingFeature.FeatureId));
            }
            return removedfeatures.Distinct().ToList();
        }

        private void OpenWindow()
        {
            // An application setting turns the automatic plan window on or off.
            if (!Settings.Default.AutomaticallyOpenNewWinow)
            {
                return;
            }

            m_Log.DebugFormat("Automatically open plan window. Check application option to disable this feature.");


            // BeginInvoke queues the call on the UI thread, so the window opens after Confirm has
            // returned.
            ApplicationBase.Instance.MainForm.BeginInvoke(new Action<ObjectModel>(OpenPlanWindow), DestinationModel);
        }

        /// <summary>
        /// Copy the current model to the selected model
        /// </summary>
        /// <returns>Returns the copied features, or null if the copy failed. </returns>
        private QuadriFeatureSet StepCopyModel(OpenFileToolOptions fileOptions, List<int> netElementIds, QuadriFeatureIdList featureIdList)
        {
            // Copies from the files model when a direct copy is allowed and no transformation
            // finished, from the transformed model when one did, and from the converted model
            // otherwise. The target folder depends on whether the current task is a folder and
            // whether the adapter imports tasks in parallel.
            QuadriFeatureSet ret;
            ITaskFolder currentTaskDefinitionFolder = Helper.CurrentTaskDefinition as ITaskFolder;
            // A current task that is itself a folder means tasks were picked from the task tree
            // for a parallel re-import.
            bool isParallellReImport = currentTaskDefinitionFolder != null;
            if (m_OpenFileTool.Options.AllowCopyFromFilesModel && m_AssignCrsTool.Options.TransformationCompleted == false)
            {
                // With parallel task import, copies go to the parent of the current folder;
                // without it, into the current folder. A single task copies to its parent with
                // isSingleTaskReImport true, so the file task check is skipped.
                if (isParallellReImport && m_OpenFileTool.Options.Adapter.DoImportTasksInParallel())
                    CopyFromFilesModel(out ret, Helper.CurrentTaskDefinition.ParentFolder, netElementIds, featureIdList);
                else if (isParallellReImport)
                    CopyFromFilesModel(out ret, (ITaskFolder)Helper.CurrentTaskDefinition, netElementIds, featureIdList);
                else
                    CopyFromFilesModel(out ret, Helper.CurrentTaskDefinition.ParentFolder, netElementIds, featureIdList, true);
            }
            else if (m_AssignCrsTool.Options.TransformationCompleted)
            {
                if (isParallellReImport && m_OpenFileTool.Options.Adapter.DoImportTasksInParallel())
                    CopyFromTransformedModel(out ret, Helper.CurrentTaskDefinition.ParentFolder, netElementIds, featureIdList);
                else if (isParallellReImport)
                    CopyFromTransformedModel(out ret, (ITaskFolder)Helper.CurrentTaskDefinition, netElementIds, featureIdList);
                else
                    CopyFromTransformedModel(out ret, Helper.CurrentTaskDefinition.ParentFolder, netElementIds, featureIdList, true);
            }
            else
            {
                bool isNotQuadriImport = !fileOptions.Adapter.IsQuadriImport();
                // For non-Quadri adapters whose reader options insert the selected tasks into the
                // import folder, the current folder is used even when the adapter imports tasks in
                // parallel.
                if (isParallellReImport && fileOptions.ReaderOptions.ReImportOption.InsertSelectedTasksToImportFolder && isNotQuadriImport)
                {
                    //Tasks are selected from the tasktree and files are reimported in parallell
                    CopyFromConvertedModel(
                        out ret,
                        (ITaskFolder)Helper.CurrentTaskDefinition,
                        netElementIds,
                        featureIdList);
                }
                else if (isParallellReImport && m_OpenFileTool.Options.Adapter.DoImportTasksInParallel())
                {
                    //Tasks are selected from the tasktree and files are reimported in parallell
                    CopyFromConvertedModel(
                        out ret,
                        Helper.CurrentTaskDefinition.ParentFolder,
                        netElementIds,
                        featureIdList);
                }
                else if (isParallellReImport)
                {
                    //Tasks are selected from the tasktree but files are not reimported in parallell
                    CopyFromConvertedModel(
                        out ret,
                        (ITaskFolder)Helper.CurrentTaskDefinition,
                        netElementIds,
                        featureIdList);
                }
                else
                {
                    //Tasks are not selected from the tasktree
                    CopyFromConvertedModel(
                        out ret,
                        Helper.CurrentTaskDefinition.ParentFolder,
                        netElementIds,
                        featureIdList,
                        true);
                }
            }
            if (ret != null)
            {
                // A single file, or a single file read in this run, gets the one-file message.
                // Otherwise the count is put in front of the plural message, so three files read
                // gives "3 " followed by that text.
                if (fileOptions.Filenames.Count == 1 || fileOptions.FilesReadForCurrentExecution.Count == 1)
                {
                    IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    log.Info(
                        Cyvovo.Novapoint.Properties.Resources.FileImportedText);
                }
                else
                {
                    IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    log.Info(fileOptions.FilesReadForCurrentExecution.Count +
                             " " + Cyvovo.Novapoint.Properties.Resources.FilesImportedText);
                }
            }
            else
            {
                IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(
                    Cyvovo.Novapoint.Properties.Resources.FailedCopyingText);
            }
            return ret;
        }

        /// <summary>
        /// Runs the import stages in order: read, Quadri conflict check, convert, post-conversion
        /// checks, transform and area of interest. The query tool is refreshed after the read and
        /// after the conversion. A false result stops Preview or Confirm, and the stage flags show
        /// how far the run got.
        /// </summary>
        private bool ReadThenConvert(ImportPolicy importPolicy, ref OpenFileToolOptions fileOptions, ConvertModelToolOptions convertOptions)
        {
            FeatureQueryToolOptions queryOptions = m_QueryTool.Options;

            // The converter gets a temporary file name for simple geometries, derived from the
            // current model.
            m_ConvertModelTool.SimpleGeometriesTempFileName = ImportTaskHelper.SimpleGeometriesTempFileName(Helper.GetCurrentModel());

            //reads the file (boolean result, determine if the process can proceed, if the first step fails)
            if (!Step1ReadFiles(importPolicy, Helper.CurrentTaskDefinition, ref fileOptions, convertOptions))
            {
                return false;
            }

            TransferModelsToQueryTool();
            // Quadri imports check for external-id conflicts with the destination before any
            // conversion, unless the user already approved the external ids.
            if (fileOptions.Adapter.IsQuadriImport() && !fileOptions.IsExternalIdsApproved && ImportFileTaskAndFeatureToolkit.AnyDestinationModelConflict(fileOptions, queryOptions, GetInputModel(), DestinationModel))
            {
                FatalError = true;
                return false;
            }

            if (!Step2Convert(fileOptions, convertOptions))
            {
                return false;
            }

            TransferModelsToQueryTool();

            if (m_ImportProcessState.IsConverted)
            {
                if (!EvaluateAndCleanupInputAfterConversion(GetInputModel(), fileOptions, queryOptions))
                {
                    return false;
                }
            }

            //Convert successful - continue
            if (!Step4Transform(fileOptions, convertOptions))
            {
                return false;
            }

            //Transform successful - continue
            if (!ContinueBasedOnAreaOfInterestCheck())
            {
                return false;
            }

            if (fileOptions.IsCrsChanged)
            {
                fileOptions.IsCrsChanged = false;
            }

            if (fileOptions.IsOptionsChanged)
            {
                fileOptions.IsOptionsChanged = false;
            }

            //IK902 IOP251965 - Need to check at least that the input and input model query is available

            if (fileOptions.IsAoiEvaluated)
            {
                //we do not want to continue
                return true;
            }

            if (GetInputModel() == null)
            {
                return false;
            }

            // An empty selection would copy nothing, so the user is told and the run stops.
            if (queryOptions.SelectionQuery.IsEmpty())
            {
                IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                userLog.Error(Cyvovo.Novapoint.Properties.Resources.NoSelection);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only non-Quadri imports are checked. Invalid alignment tasks are fatal. Unless external
        /// ids were approved, destination conflicts are fatal too, and a feature comparison result
        /// must be approved by the user.
        /// </summary>
        private bool EvaluateAndCleanupInputAfterConversion(QuadriModel sourceModel, OpenFileToolOptions fileOptions, FeatureQueryToolOptions queryOptions)
        {
            if (!fileOptions.Adapter.IsQuadriImport() && TaskCreatorHelper.HasInValidAlignmentTasks(GetInputModel()))
            {
                FatalError = true;
                return false;
            }
            if (!fileOptions.Adapter.IsQuadriImport() && !fileOptions.IsExternalIdsApproved)
            {
                
                if (ImportFileTaskAndFeatureToolkit.AnyDestinationModelConflict(fileOptions, queryOptions, GetInputModel(), DestinationModel))
                {
                    FatalError = true;
                    return false;
                }

                // ReSharper disable once InvertIf
                if (fileOptions.Adapter.FeatureComparison && m_ImportProcessState.IsConverted)
                {
                    if (
                        !FeatureComparisonHelper.ApproveFeatureComparisonResult(
                            ref fileOptions,
                            queryOptions,
                            GetInputModel()))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the files when they have not been read yet: first it fetches feature-service data
        /// or files from a connection, sets up the input model for those sources, unpacks archives,
        /// checks file and task status, and then reads. Files that were already read only get their
        /// status refreshed and the read stage marked done.
        /// </summary>
        private bool Step1ReadFiles(ImportPolicy importPolicy, QuadriTaskDefinition currentTaskDefinition, ref OpenFileToolOptions fileOptions, ConvertModelToolOptions convertOptions)
        {
            if (!fileOptions.AreFilesRead)
            {
                if (fileOptions.IsFeatureService)
                {
                    ExternalConnectionHelper.GetFileWithFeaturesFromService(ref fileOptions, m_Policy);

                    if (fileOptions.FatalError)
                    {
                        return false;
                    }
                }
                else if (fileOptions.ConnectedServiceProvider == "ProjectWise" || (fileOptions.ImportFromConnection && fileOptions.SelectedFilesInfo == null))
                {
                    ExternalConnectionHelper.PreReadFromConnection(fileOptions, m_ImportExecutionMode, m_Policy, false);
                }
                else if (fileOptions.ImportFromConnection)
                {
                    ExternalConnectionHelper.PreReadFilesFromConnection(fileOptions, m_ImportExecutionMode, m_Policy, false);
                }

                if (fileOptions.IsFeatureService || fileOptions.ImportFromConnection)
                {
                    m_OpenFileTool.SetInputModel(m_Policy);
                }

                // Archives are unpacked before status checks, so the checks see the real files.
                if (!ZippedFileUtilities.UnZippIfZipped(ref fileOptions))
                {
                    return false;
                }
                importPolicy.UpdateFileAndTaskStatus(currentTaskDefinition, ref fileOptions);

                if (!importPolicy.EvaluateAndReportFileAndTaskStatus(currentTaskDefinition, ref fileOptions))
                {
                    return false;
                }

                ImExProcessStatus readFilesResult = ReadFiles(m_Policy, fileOptions);
                switch (readFilesResult)
                {
                    case ImExProcessStatus.Success:
                        m_ImportProcessState.IsRead = true;
                        fileOptions.AreFilesRead = true;
                        // After a fresh read, the conversion rules are marked changed, so any
                        // earlier conversion is discarded the next time the state is evaluated.
                        convertOptions.RulesChanged = true;

                        break;


                    // A cancel gets a warning, a failure returns silently, and any other status,
                    // such as Broken, gets an aborted warning.
                    case ImExProcessStatus.Cancel:
                        IUserLog userLog1 =
                            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        userLog1.Warn(Cyvovo.Novapoint.Properties.Resources.User_aborted_import);
                        return false;
                    case ImExProcessStatus.Failed:
                        return false;
                    default:
                        IUserLog userLog =
                            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        userLog.Warn(Cyvovo.Novapoint.Properties.Resources.ImportAborted);
                        return false;
                }
            }
            else
            {
                importPolicy.UpdateFileAndTaskStatus(currentTaskDefinition, ref fileOptions);

                m_ImportProcessState.IsRead = true;
            }
            return true;
        }

        /// <summary>
        /// Returns true to go on. Nothing is done when nothing was read or no conversion files are
        /// chosen, when a conversion already exists, or when a direct copy is allowed. An earlier
        /// or new conversion that produced no content is fatal, and a missing conversion file stops
        /// the run with its name.
        /// </summary>
        private bool Step2Convert(OpenFileToolOptions fileOptions, ConvertModelToolOptions convertOptions)
        {
            if (!m_ImportProcessState.IsRead)
            {
                return true;
            }

            if (m_ConvertModelTool.Options.SelectedConversionFiles.Count == 0)
            {
                return true;
            }

            if (m_ImportProcessState.IsConverted && !AnyConverted(fileOptions.Model as QuadriModel, convertOptions.ResultModel))
            {
                FatalError = true;
                return false;
            }

            if (m_ImportProcessState.IsConverted)
            {
                return true;
            }
            if (fileOptions.AllowCopyFromFilesModel)
            {
                return true;
            }
            if (m_ConvertModelTool.Options.SelectedConversionFiles.Count > 0)
            {
                // A defined user CRS becomes the converter's target CRS only when no target is set
                // or the target is undefined.
                ICrsData userDefinedCrsData = fileOptions.UserDefinedCrsData;
                if (userDefinedCrsData != null && !userDefinedCrsData.IsUndefined)
                {
                    if (m_ConvertModelTool.Options.ToCrs == null || m_ConvertModelTool.Options.ToCrs.IsUndefined)
                    {
                        m_ConvertModelTool.Options.ToCrs = userDefinedCrsData;
                    }
                }

                // Every selected conversion file must exist. On failure, nonProcessedFileIndex
                // names the first missing one in the error.
                if (ConvertHelper.ConversionFilesExist(m_ConvertModelTool.Options.SelectedConversionFiles, out int nonProcessedFileIndex))
                {
                    m_ImportProcessState.IsConverted = ConvertObjects(m_Policy);

                    if (!m_ImportProcessState.IsConverted)
                    {
                        IUserLog userLog =
                            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        userLog.Warn(Cyvovo.Novapoint.Properties.Resources.NoFeaturesCreatedText);
                        return false;
                    }
                    // After a conversion, the query and CRS tools get the new model and duplicate
                    // tasks are removed. The transform flags are cleared, because any earlier
                    // transformation came from older data.
                    TransferModelsToQueryTool();
                    TransferSwitchModelToAssignCrsTool();
                    RemoveDuplicates();
                    m_ImportProcessState.IsTransformed = false;
                    m_AssignCrsTool.Options.TransformationCompleted = false;
                }
                else
                {
                    string conversionFileName = m_ConvertModelTool.Options.SelectedConversionFiles[nonProcessedFileIndex];

                    IUserLog userLog =
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    userLog.ErrorFormat(Cyvovo.Novapoint.Properties.Resources.ConversionFileNotFound, conversionFileName);

                    return false;
                }
            }
            if (!AnyConverted(fileOptions.Model as QuadriModel, convertOptions.ResultModel))
            {
                FatalError = true;
                return false;
            }
            // A conversion that lost features asks the user whether to go on.
            return ShowImportFinishValidation(convertOptions, fileOptions);
        }

        /// <summary>
        /// Skipped when already transformed, or when nothing was converted and no direct copy is
        /// allowed. Otherwise FatalError is cleared, and a required transformation is performed. A
        /// failed transformation discards the transformed model and is fatal.
        /// </summary>
        private bool Step4Transform(OpenFileToolOptions fileOptions, ConvertModelToolOptions convertOptions)
        {
            if (m_ImportProcessState.IsTransformed)
            {
                return true;
            }
            if (!m_ImportProcessState.IsConverted && !fileOptions.AllowCopyFromFilesModel)
            {
                return true;
            }
            FatalError = false;

            if (IsTransformationRequired(convertOptions, fileOptions))
            {
                // Without a direct copy, the converted model must hold features, net elements or
                // non-import tasks before it can be transformed.
                if (!fileOptions.AllowCopyFromFilesModel && !CanTransformConverted())
                {
                    IUserLog userLog =
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    userLog.Error(Cyvovo.Novapoint.Properties.Resources.NotAbleToTransform);

                    FatalError = true;
                    return false;
                }
                
                m_ImportProcessState.IsTransformed = PerformTransformation();

                if (!m_ImportProcessState.IsTransformed)
                {
                    m_AssignCrsTool.Options.CleanupModel();
                    m_AssignCrsTool.Options.ResetOptionsForReRead();
                    FatalError = true;
                    return false;
                }

                TransferSwitchModelToAssignCrsTool();
            }

            // Selection from the pipeline's model is enabled for non-Quadri imports once this
            // stage is done.
            if (!fileOptions.Adapter.IsQuadriImport())
                m_QueryTool.Enabled = true;

            return true;
        }

        private QuadriModel GetInputModel()
        {
            // Return the transformed, converted or read model, depending on state
            if (m_ImportProcessState.IsTransformed)
            {
                return m_AssignCrsTool.Options.TransformModel;
            }

            if (m_ImportProcessState.IsConverted)
            {
                return m_ConvertModelTool.Options.ResultModel;
            }

            // Returns null before any read.
            if (m_ImportProcessState.IsRead)
            {
                return m_OpenFileTool.Options.Model as QuadriModel;
            }

            return null;
        }

        /// <summary>
        /// Uses the read model for Quadri imports that compare features, for adapters without
        /// conversion and for DBS doublet-check adapters. Otherwise it uses the converted result,
        /// or null. The transformed model is never returned.
        /// </summary>
        private QuadriModel GetSelectionModel()
        {
            if (m_ImportProcessState.IsRead && m_OpenFileTool.Options.Adapter.IsQuadriImport() && m_OpenFileTool.Options.Adapter.FeatureComparison)
            {
                return m_OpenFileTool.Options.Model as QuadriModel;
            }

            if (m_ImportProcessState.IsRead && !m_OpenFileTool.Options.Adapter.IsConversionRequired())
            {
                return m_OpenFileTool.Options.Model as QuadriModel;
            }

            if (m_ImportProcessState.IsRead && m_OpenFileTool.Options.Adapter.UseDbsDoubletCheck())
            {
                return m_OpenFileTool.Options.Model as QuadriModel;
            }

            if (m_ConvertModelTool.Options.ResultModel != null)
            {
                return m_ConvertModelTool.Options.ResultModel;
            }

            return null;
        }

        /// <summary>
        /// Returns false to stop the pipeline. The deferred evaluation runs once, after a
        /// transformation. Otherwise the area of interest is evaluated once per read, and items
        /// outside it are offered to the user unless the evaluation was deferred. A true result
        /// from ResumeAfterHandelingOfDirty stops the run.
        /// </summary>
        private bool ContinueBasedOnAreaOfInterestCheck()
        {
            OpenFileToolOptions fileOptions = m_OpenFileTool.Options;
            ConvertModelToolOptions convertOptions = m_ConvertModelTool.Options;
            FeatureQueryToolOptions queryOptions = m_QueryTool.Options;

            if (m_ImportProcessState.IsTransformed && fileOptions.DeferredAreaOfInterestEvaluation &&
                !m_ImportProcessState.IsDeferredAoiPerformed)
            {
                AreaOfInterestHelper.PerformAreaOfIntrestEvaluationDeferred(GetInputModel(),
                    DestinationModel, queryOptions, ref m_FeaturesOutside, ref m_NetElementsOutside);
                m_ImportProcessState.IsDeferredAoiPerformed = true;
                fileOptions.IsAoiEvaluated = true;
                if (AreaOfInterestHelper.ResumeAfterHandelingOfDirty(GetInputModel(), m_FeaturesOutside,
                    m_NetElementsOutside,
                    GetQueries(), ref fileOptions, convertOptions, m_AssignCrsTool.Options,
                    m_EDSTaskSelectionTool.Options))
                { return false; }
            }
            else if (!fileOptions.IsAoiEvaluated)
            {

                // EvaluateAreaOfIntrest can set DeferredAreaOfInterestEvaluation during this call,
                // and in that case the user is not asked until after the transformation.
                var inputModel = GetInputModel();
                EvaluateAreaOfIntrest(inputModel, DestinationModel, ref fileOptions);
                m_FeaturesOutside = fileOptions.FeaturesOutside;
                m_NetElementsOutside = fileOptions.NetElementsOutside;

                if (m_FeaturesOutside.Count > 0 || m_NetElementsOutside.Count > 0)
                {
                    if (!fileOptions.DeferredAreaOfInterestEvaluation)
                    {
                        List<IQuery> queries = GetQueries();
                        bool performAoi = AreaOfInterestHelper.ResumeAfterHandelingOfDirty(inputModel, m_FeaturesOutside, m_NetElementsOutside, queries, ref fileOptions, convertOptions, m_AssignCrsTool.Options, m_EDSTaskSelectionTool.Options);
                        if (performAoi) { return false; }
                    }
                }
            }

            return true;
        }

        private void EvaluateAreaOfIntrest(QuadriModel model, QuadriModel destinationModel,
            ref OpenFileToolOptions fileOptions)
        {
            // Without a destination model nothing is evaluated and IsAoiEvaluated stays false, so
            // the next run tries again.
            if (DestinationModel == null)
            {
                m_Log.Debug($"Area of interest cannot be evaluated due to DestinationModel == null");
                return;
            }

            var aoiEvaluator = new AreaOfInterestEvaluator(model, DestinationModel,
                DestinationModel.Information.AreaOfInterest, fileOptions.IsTransformationNeeded, true);
            // When no area of interest is required, IsAoiEvaluated also stays false.
            if (!aoiEvaluator.IsAreaOfInterestRequired())
            {
                return;
            }

            fileOptions.IsAoiEvaluated = true;
            // If the evaluation can run now, the ids outside the area are stored both in this tool
            // and in the file options. Otherwise the evaluation waits until after the
            // transformation.
            if (aoiEvaluator.CanPerformAreaOfInterest())
            {
                aoiEvaluator.EvaluateAreaOfInterest(m_QueryTool.Options);
                m_FeaturesOutside = aoiEvaluator.GetFeaturesOutside();
                fileOptions.FeaturesOutside = m_FeaturesOutside;
                m_NetElementsOutside = aoiEvaluator.GetNetElementsOutside();
                fileOptions.NetElementsOutside = m_NetElementsOutside;
            }
            else
            {
                fileOptions.DeferredAreaOfInterestEvaluation = true;
            }
        }

        private static bool FilenamesContains(string newFile, OpenFileToolOptions fileOptions)
        {
            // Compares paths ignoring case under the current culture, so "Road.XML" matches
            // "road.xml".
            return fileOptions.Filenames.Any(oldFile => string.Equals(oldFile, newFile, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Returns false to stop when the conversion kept fewer features and net elements than were
        /// read and the user chose to drop or inspect. A null read model also stops. A read-only
        /// read model counts as zero, so it never triggers the form.
        /// </summary>
        private bool ShowImportFinishValidation(ConvertModelToolOptions convertOptions, OpenFileToolOptions fileOptions)
        {
            bool step3Convert = true;

            var readModel = fileOptions.Model as QuadriModel;
            if (readModel == null) { return false; }
            int readModelFeatureCount = QuadriModelFeatureCount(readModel);
            int readModelNetelementCount = QuadriModelNetElementCount(readModel);
            if (ImportFileTaskAndFeatureToolkit.AnyReadOnly(readModel))
            {
                readModelFeatureCount = 0;
                readModelNetelementCount = 0;
            }

            int resultModelNetElementCount = QuadriModelNetElementCount(convertOptions.ResultModel);
            int resultModelFeatureCount = QuadriModelFeatureCount(convertOptions.ResultModel);
            // Example: 120 features and 5 net elements read, but 100 and 5 converted, gives 125 >
            // 105, so the form is shown when the setting allows it.
            if (readModelFeatureCount + readModelNetelementCount >
                    resultModelNetElementCount + resultModelFeatureCount)
            {
                if (Settings.Default.FileValidation_Convert_ShowForm)
                {
                    ImportFinishValidationForm validationForm =
                        new ImportFinishValidationForm(readModelFeatureCount);
                    switch (validationForm.ShowDialog(ApplicationBase.Instance.MainForm))
                    {
                        // Drop is the wanted action, we don't want to convert anything further.
                        case DialogResult.Cancel:
                            step3Convert = false;
                            break;
                        // Preview has to be called, so user can have a closer look at the feature drops.
                        // We don't want to convert anything further.
                        case DialogResult.Retry:
                            step3Convert = false;
                            fileOptions.PreviewButtonClicked = true;
                            fileOptions.PreviewFeaturesIfAvailable();
                            convertOptions.PreviewFeaturesIfAvailable();
                            break;
                        default:
                            break;
                    }
                }
            }
            return step3Convert;
        }




        private static int QuadriModelFeatureCount([NotNull] QuadriModel model)
        {
            // Throws for a null model, unlike the net element count, which returns 0.
            if (model == null) throw new ArgumentNullException("model");
            return model.Project.GetFeatureCount();
        }

        private static int QuadriModelNetElementCount([NotNull] QuadriModel model)
        {
            return model?.Project.GetNetElementCount() ?? 0;
        }


        /// <summary>
        /// Open plan window with the given model
        /// </summary>
        /// <param name="model">QuadriModel Instance</param>
        private static void OpenPlanWindow(ObjectModel model)
        {
            UiWindowManager manager = ApplicationBase.Instance.UI.WindowManager;

            // The 2D window is looked up by its type name and opened on the given model.
            UiWindowDefinition uiWindowDefinition = manager.FindWindowDefinitionByType("Cyvovo.Novapoint.Core.UI.OSG.Window2D");

            NovapointCreator.Instance.OpenNewWindow(uiWindowDefinition, model);
        }

        /// <summary>
        /// Read the selected file to the model, using the options selected in the FileReadWindow
        /// </summary>
        private ImExProcessStatus ReadFiles(FileHandlingPolicies policy, OpenFileToolOptions fileOptions)
        {
            // Returns Success, Cancel or Broken, or the status from a CRS setup or version read
            // that failed. Remote adapters import into the file model. File adapters set up the
            // CRS, pre-read the version and open the files. No adapter, or no files, gives Broken.
            ImExProcessStatus readStatus = ImExProcessStatus.Success;
            ConvertModelToolOptions convertOptions = m_ConvertModelTool.Options;

            //Obtain the adapter - this adapter might be from another solution, in which case - the reader options should be reconstructed
            ImExNovapointFormatAdapterBase adapter = fileOptions.Adapter;

            if (adapter == null)
            {
                IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                userLog.Error(Cyvovo.Novapoint.Properties.Resources.InputFileError);
                readStatus = ImExProcessStatus.Broken;
                return readStatus;
            }

            if (adapter.AdapterType == ImExType.Remote)
            {
                ObjectModel destinationModel = fileOptions.Model;
                readStatus = RemoteLocationHelper.ImportDataFromRemoteLocation(adapter, fileOptions, ref destinationModel);
                fileOptions.Model = destinationModel;
                if (readStatus == ImExProcessStatus.Success)
                    ImportTaskHelper.PreProcessImport(fileOptions);
            }
            else if (fileOptions.Filenames.Count > 0)
            {
                // A destination without a CRS gets the no-CRS options. Otherwise the CRS data is
                // set up for the read, and a failure is fatal.
                if (CRSHelper.HasNoCrs(fileOptions.DestinationModel))
                {
                    CRSHelper.SetOptionsForNoneCrs(fileOptions, convertOptions);
                }
                else
                {
                    readStatus = CRSHelper.SetCrsRelatedDataForReRead(fileOptions, ref convertOptions, m_ImportExecutionMode);
                    if (readStatus != ImExProcessStatus.Success)
                    {
                        FatalError = true;
                        return readStatus;
                    }
                }


                // A difference between the CRS library of the passed options and that of the
                // open-file tool's options raises FatalError, but reading goes on.
                if(fileOptions.CrsData.Library != m_OpenFileTool.Options.CrsData.Library) { FatalError = true; }


                // Non-Quadri adapters that can pre-read a version read it from the first file, and
                // a failure is fatal.
                if (!fileOptions.Adapter.IsQuadriImport() && fileOptions.Adapter.CanPreReadVersion())
                {
                    fileOptions.Version = FileToModelUtilities.GetVersionFromFile(fileOptions.Adapter,
                        fileOptions.Filenames.First(),
                        out readStatus);
                    if (readStatus != ImExProcessStatus.Success)
                    {
                        FatalError = true;
                        return readStatus;
                    }
                }

                // A failed open counts as Cancel when the user closed the dialog, and as a fatal
                // Broken status otherwise.
                if (!m_OpenFileTool.DoOpenFile(policy))
                {
                    if (!m_OpenFileTool.DialogCancelled(policy))
                    {
                        FatalError = true;
                        m_OpenFileTool.Options.FatalError = true;
                        readStatus = ImExProcessStatus.Broken;
                        return readStatus;
                    }
                    readStatus = ImExProcessStatus.Cancel;
                    return readStatus;
                }
            }
            else
            {
                IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                userLog.Error(Cyvovo.Novapoint.Properties.Resources.InputFileError);
                readStatus = ImExProcessStatus.Broken;
            }

            return readStatus;
        }

        /// <summary>
        /// Converts the read model to another format using the conversions and parameters selected in the FormatConversion window
        /// </summary>
        private bool ConvertObjects(FileHandlingPolicies policy)
        {
            // The convert tool is prepared with the policy before converting; the result tells
            // whether the conversion succeeded.
            m_ConvertModelTool.SetOptionsForConvert(policy);
            return m_ConvertModelTool.Convert();
        }

        /// <summary>
        /// Required for a direct copy when a file model exists and a needed transformation is
        /// available. Otherwise it needs a needed and available transformation plus a converted
        /// result. Both true paths first pass the converter's target CRS to the CRS tool.
        /// </summary>
        private bool IsTransformationRequired(ConvertModelToolOptions convertOptions, OpenFileToolOptions fileOptions)
        {
            if (fileOptions.AllowCopyFromFilesModel && fileOptions.Model != null && convertOptions.IsTransformationNeeded
                && convertOptions.IsTransformationAvailable)
            {
                TransferOptionsToCrsTool(convertOptions, m_AssignCrsTool.Options);
                return true;
            }

            if (!convertOptions.IsTransformationNeeded || !convertOptions.IsTransformationAvailable ||
                convertOptions.ResultModel == null)
            {
                return false;
            }

            TransferOptionsToCrsTool(convertOptions, m_AssignCrsTool.Options);

            return true;
        }

        private bool PerformTransformation()
        {
            // Check if TransformModel already exists
            QuadriModel transfomModel = m_AssignCrsTool.Options.TransformModel;

            // The transformed model is created only once, from the converted result or else from
            // the read model. It is added to the current model set, filled with a copy of the
            // source made with the current copy arguments, and its id mapping is kept for Confirm.
            if (transfomModel == null)
            {
                // Create it if we need to
                transfomModel = m_AssignCrsTool.CreateTransformModelFromSource(m_ImportProcessState.IsConverted ? m_ConvertModelTool.Options.ResultModel : m_OpenFileTool.Options.Model);

                //Create the query to copy the entire model
                QuadriModel sourceModel = (m_ImportProcessState.IsConverted
                    ? m_ConvertModelTool.Options.ResultModel
                    : m_OpenFileTool.Options.Model) as QuadriModel;
                if (transfomModel == null)
                {
                    return false;
                }
                ModelSet modelSet = Novapoint.CurrentBinder;
                modelSet.Models.Add(transfomModel);

                m_AssignCrsTool.Options.TransformModel = transfomModel;

                List<int> netElementIds = new List<int>();

                QuadriModelCopyArgs args = SetCopyArgs(m_OpenFileTool.Options, m_ConvertModelTool.Options, m_QueryTool.Options);
                var featureIdList = new QuadriFeatureIdList();

                CopyModel(sourceModel, transfomModel, transfomModel.TaskRoot, netElementIds, args, featureIdList);
                m_AssignCrsTool.Options.TrasformMappedFeatureIdList = featureIdList;
            }
            // The transformation runs as a cancellable progress job inside a batch update, and the
            // finally block always ends the batch, even when the job throws.
            transfomModel.BeginBatchUpdate();
            try
            {
                ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.ShowText
                                                                       | ProgressFlags.ShowProgress
                                                                       | ProgressFlags.ShowMarquee
                                                                       | ProgressFlags.CanCancel,
                    m_AssignCrsTool.PerformTransformation);
            }
            finally
            {
                transfomModel.EndBatchUpdate();
            }

            // Success is read from the CRS tool's failure flag after the job, not from the
            // progress call.
            return !m_AssignCrsTool.Options.TransformationFailed;
        }

        
        /// <summary>
        /// Copy the features from the selected file to a trash model
        /// </summary>
        private void CopyFromFilesModel(out QuadriFeatureSet resultSet, ITaskFolder parentFolder, List<int> newNetElementIds, QuadriFeatureIdList featureIdList, bool isSingleTaskReImport = false)
        {
            // resultSet stays null when there is no Quadri files model or the copy is refused.
            resultSet = null;

            //Get the internationalfiles Model
            OpenFileToolOptions fileOptions = m_OpenFileTool.Options;
            if (fileOptions == null || fileOptions.Model == null)
            {
                return;
            }
            QuadriModel filesModel = fileOptions.Model as QuadriModel;
            if (filesModel == null)
            {
                return;
            }

            // Outside a single-task re-import, an Import-category model has its file task checked,
            // and the id is recorded for SetCopyArgs to leave out.
            if (!isSingleTaskReImport && filesModel.Category == QuadriModelCategory.Import)
            {
                m_RemovedTaskId = ImportFileTaskAndFeatureToolkit.CheckRemoveFileTask(filesModel, fileOptions.Filenames, fileOptions.IsMultiImportFromOrigin);
            }

            QuadriModelCopyArgs args = SetCopyArgs(fileOptions, m_ConvertModelTool.Options, m_QueryTool.Options);

            //If the task is a REImport, update the copyargs with information about file tasks
            if (m_ImportExecutionMode == ImportExecutionMode.TASK_RERUN)
            {
                ImportFileTaskAndFeatureToolkit.UpdateCopyArgsForReImport(filesModel, args);
            }

            resultSet = CopyModel(filesModel, DestinationModel, parentFolder, newNetElementIds, args, featureIdList);
        }


        private void CopyFromConvertedModel(out QuadriFeatureSet resultFeatureSet, ITaskFolder parentFolder, List<int> newNetElementIds, QuadriFeatureIdList featureIdList, bool isSingleTaskReImport = false)
        {
            resultFeatureSet = null;

            ConvertModelToolOptions convertOptions = m_ConvertModelTool.Options;

            //Handle possible missing data
            IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

            //Retrieve the converted data
            QuadriModel fileModel = convertOptions.ResultModel;
            if (fileModel == null)
            {
                return;
            }

            if (!isSingleTaskReImport && fileModel.Category == QuadriModelCategory.Import)
            {
                m_RemovedTaskId = ImportFileTaskAndFeatureToolkit.CheckRemoveFileTask
                    (fileModel,
                    m_OpenFileTool.Options.Filenames,
                    m_OpenFileTool.Options.IsMultiImportFromOrigin);
            }

            // The converted model must hold features, net elements or tasks, and its process
            // metadata must report Success, before it is copied.
            if ((fileModel.Project.GetFeatureCount() > 0 ||
                fileModel.Project.GetNetElementCount() > 0
                || fileModel.TaskTree.TaskIndex.All.Any()))
            {

                ImExProcessMetaData metaData =
                    fileModel.MetaData.FindOfType(typeof(ImExProcessMetaData)) as ImExProcessMetaData;

                if (metaData != null && metaData.ProcessStatus == ImExProcessStatus.Success)
                {
                    //If the task is a REImport, update the copyargs with information about file tasks
                    QuadriModelCopyArgs args = SetCopyArgs(m_OpenFileTool.Options, convertOptions, m_QueryTool.Options);

                    // Fatal validation errors among the objects selected by the copy arguments
                    // block the copy, unless imports with validation errors are allowed.
                    if (!Novapoint.AllowImportWithValidationError
                        && ValidationHelper.HasFatalValidationErrors(args, fileModel))
                    {
                        log.Fatal(
                            "There are objects with fatal errors in the input model, please make a selection of objects without fatal errors, or open the input model and fix it!");
                        m_Log.Error(
                            "There are objects with fatal errors in the input model, please make a selection of objects without fatal errors, or open the input model and fix it!");
                        return;
                    }

                    resultFeatureSet = CopyModel(fileModel, DestinationModel, parentFolder, newNetElementIds, args, featureIdList);
                }
                else
                {
                    log.Error(
                        Cyvovo.Novapoint.Properties.Resources.ConversionNotPerformedText);
                }
            }
            else
            {
                log.Error(
                    Cyvovo.Novapoint.Properties.Resources.FileFormatMustConvertText);
            }
        }

        private void CopyFromTransformedModel(out QuadriFeatureSet resultFeatureSet, ITaskFolder parentFolder, List<int> newNetElementIds, QuadriFeatureIdList featureIdList, bool isSingleTaskReImport = false)
        {
            resultFeatureSet = null;

            AssignCrsToolOptions assignOptions = m_AssignCrsTool.Options;

            //Handle possible missing data
            IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

            // The transformed model must carry Success metadata. Unlike the converted path, the
            // validation check looks at the whole transformed model.
            QuadriModel transformModel = assignOptions.TransformModel;
            if (transformModel != null)
            {
                ImExProcessMetaData metaData = assignOptions.TransformModel.MetaData.FindOfType(typeof(ImExProcessMetaData)) as ImExProcessMetaData;

                if (!isSingleTaskReImport && transformModel.Category == QuadriModelCategory.Import)
                {
                    m_RemovedTaskId = ImportFileTaskAndFeatureToolkit.CheckRemoveFileTask
                        (transformModel,
                        m_OpenFileTool.Options.Filenames,
                        m_OpenFileTool.Options.IsMultiImportFromOrigin);
                }

                if (metaData != null && metaData.ProcessStatus == ImExProcessStatus.Success)
                {
                    //Handle possible FatalErrors

                    if (!Novapoint.AllowImportWithValidationError && ValidationHelper.HasFatalValidationErrors(transformModel))
                    {
                        log.Fatal(
                            "There are objects with fatal errors in the input model, please make a selection of objects without fatal errors, or open the input model and fix it!");
                        m_Log.Error(
                            "There are objects with fatal errors in the input model, please make a selection of objects without fatal errors, or open the input model and fix it!");
                        return;
                    }

                    //If the task is a REImport, update the copyargs with information about file tasks
                    QuadriModelCopyArgs args = SetCopyArgs(m_OpenFileTool.Options, m_ConvertModelTool.Options, m_QueryTool.Options);

                    resultFeatureSet = CopyModel(transformModel, DestinationModel, parentFolder, newNetElementIds, args, featureIdList);
                }
                else
                {
                    log.Error(
                        Cyvovo.Novapoint.Properties.Resources.ConversionNotPerformedText);
                }
            }
            else
            {
                log.Error(
                    Cyvovo.Novapoint.Properties.Resources.FileFormatMustConvertText);
            }
        }

        private static bool ExtendServerLockIfNeeded()
        {
            // Always reports success, so Step4ServerLock never stops Confirm.
            return true;
        }

        /// <summary>
        /// Sets the CopyModel method parameters, using the conversion options
        /// </summary>
        private QuadriModelCopyArgs SetCopyArgs(OpenFileToolOptions fileOptions, ConvertModelToolOptions convertOptions, FeatureQueryToolOptions queryOptions)
        {

            // Only selected tasks are copied, and tasks are matched by name only in a rerun whose
            // adapter supports name matching.
            var args = new QuadriModelCopyArgs
            {
                SelectedTaskCopyMethod = QuadriModelCopyArgs.CopyTaskMethod.SelectedTasksOnly,
                MatchByName = m_ImportExecutionMode == ImportExecutionMode.TASK_RERUN && fileOptions.Adapter.DoMatchTasksByName()
            };

            var dbsDoubletCheck = fileOptions.Adapter.UseDbsDoubletCheck();

            // Feature copy method, in order: the DBS doublet list, then the general doublet list,
            // then external ids for feature-comparing adapters. The last applies when external ids
            // exist, name matching is off or net element UUIDs are used, and then the attribute
            // merge policy comes from the re-import option.
            if (dbsDoubletCheck && fileOptions.DbsDoubletsByType != null && fileOptions.DbsDoubletsByType.Any())
            {
                args.SelectedFeatureCopyMethod = QuadriModelCopyArgs.CopyFeatureMethod.FeatureIdList;
                args.FeaturesToCopy = ImportFileTaskAndFeatureToolkit.GetFeatureCopyInfoFromDbsDoublets(fileOptions.DbsDoubletsByType);
            }
            else if (fileOptions.DoubletsByType != null && fileOptions.DoubletsByType.Any())
            {
                args.SelectedFeatureCopyMethod = QuadriModelCopyArgs.CopyFeatureMethod.FeatureIdList;
                args.FeaturesToCopy = ImportFileTaskAndFeatureToolkit.GetFeatureCopyInfoFromDoublets(fileOptions.DoubletsByType);
            }
            else if (fileOptions.Adapter.FeatureComparison)
            {
                if (fileOptions.AnyImportFeaturesWithExternalId || !fileOptions.Adapter.DoMatchTasksByName() || fileOptions.Adapter.UseNetElementUUID())
                {
                    args.SelectedFeatureCopyMethod = QuadriModelCopyArgs.CopyFeatureMethod.UseExternalId;
                    args.AttributeMergeMethod = ModelHelper.MapAttributeMergePolicy(fileOptions.ReaderOptions.ReImportOption.MergeAttributeMethod);
                }
            }



            // Net elements are always matched by GUID.
            args.NetworkElementCopyMethod = QuadriModelCopyArgs.CopyNetworkElementMethod.UseGuid;

            args.UseNetElementUUID = fileOptions.Adapter.UseNetElementUUID();
            //Ensure appopriate copymethods are used when copying data from this file type
            if (fileOptions.Adapter.IsQuadriImport() || !fileOptions.Adapter.DoMatchTasksByName())
            {
                args.MatchByTypeOfId = QuadriModelCopyArgs.MatchByTypeOfIdPolicy.OnlyTypeOfId;
            }
            else
            {
                args.MatchByTypeOfId = QuadriModelCopyArgs.MatchByTypeOfIdPolicy.TypeOfIdOrName;
            }

            args.SelectedTaskIds = new Collection<int>();


            //This should always be usable, except from REImport with combination of import from connected site and task background is not from connected site.
            //In this case, the data should be retrieved from connected site.

            QuadriModel inputModel = GetInputModel();
            // Reference equality: the selection is only used when the query tool is working on the
            // same model object as the pipeline.
            args.UseSelection = inputModel == m_QueryTool.Options.CurrentModel;
            args.ImportTaskIntoFolder = args.UseSelection && fileOptions.ReaderOptions.ReImportOption.InsertSelectedTasksToImportFolder;
            args.ParallelTaskFolderName = convertOptions.ParallelFolderName;

            if (args.UseSelection)
            {
                args.SelectAll = queryOptions.SelectionQuery.FeatureQuery.SelectAll;
                args.SelectedQuadriFeatures = queryOptions.RunCurrentQuery(true);


                //Sets Feature Copy method, and the selected tasks - if at least one task has been selected from the tasktree.
                //Checks if the selection contains files from the current filelist or if it is work on older files.
                //If the same files, it will invoke the Copy based on FeatureIdList, else copy based on SelectionFilter.
                if (queryOptions.SelectionQuery.ChoosenTaskDefinitionIds.Count > 0)
                {
                    // Despite its name, this list keeps every chosen task id except the removed
                    // file task id.
                    Collection<int> toRemove = new Collection<int>();
                    foreach (var id in queryOptions.SelectionQuery.ChoosenTaskDefinitionIds)
                    {
                        // AUT-1073 FIX 
                        // It is part of the code, the trash task is selected into feature query, but it gave error towards it - in the Copyargs
                        if (id != m_RemovedTaskId)
                        {
                            toRemove.Add(id);
                        }
                    }

                    // A rerun that updates tasks drops composite task ids whose sub-tasks were not
                    // all chosen.
                    if (fileOptions.ReaderOptions.ReImportMethod != ImportProcessTaskSerializer.ReImportReadMethod.DoNotUpdateReImport && m_ImportExecutionMode == ImportExecutionMode.TASK_RERUN)
                    {
                        Collection<int> skipSubTasks = ReadFileHelper.SkipCompositeTaskIdIfNotAllSubTasks(Helper.CurrentTaskDefinition, toRemove);
                        args.SelectedTaskIds = skipSubTasks;
                    }
                    else
                    {
                        args.SelectedTaskIds = new List<int>(toRemove);
                    }

                    return args;
                }

                // For a partial selection without chosen tasks, the task types of the tasks
                // containing each selected feature are added. The Contains filter runs during the
                // loop, so each type is added once; features in tasks 7 and 7 add 7 once.
                if (!args.SelectAll && queryOptions.SelectionQuery.ChoosenTaskDefinitionIds.Count == 0 && args.SelectedQuadriFeatures.Count > 0)
                {
                    List<QuadriFeatureItem> features = ImportFileTaskAndFeatureToolkit.FeatureSetToList(args.SelectedQuadriFeatures);
                    foreach (var taskStore in features.Select(item => inputModel.TaskTree.GetTaskDefinitions(item.FeatureId)).Where(tasks => tasks != null && tasks.Count > 0).SelectMany(tasks => tasks.Where(taskDef => !args.SelectedTaskIds.Contains(taskDef.TaskTypeID))))
                    {
                        args.SelectedTaskIds.Add(taskStore.TaskTypeID);
                    }

                    return args;
                }
            }
            else
            {
                // Without a usable selection, the whole input model's features are copied.
                args.SelectedQuadriFeatures = inputModel.Project.GetCompleteFeatureSet();
            }

            // Reached for a select-all selection, or when no selection is used.
            args.SelectAll = true;

            Collection<QuadriTaskType> tasks = new Collection<QuadriTaskType>();
            foreach (QuadriTaskType quadriBase in inputModel.TaskTree.TaskIndex.All)
            {
                tasks.Add(quadriBase);
            }

            // Composite tasks are left out when their sub-tasks are listed, so the same content is
            // not copied twice.
            List<int> skippedIds = ReadFileHelper.SkipCompositeIfSubTask(tasks);
            foreach (int id in skippedIds)
            {
                args.SelectedTaskIds.Add(id);
            }

            //Return copyargs
            return args;
        }
        
        /// <summary>
        /// Convenience overload that discards the feature id mapping.
        /// </summary>
        private QuadriFeatureSet CopyModel(QuadriModel sourceModel, QuadriModel destinationModel, ITaskFolder parentFolder, List<int> newNetElementIds, QuadriModelCopyArgs copyArgs)
        {
            QuadriFeatureIdList featureIdList = new QuadriFeatureIdList();
            return CopyModel(sourceModel, destinationModel, parentFolder, newNetElementIds, copyArgs, featureIdList);
        }

        /// <summary>
        /// Returns the copied features, or null when the source is missing or has neither features
        /// nor tasks, when the destination is missing, when locked objects refuse the copy, or when
        /// the CRSs differ.
        /// </summary>
        private QuadriFeatureSet CopyModel(QuadriModel sourceModel, QuadriModel destinationModel, ITaskFolder parentFolder, List<int> newNetElementIds, QuadriModelCopyArgs copyArgs, QuadriFeatureIdList featureIdList)
        {
            if (sourceModel == null)
            {
                return null;
            }
            if (sourceModel.Project.GetFeatureCount() == 0 && !sourceModel.TaskTree.TaskIndex.All.Any())
            {
                return null;
            }
            if (destinationModel == null)
            {
                return null;
            }

            QuadriFeatureSet ret = null;

            //Make sure the sourcemodel and the destination model has compatible CRS's
            if (ModelHelper.HasSameCrs(sourceModel, destinationModel))
            {
                int nTasksLocked = 0;
                int nNetElementsLocked = 0;

                //Check if the destinationmodel can be copied to, or if there are locked objects that would have to be changed, which would cause problems
                if (!destinationModel.CanCopyModel(ref nTasksLocked, ref nNetElementsLocked, sourceModel, parentFolder, newNetElementIds, copyArgs, featureIdList))
                {
                    if (nTasksLocked != 0)
                    {
                        IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        userLog.ErrorFormat(Cyvovo.Novapoint.Properties.Resources.ImportAbortedDueToReadOnlyFeature, nTasksLocked);

                    }
                    if (nNetElementsLocked != 0)
                    {
                        IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        userLog.ErrorFormat(Cyvovo.Novapoint.Properties.Resources.ImportAbortedDueToReadOnlyNetElement, nNetElementsLocked);
                    }

                    return null;
                }

                //Execute copy
                destinationModel.BeginUpdate();
                //Perform the copy
                QuadriNetElementIdList newNetworkElements = new QuadriNetElementIdList();

                ret = destinationModel.CopyModel(sourceModel, parentFolder, newNetElementIds, copyArgs, featureIdList, newNetworkElements);

                destinationModel.EndUpdate();
            }
            else
            {
                //Incompatibility - display CRSvalidationtool for manual transformation
                IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                userLog.Error(Cyvovo.Novapoint.Properties.Resources.UnableToCopyText);

                // On a CRS mismatch, Quadri imports stop after the error. Others also show a
                // dialog with both projected CRS ids, and null is still returned.
                if (m_OpenFileTool.Options.Adapter.IsQuadriImport())
                    return null;
                CrsValidationForm validationForm = new CrsValidationForm(sourceModel.Project.CRS.ProjectedCrsId.ToString(CultureInfo.InvariantCulture),
                    destinationModel.Project.CRS.ProjectedCrsId.ToString(CultureInfo.InvariantCulture));

                validationForm.ShowDialog(ApplicationBase.Instance.MainForm);
            }

            return ret;
        }
        #endregion

        #region Eventhandlers

        /// <summary>
        /// Keeps the other sub-tools and the readiness flag in step with the open-file options. It
        /// suggests a task name, resets models when files change, enables selection once data is
        /// read, works out m_CanConfirm, and passes format and CRS data to the convert and CRS
        /// tools.
        /// </summary>
        private void OpenFileOptionsChanged(object sender, EventArgs e)
        {
            OpenFileToolOptions fileOptions = m_OpenFileTool.Options;

            // Geotechnical formats get their own WMS defaults, and other formats the index-0
            // default. The flag is cleared so that this runs once per change.
            if (fileOptions.IsFormatChanged)
            {
                if (fileOptions.IsGeotechnicalFormat() && m_EDSTaskSelectionTool != null)
                {
                    EdsTaskHelper.SetDefaultWms(fileOptions, m_EDSTaskSelectionTool.Options);
                }
                else if (m_EDSTaskSelectionTool != null)
                {
                    EdsTaskHelper.SetWmsDefault(0, m_OpenFileTool.Options,
                        m_EDSTaskSelectionTool.Options);
                }
                fileOptions.IsFormatChanged = false;
            }

            // A single file gives a one-time suggested task name: the import prefix from the
            // resource, a space, and the file name, as for road.xml. Exactly two files with
            // IncFiles set give the prefix alone.
            if (!fileOptions.SuggestedFilenameSet && fileOptions.Filenames.Count == 1)
            {
                string suggestedName = string.Format("{0} {1}", ConfigurationResources.ImportProcessComprehensiveTool_OpenFileOptionsChanged_Import, Path.GetFileName(fileOptions.Filenames[0]));
                SuggestTaskName(suggestedName);
                fileOptions.SuggestedFilenameSet = true;
            }
            else if (fileOptions.IncFiles && fileOptions.Filenames.Count == 2)
            {
                SuggestTaskName(ConfigurationResources.ImportProcessComprehensiveTool_OpenFileOptionsChanged_Import);
            }

            ConvertModelToolOptions convertOptions = m_ConvertModelTool.Options;
            AssignCrsToolOptions assignOptions = m_AssignCrsTool.Options;

            // Changing files after a read discards every model and stage flag, so the next Preview
            // or Confirm reads again.
            if (fileOptions.IsFilesChanged && fileOptions.AreFilesRead)
            {
                // Clean all models and previous read file and options. Require more reads and transformations.
                assignOptions.CleanupModel();
                convertOptions.CleanupModels();
                fileOptions.CleanupModel();
                m_QueryTool.Options.CurrentModel = null;

                assignOptions.ResetOptionsForReRead();
                convertOptions.ResetOptionsForReRead();
                fileOptions.ResetOptionsForReRead();

                // JP3305: May need reconversion after a new read operation
                m_OpenFileTool.SetInputModel(m_Policy);

                fileOptions.PreviewButtonClicked = false;
                m_ImportProcessState.Reset();
            }

            // Before any read, only the re-import and file-change options are reset.
            if (fileOptions.IsFilesChanged && !fileOptions.AreFilesRead)
            {
                fileOptions.ResetOptionsForReImportAndFileChanged();
            }

            if (fileOptions.IsFilesChanged)
            {
                fileOptions.IsFilesChanged = false;
            }

            fileOptions.IncFiles = false;

            // In template mode, Confirm becomes possible once files and conversion files are
            // chosen and nothing has been read yet.
            if (m_ImportExecutionMode == ImportExecutionMode.TEMPLATE && !m_CanConfirm)
            {
                m_CanConfirm = convertOptions.SelectedConversionFiles.Count > 0 && fileOptions.Filenames.Count > 0 && !fileOptions.AreFilesRead;
            }

            if (fileOptions.AreFilesRead)
            {
                m_ImportProcessState.IsRead = true;

                EnableSwitchXY();

                TransferModelsToQueryTool();

                // When the files model matches the destination and needs no conversion, selection
                // and direct copy are enabled. Confirm is allowed unless a fatal error exists or a
                // needed transformation is unavailable.
                if (fileOptions.Adapter != null && ImportTaskHelper.IsFilesAndDestinationModelEqual(fileOptions, DestinationModel) &&
                   !fileOptions.Adapter.IsConversionRequired())
                {
                    m_QueryTool.Enabled = true;

                    fileOptions.AllowCopyFromFilesModel = true;

                    if (!fileOptions.IsTransformationNeeded || (fileOptions.IsTransformationNeeded && fileOptions.IsTransformationAvailable))
                    {
                        if (!fileOptions.FatalError)
                        {
                            m_CanConfirm = true;
                        }
                    }
                    else if (fileOptions.IsTransformationNeeded && !fileOptions.IsTransformationAvailable)
                    {
                        m_CanConfirm = false;
                    }
                }

                // Quadri imports that compare features must be read and converted in a Confirm
                // first, so Confirm is disabled here.
                if (fileOptions.Adapter != null && fileOptions.Adapter.IsQuadriImport() && fileOptions.Adapter.FeatureComparison)
                {
                    m_QueryTool.Enabled = true;
                    m_CanConfirm = false; //Require a read and convert prior to being able to confirm
                }
            }

            // This block runs last and can override the flags above: an unavailable transformation
            // disables Confirm, while conversion files or a remote adapter enable it.
            if (fileOptions.AreFilesRead || fileOptions.IsTaskReRun)
            {

                if (fileOptions.IsTransformationNeeded && !fileOptions.IsTransformationAvailable)
                {
                    m_CanConfirm = false;
                }
                else if (convertOptions.SelectedConversionFiles.Count > 0 || ((m_OpenFileTool.Options.Adapter != null) && m_OpenFileTool.Options.Adapter.AdapterType == ImExType.Remote))
                {
                    m_CanConfirm = true;
                }
            }

            TransferOptionsToConvertTool(fileOptions, convertOptions);
            // Remote sources are never converted, whatever TransferOptionsToConvertTool chose.
            if (fileOptions.Adapter != null && fileOptions.Adapter.AdapterType == ImExType.Remote)
            {
                convertOptions.EnableConversion = false;
            }

            TransferCrsToAssignCrsTool(fileOptions);

        }

        private void QueryOptionsChanged(object sender, EventArgs e)
        {

            FeatureQueryToolOptions queryOptions = m_QueryTool.Options;
            ConvertModelToolOptions convertOptions = m_ConvertModelTool.Options;


            // Any selection change marks the file options, so the next Preview or Confirm drops
            // the transformed model.
            m_OpenFileTool.Options.IsSelectionChanged = true;

            // Check to avoid error in importing when there is select all in source input.
            if (!m_QueryTool.Options.SelectionQuery.FeatureQuery.SelectAll || !m_QueryTool.Options.SelectionQuery.FeatureQuery.SelectAllLocations
                || m_QueryTool.Options.SelectionQuery.ChoosenTaskDefinitionIds.Count > 0)
            {
                TransferQueryOptionsToConvertTool(queryOptions, convertOptions);
            }
        }

        private void ConvertModelOptionsChanged(object sender, EventArgs e)
        {
            ConvertModelToolOptions convertOptions = m_ConvertModelTool.Options;
            OpenFileToolOptions fileOptions = m_OpenFileTool.Options;

            // Remote sources can always be confirmed once the conversion options change.
            if (m_OpenFileTool.Options.Adapter != null && m_OpenFileTool.Options.Adapter.AdapterType == ImExType.Remote)
            {
                m_CanConfirm = true;
            }
            else
            {
                // Without conversion files or a direct copy, Confirm is disabled. With files and
                // conversion files, it is enabled again unless a needed transformation is
                // unavailable.
                if (convertOptions.SelectedConversionFiles.Count == 0 && !fileOptions.AllowCopyFromFilesModel)
                {
                    m_CanConfirm = false;
                }

                if (!m_CanConfirm && fileOptions.Filenames.Count > 0 && convertOptions.SelectedConversionFiles.Count > 0)
                {

                    m_CanConfirm = !fileOptions.IsTransformationNeeded || fileOptions.IsTransformationAvailable;
                }
            }

            // The tool's fatal state follows the converter's, in both directions.
            FatalError = convertOptions.FatalError;

            TransferOptionsToCrsTool(convertOptions, m_AssignCrsTool.Options);
            QuadriModel resultModel = convertOptions.ResultModel;

        }

        private void AssignCrsOptionsChanged(object sender, EventArgs e)
        {
            AssignCrsToolOptions assignCrsOptions = m_AssignCrsTool.Options;

            // Any user-defined CRS is copied back on every change, and this can mark the file
            // options' CRS as changed.
            TransferCrsToFileOptionsTool();

            if (!assignCrsOptions.IsChanged)
            {
                return;
            }

            // A real CRS change previews again, and Preview re-reads because of the CRS flag.
            Preview();

            assignCrsOptions.IsChanged = false;
        }

        private void SubToolConfirmedAndExited(object sender, EventArgs e)
        {
            ComprehensiveTool tool = sender as ComprehensiveTool;

            if (tool == null)
            {
                return;
            }

            // Serializable sub-tool options are stored by tool id in the open-file options, so the
            // import task can save them.
            ISerializableToolOptions serializableOptions = tool.Options as ISerializableToolOptions;

            if (serializableOptions != null)
            {
                string serializerdToolOption = serializableOptions.SerializedOptions;
                if (m_OpenFileTool.Options.SerializedSubToolOptionsFromExtension == null)
                {
                    m_OpenFileTool.Options.SerializedSubToolOptionsFromExtension =
                        new Dictionary<string, string>();
                }
                m_OpenFileTool.Options.SerializedSubToolOptionsFromExtension[tool.ToolID] =
                    serializerdToolOption;
            }

            IConnectToolOptions connectOptions = tool.Options as IConnectToolOptions;

            if (connectOptions == null)
            {
                return;
            }

            // A connect tool switches the import to feature-service mode with its provider, even
            // when it returned no files.
            OpenFileToolOptions fileOptions = m_OpenFileTool.Options;
            fileOptions.DestinationModel = DestinationModel;
            fileOptions.ImportFromConnection = false;
            fileOptions.IsFeatureService = true;
            fileOptions.ConnectedServiceProvider = connectOptions.ConnectedServiceProvider;

            if (connectOptions.Files == null || !connectOptions.Files.Any())
            {
                return;
            }

            // Add to list on OpenFileTool
            var selectedFiles = new Collection<string>();
            // The returned files are added to the original file list and also collected for the
            // read and preview at the end.
            foreach (string file in connectOptions.Files)
            {
                fileOptions.OriginalFiles.Add(file);
                selectedFiles.Add(file);
            }

            // Reset serilaized options and initialize adapter with corrrect options from serialized options (the adapter will do automaitc preread, if not
            // have been done before )               
            tool.Options.Reset();

            FileHandlingPolicies policies = new FileHandlingPolicies(ServiceManager.Instance);
            FileHandlingToolkit fileToolkit = policies.FileToolkit;

            // The adapter is found by the connection's format name, and its filter, format and
            // adapter are set on the file options. Without a matching adapter nothing further
            // happens.
            var adapter = fileToolkit.AdapterManager.FindAdapterWithSupportedFormatName(connectOptions.Format) as ImExNovapointFormatAdapterBase;
            if (adapter == null)
            {
                return;
            }

            fileOptions.TemplateFilter = adapter.Filter;
            fileOptions.Format = adapter.SupportedFormatName;
            fileOptions.Adapter = adapter;

            if (fileOptions.ReaderOptions != null)
            {
                // Existing reader options get a FileInfo list built from the current file names,
                // and the first entry becomes the main file.
                fileOptions.ReaderOptions.Files = fileOptions.Filenames.Select(file => new FileInfo(file)).ToList();
                if (fileOptions.ReaderOptions.Files.Any())
                {
                    fileOptions.ReaderOptions.FileInfo = fileOptions.ReaderOptions.Files.First();
                }
            }

            ImportTaskHelper.EvaluateReadAndPreviewFiles(selectedFiles, m_OpenFileTool);
        }

        #endregion

        #region Methods for handling subtools

        /// <summary>
        /// Null-safe cleanup of every stage model; the query tool only has its model detached.
        /// </summary>
        private void CleanupModels()
        {
            if (m_OpenFileTool != null && m_OpenFileTool.Options != null)
            {
                m_OpenFileTool.Options.CleanupModel();
            }

            if (m_ConvertModelTool != null && m_ConvertModelTool.Options != null)
            {
                m_ConvertModelTool.Options.CleanupModels();
            }

            if (m_AssignCrsTool != null && m_AssignCrsTool.Options != null)
            {
                m_AssignCrsTool.Options.CleanupModel();
            }

            if (m_QueryTool != null)
            {
                m_QueryTool.Options.CurrentModel = null;
            }
        }

        /// <summary>
        /// Copies source settings from the open-file options into the converter, filling format and
        /// version fields only when they are empty. Without a read model it may set up the
        /// conversion and source version and then returns. With a model it also sets the model,
        /// catalogue, transformation flags, parallel folder name and target CRS.
        /// </summary>
        private static void TransferOptionsToConvertTool(OpenFileToolOptions fileOptions, ConvertModelToolOptions convertOptions)
        {
            if (fileOptions == null)
            {
                return;
            }

            if (convertOptions == null)
            {
                return;
            }

            convertOptions.Adapter = fileOptions.Adapter;
            // Conversion is switched off on every call and switched on again below only when the
            // adapter requires it.
            convertOptions.EnableConversion = false; // per default

            if (convertOptions.Adapter != null)
            {
                convertOptions.IsSourceSelectionModel = convertOptions.Adapter.IsQuadriImport();
            }

            if (string.IsNullOrEmpty(convertOptions.Version))
            {
                convertOptions.Version = fileOptions.Version;
            }

            if (string.IsNullOrEmpty(convertOptions.Format))
            {
                convertOptions.Format = fileOptions.Format;
            }

            if (string.IsNullOrEmpty(convertOptions.SourceFormat))
            {
                convertOptions.SourceFormat = fileOptions.Format;
            }

            // Remove "(ZMP)" "(GPKG)" from Format
            if (!string.IsNullOrEmpty(convertOptions.SourceFormat) && convertOptions.SourceFormat.Contains('('))
            {
                convertOptions.SourceFormat = convertOptions.SourceFormat.Substring(0, convertOptions.SourceFormat.IndexOf('(') - 1);
            }
                
            // for dbs source version is not needed, not changed by user with dbs conversion
            // set here to be consistent in update of task
            if (convertOptions.SourceFormat != "DBS")
            {
                convertOptions.SourceVersion = fileOptions.Version;
            }

            // Model and SourceFeatureCatalogue are not set initially for files that are set to read/convert on confirm (shortcut)
            if (fileOptions.Model == null)
            {
                // Without a read model, reruns from a connection or feature service enable
                // conversion. A missing source version is taken from the first conversion file's
                // source catalogue entry whose registry id matches its source catalogue id.
                if (fileOptions.Adapter != null && fileOptions.Adapter.IsConversionRequired())
                {
                    if (fileOptions.ImportFromConnection || fileOptions.IsFeatureService)
                    {
                        if (fileOptions.IsTaskReRun)
                            convertOptions.EnableConversion = true;
                    }
                    if (string.IsNullOrEmpty(convertOptions.SourceVersion))
                    {
                        if (convertOptions.SelectedConversionFiles.Any())
                        {
                            ConversionFileInfo cfinfo = new ConversionFileInfo(convertOptions.SelectedConversionFiles.FirstOrDefault());
                            
                            if (cfinfo?.SourceFeatureCatalogInfos != null)
                            {
                                var featureCatalogInfo =
                                    cfinfo.SourceFeatureCatalogInfos.FirstOrDefault(
                                        x => x.TypeRegistryId == cfinfo.SourceFeatureCatalogPid);
                                if (featureCatalogInfo != null)
                                {
                                    convertOptions.SourceVersion = featureCatalogInfo.Version;

                                }
                            }

                        }
                    }
                }

                return;
            }

            if (fileOptions.Adapter != null && fileOptions.Adapter.IsConversionRequired())
            {
                convertOptions.EnableConversion = true;
            }

            convertOptions.Model = fileOptions.Model as QuadriModel;
            convertOptions.SourceFeatureCatalogue = convertOptions.Model.Project.FeatureCatalogue;

            //Set Version if not prereading (e.g. version was not obtainable) or when loading data from external source from Core UI
            if ((fileOptions.IsFeatureService || fileOptions.Adapter.IsQuadriImport() || fileOptions.Adapter.UseDbsDoubletCheck()) && convertOptions.SourceVersion == null ||
                convertOptions.SourceVersion == string.Empty)
            {
                QuadriModel readModel = fileOptions.Model as QuadriModel;
                if (readModel != null)
                    convertOptions.SourceVersion = readModel.Project.FeatureCatalogue.Version;
            }

            convertOptions.HasInputFiles = fileOptions.Filenames.Count > 0;
            convertOptions.IsTransformationNeeded = fileOptions.IsTransformationNeeded;
            convertOptions.IsTransformationAvailable = fileOptions.IsTransformationAvailable;

            if (fileOptions?.ReaderOptions?.ReImportOption?.InsertSelectedTasksToImportFolder != null)
            {
                convertOptions.ImportTasksToFolder =
                    fileOptions.ReaderOptions.ReImportOption.InsertSelectedTasksToImportFolder;
                // When tasks go into an import folder, several files use "Import" and one file
                // uses "Import_" plus its name without extension, so road.xml gives "Import_road".
                if (convertOptions.ImportTasksToFolder)
                {
                    if (fileOptions.Filenames.Count > 1)
                    {
                        convertOptions.ParallelFolderName = "Import";
                    }
                    else if (fileOptions.Filenames.Count == 1)
                    {
                        convertOptions.ParallelFolderName = "Import_" +
                            Path.GetFileNameWithoutExtension(fileOptions.Filenames[0]);
                    }
                }
            }


            // The converter's target CRS follows the file options only when a transformation is
            // available.
            if (convertOptions.IsTransformationAvailable)
            {
                convertOptions.ToCrs = fileOptions.ToCrs;
            }
        }

        private void TransferModelsToQueryTool()
        {
            if (m_QueryTool.Options == null)
            {
                return;
            }

            // The query tool works on the selection model; it is enabled only when one exists, and
            // its query is refreshed to match.
            m_QueryTool.Options.CurrentModel = GetSelectionModel();

            m_QueryTool.Enabled = m_QueryTool.Options.CurrentModel != null;

            m_QueryTool.Options.RefreshQuery();
        }

        private void TransferSwitchModelToAssignCrsTool()
        {
            // The CRS tool's axis-switch target is the most advanced stage model, which may be
            // null before a read.
            m_AssignCrsTool.Options.SwitchModel = GetInputModel();
        }

        private static void TransferQueryOptionsToConvertTool(FeatureQueryToolOptions queryOptions, ConvertModelToolOptions convertOptions)
        {
            if (queryOptions?.CurrentModel == null)
            {
                return;
            }

            if (convertOptions == null)
            {
                return;
            }

            if (queryOptions?.CurrentModel != null)
            {
                // The converter gets the features of the current query. Chosen task ids replace
                // its earlier task list only when some task was chosen.
                convertOptions.SelectedQuadriFeatures = queryOptions.RunCurrentQuery(true);
            }

            if (queryOptions?.SelectionQuery?.ChoosenTaskDefinitionIds.Count > 0)
            {
                if (convertOptions.SelectedTaskIds == null)
                {
                    convertOptions.SelectedTaskIds = new List<int>();
                }
                else
                {
                    convertOptions.SelectedTaskIds.Clear();
                }

                //Only populated if the task was selected in the tasktree
                foreach (int id in queryOptions.SelectionQuery.ChoosenTaskDefinitionIds)
                {
                    convertOptions.SelectedTaskIds.Add(id);
                }
            }

            //Selections with no taskselection gives both features and net elements
            if ((convertOptions?.SelectedQuadriFeatures?.Count > 0) || (convertOptions?.SelectedTaskIds?.Count > 0))
            {
                convertOptions.UseSelection = true;
            }
        }

        private void TransferOptionsToCrsTool(ConvertModelToolOptions convertOptions, AssignCrsToolOptions crsOptions)
        {
            if (convertOptions == null)
            {
                return;
            }

            if (crsOptions == null)
            {
                return;
            }

            // Only allow transformation to files from source model when not converted.
            if (m_ImportProcessState.IsTransformed)
            {
                return;
            }

            crsOptions.ToCrs = convertOptions.ToCrs;
        }

        private void TransferCrsToAssignCrsTool(OpenFileToolOptions fileOptions)
        {
            // Transfer source CRS to destination model.
            if (fileOptions == null)
            {
                return;
            }

            AssignCrsToolOptions assignCrsOptions = m_AssignCrsTool.Options;

            if (assignCrsOptions == null)
            {
                return;
            }

            // A user-defined CRS takes priority over the CRS found in the files.
            if (fileOptions.HasUserDefinedCrs)
            {
                TransferCrsFromUserDefinedCrs(fileOptions);
            }
            else
            {
                TransferCrsFromCrs(fileOptions);
            }

            ImExFormatAdapterBase adapter = fileOptions.Adapter;

            // Remote sources cannot change CRS. Otherwise the CRS can change only if the
            // destination has a CRS and the files' CRS is known.
            if (adapter != null && adapter.AdapterType == ImExType.Remote)
            {
                assignCrsOptions.CanChangeCrs = false;
                return;
            }

            assignCrsOptions.CanChangeCrs = !CRSHelper.HasNoCrs(DestinationModel) && fileOptions.CrsData != null;
        }

        private void TransferCrsFromCrs(OpenFileToolOptions fileOptions)
        {
            AssignCrsToolOptions assignCrsOptions = m_AssignCrsTool.Options;
            if (assignCrsOptions == null)
            {
                return;
            }

            if (fileOptions.CrsData == null)
            {
                assignCrsOptions.InputCrs = null;
                return;
            }

            // Setting a new CRS will reset transformations, which we store in
            // the project setup and is retrieved when projection is changed.
            if (assignCrsOptions.InputCrs == null || !assignCrsOptions.InputCrs.IsEqual(fileOptions.CrsData))
            {
                // A copy is set only when the CRS differs, so repeated events do not reset
                // transformations for an unchanged CRS.
                assignCrsOptions.InputCrs = new CrsData(fileOptions.CrsData);
            }
        }

        private void TransferCrsFromUserDefinedCrs(OpenFileToolOptions fileOptions)
        {
            AssignCrsToolOptions assignCrsOptions = m_AssignCrsTool.Options;
            if (assignCrsOptions == null)
            {
                return;
            }

            if (fileOptions.UserDefinedCrsData == null)
            {
                assignCrsOptions.InputCrs = null;
                return;
            }

            // Same rule as the read CRS: replaced only when it differs, and cleared when the user
            // CRS is null.
            if (assignCrsOptions.InputCrs == null || !(assignCrsOptions.InputCrs.IsEqual(fileOptions.UserDefinedCrsData)))
            {
                assignCrsOptions.InputCrs = new CrsData(fileOptions.UserDefinedCrsData);
            }
        }

        /// <summary>
        /// Copies the CRS tool's user-defined input CRS into the file options when it differs.
        /// Raising IsCrsChanged makes the next Preview or Confirm read again.
        /// </summary>
        private void TransferCrsToFileOptionsTool()
        {
            AssignCrsToolOptions assignCrsOptions = m_AssignCrsTool.Options;

            if (assignCrsOptions?.InputCrs == null)
            {
                return;
            }

            if (!assignCrsOptions.HasUserDefinedCrs)
            {
                return;
            }

            OpenFileToolOptions fileOptions = m_OpenFileTool.Options;

            if (fileOptions == null)
            {
                return;
            }

            if (fileOptions.UserDefinedCrsData != null && fileOptions.UserDefinedCrsData.IsEqual(assignCrsOptions.InputCrs))
            {
                return;
            }

            CrsData userDefinedCrsData = new CrsData(assignCrsOptions.InputCrs);
            fileOptions.UserDefinedCrsData = userDefinedCrsData;

            fileOptions.HasUserDefinedCrs = true;

            fileOptions.IsCrsChanged = true;
        }

        private void EnableSwitchXY()
        {
            // Axis switching is offered only for adapters that allow it, and the CRS tool then
            // gets the current stage model.
            if (m_OpenFileTool.Options?.Adapter == null) { return; }

            if (!m_OpenFileTool.Options.Adapter.AllowSwitchXY()) { return; }

            m_AssignCrsTool.Options.ReadyToSwitch = true;
            TransferSwitchModelToAssignCrsTool();
        }

        private void RemoveDuplicates()
        {
            OpenFileToolOptions fileOptions = m_OpenFileTool.Options;
            // Only first imports in the VIPS format remove duplicate tasks between the converted
            // result and the destination, logging one warning per removed task name.
            if (m_ImportExecutionMode == ImportExecutionMode.TASK_RERUN)
            {
                return;
            }
            if (fileOptions.Adapter.SupportedFormatName != "VIPS")
            {
                return;
            }
            QuadriModel sourceModel = m_ConvertModelTool.Options.ResultModel;
            List<ITaskType> duplicateTasks = AlignmentValidatorWrapper.RemoveDupplicate(sourceModel, DestinationModel);
            foreach (ITaskType duplicateTask in duplicateTasks)
            {
                IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                userLog.WarnFormat(Resources.DuplicateTask, duplicateTask.Name);
            }
        }

        /// <summary>
        /// Clears everything tied to one wizard session: stage flags, destination model, deferred
        /// area of interest, initialization, both doublet registers and the outside-id lists.
        /// </summary>
        private void Reset()
        {
            m_ImportProcessState.Reset();
            DestinationModel = null;
            DeferredAreaOfInterestEvaluation = false;
            m_IsInitialized = false;

            DoubletRegister.Reset();
            Cyvovo.Novapoint.DoubletChecker.DoubletRegister.Reset();

            m_FeaturesOutside.Clear();
            m_NetElementsOutside.Clear();
        }
        #endregion
        #region Properties

        public override TaskPerformerVerb Verb => TaskPerformerVerb.Create;

        public bool IsConverted { get; private set; }

        public bool IsLocationalAttriutesCreated { get; private set; }

        /// <summary>
        /// Set by the pipeline steps and the conversion handler, and read by CanConfirm, CanPreview
        /// and CanSelectConversionRule. Step4Transform clears it before it transforms.
        /// </summary>
        public bool FatalError { get; private set; }

        /// <summary>
        /// When reimporting files, if files in list are present in database content of files is compared, if no changes no reimport is done
        /// This is causing a check if any changes is made to confirm click on import wizard. When user close import wizard without finnishing
        /// this parameter cannot be reused for the next time a wizard is opened.
        /// </summary>
        private bool UserSelectedReturn { get; set; }

        /// <summary>
        /// Set by InitializeFunctionReadiness, InitializeOptions or the rerun lookup, and cleared
        /// by Reset. The copy, area-of-interest and duplicate steps all target it.
        /// </summary>
        public QuadriModel DestinationModel { get; private set; }

        /// <summary>
        /// Return true if area of interest should be performed not until continue.
        /// </summary>
        public bool DeferredAreaOfInterestEvaluation { get; private set; }


        #endregion
    }
}
