/*
 * Drives an export task: it composes subtools for file saving, model conversion, CRS setting,
 * feature and segmentation queries, EDS task selection and external delivery, and runs their
 * results through one pipeline. InitializeOptions restores a stored task into the subtools, and
 * Enter binds them all to the current model. Option-change handlers copy format, CRS and selection
 * changes between subtools and mark cached models as stale. Preview and ConfirmAsync then run the
 * same chain: refresh the selection, clip, convert, transform the CRS, and then preview, or write
 * to a file or upload to a connection. After a successful confirm every setting is serialized back
 * into the task. Shared state such as m_WriterOptions, the execution mode, FatalError and the
 * async-confirm flag ties these steps together, so they must run in the order given.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.IO;
using Cyvovo.Core.IO.ConnectionService;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.TaskPerformers;
using Cyvovo.Novapoint.Tools.Common;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.TcConnect.TcService;
using System.Text;
using RibbonResources = Cyvovo.Beldalio.Properties.RibbonResources;
using Cyvovo.Beldalio.ImExBeldalio;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Export task performer built from subtools; the fields below hold the subtools, the writer
    /// options shared with the save subtool, and flags that remember how the current run was
    /// started.
    /// </summary>
    public class ExportProcessComprehensiveTool : TaskPerformerComprehensiveTool
    {
        #region Class Members
        // logging
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // The internal subtools that are used to implement the tool.
        private SaveFileTool m_SaveFileTool;
        /// <summary>
        /// Converts the selected source features into a model for the target format; its result
        /// model becomes the export model after a successful conversion.
        /// </summary>
        private ConvertExportModelTool m_ConvertModelTool;
        /// <summary>
        /// Holds the target CRS and performs the transformation into a copied model; its
        /// TransformationCompleted flag decides whether the transformed model is reused.
        /// </summary>
        private SetCrsTool m_SetCrsTool;
        /// <summary>
        /// Main selection subtool, labelled "Selection"; its query decides which features and tasks
        /// are exported.
        /// </summary>
        private FeatureQueryTool m_FeatureQueryTool;
        /// <summary>
        /// Second FeatureQueryTool, labelled "Segmentation"; any feature in it puts the export into
        /// segmentation mode (see IsSegmentation) and disables stakeout.
        /// </summary>
        private FeatureQueryTool m_SegmentationQueryTool;
        /// <summary>
        /// Created in SetupSubTools but not added to the subtool list; only ConfirmNVDBExport uses
        /// it.
        /// </summary>
        private ConvertExportNvdbModelTool m_ConvertToNvdbModelTool;
        /// <summary>
        /// Chooses an EDS task whose result query is added to previews, and whose id SetWmsDefault
        /// may preset.
        /// </summary>
        private EDSTaskSelectionTool m_EDSTaskSelectionTool;
        /// <summary>
        /// Holds the connection settings (provider, repository, project, objects) used when the
        /// export goes to a connection instead of a local file.
        /// </summary>
        private ExternalDeliveryTool m_ExternalDeliveryTool;

        //WriterOptions
        private ImExNovapointWriterOptions m_WriterOptions;

        /// <summary>
        /// Starts at Initial; InitializeFunctionReadiness promotes Initial to Template,
        /// InitializeOptions picks Template or TaskReRun, and Reset returns it to Initial.
        /// </summary>
        private ExportExecutionMode m_ExportExecutionMode = ExportExecutionMode.Initial;

        /// <summary>
        /// Created anew in DoExport only for a connection export; DoCreateOutputFile and the upload
        /// step use it afterwards, so it must exist before either runs.
        /// </summary>
        private ConnectAccessController m_ConnectAccessController;

        /// <summary>
        /// A stored name with this extension is switched to the plain model extension before the
        /// save dialog, e.g. "road.zQuadriModelBackup" becomes "road.QuadriModel".
        /// </summary>
        private const string ZippedQuadriModelExt = @".zQuadriModelBackup";
        private const string QuadriModelExt = @".QuadriModel";
        private bool m_PrevExportToConnector = false;
        /// <summary>
        /// Provider name from the stored task on a re-run, empty when that task did not export to a
        /// connection; DoCreateOutputFile compares it against the current connector.
        /// </summary>
        private string m_PrevExConnectorUsed = string.Empty;

        /// <summary>
        /// List of supported task types for EDS connector.
        /// </summary>
        private readonly string[] m_SupportedEdsTaskTypeTags = new string[]
        {
            "Wms", "Orthophoto", "QuadriDcmPreview"
        };

        // Flags for internal state
        private enum ExportExecutionMode
        {
            /// <summary>
            /// Initial state not set yet, select default behavior.
            /// </summary>
            Initial = 0,
            Manual = 1,
            /// <summary>
            /// Used for a fresh start or a template run; InitializeFunctionReadiness resets every
            /// subtool's options in this mode.
            /// </summary>
            Template = 2,
            /// <summary>
            /// Set when InitializeOptions runs while m_IsInitialized is false; the deserialized
            /// subtool options are then kept, and the connector location can be reused.
            /// </summary>
            TaskReRun = 3
        }

        /// <summary>
        /// Set at the end of InitializeFunctionReadiness and cleared in Exit; InitializeOptions
        /// reads it to choose between Template and TaskReRun.
        /// </summary>
        private bool m_IsInitialized = false;
        #endregion // Class Members

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public ExportProcessComprehensiveTool() : base(null, true)
        {
            // The import serializer is built here only so that its Tag can be used for the
            // registry lookup two lines below.
            var importSerializer = new ImportProcessTaskSerializer();
            // Registers an export task performer with the shared registry each time a tool
            // instance is constructed.
            Novapoint.TaskPerformerRegistry.Register(new Cyvovo.Novapoint.TaskPerformers.ExportTaskPerformer(new Cyvovo.Novapoint.Core.IO.ExportProcessTaskSerializer()));
            var v = Novapoint.TaskPerformerRegistry.FindTaskPerformer(importSerializer.Tag, TaskPerformerVerb.Import);

            // Reset dereferences the save, convert and CRS subtool options, so these subtools must
            // already exist when the constructor body runs.
            Reset();
        }
        #endregion // Constructor 

        #region Protected Overridden Methods

        /// <summary>
        /// Prepares the subtools before the base enters the tool: options are reset or kept
        /// according to the execution mode, and then the query, save, convert and EDS subtools all
        /// receive the same current model.
        /// </summary>
        protected override void Enter()
        {           
            InitializeFunctionReadiness();
            
            base.Enter();

            // Because we get a new model when we connect, the tool must know this as soon as it enter the state machine.
            FatalError = false;

            // EnsureCurrentModel is read once, so that all five subtools below point to one model
            // instance.
            QuadriModel currentModel = Helper.EnsureCurrentModel();
            m_FeatureQueryTool.Options.CurrentModel = currentModel;
            m_SegmentationQueryTool.Options.CurrentModel = currentModel;
            m_SaveFileTool.Options.Model = currentModel;
            m_ConvertModelTool.Options.Model = currentModel;
            m_EDSTaskSelectionTool.Options.CurrentModel = currentModel;

            FatalError = false;
        }

        public override Boolean IsAsyncEnabled => true;

        /// <summary>
        /// Tears down in a fixed order: export models and preview windows are disposed, connector
        /// temp files are removed if a connection export was switched on, then options and mode are
        /// reset and the base exits. m_IsInitialized is cleared afterwards, so a later
        /// InitializeOptions that runs before Enter picks TaskReRun.
        /// </summary>
        protected override void Exit()
        {
            CleanupExportModels();
            // DoExportToConnection is still set after a confirm, so the temp-file cleanup runs on
            // every exit from a connection export, not only an aborted one.
            if (m_ExternalDeliveryTool.Options.DoExportToConnection)
            {
                // Export connection was activated at some point but was not completed, so we need to cleanup the tempfiles.
                CleanupConnectedTempFiles();
            }
            Reset();
            base.Exit();
            m_IsInitialized = false;
            FatalError = false;
        }
        #endregion // Protected Overridden Methods

        #region Initialize Tools
        /// <summary>
        /// Creates the subtools and adds seven of them to the list given by the base; the NVDB
        /// converter is created but kept out. Change handlers are attached to five option objects,
        /// and the EDS and delivery options get none.
        /// </summary>
        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            m_SaveFileTool = new SaveFileTool();
            m_ConvertModelTool = new ConvertExportModelTool();
            m_ConvertToNvdbModelTool = new ConvertExportNvdbModelTool();
            m_SetCrsTool = new SetCrsTool();
            m_EDSTaskSelectionTool = new EDSTaskSelectionTool();
            m_FeatureQueryTool = new FeatureQueryTool("Selection", false);
            m_SegmentationQueryTool = new FeatureQueryTool("Segmentation", false);
            m_ExternalDeliveryTool = new ExternalDeliveryTool();
            // The convert subtool works in export mode for this tool.
            m_ConvertModelTool.Options.Mode = ConvertModelToolOptions.ConversionMode.Export;
            subTools.Add(m_SaveFileTool);
            subTools.Add(m_ConvertModelTool);
            subTools.Add(m_SetCrsTool);
            subTools.Add(m_FeatureQueryTool);
            subTools.Add(m_EDSTaskSelectionTool);
            subTools.Add(m_ExternalDeliveryTool);
            subTools.Add(m_SegmentationQueryTool);

            // Setup event handlers for changes in the subtools.
            m_SaveFileTool.Options.Changed += SaveFileOptionsChanged;
            // These handlers keep the subtools in step, so format, CRS and selection edits reach
            // the convert and save options before the next preview or confirm.
            m_ConvertModelTool.Options.Changed += ConvertModelOptionsChanged;
            m_SetCrsTool.Options.Changed += SetCrsOptionsChanged;
            m_FeatureQueryTool.Options.Changed += FeatureQueryOptionsChanged;
            m_SegmentationQueryTool.Options.Changed += SegmentationOptionsChanged;
        }

        /// <summary>
        /// Stakeout and segmentation exclude each other. While the segmentation query holds at
        /// least one feature, stakeout is switched off and disabled. With zero features it is
        /// enabled again, but IsStakeout is left as it was.
        /// </summary>
        private void SegmentationOptionsChanged(object sender, EventArgs e)
        {
            bool hasSegmentationSelection = m_SegmentationQueryTool.Options.FeatureCount > 0;
            if (hasSegmentationSelection)
            {
                m_SaveFileTool.Options.IsStakeout = false;
            }
            m_SaveFileTool.Options.EnableStakeout = !hasSegmentationSelection;
        }

        #endregion // Initialise Tools

        #region Initializing Functions
        /// <summary>
        /// In Template or Initial mode, every subtool's options are reset, and the convert tool is
        /// seeded with the current model's feature catalogue standard, version and catalogue. In
        /// any other mode the deserialized options stay, and only an empty source version is filled
        /// in. Initial is then promoted to Template, so a later call in the same session also
        /// resets.
        /// </summary>
        private void InitializeFunctionReadiness()
        {
            if (m_ExportExecutionMode == ExportExecutionMode.Template || m_ExportExecutionMode == ExportExecutionMode.Initial)
            {
                if (m_SaveFileTool != null && m_SaveFileTool.Options != null)
                {
                    m_SaveFileTool.Options.Reset();
                    // Marks the save options as coming from the task; the re-run branch sets
                    // OutputSelected instead.
                    m_SaveFileTool.Options.LastRun = SaveFileToolOptions.RunEnv.OutputFromTask;
                }
                if (m_ConvertModelTool != null && m_ConvertModelTool.Options != null)
                {
                    m_ConvertModelTool.Options.Reset();
                    m_ConvertModelTool.Options.SourceFormat = this.Helper.GetCurrentModel().Project.FeatureCatalogue.Standard;
                    m_ConvertModelTool.Options.SourceVersion = this.Helper.GetCurrentModel().Project.FeatureCatalogue.Version;
                    m_ConvertModelTool.Options.SourceFeatureCatalogue = this.Helper.GetCurrentModel().Project.FeatureCatalogue;
                }
                if (m_SetCrsTool != null && m_SetCrsTool.Options != null)
                {
                    m_SetCrsTool.Options.Reset();
                }
                if (m_FeatureQueryTool != null && m_FeatureQueryTool.Options != null)
                {
                    m_FeatureQueryTool.Options.Reset();
                }
                if (m_SegmentationQueryTool != null && m_SegmentationQueryTool.Options != null)
                {
                    m_SegmentationQueryTool.Options.Reset();
                }
                // The EDS options get the current model again after Reset, because SetWmsDefault
                // and GetWmsTaskQuery read their task index from it.
                if (m_EDSTaskSelectionTool != null)
                {
                    m_EDSTaskSelectionTool.Options.Reset();
                    m_EDSTaskSelectionTool.Options.CurrentModel = Helper.GetCurrentModel();
                }
                if (m_ExternalDeliveryTool != null)
                {
                    m_ExternalDeliveryTool.Options.Reset();
                }
            }
            else
            {
                // After deserialization an empty SourceVersion is filled from the current feature
                // catalogue, so the conversion always has a source version to match.
                if (m_ConvertModelTool != null && m_ConvertModelTool.Options.SourceVersion == string.Empty)
                {
                    m_ConvertModelTool.Options.SourceVersion = this.Helper.GetCurrentModel().Project.FeatureCatalogue.Version;
                }
                m_SaveFileTool.Options.LastRun = SaveFileToolOptions.RunEnv.OutputSelected;
            }
            
            if (m_ExportExecutionMode == ExportExecutionMode.Initial)
            {
                m_ExportExecutionMode = ExportExecutionMode.Template;
            }
            m_IsInitialized = true;
        }

        /// <summary>
        /// Keeps the given EDS task id when it belongs to a non-deleted task of a supported type
        /// (Wms, Orthophoto, QuadriDcmPreview). Otherwise it selects the Wms task that comes first
        /// by name. Example: tasks "B" (Wms, id 7) and "A" (Orthophoto, id 4) with taskId 0 give no
        /// match, so id 7 is selected. With no Wms task at all, SelectedEDSTask stays unchanged.
        /// </summary>
        private void SetWmsDefault(int taskId)
        {
            if (m_EDSTaskSelectionTool != null && m_EDSTaskSelectionTool.Options.CurrentModel != null)
            {
                QuadriModel model = m_EDSTaskSelectionTool.Options.CurrentModel;
                var taskIndex = model.TaskTree.TaskIndex;
                var taskDefs = from taskDef in taskIndex.All.OfType<QuadriTaskDefinition>()
                               where m_SupportedEdsTaskTypeTags.Contains(taskDef.TaskTypeTag) && !taskDef.IsDeleted
                               select taskDef;
                // Sorting by Name makes the default pick repeatable: the alphabetically first Wms
                // task wins.
                var sortteddTaskDefs = from taskdef in taskDefs.ToList()
                                       orderby taskdef.Name
                                       select taskdef;
                foreach (QuadriTaskDefinition td in sortteddTaskDefs)
                {
                    if (td.TaskTypeID == taskId)
                        return;
                }
                bool flg = false;
                foreach (QuadriTaskDefinition td in sortteddTaskDefs)
                {
                    // flg stops the loop from overwriting the selection with later Wms tasks.
                    if (td.TaskTypeTag == "Wms" && !flg)
                    {
                        m_EDSTaskSelectionTool.Options.SelectedEDSTask = td.TaskTypeID;
                        flg = true;
                    }
                }
            }
        }
        
        /// <summary>
        /// InitializeOptions and ConfirmAsync treat the task serializer as this export serializer
        /// type.
        /// </summary>
        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new Cyvovo.Novapoint.Core.IO.ExportProcessTaskSerializer();
        }

        /// <summary>
        /// Builds the extra preview query for the chosen EDS task. It returns null when no task is
        /// selected (id 0), when the id is not in the task index, when no result provider is
        /// registered for the task's type tag, or when that provider has no result yet.
        /// </summary>
        private IQuery GetWmsTaskQuery()
        {
            if (m_EDSTaskSelectionTool.Options == null)
            {
                return null;
            }
            EDSTaskToolOptions options = m_EDSTaskSelectionTool.Options;
            if (options.SelectedEDSTask == 0)
            {
                return null;
            }
            var taskPerformerRegistry = Novapoint.TaskPerformerRegistry;
            QuadriTaskDefinition taskdefinition = options.CurrentModel.TaskTree.TaskIndex.FindTaskDefinition(options.SelectedEDSTask);
            if (taskdefinition == null)
            {
                return null;
            }
            ITaskResultProvider taskResultProvider = taskPerformerRegistry.FindTaskResultProvider(taskdefinition.TaskTypeTag);
            if (taskResultProvider == null || !taskResultProvider.HasResult(taskdefinition))
            {
                return null;
            }
            return taskResultProvider.GetTaskResult(taskdefinition);
        }

        /// <summary>
        /// Restores a stored export task into the subtools. It picks the execution mode and task
        /// name, copies each saved setting from the serializer into the subtool that owns it,
        /// remembers the previous connector on a re-run, picks a default EDS task, and pushes the
        /// save options' CRS to the CRS tool. The convert tool takes the CRS tool's target last,
        /// after TransferSaveFileToolOptionsToCrsTool may have changed it.
        /// </summary>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            m_ExportExecutionMode = m_IsInitialized ? ExportExecutionMode.Template : ExportExecutionMode.TaskReRun;

            EDSTaskToolOptions edsTaskToolOptions = m_EDSTaskSelectionTool.Options;
            SaveFileToolOptions saveFileToolOptions = m_SaveFileTool.Options;
            ExternalDeliveryToolOptions externalDeliveryToolOptions = m_ExternalDeliveryTool.Options;
            ConvertModelToolOptions convertModelToolOptions = m_ConvertModelTool.Options;

            // Helper.TaskName wins over the task definition's name; when both are null, TaskName
            // keeps its previous value.
            if (Helper.TaskName != null)
            {
                saveFileToolOptions.TaskName = Helper.TaskName;
            }
            else if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.Name != null)
            {
                saveFileToolOptions.TaskName = Helper.CurrentTaskDefinition.Name;
            }

            saveFileToolOptions.IsTaskReRun = m_ExportExecutionMode == ExportExecutionMode.TaskReRun;
            // The checkbox is offered only on re-runs. That is also the only mode in which
            // DoCreateOutputFile may reuse the stored connector location.
            externalDeliveryToolOptions.ShowConnectorUiCheckbox = saveFileToolOptions.IsTaskReRun;
            m_ConvertModelTool.Options.SourceFormat = Helper.GetCurrentModel().Project.FeatureCatalogue.Standard; ;
            m_ConvertModelTool.Options.SourceFeatureCatalogue = Helper.GetCurrentModel().Project.FeatureCatalogue;
            SetCrsToolOptions setCrsToolOptions = m_SetCrsTool.Options;
            FeatureQueryToolOptions featureQueryToolOptions = m_FeatureQueryTool.Options;

            // The serializer is read as the export serializer that CreateTaskSerializer creates.
            ExportProcessTaskSerializer exportSerializer = taskSerializer as ExportProcessTaskSerializer;

            // DeSerialize the options from the tool.
            ExportSerializeDeserializeToolkit.DeserializeFilename(exportSerializer, saveFileToolOptions);
            ExportSerializeDeserializeToolkit.DeserializeConversionfileNames(exportSerializer, convertModelToolOptions);
            DeserializeSelection(exportSerializer, featureQueryToolOptions);
            // The saved segmentation query is applied against the current model and task
            // definition, the same call that DeserializeSelection makes for the main selection.
            SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(exportSerializer.SegmentationQuery, m_SegmentationQueryTool.Options, Helper.EnsureCurrentModel(), this.Helper.CurrentTaskDefinition);
            ExportSerializeDeserializeToolkit.DeserializeAdapterOptions(exportSerializer, saveFileToolOptions);
            ExportSerializeDeserializeToolkit.DeserializeFormat(exportSerializer, convertModelToolOptions);
            ExportSerializeDeserializeToolkit.DeserializeFormat(exportSerializer, saveFileToolOptions);
            ExportSerializeDeserializeToolkit.DeserializeCrsOptions(exportSerializer, saveFileToolOptions);
            ExportSerializeDeserializeToolkit.DeserializeEdsMap(exportSerializer, edsTaskToolOptions);
            ExportSerializeDeserializeToolkit.DeserializeConnectedServiceProvider(exportSerializer, externalDeliveryToolOptions);
            ExportSerializeDeserializeToolkit.DeserializeConnectedRepositoryId(exportSerializer, externalDeliveryToolOptions);
            ExportSerializeDeserializeToolkit.DeserializeDoExportToConnection(exportSerializer, externalDeliveryToolOptions);
            ExportSerializeDeserializeToolkit.DeserializeConnectedProject(exportSerializer, externalDeliveryToolOptions);
            ExportSerializeDeserializeToolkit.DeserializeConnectedObjects(exportSerializer, externalDeliveryToolOptions);
            ExportSerializeDeserializeToolkit.DeserializeConnectedSelectionIdPathList(exportSerializer, externalDeliveryToolOptions);
            ExportSerializeDeserializeToolkit.DeserializeDoExportAsStakeout(exportSerializer, saveFileToolOptions);
            ExportSerializeDeserializeToolkit.DeserializeUnitOptions(exportSerializer, saveFileToolOptions);
            
            // On a re-run, this records whether the stored task went to a connector and through
            // which provider (empty if none); DoCreateOutputFile uses it for its connector-changed
            // test.
            if (saveFileToolOptions.IsTaskReRun)
            {
                m_PrevExConnectorUsed = m_ExternalDeliveryTool.Options.DoExportToConnection ? m_ExternalDeliveryTool.Options.ConnectedServiceProvider : string.Empty;
                m_PrevExportToConnector = m_ExternalDeliveryTool.Options.DoExportToConnection;
            }
            edsTaskToolOptions.CurrentModel = Helper.GetCurrentModel();
            // Runs after DeserializeEdsMap, so a stored EDS selection survives while it is still
            // valid; otherwise the first Wms task by name is chosen.
            SetWmsDefault(edsTaskToolOptions.SelectedEDSTask);

            // Same fill-in as in InitializeFunctionReadiness: a source version left empty by
            // deserialization comes from the current catalogue.
            if (convertModelToolOptions.SourceVersion == string.Empty)
            {
                convertModelToolOptions.SourceVersion = this.Helper.GetCurrentModel().Project.FeatureCatalogue.Version;
            }

            TransferSaveFileToolOptionsToCrsTool(saveFileToolOptions, ref setCrsToolOptions);
            

            // With a current task definition and a nonzero Console.LargestWindowWidth, the
            // automatic dialog is switched off, so DoCreateOutputFile accepts the stored file name
            // without asking.
            if (this.Helper.CurrentTaskDefinition != null && System.Console.LargestWindowWidth != 0)
            {
                saveFileToolOptions.AutomaticSaveFileDialog = false;
            }
            
            // On a re-run whose stored selection reports IsPureFeatureInstanceQuery, the user is
            // warned with the PreviousExportQueryContainsInstances message.
            if (m_ExportExecutionMode == ExportExecutionMode.TaskReRun && featureQueryToolOptions.SelectionQuery.IsPureFeatureInstanceQuery())
            {
                var userLogger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                userLogger.Warn(Resources.PreviousExportQueryContainsInstances);
            }
            // The convert tool gets the final target CRS and the stored choice of whether to build
            // the converted model directly in that CRS.
            convertModelToolOptions.ToCrs = setCrsToolOptions.ToCrs;
            convertModelToolOptions.CreateConvertedModelInToCrs = exportSerializer.CreateConvertedModelInToCrs;
        }

        /// <summary>
        /// Stakeout needs a location. The result is true only when the selection has a net element
        /// query whose ref-link sections resolve to at least one net element instance; a null
        /// selection or net query counts as no location.
        /// </summary>
        private bool HasLocationSelection()
        {
            QuadriSelection selection = m_FeatureQueryTool.Options.SelectionQuery;
            if (selection == null)
            {
                return false;
            }

            QuadriNetElementQuery netQuery = selection.NetElementQuery;
            if (netQuery == null)
            {
                return false; 
            }

            return netQuery.GetNetElementInstancesFromRefLinkSections().Count > 0;
        }
        #endregion // Initializing Functions

        #region Confirm Functionality
        /// <summary>
        /// Decides whether Confirm is enabled. Each of these blocks it: the base check, a running
        /// async confirm, a read-only task, a fatal error, stakeout without a location, a missing
        /// adapter, or writer settings that report not OK. Adapters that need no conversion are
        /// then enabled. When conversion is required, at least one conversion file must be
        /// selected, plus current features or, with none, a file that can convert net elements to
        /// features.
        /// </summary>
        protected override bool CanConfirm()
        {
            if (!base.CanConfirm())
            {
                return false;
            }

            // Blocks a second confirm while ConfirmAsync is still awaiting the export or the
            // upload.
            if (IsAsyncConfirmInAction)
            {
                return false;
            }

            if (IsCurrentTaskReadOnly)
            {
                return false;
            }

            if (FatalError)
            {
                return false;
            }

            if (m_SaveFileTool.Options.IsStakeout && !HasLocationSelection())
            {
                return false;
            }

            if (m_SaveFileTool.Options.SelectedAdapter == null)
            {
                return false;
            }

            ImExNovapointWriterOptions options = m_SaveFileTool.Options.WriterOptions;
            // Null writer options pass; only options that exist and report IsSettingsOk false
            // block.
            if (options != null && options.IsSettingsOk == false)
            {
                return false;
            }

            if (!m_SaveFileTool.Options.SelectedAdapter.IsExportConversionRequired())
            {
                return true;
            }

            // Example: two conversion files, no current features, and neither file able to convert
            // net elements to features lead to false; one such file leads to true.
            if (m_ConvertModelTool.Options.SelectedConversionFiles.Count > 0)
            {
                //Check if there is need to skip file count check, otherwise check for selected features
                if (m_FeatureQueryTool.Options.CurrentFeatures == null || m_FeatureQueryTool.Options.CurrentFeatures.Count == 0)
                {
                    foreach (string filePath in m_ConvertModelTool.Options.SelectedConversionFiles)
                    {
                        if (ConvertExportModelTool.CanConvertNetElement2Feature(filePath))
                        {
                            return true;
                        }
                    }
                }

                if (m_FeatureQueryTool.Options.CurrentFeatures != null)
                {
                    return m_FeatureQueryTool.Options.CurrentFeatures.Count > 0;
                }
            }

            return false;
        }

        /// <summary>
        /// Preview needs less than confirm: no fatal error, a location for stakeout, and a selected
        /// adapter. Conversion files, read-only tasks and writer settings are not checked.
        /// </summary>
        public virtual bool CanPreview()
        {   
            if (FatalError)
            {
                return false;
            }

            if (m_SaveFileTool.Options.IsStakeout && !HasLocationSelection())
            {
                return false;
            }

            return (m_SaveFileTool.Options.SelectedAdapter != null);
        }

        private bool IsCurrentTaskReadOnly
        {
            get
            {
                // False when there is no current task definition.
                return Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly;
            }
        }

        /// <summary>
        /// Don't use this
        /// </summary>
        /// <param name="doConfirm"></param>
        protected override void Confirm(ref bool doConfirm)
        {
            // The synchronous path only declines; the export itself runs in ConfirmAsync.
            doConfirm = false;
        }

        /// <summary>
        /// Runs the full export and stores it in the task. It refreshes the selection, requires a
        /// non-empty selection and conversion rules when needed, clips, converts, applies the CRS
        /// transformation, writes or uploads, reports, and on success serializes every subtool
        /// setting into the task serializer. IsAsyncConfirmInAction is set at entry and cleared
        /// before each return, so CanConfirm refuses a re-entry meanwhile.
        /// </summary>
        protected override async Task<bool> ConfirmAsync()
        {
            IsAsyncConfirmInAction = true;
            // Must run first: it rebuilds CurrentQuery, which HasLegalSelectionResult checks for
            // emptiness.
            DoHandleSelection();
            bool result = false;
            if (!HasLegalSelectionResult(out bool doConfirm))
            {
                IsAsyncConfirmInAction = false;
                return result;
            }

            if (!DoesHaveConversionRules())
            {
                IsAsyncConfirmInAction = false;
                return result;
            }

            if (HasClippingFeatures())
            {
                DoClippingFeatures();
            }

            // A failed conversion stops the confirm only when conversion files are selected; with
            // none, the flow goes on to the transform and the write.
            if (DoConversion())
            {
                PrepareOptionsForConvert();
                if (!DoConvertSuccessfully())
                {
                    if(m_ConvertModelTool.Options.SelectedConversionFiles.Count > 0)
                    { 
                        var userLogger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        userLogger.ErrorFormat(Resources.NoFeaturesConvertedForExport, m_ConvertModelTool.Options.Model, m_ConvertModelTool.Options.SelectedConversionFiles[0]);
                        IsAsyncConfirmInAction = false;
                        return result;
                    }
                }
                else if (m_SaveFileTool.Options.SelectedAdapter is IExportPreProcess preProcessor)
                {
                    FeatureQueryToolOptions options = new FeatureQueryToolOptions(true, TaskPropertyType.AssetData);
                    options.CurrentModel = m_SaveFileTool.Options.ExportModel;
                    QuadriModel exportModel = m_SaveFileTool.Options.ExportModel;
                    preProcessor.PreProcessExport(exportModel, options, out TinSurfaceWrapper _);
                    m_SaveFileTool.Options.SelectedQuadriFeatures = exportModel.Project.GetCompleteFeatureSet();
                }
                       
            }

            // A CRS change since the last run discards the transformed model first, so
            // DoTransformSuccessfully transforms afresh.
            DoHandleCrsChanged();
            bool success = DoTransformSuccessfully();
            if (!success)
            {
                IsAsyncConfirmInAction = false;
                return result;
            }

            // Records the target CRS in the save options before writing, taken from the completed
            // transform or from a differing export-model CRS.
            SetTransformationOptionsForConfirm();
            
            QuadriModel mainModel = m_SaveFileTool.Options.Model;
            // DoExport returns a failure info object for each early stop inside it, so its flag is
            // read directly.
            IUploadedFileInfo infoFile = await DoExport(mainModel);
            DoReportExportResult(infoFile.UploadedSuccessfully);
            // The file name reported by the export (local path or uploaded name) replaces the
            // first save file name, which is serialized below.
            m_SaveFileTool.Options.SaveFileName[0] = infoFile.Filename;

            if (Helper.TaskName != null)
            {
                m_SaveFileTool.Options.TaskName = Helper.TaskName;
            }

            result = infoFile.UploadedSuccessfully;
            if (!result)
            {   
                IsAsyncConfirmInAction = false;
                return result;
            }

            // Export has succeeded, update the results of the execution in the task tree.
            Helper.EnsureTaskExecution(true);
            // From here on the serializer receives every setting, so that InitializeOptions can
            // restore the same export on the next run.
            ExportProcessTaskSerializer exportSerializer = (ExportProcessTaskSerializer)Helper.TaskSerializer;

            // This sequence largely mirrors the Deserialize calls in InitializeOptions; a setting
            // added to one side needs its counterpart on the other to survive a re-run.
            ExportSerializeDeserializeToolkit.SerializeFormat(exportSerializer, m_SaveFileTool.Options);
            ExportSerializeDeserializeToolkit.SerializeConversionfileName(exportSerializer, m_ConvertModelTool.Options);
            ExportSerializeDeserializeToolkit.SerializeSelection(exportSerializer, m_FeatureQueryTool.Options);
            exportSerializer.SegmentationQuery = m_SegmentationQueryTool.Options.SelectionQuery;
            ExportSerializeDeserializeToolkit.SerializeAdapterOptions(exportSerializer, m_SaveFileTool.Options);
            ExportSerializeDeserializeToolkit.SerializeCrsOptions(exportSerializer, m_SaveFileTool.Options);
            ExportSerializeDeserializeToolkit.SerializeEdsMap(exportSerializer, m_EDSTaskSelectionTool.Options);
            ExportSerializeDeserializeToolkit.SerializeDoExportToConnection(exportSerializer, m_ExternalDeliveryTool.Options);
            ExportSerializeDeserializeToolkit.SerializeFilename(exportSerializer, m_SaveFileTool.Options);
            ExportSerializeDeserializeToolkit.SerializeConnectedProject(exportSerializer, m_ExternalDeliveryTool.Options);
            ExportSerializeDeserializeToolkit.SerializeConnectedObjects(exportSerializer, m_ExternalDeliveryTool.Options);
            ExportSerializeDeserializeToolkit.SerializeConnectedServiceProvider(exportSerializer, m_ExternalDeliveryTool.Options);
            ExportSerializeDeserializeToolkit.SerializeConnectedRepositoryId(exportSerializer, m_ExternalDeliveryTool.Options);
            ExportSerializeDeserializeToolkit.SerializeConnectedSelectionIdPathList(exportSerializer, m_ExternalDeliveryTool.Options);
            ExportSerializeDeserializeToolkit.SerializeDoExportAsStakeout(exportSerializer, m_SaveFileTool.Options);
            ExportSerializeDeserializeToolkit.SerializeUnitOptions(exportSerializer, m_SaveFileTool.Options); 
            exportSerializer.CreateConvertedModelInToCrs = m_ConvertModelTool.Options.CreateConvertedModelInToCrs;
            IsAsyncConfirmInAction = false;
            return result;
        }
        /// <summary>
        /// SaveFileHelper receives the save options by ref and may hand back a different object, so
        /// the five clipping results are copied back onto the subtool's own options: selected and
        /// original features, task ids, export model and clipped features.
        /// </summary>
        private void DoClippingFeatures()
        {
            SaveFileToolOptions saveFileToolOptions = m_SaveFileTool.Options;
            SaveFileHelper.DoClippingFeatures(ref saveFileToolOptions, m_FeatureQueryTool.Options, m_ConvertModelTool.Options);
            m_SaveFileTool.Options.SelectedQuadriFeatures = saveFileToolOptions.SelectedQuadriFeatures;
            m_SaveFileTool.Options.OriginalSelectedFeatures = saveFileToolOptions.OriginalSelectedFeatures;
            m_SaveFileTool.Options.SelectedTaskIds = saveFileToolOptions.SelectedTaskIds;
            m_SaveFileTool.Options.ExportModel = saveFileToolOptions.ExportModel;
            m_SaveFileTool.Options.ClippedFeatures = saveFileToolOptions.ClippedFeatures;
        }

        /// <summary>
        /// Returns false with a user error when the current query is empty, and false without a
        /// message when FatalError is set, for example after an adapter returned no selection.
        /// doConfirm mirrors the return value.
        /// </summary>
        private bool HasLegalSelectionResult(out bool doConfirm)
        {
            if (IsSelectionEmpty())
            {
                var noExportSelectionMsg = Resources.NoExportSelection;
                var userLogger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                userLogger.Error(noExportSelectionMsg);
                doConfirm = false;
                return false;
            }
            if (FatalError)
            {
                doConfirm = false;
                return false;
            }
            doConfirm = true;
            return true;
        }

        /// <summary>
        /// Reports the final outcome of the write or upload to the user log as info on success and
        /// as an error otherwise.
        /// </summary>
        private void DoReportExportResult(bool result)
        {
            if (result)
            {
                var userLogger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                userLogger.Info(Resources.ExportCompletedText);
            }
            else
            {
                var userLogger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                userLogger.Error(Resources.ExportDidNotSucceed);
            }
        }

        /// <summary>
        /// Asks for the export path. Adapters with their own browser show it; otherwise a standard
        /// SaveFileDialog uses the adapter's export filter, the preset file name and the given
        /// title. A cancel logs an info message and returns Cancel, and OK with a path the adapter
        /// rejects turns the result into Abort. Every branch clears retryIfFileNameNotValid, so the
        /// loop shows the dialog once.
        /// </summary>
        private DialogResult SaveFileDialogue(String dlgTitle, ref FileHandlingPolicies policy, ref String file)
        {
            SaveFileToolOptions saveFileToolOptions = m_SaveFileTool.Options;
            DialogResult result = DialogResult.Cancel;
            var retryIfFileNameNotValid = true;
            if(!m_SaveFileTool.Options.SelectedAdapter.HasAdapterSpecificBrowser())
            {
                SaveFileDialog saveFileDialog = policy.CreateAndConfigureSaveDialogForPredefinedFilter(saveFileToolOptions.SelectedAdapter.ExportFilter);
                if (saveFileToolOptions.SelectedAdapter.SupportedFormatName == "QuadriModel")
                {
                    // For the QuadriModel format the dialog does not ask before overwriting an
                    // existing file.
                    saveFileDialog.OverwritePrompt = false;
                }
                saveFileDialog.FileName = file;
                saveFileDialog.Title = dlgTitle;
                while (retryIfFileNameNotValid)
                {
                    result = saveFileDialog.ShowDialog(ApplicationBase.Instance.MainForm);
                    // Save file dialog for export
                    if (result == DialogResult.OK)
                    {
                        Form mf = ApplicationBase.Instance.UI.MainForm;
                        if (mf != null)
                        {
                            mf.Refresh();
                        }
                        var files = new Collection<String>(saveFileDialog.FileNames);
                        // Save to recently used
                        if (files.Count > 0)
                        {
                            if (!saveFileToolOptions.SelectedAdapter.HasValidExportFilePath(files[0]))
                            {
                                file = String.Empty;
                                result = DialogResult.Abort;
                                retryIfFileNameNotValid = false;
                            }
                            file = files[0];
                            retryIfFileNameNotValid = false;
                            // The chosen location is stored as recently used only after the dialog
                            // returned OK with at least one file name.
                            policy.SaveRecentlyUsedInfo(saveFileDialog);
                        }
                        else
                        {
                            file = String.Empty;
                            result = DialogResult.Abort;
                            retryIfFileNameNotValid = false;
                        }
                    }
                    else
                    {
                        var userLogger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        userLogger.Info(Resources.SaveFileCancelledText);
                        retryIfFileNameNotValid = false;
                    }
                }
            }
            else
            {
                result = saveFileToolOptions.SelectedAdapter.DoPresentSaveFileDialog(ref file);
            }
            return result;
        }
        /// <summary>
        /// True only when the directory has neither files nor subdirectories; only the top level is
        /// checked. The directory must exist, because GetFiles throws DirectoryNotFoundException
        /// otherwise.
        /// </summary>
        public static bool IsDirectoryEmpty(DirectoryInfo directory)
        {
            return directory.GetFiles().Length == 0 && directory.GetDirectories().Length == 0;
        }
        /// <summary>
        /// Writes the export model and, for a connection export, uploads it. Steps: align the
        /// target CRS, build writer options over a copy model, ensure a file name, create the
        /// connection controller, choose the output, create the writer, write under a cancellable
        /// progress inside a batch update, send analytics, then upload. Early stops return
        /// UploadedFileInfoFail with UploadedSuccessfully false; otherwise the flag carries the
        /// write or upload outcome.
        /// </summary>
        private async Task<IUploadedFileInfo> DoExport(QuadriModel mainModel)
        {
            // The CRS tool's target replaces the save target only when both are defined and they
            // differ.
            if (!m_SaveFileTool.Options.ToCrs.IsUndefined && 
                !m_SetCrsTool.Options.ToCrs.IsUndefined && 
                !m_SaveFileTool.Options.ToCrs.IsEqual(m_SetCrsTool.Options.ToCrs))
            {
                m_SaveFileTool.Options.ToCrs = m_SetCrsTool.Options.ToCrs;
            }
            CreateOrUpdateWriterOptions(mainModel);
            // Runs before DoCreateOutputFile and the result handling, which read SaveFileName[0];
            // an empty list is seeded with the task name here.
            SetSuggestedFilename();
            if (m_ExternalDeliveryTool.Options.DoExportToConnection)
            {
                ConnectAccessControllerOptions connectOptions = ConnectOptionsHelper.SetAccessControllerExportOptions(m_SaveFileTool.Options, m_ExternalDeliveryTool.Options);
                
                IConnectionServiceClient connectionServiceClient = ApplicationBase.DataManager.GetConnectionServiceClient(m_ExternalDeliveryTool.Options.ConnectedServiceProvider);

                // Only a client that implements IFileConnectionServiceClient can receive the
                // export; any other client, or none, stops with a user error naming the provider.
                if (!(connectionServiceClient is IFileConnectionServiceClient))
                {
                    //Unable to get Connection from connectedServiceProvider
                    ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Resources.UnableToGetConnection, m_ExternalDeliveryTool.Options.ConnectedServiceProvider);
                    return new UploadedFileInfoFail
                    {
                        UploadedSuccessfully = false
                    };
                }
                m_ConnectAccessController = new ConnectAccessController(connectionServiceClient as IFileConnectionServiceClient, connectOptions);
            }
            // The output is chosen only for adapters that write to a file and when the save
            // options say a file still has to be chosen.
            if (m_SaveFileTool.Options.SelectedAdapter.DoExportToFile() && m_SaveFileTool.Options.NeedToChooseFile)
            {
                bool createdOutputFile = await DoCreateOutputFile();
                if (!createdOutputFile)
                {
                    return new UploadedFileInfoFail
                    {
                        UploadedSuccessfully = false
                    };
                }
            }

            // The writer is created after the output choice, so a cancelled dialog never builds a
            // writer.
            ImExFormatWriterBase writer = CreateWriterAndSetOptions();
            if (writer == null)
            {
                return new UploadedFileInfoFail
                {
                    UploadedSuccessfully = false
                };
            }

            // The coordinate unit follows the projected part of the main model's CRS.
            m_WriterOptions.CoordinateUnit = CrsImportSetting.GetUnitForProjected(mainModel.Project.CRS);
            // The copy model is kept in batch update during the write; EndBatchUpdate runs once
            // StartProgress returns, whether Write succeeded or returned false.
            m_WriterOptions.Model.BeginBatchUpdate();
            bool success = ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.New | ProgressFlags.Cancelable | ProgressFlags.Percent,
               delegate (IProgressItem progressItem)
               {
                   // An out-of-memory error is logged and rethrown out of the progress call; any
                   // other exception is logged and turned into a false result, which leaves
                   // success false.
                   try
                   {
                       m_WriterOptions.ProgressItem = progressItem;
                       return writer.Write(m_WriterOptions);
                   }
                   catch (OutOfMemoryException outOfMemE)
                   {
                       ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                           .ErrorFormat(Resources.ImportCancelled, outOfMemE.Message);
                       m_Log.ErrorFormat(Resources.ImportCancelled, outOfMemE);
                       throw outOfMemE;
                   }
                   catch (Exception ex)
                   {
                       ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                           .ErrorFormat(Resources.ImportCancelled, ex.Message);
                       m_Log.ErrorFormat(Resources.ImportCancelled, ex);
                       return false;
                   }
               });
            m_WriterOptions.Model.EndBatchUpdate();

            AnalyticsHelper.InitiateExportFormatReport(m_SaveFileTool.Options.SelectedAdapter.SupportedFormatName);
            // Adapters that write a folder fix the final path inside Write, so the save name and
            // the connector's output name are taken from the writer's FileInfo afterwards.
            if (m_SaveFileTool.Options.SelectedAdapter is IExportConnectFolder && m_WriterOptions.FileInfo != null)
            {
                m_SaveFileTool.Options.SaveFileName.Clear();
                m_SaveFileTool.Options.SaveFileName.Add(m_WriterOptions.FileInfo.FullName);
                if (m_ConnectAccessController != null)
                {
                    m_ConnectAccessController.UpdateOutPutFileName(m_WriterOptions.FileInfo.FullName);
                }
            }

            // On a successful upload the stored name becomes the uploaded file name. The connector
            // analytics report is sent whether or not the upload succeeded, but not when
            // UploadFile throws, which instead yields a failure object.
            if (m_ExternalDeliveryTool.Options.DoExportToConnection)
            {
                try
                {
                    IUploadedFileInfo result = await m_ConnectAccessController.UploadFile();
                    success = result.UploadedSuccessfully;
                    if (success)
                    {
                        m_SaveFileTool.Options.SaveFileName.Clear();
                        m_SaveFileTool.Options.SaveFileName.Add(result.Filename);
                    }
                    AnalyticsHelper.InitiateExportConnectorReport(m_ExternalDeliveryTool.Options.ConnectedServiceProvider, m_SaveFileTool.Options.Format);
                    return result;
                }
                catch (Exception ex)
                {
                    ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                       .ErrorFormat(Resources.ImportCancelled, ex.Message);
                    m_Log.ErrorFormat(Resources.ImportCancelled, ex);
                    return new UploadedFileInfoFail
                    {
                        UploadedSuccessfully = false
                    };
                }

            }
            // Without a connection, the result carries the write outcome and the first save file
            // name when one exists.
            if (m_SaveFileTool.Options.SaveFileName.Count > 0)
            {
                return new UploadedFileInfoFail() { UploadedSuccessfully = success, Filename = m_SaveFileTool.Options.SaveFileName[0] };
            }
            return new UploadedFileInfoFail() { UploadedSuccessfully = success };
        }

        /// <summary>
        /// Seeds the file-name list with the task name when it is empty, so later code can index
        /// SaveFileName[0].
        /// </summary>
        private void SetSuggestedFilename()
        {
            if (!m_SaveFileTool.Options.SaveFileName.Any())
            {
                m_SaveFileTool.Options.SaveFileName.Add(Helper.TaskName);
            }
        }

        /// <summary>
        /// Decides the output path and stores it in SaveFileName[0] and in
        /// m_WriterOptions.FileInfo. A connection export asks the connector, SaveToTask writes to a
        /// new temp file, and otherwise the save dialog runs, or the stored name is accepted when
        /// the automatic dialog is off. DoExport must have created m_ConnectAccessController first.
        /// Returns false when no path results.
        /// </summary>
        private async Task<bool> DoCreateOutputFile()
        {
            String file = "";
            if (m_SaveFileTool.Options.SaveFileName != null
                && m_SaveFileTool.Options.SaveFileName.Count > 0)
            {
                file = m_SaveFileTool.Options.SaveFileName[0];
                // Only the zipped backup extension is rewritten; every other stored name goes to
                // the dialog unchanged.
                if (Path.GetExtension(file) == ZippedQuadriModelExt)
                {
                    file = Path.ChangeExtension(file, QuadriModelExt);
                }
            }
            FileHandlingPolicies saveFilePolicy = new FileHandlingPolicies(ServiceManager.Instance);
            DialogResult res = DialogResult.Abort;

            if (m_ExternalDeliveryTool.Options.DoExportToConnection)
            {
                // A new choice is required unless this is a re-run with the same connector. In
                // that case the stored location is reused, or chosen again depending on
                // ShowConnectorUiAtReExport.
                if (m_ExportExecutionMode != ExportExecutionMode.TaskReRun || m_ExternalDeliveryTool.Options.IsConnectorChanged(m_PrevExConnectorUsed))
                { 
                    file = await m_ConnectAccessController.SelectFileAndLocation();
                }
                else
                {
                    file = await m_ConnectAccessController.GetOrReselectFileAndLocation(m_ExternalDeliveryTool.Options.ShowConnectorUiAtReExport);
                }

                // An empty path from the connector ends the export without writing.
                if (String.IsNullOrEmpty(file))
                {
                    return false;
                }
                if (m_SaveFileTool?.Options?.SaveFileName != null)
                {
                    m_SaveFileTool.Options.SaveFileName.Clear();
                    m_SaveFileTool.Options.SaveFileName.Add(file);
                }

                // The connector's selection is copied into the delivery options so ConfirmAsync
                // can serialize it for the next re-run.
                m_ExternalDeliveryTool.Options.ConnectedProject = m_ConnectAccessController.GetFirstPathListFirstName();
                m_ExternalDeliveryTool.Options.ConnectedObjects = m_ConnectAccessController.GetObjectPathListFromSecond();
                m_ExternalDeliveryTool.Options.ConnectedServiceProvider = m_ConnectAccessController.GetServiceProvider();
                m_ExternalDeliveryTool.Options.ConnectedRepositoryId = m_ConnectAccessController.GetSelectedRepositoryId();
                m_ExternalDeliveryTool.Options.ConnectedSelectionIdPathList = m_ConnectAccessController.GetIdPathList();
                m_SaveFileTool.Options.SaveFileName[0] = m_ConnectAccessController.GetSelectedFullPathOutputFile();
                // ExchangeExtensionIfZip returns a replacement name or an empty string; only a
                // non-empty result replaces the path.
                string zipFileName = SaveFileHelper.ExchangeExtensionIfZip(m_SaveFileTool.Options.SaveFileName[0]);
                if (!String.IsNullOrEmpty(zipFileName))
                {
                    m_SaveFileTool.Options.SaveFileName[0] = zipFileName;
                }
                m_WriterOptions.FileInfo = new FileInfo(m_SaveFileTool.Options.SaveFileName[0]);

                return true;
            }
            if (m_SaveFileTool.Options.SaveToTask)
            {
                // Save to task file
                file = Path.GetTempFileName();
                m_WriterOptions.FileInfo = new FileInfo(file);
                if (m_SaveFileTool?.Options?.SaveFileName != null)
                {
                    m_SaveFileTool.Options.SaveFileName.Clear();
                    m_SaveFileTool.Options.SaveFileName.Add(file);
                }
                return true;
            }
            else
            {
                // With the automatic dialog switched off, the stored name is accepted as if the
                // user had pressed OK.
                res = m_SaveFileTool.Options.AutomaticSaveFileDialog ? SaveFileDialogue(RibbonResources.SaveFile_SaveDialogTitle, ref saveFilePolicy, ref file) : DialogResult.OK;
            }

            if (res == DialogResult.OK && file != String.Empty)
            {
                m_WriterOptions.FileInfo = new FileInfo(file);
                if (m_SaveFileTool?.Options?.SaveFileName != null)
                {
                    m_SaveFileTool.Options.SaveFileName.Clear();
                    m_SaveFileTool.Options.SaveFileName.Add(file);
                }
                return true;
            }
            // Cancel or Abort with a non-empty path stops without a message. OK with an empty
            // path, or Cancel/Abort with an empty path, is reported as unable to create the output
            // file.
            if ((res == DialogResult.Abort || res == DialogResult.Cancel) && file != String.Empty)
            {
                return false;
            }

            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                .ErrorFormat(Resources.UnableToCreateOutputFile, m_SaveFileTool.Options.SelectedAdapter);
            return false;
        }

        /// <summary>
        /// True only for a non-folder adapter that exports to a connection with a connected project
        /// set and at least one save file name.
        /// </summary>
        public bool HasConnectedOutputFile()
        { 
            if (m_SaveFileTool.Options.SelectedAdapter is IExportConnectFolder)
            {
                return false;
            }
            if (!m_ExternalDeliveryTool.Options.DoExportToConnection)
            {
                return false;
            }
            if (String.IsNullOrEmpty(m_ExternalDeliveryTool.Options.ConnectedProject))
            {
                return false;
            }
            if (m_SaveFileTool.Options.SaveFileName.Count > 0)
            { 
                return true;
            }

            return false;
        }
        /// <summary>
        /// Creates writer options from the adapter only when the save options have none; otherwise
        /// m_WriterOptions is kept. A non-task model exports the user's selection minus proxy
        /// features. A Tasks model exports every feature and every task id with UseSelection off.
        /// The result is stored back in the save options, so that later selection updates reach the
        /// writer.
        /// </summary>
        private void CreateOrUpdateWriterOptions(QuadriModel mainModel)
        {
            if(m_SaveFileTool.Options.WriterOptions == null)
            {
                m_WriterOptions = m_SaveFileTool.Options.SelectedAdapter.CreateWriterOptions();
            }
            
            m_WriterOptions.MainModel = mainModel;
            // The writer works on the copy model from GetCopyModel, while MainModel keeps the
            // source model that was passed in.
            m_WriterOptions.Model = m_SaveFileTool.Options.GetCopyModel();

            if (m_WriterOptions.Model.Category != QuadriModelCategory.Tasks)
            {
                m_WriterOptions.UseSelection = true;
                m_WriterOptions.SelectedQuadriFeatures = m_SaveFileTool.Options.SelectedQuadriFeatures.GetNonProxyFeatures();
                m_WriterOptions.SelectedTaskIds = m_SaveFileTool.Options.SelectedTaskIds;
            }
            else
            {
                m_WriterOptions.SelectedQuadriFeatures = m_WriterOptions.Model.Project.GetCompleteFeatureSet();
                m_WriterOptions.SelectedTaskIds = m_WriterOptions.Model.TaskRoot.TaskIndex.All.Select(x => x.TaskTypeID).ToList();
                m_WriterOptions.UseSelection = false;
            }
            m_SaveFileTool.Options.WriterOptions = m_WriterOptions;
        }

        private bool CanClipFeatures(QuadriModel targetModel, QuadriFeatureSet selectedFeatures, QuadriSelection selectionQuery, List<int> clippingFeatureTypeIds)
        {
            return SaveFileHelper.CanClipFeatures(targetModel, selectedFeatures, selectionQuery, clippingFeatureTypeIds,  m_SaveFileTool.Options);
        }

        /// <summary>
        /// Rebuilds selectedTaskIds from the tasks of each selected feature and removes features
        /// whose task list is null; an empty list keeps the feature. Example: features 10 (tasks
        /// 3,5), 11 (task 5) and 12 (null) give [3,5] and delete 12. Deletion is deferred because
        /// removing items while indexing by i would shift later positions. A null or empty feature
        /// set changes nothing, not even the id list.
        /// </summary>
        private void UpdateSelectedTaskAndCleanUpFeatures(List<int> selectedTaskIds, QuadriFeatureSet selectedFeatures)
        {
            if (selectedFeatures == null || selectedFeatures.Count == 0)
            {
                return;
            }

            if (selectedTaskIds != null)
            {
                selectedTaskIds.Clear();
            }

            QuadriModel targetModel = selectedFeatures.Model;
            List<int> idsToRemove = new List<int>();
            for (int i = 0; i < selectedFeatures.Count; i++)
            {
                QuadriFeatureItem featureItem = selectedFeatures.GetItem(i);
                List<QuadriTaskDefinition> taskList = targetModel.TaskTree.GetTaskDefinitions(featureItem.FeatureId);
                
                if(taskList == null)
                {
                    idsToRemove.Add(featureItem.FeatureId);
                    continue;
                }
                
                if (selectedTaskIds != null)
                {
                    foreach (QuadriTaskDefinition taskDef in taskList)
                    {
                        int taskId = taskDef.TaskTypeID;
                        if (!selectedTaskIds.Contains(taskId))
                        {
                            selectedTaskIds.Add(taskId);
                        }
                    }
                }
            }

            // All deletions run inside one model update bracket.
            targetModel.BeginUpdate();
            foreach (int id in idsToRemove)
            {
                selectedFeatures.DeleteFeatureById(id);
            }
            targetModel.EndUpdate();
        }

        /// <summary>
        /// Picks the model the writer reads, in this priority: completed CRS transform model,
        /// export model, conversion result, source model. ModelName follows the same choice, except
        /// that for a conversion result it takes the convert options' source model name. Returns
        /// null with a user error when the adapter gives no writer.
        /// </summary>
        private ImExFormatWriterBase CreateWriterAndSetOptions()
        {
            ImExFormatWriterBase writer = m_SaveFileTool.Options.SelectedAdapter.CreateWriter();
            if (writer == null)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                    .ErrorFormat(Resources.UnableToFindWriterForAdapter, m_SaveFileTool.Options.SelectedAdapter);
                return null;
            }

            if (m_SetCrsTool.Options.TransformationCompleted && m_SetCrsTool.Options.TransformModel != null)
            {
                writer.Model = m_SetCrsTool.Options.TransformModel;
                m_WriterOptions.ModelName = m_SetCrsTool.Options.TransformModel.Name;
            }
            else if (m_SaveFileTool.Options.ExportModel != null)
            {
                writer.Model = m_SaveFileTool.Options.ExportModel;
                m_WriterOptions.ModelName = m_SaveFileTool.Options.ExportModel.Name;
            }
            else if (m_ConvertModelTool.Options.ResultModel != null)
            {
                writer.Model = m_ConvertModelTool.Options.ResultModel;
                m_WriterOptions.ModelName = m_ConvertModelTool.Options.Model.Name;
            }
            else
            {
                writer.Model = m_SaveFileTool.Options.Model;
                m_WriterOptions.ModelName = m_SaveFileTool.Options.Model.Name;
            }
            SetCrsIfRequired(writer.Model);
            return writer;
        }

        /// <summary>
        /// For adapters that store a CRS in the file, the model's horizontal and vertical EPSG ids
        /// are read (0 when absent) and mapped by the adapter to its own codes. Example: horizontal
        /// id 1234 with no vertical system passes 1234 and 0 to the adapter. The horizontal code is
        /// formatted with the invariant culture.
        /// </summary>
        private void SetCrsIfRequired(ObjectModel model)
        {
            if (m_SaveFileTool.Options.SelectedAdapter.HasCrsInFile())
            {
                // The cast requires the writer's model to be a QuadriModel, which every branch of
                // CreateWriterAndSetOptions supplies.
                QuadriModel quadriModel = (QuadriModel)model;
                ICrsDataInfo crsInfo = quadriModel.Project.CRS.GetInfo();
                CoordinateSystemInfo crs = crsInfo?.Projection;
                int horCrs = 0;
                if(crs != null)
                {
                    horCrs = crs.EpsgId;
                }

                int verCrs = 0;
                CoordinateSystemInfo vCrs = crsInfo?.Vertical;
                if (vCrs != null)
                {
                    verCrs = vCrs.EpsgId;
                }
                m_WriterOptions.CrsProjectedId = m_SaveFileTool.Options.SelectedAdapter.GetHorizontalSysCodeId(horCrs).ToString(CultureInfo.InvariantCulture);
                String verticalCrs = m_SaveFileTool.Options.SelectedAdapter.GetVerticalSysCodeIdAsString(verCrs);
                m_WriterOptions.CrsVerticalId = verticalCrs;
            }
        }
        #endregion
        #region Preview Functionality
        /// <summary>
        /// Shows what would be exported without writing anything. It follows the ConfirmAsync chain
        /// of selection, clipping, conversion and CRS transform. First it may preview the
        /// unconverted source selection, and it finishes by opening a preview for the last model
        /// query. An empty selection only logs an error, and a segmentation without conversion
        /// still prepares the convert options.
        /// </summary>
        [ActionMethod("Preview", AllowedToRunMethodName = "CanPreview")]
        public void Preview()
        {
            // For adapter-driven selections, earlier export models and cached selections are
            // dropped so each preview starts afresh.
            ResetForSuccessivePreviews();
            // Stakeout or segmentation marks the selection as changed, so DoHandleSelection
            // rebuilds the query and drops earlier export models.
            if (m_SaveFileTool.Options.IsStakeout || IsSegmentation)
            {
                m_SaveFileTool.Options.IsSelectionChanged = true;
            }
            DoHandleSelection();
            if (IsSelectionEmpty())
            {
                var noExportSelectionMsg = Resources.NoExportSelection;
                var userLogger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                userLogger.Error(noExportSelectionMsg);
                return;
            }

            if (HasClippingFeatures())
            {
                DoClippingFeatures();
            }

            DoPreviewFromSource();
            if (DoConversion())
            {
                PrepareOptionsForConvert();
                if (!DoConvertSuccessfully())
                {
                    if (m_ConvertModelTool.Options.SelectedConversionFiles.Count > 0)
                    {
                        var userLogger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        userLogger.ErrorFormat(Resources.NoFeaturesConvertedForExport, m_ConvertModelTool.Options.Model, m_ConvertModelTool.Options.SelectedConversionFiles[0]);
                        return;
                    }
                }
                else
                {
                    if (m_SaveFileTool.Options.SelectedAdapter is IExportPreProcess preProcessor)
                    {
                        FeatureQueryToolOptions options = new FeatureQueryToolOptions(true, TaskPropertyType.AssetData)
                        {
                            CurrentModel = m_SaveFileTool.Options.ExportModel
                        };
                        QuadriModel exportModel = m_SaveFileTool.Options.ExportModel;
                        preProcessor.PreProcessExport(exportModel, options, out TinSurfaceWrapper tinSurface);
                        QuadriFeatureSet completeFeatureSet = exportModel.Project.GetCompleteFeatureSet();
                    }
                    // The converted export model is added to the binder after any pre-processing
                    // has run on it.
                    ModelHelper.AddToBinder(m_SaveFileTool.Options.ExportModel);
                }
            }
            else if (IsSegmentation)
            {
                // Segmentation without conversion still needs the convert options (location,
                // segmentation, UseSelection) set before the preview window is chosen.
                PrepareOptionsForConvert();
            }

            DoHandleCrsChanged();
            bool success = DoTransformSuccessfully();
            if (!success)
            {
                return;
            }

            // A null query, returned when the adapter gives no selection (which also sets
            // FatalError), ends the preview without a window.
            IQuery lastQuery = GetLastModelQuery();
            if (lastQuery != null)
            {
                DoVerifySelectionByAdapter();
                InitiatePreview(lastQuery);
            }
        }

        /// <summary>
        /// True while the segmentation query holds at least one feature.
        /// </summary>
        private bool IsSegmentation => m_SegmentationQueryTool.Options.FeatureCount > 0;

        /// <summary>
        /// ConvertHelper fills a local reference; the location, segmentation and UseSelection it
        /// chose are copied back before the convert tool switches to manual-convert settings.
        /// </summary>
        private void PrepareOptionsForConvert()
        {
            ConvertModelToolOptions convertModelToolOptions = m_ConvertModelTool.Options;
            ConvertHelper.PrepareOptionsForConvert(m_SaveFileTool.Options, m_FeatureQueryTool.Options, m_SegmentationQueryTool.Options, ref convertModelToolOptions);
            m_ConvertModelTool.Options.SelectedLocation = convertModelToolOptions.SelectedLocation;
            m_ConvertModelTool.Options.SelectedSegmentation = convertModelToolOptions.SelectedSegmentation;
            m_ConvertModelTool.Options.UseSelection = convertModelToolOptions.UseSelection;
            m_ConvertModelTool.SetOptionsForManualConvert();
        }
        
        /// <summary>
        /// Picks the task ids to export. For a selection on the save model, explicitly chosen task
        /// definitions win; otherwise, without SelectAll, the tasks of the selected features are
        /// gathered without duplicates. In every other case, including SelectAll or a selection
        /// from another model, all task types of the model are used. Example: features in tasks
        /// {2,4} and {4} give [2,4].
        /// </summary>
        private List<int> GetSelectedTaskIds()
        {
            List<int> selectedTaskIds = new List<int>();
            QuadriSelection query = m_FeatureQueryTool.Options.SelectionQuery;
            QuadriModel current = m_SaveFileTool.Options.Model;
            
            // If the selection is from the current model then just use the selection
            if (query.ModelId == current.ModelId)
            {
                if (query.ChoosenTaskDefinitionIds.Count > 0)
                {
                    foreach (int i in query.ChoosenTaskDefinitionIds)
                    {
                        selectedTaskIds.Add(i);
                    }
                    return selectedTaskIds;
                }
                if (!query.FeatureQuery.SelectAll && query.ChoosenTaskDefinitionIds.Count == 0)
                {
                    List<QuadriFeatureItem> featureItems = ImportFileTaskAndFeatureToolkit.FeatureSetToList(m_SaveFileTool.Options.SelectedQuadriFeatures);

                    // The Contains filter is evaluated lazily while the loop adds ids, so a task
                    // shared by several features is added only once.
                    foreach(var taskDef in featureItems.Select(item => current.TaskTree.GetTaskDefinitions(item.FeatureId))
                                                       .Where(tasks => tasks != null && tasks.Count > 0)
                                                       .SelectMany(tasks => tasks.Where(taskDef => !selectedTaskIds.Contains(taskDef.TaskTypeID))))
                    {
                        selectedTaskIds.Add(taskDef.TaskTypeID);
                    }

                    return selectedTaskIds;
                }
            }

            // If not just use all of the task of the export model
            foreach (QuadriTaskType tt in current.TaskTree.TaskIndex.All)
            {
                selectedTaskIds.Add(tt.TaskTypeID);
            }
            return selectedTaskIds;
        }

        /// <summary>
        /// Returns the query that describes the source selection and refreshes
        /// SelectedQuadriFeatures. A query on the save model runs in memory, widened to associated
        /// features if the adapter asks. Adapters with their own selection replace it: the original
        /// query is passed only when it belongs to the save model, and a null answer sets
        /// FatalError and returns null. Otherwise the original query is returned, or a select-all
        /// query on the save model when the selection came from another model.
        /// </summary>
        private IQuery GetSelectionModelQuery()
        {
            QuadriSelection query = m_FeatureQueryTool.Options.SelectionQuery;
            QuadriModel current = m_SaveFileTool.Options.Model;

            // If the selection is from the current model then just use the selection
            if (query.ModelId == current.ModelId)
            {
                if (m_SaveFileTool.Options.SelectedAdapter.DoIncludeAllAssociatedFeatures())
                {
                    query.FeatureQuery.IncludeAssociatedFeaturesInQuery = IncludeAssociatedFeatures.AlwaysInclude;
                }
                m_SaveFileTool.Options.SelectedQuadriFeatures = current.RunQueryInMemory(query) as QuadriFeatureSet;
            }

            // Keeps the writer's feature set equal to the freshly run selection when writer
            // options already exist.
            if(m_SaveFileTool.Options.WriterOptions != null)
            {
                m_SaveFileTool.Options.WriterOptions.SelectedQuadriFeatures = m_SaveFileTool.Options.SelectedQuadriFeatures;
            }

            if (m_SaveFileTool.Options.SelectedAdapter.HasAdapterSelection())
            {
                if (query.ModelId != current.ModelId)
                { 
                    query = null; 
                }
                QuadriFeatureQuery fq = DoGetSelectionFromAdapter(query);
                if (fq == null)
                {
                    FatalError = true;
                    return null;
                }
                m_SaveFileTool.Options.SelectedQuadriFeatures = current.RunQueryInMemory(fq) as QuadriFeatureSet;
                if (m_SaveFileTool.Options.WriterOptions != null)
                {
                    m_SaveFileTool.Options.WriterOptions.SelectedQuadriFeatures = m_SaveFileTool.Options.SelectedQuadriFeatures;
                }
                return fq;
            }
            
            if (query.ModelId == current.ModelId)
            { 
                // Can always use the selection - since no conversion has been made
                return query;
            }
            // With no usable selection, the save model is exported in full, including associated
            // features when the adapter requests them.
            if (m_SaveFileTool.Options.SelectedAdapter.DoIncludeAllAssociatedFeatures())
            {
                return new QuadriFeatureQuery(current.ModelId)
                {
                    SelectAll = true,
                    SelectAllLocations = true,
                    IncludeAssociatedFeaturesInQuery = IncludeAssociatedFeatures.AlwaysInclude
                };
            }
            else
            {
                return new QuadriFeatureQuery(current.ModelId)
                {
                    SelectAll = true,
                    SelectAllLocations = true
                };
            }
        }

        /// <summary>
        /// Picks the query for the final preview. Adapter selection on the export or source model
        /// comes first. Next is select-all on the export, stakeout or segmentation model, in that
        /// order, and the fallback is GetSelectionModelQuery.
        /// </summary>
        private IQuery GetLastModelQuery()
        {
            if (m_SaveFileTool.Options.SelectedAdapter.HasAdapterSelection())
            {
                QuadriSelection query = m_FeatureQueryTool.Options.SelectionQuery;
                var current = GetCurrentModel();

                if (query.ModelId != current.ModelId)
                {
                    query = null;
                }
                QuadriFeatureQuery fq = DoGetSelectionFromAdapter(query);
                if (fq == null)
                {
                    FatalError = true;
                    return null;
                }
                m_SaveFileTool.Options.SelectedQuadriFeatures = current.RunQueryInMemory(fq) as QuadriFeatureSet;
                if (m_SaveFileTool.Options.WriterOptions != null)
                {
                    m_SaveFileTool.Options.WriterOptions.SelectedQuadriFeatures = m_SaveFileTool.Options.SelectedQuadriFeatures;
                }
                return fq;
            }
            if (m_SaveFileTool.Options.ExportModel != null)
            {
                // Can use any selection - since do only convert
                return new QuadriFeatureQuery(m_SaveFileTool.Options.ExportModel.ModelId)
                {
                    SelectAll = true,
                    SelectAllLocations = true
                };
            }

            if (m_ConvertModelTool.Options.StakeoutModel != null)
            {
                return new QuadriFeatureQuery(m_ConvertModelTool.Options.StakeoutModel.ModelId)
                {
                    SelectAll = true,
                    SelectAllLocations = true
                };
            }


            if (m_ConvertModelTool.Options.SegmentationModel != null)
            {
                return new QuadriFeatureQuery(m_ConvertModelTool.Options.SegmentationModel.ModelId)
                {
                    SelectAll = true,
                    SelectAllLocations = true
                };
            }
            return GetSelectionModelQuery();
        }

        private QuadriFeatureQuery DoGetSelectionFromAdapter(QuadriSelection originalQuery)
        {
            // The adapter builds its selection against the export model when one exists, else
            // against the source model.
            var toBeModel = m_SaveFileTool.Options.ExportModel ?? m_SaveFileTool.Options.Model;
            var featureQuery = m_SaveFileTool.Options.SelectedAdapter.GetSelectionFromAdapter(toBeModel, originalQuery, m_SaveFileTool.Options.WriterOptions);
            return featureQuery;
        }

        private QuadriModel GetCurrentModel()
        {
            return m_SaveFileTool.Options.ExportModel ?? m_SaveFileTool.Options.Model;
        }

        /// <summary>
        /// Rebuilds the current query, and the task ids for task-exporting adapters, when no
        /// conversion is completed, the selection changed, or the conversion rules changed. Only
        /// the last two also drop the export models, clear the transform and conversion flags,
        /// point the convert tool back at the source model and clear both change flags. The next
        /// steps then redo conversion and transformation from scratch.
        /// </summary>
        private void DoHandleSelection()
        {
            if (!m_ConvertModelTool.Options.ConversionCompleted ||
                m_SaveFileTool.Options.IsSelectionChanged ||
                m_ConvertModelTool.Options.RulesChangedForReRead)
            {
                m_SaveFileTool.Options.CurrentQuery = GetSelectionModelQuery();
                
                if(m_SaveFileTool.Options.SelectedAdapter.DoExportTasks())
                { 
                    m_SaveFileTool.Options.SelectedTaskIds = GetSelectedTaskIds();
                }

                if (m_SaveFileTool.Options.IsSelectionChanged || m_ConvertModelTool.Options.RulesChangedForReRead)
                {
                    CleanupExportModels();
                    m_SetCrsTool.Options.TransformationCompleted = false;
                    m_ConvertModelTool.Options.ConversionCompleted = false;
                    m_ConvertModelTool.Options.Model = m_SaveFileTool.Options.Model;
                    m_SaveFileTool.Options.IsSelectionChanged = false;
                    m_ConvertModelTool.Options.RulesChangedForReRead = false;
                }
            }
        }

        /// <summary>
        /// A null query, or one that is neither a QuadriSelection nor a QuadriFeatureQuery, counts
        /// as empty. A feature query is wrapped in a QuadriSelection to reuse its IsEmpty test.
        /// </summary>
        private bool IsSelectionEmpty()
        {
            if (m_SaveFileTool.Options.CurrentQuery == null)
            {
                return true;
            }

            QuadriSelection selection = m_SaveFileTool.Options.CurrentQuery as QuadriSelection;
            if (selection != null)
            {
                return selection.IsEmpty();
            }

            QuadriFeatureQuery propQuery = m_SaveFileTool.Options.CurrentQuery as QuadriFeatureQuery;
            if (propQuery == null)
            {
                return true;
            }
            
            selection = new QuadriSelection() { FeatureQuery = propQuery };
            return selection.IsEmpty();
        }

        /// <summary>
        /// Only when the CRS changed: the transformed model is discarded and the transform flag
        /// cleared, then the change flag is reset, so that this runs once per change.
        /// </summary>
        private void DoHandleCrsChanged()
        {
            if (!m_SaveFileTool.Options.IsCrsChanged)
            {
                return;
            }
            CleanupTransformedModel();
            m_SetCrsTool.Options.TransformationCompleted = false;
            m_SaveFileTool.Options.IsCrsChanged = false;
        }

        /// <summary>
        /// Previews the raw source selection only when nothing will be converted (no conversion
        /// files, no stakeout) and the adapter has no own selection.
        /// </summary>
        private void DoPreviewFromSource()
        {
            if (m_ConvertModelTool.Options.SelectedConversionFiles.Count != 0 || m_SaveFileTool.Options.IsStakeout)
            {
                return;
            }
            if(m_SaveFileTool.Options.SelectedAdapter.HasAdapterSelection())
            {
                return;
            }
            if (m_SaveFileTool.Options.CurrentQuery != null)
            {
                InitiatePreview(m_SaveFileTool.Options.CurrentQuery);
            }
        }

        /// <summary>
        /// True when the adapter needs no conversion or at least one conversion file is selected;
        /// otherwise the user is told that no conversion rule is selected.
        /// </summary>
        private bool DoesHaveConversionRules()
        {
            if (!m_SaveFileTool.Options.SelectedAdapter.IsExportConversionRequired())
            {
                return true;
            }

            if (m_ConvertModelTool.Options.SelectedConversionFiles.Count != 0)
            {
                return true;
            }

            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                .ErrorFormat(Resources.NoConversionRuleSelected);
            return false;
        }

        /// <summary>
        /// Exceptions from the convert tool are logged and treated as failure. On success the
        /// conversion result becomes the export model with all of its features selected, and for
        /// task-exporting adapters all of its task ids.
        /// </summary>
        private bool DoConvertSuccessfully()
        {
            bool convertSuccessful = false;
            try
            {
                convertSuccessful = m_ConvertModelTool.doConvert();
            }
            catch(Exception ex)
            {
                m_Log.Error(ex);
            }

            if(!convertSuccessful)
            {
                return false;
            }

            m_ConvertModelTool.Options.ConversionCompleted = true;
            m_SaveFileTool.Options.ExportModel = m_ConvertModelTool.Options.ResultModel;
            m_SaveFileTool.Options.SelectedQuadriFeatures = m_SaveFileTool.Options.ExportModel.Project.GetCompleteFeatureSet();
            if (!m_SaveFileTool.Options.SelectedAdapter.DoExportTasks())
            {
                return true;
            }
            m_SaveFileTool.Options.SelectedTaskIds = new List<int>();
            foreach (QuadriTaskType taskType in m_SaveFileTool.Options.ExportModel.TaskTree.TaskIndex.All)
            {
                m_SaveFileTool.Options.SelectedTaskIds.Add(taskType.TaskTypeID);
            }
            return true;
        }

        private bool DoConversion()
        {
            // ConvertHelper decides from the save and convert options whether this run converts at
            // all.
            return ConvertHelper.DoConversion(m_SaveFileTool.Options, m_ConvertModelTool.Options);
        }

        /// <summary>
        /// Returns true without work when no transform is needed or one is already completed; in
        /// that case only a non-zero compound CRS id is copied onto the current model. It also
        /// returns true while a required conversion is still pending. Otherwise it copies the model
        /// and transforms it under progress inside batch updates. The copy becomes the export model
        /// with select-all, and it joins the binder only on success.
        /// </summary>
        private bool DoTransformSuccessfully()
        {
            bool transformationIsApplicable = m_SetCrsTool.Options.IsTransformationNeeded(GetCurrentModel());

            if (!transformationIsApplicable || m_SetCrsTool.Options.TransformationCompleted)
            {
                if(m_SetCrsTool.Options.ToCrs.CompoundCrsId != 0)
                {
                    GetCurrentModel().Project.CRS.CompoundCrsId = m_SetCrsTool.Options.ToCrs.CompoundCrsId;
                }
                return true;
            }

            if (!m_ConvertModelTool.Options.ConversionCompleted && 
                m_SaveFileTool.Options.SelectedAdapter.IsExportConversionRequired())
            {
                return true;
            }

            ModelHelper.DoCreateCopyModel(m_SaveFileTool.Options);
            // A failed copy stops the pipeline, because there is no model to transform.
            if (m_SaveFileTool.Options.ExportModel == null)
            {
                return false;
            }
            m_SetCrsTool.Options.TransformModel = m_SaveFileTool.Options.ExportModel;

            bool success = ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.New | ProgressFlags.Percent,
                delegate (IProgressItem prItm)
                {
                    return m_SetCrsTool.PerformTransformation(prItm);
                }, m_SetCrsTool.Options.TransformModel.BeginBatchUpdate, m_SetCrsTool.Options.TransformModel.EndBatchUpdate);
            m_SetCrsTool.Options.TransformationCompleted = success;
            m_SaveFileTool.Options.IsCrsChanged = false;
            m_SaveFileTool.Options.ExportModel = m_SetCrsTool.Options.TransformModel;
            // After a transform attempt the export selection is set to select-all on the new
            // model, whether or not the transform succeeded.
            m_SaveFileTool.Options.UpdateSelectionToSelectAll();
            if (!success)
            {
                return false;
            }
            ModelHelper.AddToBinder(m_SaveFileTool.Options.ExportModel);
            return true;
        }

        /// <summary>
        /// With a completed transform the save options apply their own transformation settings.
        /// Otherwise the target CRS is taken from the export model when its CRS differs from the
        /// source model's, and it stays unchanged when either model or CRS is missing.
        /// </summary>
        private void SetTransformationOptionsForConfirm()
        {
            if (m_SetCrsTool.Options.TransformationCompleted)
            {
                m_SaveFileTool.Options.SetTransformationOptionsForConfirm();
            }
            else
            {
                CoordinateSystemID fromCrs = m_SaveFileTool.Options.Model?.Project.CRS;
                CoordinateSystemID toCrs = m_SaveFileTool.Options.ExportModel?.Project.CRS;
                if (fromCrs != null &&
                    toCrs != null &&
                    !fromCrs.IsEqual(toCrs))
                {
                    m_SaveFileTool.Options.ToCrs = toCrs;
                }
            }
        }

        /// <summary>
        /// Previews the export query together with the chosen EDS task result, when one is
        /// available. The window comes from the transformed model, else the export model, else the
        /// stakeout or segmentation model, else the source model. A null query throws
        /// ArgumentNullException.
        /// </summary>
        private void InitiatePreview(IQuery exportQuery)
        {
            if (exportQuery == null)
            {
                throw new ArgumentNullException(nameof(exportQuery));
            }

            string drawingRule = m_SaveFileTool.Options.GetDrawingRuleBasedOnAdapter();
            List<IQuery> queryList = new List<IQuery>()
            {
                exportQuery
            };
            IQuery taskquery = GetWmsTaskQuery();
            if (taskquery != null)
            {
                queryList.Add(taskquery);
            }
            
            if (m_SetCrsTool.Options.TransformationCompleted)
            {
                m_SetCrsTool.Options.PreviewFeaturesIfAvailable(queryList, drawingRule);
            }
            else if (m_SaveFileTool.Options.ExportModel != null)
            {
                m_SaveFileTool.Options.PreviewFeaturesIfAvailable(queryList, drawingRule);
            }
            else
            {
                if (m_ConvertModelTool.Options.StakeoutModel != null)
                {
                    QuadriModel quadriModel = m_ConvertModelTool.Options.StakeoutModel;
                    PreViewControl windowController = PreViewControl.getInstance();
                    windowController.OpenWindowForStakeOut(quadriModel, queryList, drawingRule);
                }
                else if (m_ConvertModelTool.Options.SegmentationModel != null)
                {
                    QuadriModel quadriModel = m_ConvertModelTool.Options.SegmentationModel;
                    PreViewControl windowController = PreViewControl.getInstance();
                    windowController.OpenWindowForSegmentation(quadriModel, queryList, drawingRule);
                }
                else
                {
                    m_SaveFileTool.Options.PreviewSelectionFromSourceModel(queryList, drawingRule);
                }
            }
        }

        private bool HasClippingFeatures()
        {            
            return SaveFileHelper.HasClippingFeatures(m_FeatureQueryTool.Options, m_SaveFileTool.Options);
        }
        #endregion

        #region BatchLevel methods

        /// <summary>
        /// Runs an export without the task UI. It requires a format name and an extension, and an
        /// active model with a task root and at least one feature. It then finds the adapter,
        /// converts the active model into a model created for that adapter, and shows the adapter's
        /// writer UI if it has one. A plain SaveFileDialog with the given filter supplies the path,
        /// and the file is written and its path logged. The task execution and conversion file are
        /// recorded before the dialog, so a cancel after that still leaves them set.
        /// </summary>
        public bool ConfirmAutomaticExport(string filter, string supportedFormatName, string extension)
        {
            var log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

            if (supportedFormatName == null || extension == null)
            {
                log.Fatal(Resources.FormatNotSupportedText);
                return false;
            }

            if (Novapoint.CurrentBinder == null ||
                Novapoint.CurrentBinder.ActiveModel == null ||
                Novapoint.CurrentBinder.ActiveModel.TaskRoot == null)
            {
                log.Warn(Resources.NoDataToExportText);
                return false;
            }

            if (Novapoint.CurrentBinder.ActiveModel.Project.GetFeatureCount() == 0)
            {
                log.Warn(Resources.NoFeaturesText);
                return false;
            }

            ConvertModelToolOptions convertOptions = m_ConvertModelTool.Options;
            convertOptions.Model = Novapoint.CurrentBinder.ActiveModel;
            // The adapter must match both the extension and the exact supported format name.
            ImExNovapointFormatAdapterBase adapter = GetAdapter(supportedFormatName, extension);
            convertOptions.ResultModel = ExportModelPolicies.CreateModelForExport(adapter);
            if (convertOptions.ResultModel == null)
            {
                log.Warn(Resources.UnableToCreateText + " : " + supportedFormatName);
                return false;
            }
            convertOptions.Adapter = adapter;
            m_ConvertModelTool.SetOptionsForManualConvert();
            bool success = m_ConvertModelTool.Convert();
            if (!success)
            {
                return false;
            }

            // Zero converted features only warns; the export goes on and writes the result model.
            if (!m_ConvertModelTool.Options.DidLastConversionProdAnyFeatures)
            {
                log.Warn(Resources.NoFeaturesConvertedText);
            }

            Helper.EnsureTaskExecution(true);
            ExportProcessTaskSerializer exportSerializer = (ExportProcessTaskSerializer)Helper.TaskSerializer;
            ImExProcessMetaData metaData = m_ConvertModelTool.Options.ResultModel.MetaData.FindOfType(typeof(ImExProcessMetaData)) as ImExProcessMetaData;
            if (metaData != null)
            {
                exportSerializer.SelectedConversionFile = metaData.SelectedConversionFile;
            }
           
            ImExNovapointWriterOptions options = adapter.CreateWriterOptions();
            options.MainModel = Novapoint.CurrentBinder.ActiveModel;
            options.Model = m_SaveFileTool.Options.GetCopyModel();
            options.SelectedAdapterUnits = m_SaveFileTool.Options.SelectedAdapterUnits;
            m_WriterOptions.CoordinateUnit = CrsImportSetting.GetUnitForProjected(options.Model.Project.CRS);
            if (adapter.HasWriterUserInterface())
            {
                Boolean result = adapter.ShowWriterUserInterface(options);

                if (!result)
                {
                    log.Error(Resources.UiNotFoundText + " " + adapter);
                    return false;
                }
            }

            ImExFormatWriterBase writer = adapter.CreateWriter();
            writer.Model = convertOptions.ResultModel;
            SaveFileDialog dialog = new SaveFileDialog() { Filter = filter };
            if (DialogResult.OK == dialog.ShowDialog(ApplicationBase.Instance.MainForm))
            {
                options.FileInfo = new FileInfo(dialog.FileName);
                writer.Write(options);
            }
            else
            {
                return false;
            }

            log.InfoFormat(Resources.ExportToFileCompleted, options.FileInfo.FullName);
            return true;
        }

        /// <summary>
        /// Converts the active data model with the NVDB converter. When
        /// DidLastConversionProdAnyFeatures is true, it records the conversion file in the task
        /// serializer and logs completion. Nothing is written to a file here, and the method
        /// returns false otherwise.
        /// </summary>
        public bool ConfirmNVDBExport()
        {
            Boolean result = false;
            ConvertModelToolOptions convertOptions = m_ConvertToNvdbModelTool.Options;

            convertOptions.Model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            m_ConvertToNvdbModelTool.SetOptionsForManualConvert();
            m_ConvertToNvdbModelTool.Convert();
            
            if (m_ConvertModelTool.Options.DidLastConversionProdAnyFeatures)
            {
                ExportProcessTaskSerializer exportProcessTskseralizer = (ExportProcessTaskSerializer)Helper.TaskSerializer;
                Helper.EnsureTaskExecution(true);
                result = true;

                ImExProcessMetaData metaData = convertOptions.ResultModel.MetaData.FindOfType(typeof(ImExProcessMetaData)) as ImExProcessMetaData;
                if (metaData != null)
                {
                    exportProcessTskseralizer.SelectedConversionFile = metaData.SelectedConversionFile;
                }

                var userLogger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                userLogger.Info(Resources.ExportToNvdbCompletedText);
            }
            return result;
        }
        #endregion //BatchLevel methods
        #region Event handlers
        /// <summary>
        /// Marks this performer as the export verb in the task performer registry.
        /// </summary>
        public override TaskPerformerVerb Verb => TaskPerformerVerb.Export;

        /// <summary>
        /// Reacts to any change in the save subtool. It enables conversion when the adapter needs
        /// it and sets DBS mode on the CRS tool for the GeoSuite project format, reselecting a
        /// default Wms task. It takes over the save options' writer options, lets dynamic-catalogue
        /// adapters install their catalogue, and links the segmentation tool to stakeout. Finally
        /// it sends format and CRS on to the convert and CRS tools.
        /// </summary>
        private void SaveFileOptionsChanged(object sender, EventArgs e)
        {
            ConvertModelToolOptions convertOptions = m_ConvertModelTool.Options;
            SaveFileToolOptions fileOptions = m_SaveFileTool.Options;

            if (fileOptions.SelectedAdapter != null && fileOptions.SelectedAdapter.IsExportConversionRequired())
            {
                convertOptions.EnableConversion = true;
            }

            SetCrsToolOptions crsOptions = m_SetCrsTool.Options;
            if (fileOptions.Format == GeoSuiteProjectAdapter.FileFormat)
            {
                crsOptions.IsDBS = true;
                EDSTaskToolOptions edsTaskToolOptions = m_EDSTaskSelectionTool.Options;
                SetWmsDefault(edsTaskToolOptions.SelectedEDSTask);
            }
            else
            {
                crsOptions.IsDBS = false;
            }

            // m_WriterOptions now refers to the save options' writer options, which is the object
            // CreateOrUpdateWriterOptions reuses when they are not null.
            m_WriterOptions = fileOptions.WriterOptions;
            // Flags the save options as changed after adapter, format or CRS edits.
            fileOptions.IsOptionsChanged = true;

            if (fileOptions.SelectedAdapter is IDynamicFeatureCatalog dynamicAdapter)
            {
                dynamicAdapter.InstallOrUpdateFeatureCatalog();
            }

            // SegmentationQuery can only be made when we are in LocationBased
            if (fileOptions.IsStakeout)
            { 
                // Stakeout clears the segmentation query and detaches its model, so no
                // segmentation can be chosen; otherwise the segmentation tool follows the active
                // model.
                m_SegmentationQueryTool.Options.Reset();
                m_SegmentationQueryTool.Options.CurrentModel = null;
            }
            else
            {
                m_SegmentationQueryTool.Options.CurrentModel = Novapoint.CurrentBinder?.ActiveModel;
            }

            if (Helper.TaskName != null)
            {
                fileOptions.TaskName = Helper.TaskName;
            }

            TransferSaveOptionsToConvertTool(fileOptions, convertOptions);
            TransferSaveFileToolOptionsToCrsTool(fileOptions, ref crsOptions);
        }

        private void ConvertModelOptionsChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A new target CRS is copied to the convert tool and flags IsCrsChanged, so the next
        /// preview or confirm discards the old transformed model. An equal CRS changes nothing.
        /// </summary>
        private void SetCrsOptionsChanged(object sender, EventArgs e)
        {
            if (!m_ConvertModelTool.Options.ToCrs.IsEqual(m_SetCrsTool.Options.ToCrs))
            {
                m_ConvertModelTool.Options.ToCrs = m_SetCrsTool.Options.ToCrs;
                m_SaveFileTool.Options.IsCrsChanged = true;
            }
        }

        /// <summary>
        /// Flags a CRS change, which makes DoHandleCrsChanged drop the transformed model on the
        /// next run.
        /// </summary>
        private void StakeoutLocationOptionsChanged(object sender, EventArgs e)
        {
            m_SaveFileTool.Options.IsCrsChanged = true;
        }

        /// <summary>
        /// Any selection change marks the save options' selection as changed, which forces
        /// DoHandleSelection to rebuild. The query then runs once for the convert options and once
        /// for the save options, and clipping is enabled only when the query has a location shape.
        /// </summary>
        private void FeatureQueryOptionsChanged(object sender, EventArgs e)
        {
            FeatureQueryToolOptions queryOptions = m_FeatureQueryTool.Options;
            ConvertModelToolOptions convertOptions = m_ConvertModelTool.Options;
            SaveFileToolOptions fileOptions = m_SaveFileTool.Options;

            fileOptions.IsSelectionChanged = true;
            TransferQueryOptionsToConvertTool(m_FeatureQueryTool.Options, convertOptions);
            TransferQueryOptionsToSaveFileTool(m_FeatureQueryTool.Options, m_SaveFileTool.Options);
            if (fileOptions.Model == null)
            {
                m_Log.WarnFormat("FeatureQueryOptionsChanged [Adapter:{0}] No Model set on SaveFileTool.Options", fileOptions.SelectedAdapter);
            }
            fileOptions.EnableFeatureClipping = ImExClipper.HasQueryLocationShape(queryOptions.SelectionQuery);
        }
        #endregion // Event handlers

        #region Helpers

        /// <summary>
        /// Returns the first adapter registered for the extension whose SupportedFormatName matches
        /// exactly, or null. Cast throws InvalidCastException if an adapter for that extension is
        /// not an ImExNovapointFormatAdapterBase.
        /// </summary>
        protected ImExNovapointFormatAdapterBase GetAdapter(string supportedFormatName, string extension)
        {
            var ett = ApplicationBase.Instance.GetService(typeof(ImExAdapterManager)) as ImExAdapterManager;
            var adapters = ett.FindAdaptersForExtension(extension);
            return adapters
                .Cast<ImExNovapointFormatAdapterBase>()
                .FirstOrDefault(adapter => adapter.SupportedFormatName == supportedFormatName);
        }

        /// <summary>
        /// Applies the stored selection query to the feature query options; nothing happens when
        /// the serializer, the options or the stored query is null.
        /// </summary>
        private void DeserializeSelection(ExportProcessTaskSerializer serializer, FeatureQueryToolOptions queryOptions)
        {
            if (serializer == null || queryOptions == null)
            {
                return;
            }

            if (serializer.SelectionQuery == null)
            {
                return;
            }
            SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(serializer.SelectionQuery, queryOptions, Helper.EnsureCurrentModel(), this.Helper.CurrentTaskDefinition);
        }

        /// <summary>
        /// The destination version follows the save options and falls back to the result model's
        /// catalogue version when empty. A format change clears the selected conversion files, so
        /// rules chosen for another format are not kept; an unchanged format keeps them. Conversion
        /// is enabled exactly when an adapter exists and requires it.
        /// </summary>
        private void TransferSaveOptionsToConvertTool(SaveFileToolOptions fileOptions, ConvertModelToolOptions convertOptions)
        {
            if (fileOptions == null || convertOptions == null)
            {
                return;
            }
            convertOptions.DestinationVersion = fileOptions.Version;
            if (convertOptions.DestinationVersion == string.Empty && convertOptions.ResultModel != null)
            {
                var resultModel = convertOptions.ResultModel;
                convertOptions.DestinationVersion = resultModel.Project.FeatureCatalogue.Version;
            }
            if (fileOptions.Format != convertOptions.DestinationFormat)
            {
                convertOptions.DestinationFormat = fileOptions.Format;
                convertOptions.SelectedConversionFiles.Clear();
            }
            convertOptions.Adapter = fileOptions.SelectedAdapter;
            if (fileOptions.SelectedAdapter != null &&
                fileOptions.SelectedAdapter.IsExportConversionRequired())
            {
                convertOptions.EnableConversion = true;
            }
            else
            {
                convertOptions.EnableConversion = false;
            }
        }

        /// <summary>
        /// The CRS may be changed only when the adapter allows it and the model has a CRS. The save
        /// target is pushed to the CRS tool when changing is not allowed or the save target is
        /// defined, and only if it differs; ReadyToChange is then set. Example: the adapter forbids
        /// changes, the save target is X and the tool target Y, so the tool gets X.
        /// </summary>
        private void TransferSaveFileToolOptionsToCrsTool(SaveFileToolOptions fileOptions, ref SetCrsToolOptions crsOptions)
        {
            if (fileOptions == null || crsOptions == null)
            {
                return;
            }

            if (fileOptions.SelectedAdapter != null)
            {
                crsOptions.CanChangeCrs = (fileOptions.SelectedAdapter.AllowChangeCrs() && !CRSHelper.HasNoCrs(fileOptions.Model));
            }
            else
            {
                crsOptions.CanChangeCrs = false;
            }

            if (!crsOptions.CanChangeCrs || !fileOptions.ToCrs.IsUndefined)
            {
                if (!fileOptions.ToCrs.IsEqual(crsOptions.ToCrs))
                {
                    crsOptions.ToCrs = fileOptions.ToCrs;
                    crsOptions.ReadyToChange = true;
                }
            }            
        }

        /// <summary>
        /// Runs the current query on its model for the convert options. UseSelection is set when
        /// features come back but is never cleared here, so an earlier true survives an empty
        /// result.
        /// </summary>
        private static void TransferQueryOptionsToConvertTool(FeatureQueryToolOptions queryOptions, ConvertModelToolOptions convertOptions)
        {
            if (queryOptions == null || convertOptions == null)
            {
                return;
            }

            if (queryOptions.CurrentModel is null)
            {
                return;
            }

            convertOptions.SelectedQuadriFeatures = queryOptions.RunCurrentQuery(true);
            if (convertOptions.SelectedQuadriFeatures.Count > 0)
            {
                convertOptions.UseSelection = true;
            }
        }

        /// <summary>
        /// Same as the convert transfer, but for the save options; a missing model leaves the
        /// previous selection in place.
        /// </summary>
        private static void TransferQueryOptionsToSaveFileTool(FeatureQueryToolOptions queryOptions, SaveFileToolOptions saveFileOptions)
        {
            if (queryOptions == null || saveFileOptions == null)
            {
                return;
            }

            if(queryOptions.CurrentModel == null)
            {
                return;
            }

            // Clipped features from an earlier selection are dropped before the new selection is
            // stored.
            saveFileOptions.ClippedFeatures = null;
            saveFileOptions.SelectedQuadriFeatures = queryOptions.RunCurrentQuery(true);
            if (saveFileOptions.SelectedQuadriFeatures.Count > 0)
            {
                saveFileOptions.UseSelection = true;
            }
        }

        /// <summary>
        /// Disposes the models built by the save, convert and CRS tools and closes the stakeout,
        /// segmentation and converted preview windows. Null-conditional access lets it run while
        /// subtools or their options are missing.
        /// </summary>
        private void CleanupExportModels()
        {
            m_SaveFileTool?.Options?.CleanupModel();
            if (m_ConvertModelTool?.Options != null)
            {
                m_ConvertModelTool.Options.CleanupModels();
                PreViewControl.getInstance().CloseStakeOutWindow();
                PreViewControl.getInstance().CloseSegmentationWindow();
                PreViewControl.getInstance().CloseConvertedWindow();
            }

            m_SetCrsTool?.Options?.CleanupModel();
        }

        /// <summary>
        /// Removes the whole connector export base directory when a provider name is set and the
        /// directory exists; with no provider name nothing is removed.
        /// </summary>
        private void CleanupConnectedTempFiles()
        {
            String providerName = m_ExternalDeliveryTool.Options.ConnectedServiceProvider;
            if (string.IsNullOrEmpty(providerName))
            {
                return;
            }
            String exportPath = ConnectAccessController.GetExportPathBase();
            if (Directory.Exists(exportPath))
            {
                ZippedFileUtilities.RemoveDirectory(exportPath);
            }
        }

        private void CleanupTransformedModel()
        {
            m_SetCrsTool?.Options?.CleanupModel();
        }

        /// <summary>
        /// Returns the mode to Initial and clears the save, convert and CRS options. The query, EDS
        /// and delivery options are reset separately in InitializeFunctionReadiness.
        /// </summary>
        private void Reset()
        {
            FatalError = false;
            m_ExportExecutionMode = ExportExecutionMode.Initial;
            m_SaveFileTool.Options.Reset();
            m_ConvertModelTool.Options.Reset();
            m_SetCrsTool.Options.Reset();
        }

        /// <summary>
        /// Applies only to adapters with their own selection. It drops the export models and clears
        /// the three cached selected-feature sets, so that the adapter recomputes its selection for
        /// each preview.
        /// </summary>
        private void ResetForSuccessivePreviews()
        {
            if (!m_SaveFileTool.Options.SelectedAdapter.HasAdapterSelection())
            {
                return;
            }

            CleanupExportModels();
            if(m_SaveFileTool.Options?.SelectedQuadriFeatures != null)
            {
                m_SaveFileTool.Options.SelectedQuadriFeatures = null;
            }
            if (m_SaveFileTool.Options?.WriterOptions?.SelectedQuadriFeatures != null)
            {
                m_SaveFileTool.Options.WriterOptions.SelectedQuadriFeatures = null;
            }
            if (m_WriterOptions?.SelectedQuadriFeatures != null)
            {
                m_WriterOptions.SelectedQuadriFeatures = null;
            }
        }

        /// <summary>
        /// Lets the adapter check the selected features before the preview opens.
        /// </summary>
        private void DoVerifySelectionByAdapter()
        {
            QuadriFeatureSet quadriFeatures = m_SaveFileTool.Options.SelectedQuadriFeatures;
            m_SaveFileTool.Options.SelectedAdapter.VerifySelectionByAdapter(quadriFeatures);
        }
        #endregion // Helpers

        #region Class Properties
        /// <summary>
        /// Storage property for the Fatal Error Flag.
        /// </summary>
        private bool FatalError { get; set; }
        /// <summary>
        /// True while ConfirmAsync runs, so that CanConfirm returns false until the export
        /// finishes.
        /// </summary>
        private bool IsAsyncConfirmInAction { get; set; }

        #endregion
    }
}
