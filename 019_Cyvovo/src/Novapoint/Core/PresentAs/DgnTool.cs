/*
 * Exports a model view to a DGN file, taking either a selected view task or the active graphical
 * window as the source, and can upload the result through a file connection service. Three
 * sub-tools supply the settings: the view task id, the DGN render options with the save name, and
 * the connector options. ConfirmAsync drives the flow: it picks a save location (a local dialog or
 * a connector picker), renders into a DgnRenderTarget, uploads when a connector is enabled, and
 * then writes the chosen settings into the task serializer. InitializeOptions does the reverse and
 * loads those settings from a serializer. The Enter/Exit state decides whether such a load counts
 * as a re-import.
 */
using log4net;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.ConnectionService;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Core.PresentAs.Dgn;
using Cyvovo.Novapoint.TcConnect.TcService;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Novapoint.Toolkits;
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public class DgnTool : TaskPerformerComprehensiveTool
    {
        private SelectViewOptionsTool m_selViewTool;
        private PresentAsDgnOptionsTool m_presentOptionsTool;
        private ExternalDeliveryTool m_ExternalDeliveryTool;
        private ConnectAccessController m_ConnectAccessController;
        private ExportFrom m_ExportFrom;
        /// <summary>
        /// Path the render target writes to. For a connector export it comes from the access
        /// options, while SaveFileName holds the name returned by the connector.
        /// </summary>
        private string m_outputDgn;
        /// <summary>
        /// Used only for the connector access options; the local save dialog builds its own filter
        /// string.
        /// </summary>
        private static readonly string dgnFilter = "(DGN file|*.dgn)";
        /// <summary>
        /// Connector provider remembered from the last load, or empty when that load had connector
        /// export off; DoCreateOutputFileName compares against it to decide whether the earlier
        /// location may be reused.
        /// </summary>
        private string m_PrevExConnectorUsed = string.Empty;
        private bool m_PrevExportToConnector;
        /// <summary>
        /// Set by Enter only when a current model exists, and cleared by Exit.
        /// </summary>
        private bool m_IsInitialized;
        /// <summary>
        /// True when InitializeOptions ran while m_IsInitialized was false, meaning the settings
        /// were loaded outside an entered session.
        /// </summary>
        private bool m_IsReImport;

        public DgnTool() : base(new PresentAsDgnToolOptions())
        {
            // Registers the performer that runs a saved DGN task, paired with the same serializer
            // type that CreateTaskSerializer returns.
            Novapoint.TaskPerformerRegistry.Register(new PresentAsDgnTaskPerformer(new PresentAsDgnTaskSerializer()));
        }

        public override bool CanActivate(ToolActivationArgs args)
        {
            return Helper.GetCurrentModel() != null;
        }

        public override bool IsAsyncEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Let the tool know with the task serializer to use to initialize the tool options, and
        /// to eventually create the output file.
        /// </summary>
        /// <returns></returns>
        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new PresentAsDgnTaskSerializer();
        }

        public override TaskPerformerVerb Verb
        {
            get { return TaskPerformerVerb.Execute; }
        }

        public bool CanPreview()
        {
            // A view task id of 0 means no task is chosen; HasValidTaskSelected applies the same
            // rule.
            return m_selViewTool?.Options?.TaskTypeId != 0;
        }

        protected override bool CanConfirm()
        {
            // Blocks a second confirm while one is still awaiting a dialog, the render or an
            // upload.
            if (IsAsyncConfirmInAction)
                return false;

            // Either source is enough: an active graphical window or a chosen view task, the same
            // two sources DoCreateOutputFile can export from.
            if (HasValidActiveWindow(out _))
                return true;

            if (CanPreview())
                return true;

            return false;
        }

        protected override void SetupSubTools(System.Collections.Generic.IList<ToolBase> subTools)
        {
            m_selViewTool = new SelectViewOptionsTool();
            m_presentOptionsTool = new PresentAsDgnOptionsTool();
            m_ExternalDeliveryTool = new ExternalDeliveryTool();

            subTools.Add(m_selViewTool);
            subTools.Add(m_presentOptionsTool);
            subTools.Add(m_ExternalDeliveryTool);
        }


        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            var presentAsDgnTaskSerializer = taskSerializer as PresentAsDgnTaskSerializer;

            // The view task id is copied only when the selection sub-tool has options.
            if (m_selViewTool.Options != null)
                m_selViewTool.Options.TaskTypeId = presentAsDgnTaskSerializer.ViewTaskID;

            // The stored file name becomes both the render path and the name shown in the DGN
            // options.
            m_outputDgn = presentAsDgnTaskSerializer.OutputDgnFile;
            m_presentOptionsTool.Options.Options.SaveFileName = presentAsDgnTaskSerializer.OutputDgnFile;

            if (m_ExternalDeliveryTool?.Options?.DoExportToConnection != null)
            {
                m_ExternalDeliveryTool.Options.ConnectedServiceProvider =
                    presentAsDgnTaskSerializer.ConnectedServiceProvider;
                m_ExternalDeliveryTool.Options.ConnectedProject = presentAsDgnTaskSerializer.ConnectedProject;
                m_ExternalDeliveryTool.Options.ConnectedRepositoryId = presentAsDgnTaskSerializer.ConnectedRepositoryId;

                // The serialized path and id strings are unpacked into lists; ConfirmAsync packs
                // them again with the matching Serialize calls.
                var pathList = new System.Collections.Generic.List<string>();
                ExportSerializeDeserializeToolkit.DeserializeConnectedObjects(
                    presentAsDgnTaskSerializer.ConnectedObjectPath, ref pathList);
                m_ExternalDeliveryTool.Options.ConnectedObjects = pathList;

                var idList = new System.Collections.Generic.List<string>();
                ExportSerializeDeserializeToolkit.DeserializeSelectedObjectIdList(
                    presentAsDgnTaskSerializer.ConnectedObjectIdPath, ref idList);
                m_ExternalDeliveryTool.Options.ConnectedSelectionIdPathList = idList;

                m_ExternalDeliveryTool.Options.DoExportToConnection = presentAsDgnTaskSerializer.DoExportToConnection;

                // Example: a load that comes before Enter, or after Exit, finds m_IsInitialized
                // false, so m_IsReImport becomes true and the connector checkbox is shown.
                m_IsReImport = !m_IsInitialized;
                m_ExternalDeliveryTool.Options.ShowConnectorUiCheckbox = m_IsReImport;

                if (m_IsReImport)
                {
                    // The provider is remembered only when export was on, so IsConnectorChanged
                    // compares against an empty string otherwise.
                    m_PrevExConnectorUsed = m_ExternalDeliveryTool.Options.DoExportToConnection
                        ? m_ExternalDeliveryTool.Options.ConnectedServiceProvider
                        : string.Empty;
                    m_PrevExportToConnector = m_ExternalDeliveryTool.Options.DoExportToConnection;
                }
            }
        }


        [ActionMethod("Preview", AllowedToRunMethodName = "CanPreview")]
        public void Preview()
        {
            QuadriModel model = Helper.EnsureCurrentModel();
            var taskDefinition = model.TaskTree.TaskIndex.FindTaskDefinition(m_selViewTool.Options.TaskTypeId);
            if (taskDefinition != null)
            {
                if (taskDefinition.IsDeleted)
                {
                    MessageBox.Show(Properties.Resources.TaskDeleted);
                    return;
                }

                // Uses the Show verb, so the task's view is displayed rather than exported.
                TaskActions.PerformTask(taskDefinition, TaskPerformerVerb.Show);
            }
        }


        [ActionMethod("ConfirmAsync", AllowedToRunMethodName = "CanConfirm")]
        protected override async Task<bool> ConfirmAsync()
        {
            // Raised first so CanConfirm returns false across the awaits below; every return path
            // lowers it again.
            IsAsyncConfirmInAction = true;
            var done = false;

            // With no save name set, the task name becomes the suggested name for the dialog or
            // connector picker.
            SetSuggestedFilename();

            if (await DoCreateOutputFile())
            {
                done = true;

                if (m_ExternalDeliveryTool?.Options != null &&
                    m_ExternalDeliveryTool.Options.DoExportToConnection)
                {
                    // Uses the controller that DoCreateOutputFileName created during this confirm;
                    // on success SaveFileName is replaced with the name the service reports.
                    var fileInfo = await m_ConnectAccessController.UploadFile();
                    done = fileInfo.UploadedSuccessfully;
                    if (done)
                    {
                        m_presentOptionsTool.Options.Options.SaveFileName = fileInfo.Filename;
                    }
                }

                // Only a failed upload reaches this, because done is already true when no upload
                // is attempted.
                if (!done)
                {
                    IsAsyncConfirmInAction = false;
                    MessageBox.Show(Properties.Resources.UnableToUpload);
                    return false;
                }


                Helper.EnsureTaskExecution(true);
                // The serializer is read as a PresentAsDgnTaskSerializer, the type that
                // CreateTaskSerializer supplies.
                var taskSerializer = Helper.TaskSerializer as PresentAsDgnTaskSerializer;

                taskSerializer.ViewTaskID = m_selViewTool.Options.TaskTypeId;

                //store connector Options
                if (m_ExternalDeliveryTool?.Options?.DoExportToConnection != null &&
                    m_ExternalDeliveryTool.Options.DoExportToConnection)
                {
                    // A connector export stores the service file name and the connector location;
                    // a local export stores only m_outputDgn and turns connector export off.
                    taskSerializer.OutputDgnFile = m_presentOptionsTool.Options.Options.SaveFileName;
                    taskSerializer.DoExportToConnection = true;
                    taskSerializer.ConnectedServiceProvider = m_ExternalDeliveryTool.Options.ConnectedServiceProvider;
                    taskSerializer.ConnectedProject = m_ExternalDeliveryTool.Options.ConnectedProject;
                    taskSerializer.ConnectedRepositoryId = m_ExternalDeliveryTool.Options.ConnectedRepositoryId;

                    // Lists are packed into strings, the inverse of the unpacking in
                    // InitializeOptions.
                    var sPathList = string.Empty;
                    ExportSerializeDeserializeToolkit.SerializeConnectedObjects(ref sPathList,
                        m_ExternalDeliveryTool.Options.ConnectedObjects);
                    taskSerializer.ConnectedObjectPath = sPathList;

                    var sIdList = string.Empty;
                    ExportSerializeDeserializeToolkit.SerializeConnectedIdObjects(ref sIdList,
                        m_ExternalDeliveryTool.Options.ConnectedSelectionIdPathList);
                    taskSerializer.ConnectedObjectIdPath = sIdList;
                }
                else
                {
                    taskSerializer.OutputDgnFile = m_outputDgn;
                    taskSerializer.DoExportToConnection = false;
                }

                IsAsyncConfirmInAction = false;
                return true;
            }

            IsAsyncConfirmInAction = false;
            return false;
        }

        private async Task<bool> DoCreateOutputFile()
        {
            var fileCreated = false;
            GraphicalWindow presentedWnd = null;
            QuadriTaskDefinition taskDefinition = null;
            PresentationTaskSerializerBase taskSerializer = null;
            var isTemp = false;
            string drawingRulePath = "";

            // A selected view task takes precedence over the active window when both are
            // available.
            if (HasValidTaskSelected())
            {
                // Fills in the task definition, its presentation serializer and its drawing-rule
                // file; isTemp marks a rule file created only for this export.
                GetTaskParameters(out taskDefinition, out taskSerializer,
                    out drawingRulePath, out isTemp);
                m_ExportFrom = ExportFrom.Task;
            }
            else if (HasValidActiveWindow(out presentedWnd))
                m_ExportFrom = ExportFrom.ActiveWindow;
            else
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                    .Error(Properties.Resources.NoSelectionNorWindow);
                return false;
            }

            // Export
            var result = await DoCreateOutputFileName();
            if (!result)
                return false;

            switch (m_ExportFrom)
            {
                case ExportFrom.ActiveWindow:
                    fileCreated = DoCreateFileFromActiveWindow(presentedWnd);
                    break;
                case ExportFrom.Task:
                    fileCreated = DoCreateFileFromSelectedTask(taskDefinition, taskSerializer, drawingRulePath);
                    // The temporary drawing-rule file is deleted after the render has read it.
                    if (isTemp)
                        File.Delete(drawingRulePath);
                    break;
            }

            return fileCreated;
        }

        private bool DoCreateFileFromActiveWindow(GraphicalWindow activeWnd)
        {
            var fileCreated = false;
            if (activeWnd != null)
            {
                var options = m_presentOptionsTool.Options?.Options;
                // The DGN background takes the window's background colour.
                options.SetBgColorFromWindow(activeWnd);
                var renderTarget = new DgnRenderTarget();

                QuadriModel model = null;
                // Takes the model of the first window data entry whose display object set holds a
                // QuadriModel, and falls back to the active model.
                foreach (var pair in activeWnd.Data)
                {
                    model = pair.Display?.ObjectSet?.Model as QuadriModel;
                    if (model != null)
                        break;
                }

                if (model == null)
                    model = ApplicationBase.DataManager.ActiveModel as QuadriModel;

                // Initialize opens the output file; Render and Close run only when it succeeds,
                // and the return value reports that success.
                fileCreated = renderTarget.Initialize(m_outputDgn,
                    options.BgColor, options.UseGemetryTypeAsSurfix, options.Is3dWindow, model, activeWnd.RenderManager);
                if (fileCreated)
                {
                    activeWnd.RenderManager.Render(renderTarget);
                    renderTarget.Close();
                }
            }

            return fileCreated;
        }

        private bool DoCreateFileFromSelectedTask(QuadriTaskDefinition taskDefinition,
            PresentationTaskSerializerBase taskSerializer, string drawingRulePath)
        {
            var fileCreated = false;
            if (taskDefinition != null)
            {
                if (taskDefinition.IsDeleted)
                {
                    MessageBox.Show(Properties.Resources.TaskDeleted);
                    return fileCreated;
                }

                var options = m_presentOptionsTool?.Options?.Options;
                // The background colour is taken from the task type tag, because no window is
                // involved.
                options.SetBgColorFromTaskTag(taskDefinition.TaskTypeTag);

                var viewSelection = taskSerializer.SourceSelection;

                var model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
                // Runs the task's source selection against the active model in memory to get the
                // features to draw.
                var feature = model.RunQueryInMemory(viewSelection) as QuadriFeatureSet;
                var renderManager = new RenderManager();

                // A new RenderManager loads the task's render drawing rules, bound to its own
                // factory registry, before BuildDrawing, so the features are styled by the task
                // and not by any open window.
                var drawingRuleTreeReadArgs =
                    DrawingRuleToolkit.CreateDrawingRuleTreeReadArgs(DrawingRuleType.Render);
                drawingRuleTreeReadArgs.FactoryRegistry = renderManager.RenderFactoryRegistry;
                renderManager.DrawingRuleTree.ReadFromXML(drawingRulePath, drawingRuleTreeReadArgs);
                renderManager.BuildDrawing(feature, true);

                var renderTarget = new DgnRenderTarget();
                fileCreated = renderTarget.Initialize(m_outputDgn,
                    options.BgColor, options.UseGemetryTypeAsSurfix, options.Is3dWindow, model, renderManager);
                if (fileCreated)
                {
                    renderManager.Render(renderTarget);
                    renderTarget.Close();
                }
            }

            return fileCreated;
        }

        /// <summary>
        /// Choose save file location - either connector or file system
        /// </summary>
        private async Task<bool> DoCreateOutputFileName()
        {
            var outputFileName = m_presentOptionsTool.Options.Options.SaveFileName;

            // With connector export on, the location comes from the connection service instead of
            // the local dialog.
            if (m_ExternalDeliveryTool?.Options != null &&
                m_ExternalDeliveryTool.Options.DoExportToConnection)
            {
                var accessOptions = ConnectOptionsHelper.SetAccessControllerExportOptions(dgnFilter,
                    m_ExternalDeliveryTool.Options, outputFileName);

                var connectionClient = ApplicationBase.DataManager.GetConnectionServiceClient(m_ExternalDeliveryTool.Options
                        .ConnectedServiceProvider) as IFileConnectionServiceClient;
                // A provider with no file-capable client is logged, and the export stops.
                if (connectionClient == null)
                {
                    ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                        .ErrorFormat(Properties.Resources.UnableToGetConnection,
                            m_ExternalDeliveryTool.Options.ConnectedServiceProvider);
                    return false;
                }

                m_ConnectAccessController = new ConnectAccessController(connectionClient, accessOptions);

                // A full pick is made when the load was not a re-import or the connector differs
                // from the one remembered; otherwise GetOrReselectFileAndLocation may reuse the
                // stored location, guided by ShowConnectorUiAtReExport.
                if (!m_IsReImport || m_ExternalDeliveryTool.Options.IsConnectorChanged(m_PrevExConnectorUsed))
                    outputFileName = await m_ConnectAccessController.SelectFileAndLocation();
                else
                    outputFileName = await m_ConnectAccessController.GetOrReselectFileAndLocation(
                        m_ExternalDeliveryTool.Options.ShowConnectorUiAtReExport);
                
                // An empty name from the picker ends the export before anything is rendered.
                if (string.IsNullOrEmpty(outputFileName))
                    return false;
    
                // The picked location is copied back into the connector options so that
                // ConfirmAsync can store it in the task serializer.
                m_ExternalDeliveryTool.Options.ConnectedProject = m_ConnectAccessController.GetFirstPathListFirstName();
                m_ExternalDeliveryTool.Options.ConnectedObjects =
                    m_ConnectAccessController.GetObjectPathListFromSecond();
                m_ExternalDeliveryTool.Options.ConnectedSelectionIdPathList = m_ConnectAccessController.GetIdPathList();
                m_ExternalDeliveryTool.Options.ConnectedServiceProvider =
                    m_ConnectAccessController.GetServiceProvider();
                m_ExternalDeliveryTool.Options.ConnectedRepositoryId = m_ConnectAccessController.GetSelectedRepositoryId();

                m_outputDgn = accessOptions.OutPutFileName;
                m_presentOptionsTool.Options.Options.SaveFileName = outputFileName;
                return true;
            }
            else
            {
                // The dialog opens pre-filled with the current save name.
                var Dialog = CreateSaveFileDialog(outputFileName);

                if (Dialog.ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.OK)
                    outputFileName = Dialog.FileName;
                else
                    return false;
            }

            // The dialog choice becomes both the render path and the shown save name.
            m_outputDgn = outputFileName;
            m_presentOptionsTool.Options.Options.SaveFileName = outputFileName;
            return true;
        }

        private void SetSuggestedFilename()
        {
            if (string.IsNullOrEmpty(m_presentOptionsTool.Options.Options.SaveFileName))
                m_presentOptionsTool.Options.Options.SaveFileName = Helper.TaskName;
        }


        private bool HasValidTaskSelected()
        {
            var taskTypeId = m_selViewTool.Options.TaskTypeId;
            return taskTypeId != 0;
        }

        /// <summary>
        /// Does the same work as TaskPerformerHelper.GetTaskParameters, but reads the task id from
        /// the selection sub-tool. It returns false when there is no active model, the task is not
        /// found or is deleted, or the serializer yields no selection or drawing-rule path.
        /// </summary>
        private bool GetTaskParameters(out QuadriTaskDefinition taskDefinition,
            out PresentationTaskSerializerBase taskSerializer, out string drawingRulePath, out bool isTemp)
        {
            taskDefinition = null;
            taskSerializer = null;
            drawingRulePath = "";
            isTemp = false;

            var currentModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (currentModel == null)
                return false;

            taskDefinition = currentModel.TaskTree.TaskIndex.FindTaskDefinition(m_selViewTool.Options.TaskTypeId);
            if (taskDefinition == null)
                return false;

            if (taskDefinition.IsDeleted)
            {
                MessageBox.Show(Properties.Resources.TaskDeleted);
                return false;
            }

            QuadriSelection viewSelection = null;
            // CreateSerializer also reports the render drawing-rule path and whether that file is
            // temporary.
            taskSerializer = TaskUtils.CreateSerializer(taskDefinition, out drawingRulePath, out isTemp, DrawingRuleType.Render);

            if (taskSerializer != null)
                viewSelection = taskSerializer.SourceSelection;

            if (viewSelection == null || string.IsNullOrWhiteSpace(drawingRulePath))
                return false;

            return true;
        }

        private bool HasValidActiveWindow(out GraphicalWindow presentedWnd)
        {
            // An active window that is not a GraphicalWindow counts as none.
            GraphicalWindow graghicalWindow =
                ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as GraphicalWindow;
            presentedWnd = graghicalWindow;

            return graghicalWindow != null;
        }


        private SaveFileDialog CreateSaveFileDialog(string suggestedFilename = "")
        {
            return new SaveFileDialog
            {
                DefaultExt = "dgn",
                Filter = "DGN file|*.dgn",
                Title = Cyvovo.Novapoint.Properties.Resources.SaveAsDgn,
                FileName = suggestedFilename
            };
        }

        protected override void Enter()
        {
            base.Enter();
            // m_IsInitialized is set only when a current model exists.
            QuadriModel model = Helper.EnsureCurrentModel();
            if (model == null)
                return;
            m_IsInitialized = true;
        }


        protected override void Exit()
        {
            base.Exit();
            // Both flags are reset here, so the next InitializeOptions outside a session is
            // treated as a re-import.
            m_IsInitialized = false;
            m_IsReImport = false;
        }

        private bool IsAsyncConfirmInAction { get; set; }
    }
}
