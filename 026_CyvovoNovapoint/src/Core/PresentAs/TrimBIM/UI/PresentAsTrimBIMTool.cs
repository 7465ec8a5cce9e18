/*
 * Exports the active model's presentation to a TrimBIM (.trb) file, taking the source from the
 * selected view or presentation task when one is set and otherwise from the active graphical
 * window. ConfirmAsync and Visualizer both go through DoCreateOutputFile, which picks the source,
 * asks for a target name (a local save dialog or a connected service) only when no path was passed
 * in, and then exports through PresentAsTrimBIMTaskPerformer.ExportToTrimBIM. ConfirmAsync then
 * optionally uploads the file and copies every setting into the PresentAsTrimBIMTaskSerializer for
 * execution or storage. The fields m_outputTrimBIM, m_ExportFrom and m_sightXml are shared between
 * these steps, and SetupSubTools must have created the sub-tools before any other member reads
 * their options.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using log4net;
using Novapoint.Core.UI.PresentationSetup;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Core.PresentationTools.TaskPerformers;
using Cyvovo.Novapoint.TaskPerformers;
using Cyvovo.Novapoint.TcConnect.TcService;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Core.PresentAs.TrimBIM.UI
{
    /// <summary>
    /// Comprehensive task tool that creates TrimBIM export tasks; its three sub-tools hold the view
    /// or task selection, the output and save-to-task options, and the external delivery settings.
    /// </summary>
    internal class PresentAsTrimBIMTool : TaskPerformerComprehensiveTool
    {
        /// <summary>
        /// Holds the output file name and the SaveToTask flag; the selection tool is built on the
        /// same options object.
        /// </summary>
        private PresentAsTrimBIMOptionsTool m_presentOptionsTool;
        /// <summary>
        /// Its TaskTypeID selects the source task, and zero means that no task is selected.
        /// </summary>
        private SelectViewOrPresentationTaskOptionsTool m_selViewOrPresentationTool;
        /// <summary>
        /// Path of the .trb file being written: a GUID-named temp file, the file chosen in the save
        /// dialog, or the name returned by the connected service.
        /// </summary>
        private string m_outputTrimBIM;

        // For connect
        private Tools.ExternalDeliveryTool m_ExternalDeliveryTool;
        /// <summary>
        /// Created in DoCreateOutputFileName when exporting to a connection, and used again by
        /// ConfirmAsync to upload the file.
        /// </summary>
        private ConnectAccessController m_ConnectAccessController;

        /// <summary>
        /// True while ConfirmAsync is running, so that CanConfirm blocks a second confirm.
        /// </summary>
        private bool IsAsyncConfirmInAction { get; set; }

        // The following fields won't be serialized, since they're set and unset
        // depending on whether we present from a view or from a task
        private string m_sightXml = "";
        private List<int> m_oldRHOrder = new List<int>();

        /// <summary>
        /// Each construction registers a TrimBIM task performer, paired with a new serializer, in
        /// the Novapoint task performer registry.
        /// </summary>
        public PresentAsTrimBIMTool()
            : base(new PresentAsTrimBIMToolOptions())
        {
            Cyvovo.Novapoint.Novapoint.TaskPerformerRegistry.Register(new PresentAsTrimBIMTaskPerformer(new PresentAsTrimBIMTaskSerializer()));
        }

        /// <summary>
        /// Always true, so ConfirmAsync is used instead of a synchronous confirm.
        /// </summary>
        public override bool IsAsyncEnabled
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Walks the drawing rule tree depth first, creating data for each node before its children
        /// and visiting the children in order of their Text. Each child's render handlers get the
        /// current sortKey as their DrawOrder before that child's subtree advances the key.
        /// </summary>
        private void RecursiveCreateDataForRuleNode(IRuleNode ruleNode, List<DataForNodeBase> dataObjects, ref int sortKey)
        {
            RuleNodeDRBuilderBase.CreateDataForRuleNode( ruleNode, dataObjects, ref sortKey, false );

            var ruleNodes = new List<IRuleNode>( ruleNode.Children );

            // When either entry is null the comparer returns 0, so nulls are left unordered
            // against their neighbours.
            ruleNodes.Sort( ( x, y ) =>
            {
                if ( x != null )
                    if ( y != null )
                        return x.Text.CompareTo( y.Text );
                return 0;
            } );

            foreach ( var child in ruleNodes )
            {
                DrawingRuleTreeNode node = child as DrawingRuleTreeNode;
                if ( node != null )
                {
                    foreach ( RenderHandlerProxy rp in node.RenderHandlers )
                    {
                        rp.DrawOrder = sortKey;
                    }
                }
                RecursiveCreateDataForRuleNode( child, dataObjects, ref sortKey );
            }
        }
        /// <summary>
        /// The tool can only be activated while a current model exists.
        /// </summary>
        public override bool CanActivate(ToolActivationArgs args)
        {
            return Helper.GetCurrentModel() != null;
        }

        /// <summary>
        /// Exports to a fresh temp file and opens it in the external TrimBIM visualizer. It tries
        /// two install paths, with and without spaces in the exe name, and stops with a message
        /// when neither exists.
        /// </summary>
        [ActionMethod("Visualizer", AllowedToRunMethodName = "CanPreview")]
        public async Task<bool> Visualizer()
        {
            string visualizerexe = "C://Program Files//Brimeto Solutions//TrimBIMVisualizer//Brimeto Connect Visualizer.EXE";
            if (!File.Exists(visualizerexe))
                visualizerexe = "C://Program Files//Brimeto Solutions//TrimBIMVisualizer//BrimetoConnectVisualizer.EXE";

            if (!File.Exists(visualizerexe))
            {
                VnMessageBox.Show(Resources.VisualizerNotInstalled);
                return false;
            }

            SetEnvironmentPath();
            // A GUID name gives every preview its own temp file. Because the path is non-null,
            // DoCreateOutputFile skips the save dialog.
            m_outputTrimBIM = Path.Combine(NovapointConfiguration.TempFolder, Guid.NewGuid().ToString() + ".trb");
            bool IsNotCanceled = await DoCreateOutputFile(m_outputTrimBIM);
            if (IsNotCanceled == false)
            {
                return false;
            }
            Process visualizer = new Process();
            visualizer.StartInfo.FileName = visualizerexe;
            // The output path is passed as the only command-line argument.
            visualizer.StartInfo.Arguments = " " + m_outputTrimBIM;
            visualizer.Start();
            return true;
        }

        /// <summary>
        /// Opens the selected presentation task for editing, or warns when that task is marked
        /// deleted. A missing task definition is ignored without a message.
        /// </summary>
        [ActionMethod("Preview", AllowedToRunMethodName ="CanPreview")]
        public void Preview()
        {
            QuadriModel model = Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel as QuadriModel;
            var presentationTask = model.TaskTree.TaskIndex.FindTaskDefinition(
                m_selViewOrPresentationTool.Options.TaskTypeID);
            if (presentationTask != null)
            {
                if (presentationTask.IsDeleted)
                    MessageBox.Show(Resources.TaskDeleted);
                else
                    TaskActions.PerformTask(presentationTask, TaskPerformerVerb.Edit);
            }
        }

        /// <summary>
        /// Also used as the run condition for Preview and Visualizer, and by CanConfirm.
        /// </summary>
        public bool CanPreview()
        {
            return m_selViewOrPresentationTool.Options.TaskTypeID != 0;
        }

        public override TaskPerformerVerb Verb
        {
            get
            {
                return TaskPerformerVerb.Create;
            }
        }

        /// <summary>
        /// Creates the TrimBIM file, uploads it when a connection is chosen, and writes every
        /// option into the task serializer. With SaveToTask on, the export goes to a temp file that
        /// is later attached to the task. Otherwise no path is passed, so the user picks a
        /// destination.
        /// </summary>
        [ActionMethod("ConfirmAsync", AllowedToRunMethodName = "CanConfirm")]
        protected override async Task<bool> ConfirmAsync()
        {
            IsAsyncConfirmInAction = true;
            SetEnvironmentPath();
            SetSuggestedFilename();

            m_outputTrimBIM = m_presentOptionsTool.Options.Options.SaveToTask
                                  ? Path.Combine(NovapointConfiguration.TempFolder, Guid.NewGuid().ToString() + ".trb")
                                  : null;
            // Creation fails or is cancelled when no source exists, no file name is chosen, or the
            // export returns false. The busy flag is cleared before returning.
            if (!(await DoCreateOutputFile(m_outputTrimBIM)))
            {
                IsAsyncConfirmInAction = false;
                return false;
            }

            // Upload runs only after the local file exists. On success the service's file name
            // replaces SaveFileName, and a failed upload aborts the confirm.
            if (m_ExternalDeliveryTool?.Options?.DoExportToConnection ?? false)
            {
                var info = await m_ConnectAccessController.UploadFile();
                if (info.UploadedSuccessfully)
                {
                    m_presentOptionsTool.Options.Options.SaveFileName = info.Filename;
                }

                if (!info.UploadedSuccessfully)
                {
                    IsAsyncConfirmInAction = false;
                    return false;
                }
            }

            // Everything is fine, and we'll want to either execute or serialize everything now
            Helper.EnsureTaskExecution(true);
            // Only a PresentAsTrimBIMTaskSerializer can receive the TrimBIM settings, so any other
            // serializer type ends the confirm with false.
            var taskExecution = Helper.TaskSerializer as PresentAsTrimBIMTaskSerializer;
            if (taskExecution == null)
            {
                return false;
            }

            if (m_presentOptionsTool.Options.Options.SaveToTask)
            {
                // apply files to task if the trimbim file should be saved to the task
                taskExecution.ApplyExportedFiles(new[] { m_outputTrimBIM });
                // The temp file is deleted once ApplyExportedFiles has been given its path.
                File.Delete(m_outputTrimBIM);
            }
            else
                taskExecution.OutputTrimBIMFile = m_outputTrimBIM;

            taskExecution.SaveToTask = m_presentOptionsTool.Options.Options.SaveToTask;
            taskExecution.ViewTaskID = m_selViewOrPresentationTool.Options.TaskTypeID;
            taskExecution.LocationalClip = m_selViewOrPresentationTool.Options.LocationalClip;
            taskExecution.ExportAttributes = m_selViewOrPresentationTool.Options.ExportAttributes;

            // This branch runs after the SaveToTask branch, so the OutputTrimBIMFile it sets is
            // the value that remains. With a connection, that value is the uploaded file name, not
            // a local path.
            if (m_ExternalDeliveryTool?.Options?.DoExportToConnection ?? false)
            {
                taskExecution.OutputTrimBIMFile = m_presentOptionsTool.Options.Options.SaveFileName;
                taskExecution.DoExportToConnection = true;

                taskExecution.ConnectedServiceProvider = m_ExternalDeliveryTool.Options.ConnectedServiceProvider;
                taskExecution.ConnectedProject = m_ExternalDeliveryTool.Options.ConnectedProject;
                string stringpath = string.Empty;
                // The connected object path list is flattened into one string, so the serializer
                // can store it in a single field.
                ExportSerializeDeserializeToolkit.SerializeConnectedObjects(ref stringpath, m_ExternalDeliveryTool.Options.ConnectedObjects);
                taskExecution.ConnectedObjectPath = stringpath;
            }
            else
            {
                taskExecution.OutputTrimBIMFile = m_outputTrimBIM;
                taskExecution.DoExportToConnection = false;
            }

            IsAsyncConfirmInAction = false;
            return true;
        }

        /// <summary>
        /// Records which source DoCreateOutputFile chose, so that the parameter step after the
        /// file-name prompt uses the same branch.
        /// </summary>
        private enum ExportFrom
        {
            ActiveWindow, Task
        }
        /// <summary>
        /// A selected task takes priority over the active window. When neither is available, an
        /// error goes to the user log and false is returned. The return value of GetTaskParameters
        /// is not checked, so the task branch continues even when it reports false.
        /// </summary>
        private async Task<bool> DoCreateOutputFile(string outputFile = null)
        {
            bool fileCreated = false;
            GraphicalWindow presentedWnd = null;
            bool hasValidActiveWindow = HasValidActiveWindow(out presentedWnd);

            QuadriTaskDefinition taskDefinition = null;
            bool isTemp = false;

            string drawingRulePath = "";
            PresentationTaskSerializerBase taskSerializer = null;
            bool fromTask = HasValidTaskSelected();

            if (fromTask)
            {
                GetTaskParameters(out taskDefinition, out taskSerializer, out drawingRulePath, out isTemp);
                m_ExportFrom = ExportFrom.Task;
            }
            else if (hasValidActiveWindow)
            {
                m_ExportFrom = ExportFrom.ActiveWindow;
            }
            else
            {
                Cyvovo.Core.Application.ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType).Error(Cyvovo.Novapoint.Properties.Resources.NoSelectionNorWindow);
                return fileCreated;
            }

            bool fileStorageLocated = outputFile != null;
            // A null outputFile means that no destination exists yet, so the user is asked for
            // one, either locally or through the connection.
            if (outputFile == null) fileStorageLocated = await DoCreateOutputFileName();

            if (!fileStorageLocated)
            {
                return false;
            }

            switch (m_ExportFrom)
            {
                case ExportFrom.ActiveWindow:
                    DoSetParamsFromActiveWindow(presentedWnd, out taskSerializer);
                    break;
                case ExportFrom.Task:
                    DoSetParamsFromSelectedTask(taskSerializer, drawingRulePath);
                    // A temporary drawing rule file is removed once its parameters have been read.
                    if (isTemp)
                    {
                        File.Delete(drawingRulePath);
                    }
                    break;
            }
            // Uses the taskDefinition found in the task branch; in the window branch it stays
            // null.
            fileCreated = DoCreateFile(taskDefinition, m_selViewOrPresentationTool.Options.LocationalClip, m_selViewOrPresentationTool.Options.ExportAttributes);
            return fileCreated;
        }

        /// <summary>
        /// Finds the task behind the presentation window and builds its serializer when one exists.
        /// If the window supports zooming, its current sight is serialized to an XML string and
        /// stored in m_sightXml.
        /// </summary>
        private void DoSetParamsFromActiveWindow(GraphicalWindow activeWnd, out PresentationTaskSerializerBase taskSerializer)
        {
            DrawingRuleType drawingRuleFileType = DrawingRuleType.UMM;
            string drawingRulePath = null;
            taskSerializer = null;
            bool isTemp = false;
            var taskDef = PresentationOpenerBase.FindTaskOfPresentationWindow(activeWnd);
            if (taskDef != null)
            {
                taskSerializer = TaskUtils.CreateSerializer(taskDef, ref drawingRulePath, isTemp, drawingRuleFileType);
            }
            PresentAsTrimBIMOptions presentOptions = m_presentOptionsTool.Options.Options;
            var zoomEnabled = activeWnd as IZoom;
            // Windows without IZoom have no sight to capture, so m_sightXml is left unchanged.
            if (zoomEnabled == null)
                return;
            var sb = new StringWriter();
            var atts = XmlWriter.Create( sb );
            atts.WriteStartDocument();
            zoomEnabled.WriteSightToXML( atts );
            atts.WriteEndDocument();
            atts.Close();


            m_Log.Debug(sb.ToString());
            m_sightXml = sb.ToString();
        }

        /// <summary>
        /// Takes the stored sight XML from the task serializer into m_sightXml. It returns early
        /// when the active model is not a QuadriModel.
        /// </summary>
        private void DoSetParamsFromSelectedTask(PresentationTaskSerializerBase taskSerializer, string drawingRulePath)
        {
            QuadriModel currentModel = Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (currentModel == null)
                return;
            PresentAsTrimBIMOptions presentOptions = m_presentOptionsTool.Options.Options;

            // Runs the task's source selection against the in-memory model.
            var selectedObjects = currentModel.RunQueryInMemory(taskSerializer.SourceSelection) as QuadriFeatureSet;


            m_sightXml = taskSerializer.SightXmlData;

            DrawingRuleType drawingRuleFileType = DrawingRuleType.UMM;
            DrawingRuleTreeReadArgs args = DrawingRuleToolkit.CreateDrawingRuleTreeReadArgs( drawingRuleFileType );
        }

        private bool HasValidTaskSelected()
        {
            int selectedTask = m_selViewOrPresentationTool.Options.TaskTypeID;
            return (selectedTask != 0);
        }

        /// <summary>
        /// Succeeds only when the active UI window is a GraphicalWindow, and hands that window back
        /// through the out parameter.
        /// </summary>
        private bool HasValidActiveWindow(out GraphicalWindow presentedWnd)
        {
            UiWindowBase active = Cyvovo.Core.Application.ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
            presentedWnd = active as GraphicalWindow;
            return presentedWnd != null;
        }

        /// <summary>
        /// Resolves the selected task definition and creates its serializer, which also fills
        /// drawingRulePath. It returns true only when the serializer has a source selection and the
        /// rule path is not blank. A deleted task shows a message and returns false. The out values
        /// are reset first, so callers always receive defined values.
        /// </summary>
        private bool GetTaskParameters(out QuadriTaskDefinition taskDefinition, out PresentationTaskSerializerBase taskSerializer, out string drawingRulePath, out bool isTemp)
        {
            taskDefinition = null;
            taskSerializer = null;
            drawingRulePath = "";
            isTemp = false;

            QuadriModel model = Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (model == null)
                return false;

            taskDefinition = model.TaskTree.TaskIndex.FindTaskDefinition(
                m_selViewOrPresentationTool.Options.TaskTypeID);
            if (taskDefinition == null)
                return false;

            if (taskDefinition.IsDeleted)
            {
                MessageBox.Show(Resources.TaskDeleted);
                return false;
            }

            QuadriSelection selection = null;

            DrawingRuleType drawingRuleFileType = DrawingRuleType.UMM;
            // isTemp is still false here, and drawingRulePath is passed by ref so that
            // CreateSerializer can return the rule file location.
            taskSerializer = TaskUtils.CreateSerializer(taskDefinition, ref drawingRulePath, isTemp, drawingRuleFileType);
            if (taskSerializer != null)
            {
                selection = taskSerializer.SourceSelection;
            }

            return (selection != null) && !string.IsNullOrWhiteSpace(drawingRulePath);
        }

        /// <summary>
        /// Gets a destination name and stores it in m_outputTrimBIM and SaveFileName. With a
        /// connection, the service provides the location and no local dialog is shown. An
        /// unavailable client or an empty selection returns false.
        /// </summary>
        private async Task<bool> DoCreateOutputFileName()
        {
            SaveFileDialog dlg = CreateSaveFileDialog(m_presentOptionsTool.Options.Options.SaveFileName);
            
            if (m_ExternalDeliveryTool?.Options?.DoExportToConnection ?? false)
            {
                ConnectAccessControllerOptions options = ConnectOptionsHelper
                    .SetAccessControllerExportOptions(TrimBIMFilter, m_ExternalDeliveryTool.Options, m_presentOptionsTool.Options.Options.SaveFileName);

                var Iconnect = Cyvovo.Core.Application.ApplicationBase.DataManager.GetConnectionServiceClient(m_ExternalDeliveryTool.Options.ConnectedServiceProvider);
                if (Iconnect == null)
                {
                    Cyvovo.Core.Application.ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType).ErrorFormat(
                        Resources.UnableToGetConnection, m_ExternalDeliveryTool.Options.ConnectedServiceProvider);
                    return false;
                }
                m_ConnectAccessController = new ConnectAccessController(Iconnect, options);
                string filename;
                // When a project and file name were already saved, the controller may reuse them.
                // Otherwise the user selects a file and location from scratch.
                if (HasConnectedOutputFile())
                {
                    filename = await m_ConnectAccessController.GetOrReselectFileAndLocation();
                }
                else
                {
                    filename = await m_ConnectAccessController.SelectFileAndLocation();
                }
                if (string.IsNullOrEmpty(filename)) return false;
                // The chosen project, object path and provider are written back, so that
                // InitializeOptions can restore them later.
                m_ExternalDeliveryTool.Options.ConnectedProject = m_ConnectAccessController.GetSelectedProjectName();
                m_ExternalDeliveryTool.Options.ConnectedObjects = m_ConnectAccessController.GetObjectPathListFromSecond();
                m_ExternalDeliveryTool.Options.ConnectedServiceProvider = m_ConnectAccessController.GetServiceProvider();

                m_outputTrimBIM = options.OutPutFileName;
                m_presentOptionsTool.Options.Options.SaveFileName = filename;
                return true;
            }

            // If the dialog is cancelled, m_outputTrimBIM keeps whatever it held before, so the
            // result is still true whenever an earlier path exists.
            if (dlg.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm) == DialogResult.OK)
            {
                m_outputTrimBIM = dlg.FileName;
                m_presentOptionsTool.Options.Options.SaveFileName = dlg.FileName;
            }

            return !String.IsNullOrEmpty(m_outputTrimBIM);
        }

        /// <summary>
        /// Builds a .trb save dialog that opens in the folder of the previous output, and in the
        /// dialog's default folder when there was none.
        /// </summary>
        private SaveFileDialog CreateSaveFileDialog(string suggestedFileName)
        {
            string initialFolder = (string.IsNullOrEmpty(m_outputTrimBIM) ? string.Empty : Path.GetDirectoryName(m_outputTrimBIM));
            SaveFileDialog dlg = new SaveFileDialog()
            {
                DefaultExt = "trb",
                Filter = saveAsTrimBIMFilter,
                Title = Resources.SaveAsTrimBIM,
                FileName = suggestedFileName,
                InitialDirectory = initialFolder
            };
            return dlg;
        }

        /// <summary>
        /// Runs the export only when a task definition is present, and returns false without
        /// exporting otherwise. Any exception is logged, shown to the user and turned into false.
        /// </summary>
        private bool DoCreateFile(QuadriTaskDefinition taskDefinition, bool locationalClip, bool exportAttributes)
        {
            try
            {
                return taskDefinition != null && PresentAsTrimBIMTaskPerformer.ExportToTrimBIM(taskDefinition, 
                    m_outputTrimBIM, locationalClip, exportAttributes);
            }
            catch (Exception ex)
            {
                m_Log.ErrorFormat("Error in TrimBIM export {0}", ex.Message);
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Appends the 3rdParty\libHaru folder under the application startup path to this process's
        /// PATH, unless the case-sensitive substring "libHaru" is already there. For example,
        /// "C:\Windows" becomes "C:\Windows;&lt;startup&gt;\3rdParty\libHaru".
        /// </summary>
        private void SetEnvironmentPath()
        {
            string path = System.Environment.GetEnvironmentVariable("PATH");
            bool hasPath = path.IndexOf("libHaru") != -1;
            if (!hasPath)
            {
                System.Environment.SetEnvironmentVariable("PATH", path + ";" + 
                    System.Windows.Forms.Application.StartupPath + @"\3rdParty\libHaru");
            }
        }

        /// <summary>
        /// Confirm is blocked while ConfirmAsync is still running and until a task is selected.
        /// Only then is the base check consulted.
        /// </summary>
        protected override bool CanConfirm()
        {
            if (IsAsyncConfirmInAction == true) return false;
            if (CanPreview() == false) return false;
            return base.CanConfirm();
        }

        /// <summary>
        /// The options tool must exist first because the selection tool is constructed with its
        /// options object. Sub-tools are added in the order selection, options, external delivery.
        /// </summary>
        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            m_presentOptionsTool = new PresentAsTrimBIMOptionsTool();
            m_selViewOrPresentationTool = new SelectViewOrPresentationTaskOptionsTool(
                m_presentOptionsTool.Options.Options);
            m_ExternalDeliveryTool = new Tools.ExternalDeliveryTool();
            subTools.Add(m_selViewOrPresentationTool);
            subTools.Add(m_presentOptionsTool);
            subTools.Add(m_ExternalDeliveryTool);
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new PresentAsTrimBIMTaskSerializer();
        }

        /// <summary>
        /// Restores the tool state from a stored task. The output path and connection settings are
        /// copied back, and the stored object path string is expanded into a list. Missing nullable
        /// flags default to false.
        /// </summary>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            var presentSerializer = taskSerializer as PresentAsTrimBIMTaskSerializer;

            m_outputTrimBIM = presentSerializer.OutputTrimBIMFile;
            m_presentOptionsTool.Options.Options.SaveFileName = presentSerializer.OutputTrimBIMFile;
            m_presentOptionsTool.Options.Options.SaveToTask = presentSerializer.SaveToTask;
            if (m_ExternalDeliveryTool?.Options != null)
            {
                m_ExternalDeliveryTool.Options.ConnectedServiceProvider = presentSerializer.ConnectedServiceProvider;
                m_ExternalDeliveryTool.Options.ConnectedProject = presentSerializer.ConnectedProject;
                
                List<string> connectedobjects = new List<string>();
                ExportSerializeDeserializeToolkit.DeserializeConnectedObjects(presentSerializer.ConnectedObjectPath, ref connectedobjects);
                m_ExternalDeliveryTool.Options.ConnectedObjects = connectedobjects;
                m_ExternalDeliveryTool.Options.DoExportToConnection = presentSerializer.DoExportToConnection;
            }

            // BeginUpdate and EndUpdate group the four changes into one update of the selection
            // options.
            m_selViewOrPresentationTool.Options.BeginUpdate();
            m_selViewOrPresentationTool.Options.TaskTypeID = presentSerializer.ViewTaskID;
            m_selViewOrPresentationTool.Options.LocationalClip = presentSerializer.LocationalClip.HasValue ?
                presentSerializer.LocationalClip.Value : false;
            m_selViewOrPresentationTool.Options.ExportAttributes = presentSerializer.ExportAttributes.HasValue ?
                presentSerializer.ExportAttributes.Value : false;
            m_selViewOrPresentationTool.Options.EndUpdate();
        }

        /// <summary>
        /// A new task starts with no output path and reset selection options, while an edited task
        /// keeps what InitializeOptions restored.
        /// </summary>
        protected override void Enter()
        {
            if (CurrentActivationArgs.ToolMode == ToolMode.New)
            {
                m_outputTrimBIM = string.Empty;
                m_selViewOrPresentationTool.Options.Reset();
            }

            base.Enter();
            Helper.EnsureCurrentModel();
        }

        /// <summary>
        /// The parenthesized filter string is passed to the connect helper. The dialog filter below
        /// uses the plain "description|pattern" format.
        /// </summary>
        private static readonly string TrimBIMFilter = "(TrimBIM file|*.trb)";
        private static readonly string saveAsTrimBIMFilter = "TrimBIM file|*.trb";

        private static log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private ExportFrom m_ExportFrom;

        /// <summary>
        /// Returns the parsed number, or 0 when the child node is missing or its text does not
        /// parse. Invariant culture is used, so "1.5" reads as 1.5 whatever the locale.
        /// </summary>
        private double ReadDoubleFromXML(XmlNode xml, string nodeName)
        {
            if( xml[ nodeName ] == null )
                return 0;

            double result = 0;
            double.TryParse( xml[ nodeName ].InnerText, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out result );

            return result;
        }

        /// <summary>
        /// Uses the task name as the suggested file name only when no name has been chosen yet.
        /// </summary>
        private void SetSuggestedFilename()
        {
            if (string.IsNullOrEmpty(m_presentOptionsTool.Options.Options.SaveFileName))
                m_presentOptionsTool.Options.Options.SaveFileName = Helper.TaskName;
        }

        /// <summary>
        /// True only when connection export is enabled, a connected project is set and a save file
        /// name exists. In that case DoCreateOutputFileName lets the controller reuse the earlier
        /// choice.
        /// </summary>
        public bool HasConnectedOutputFile()
        {
            if (!this.m_ExternalDeliveryTool.Options.DoExportToConnection)
            {
                return false;
            }
            if (string.IsNullOrEmpty(this.m_ExternalDeliveryTool.Options.ConnectedProject))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(this.m_presentOptionsTool?.Options?.Options?.SaveFileName))
            {
                return true;
            }

            return false;
        }
    }
}
