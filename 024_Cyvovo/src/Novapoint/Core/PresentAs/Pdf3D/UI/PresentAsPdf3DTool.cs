/*
 * Exports a 3D presentation to a 3D PDF file, either locally or for upload to a connected service.
 * ConfirmAsync drives the run: it fills a default name, extends PATH, applies the drawn boundary,
 * then DoCreateOutputFile picks the source (the selected view task first, else the active
 * graphical window), asks for the output location and loads the render manager and sight XML.
 * DoCreateFile renumbers draw orders along the drawing rule tree, writes a temporary PRC file
 * under a modal progress, converts it with prctopdf.exe and restores the old draw orders. The
 * steps share state through m_outputPdf, m_sightXml, m_RenderManager and m_eventHandled, so they
 * must run in this order; afterwards the result may be uploaded and the settings are written to
 * the task serializer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics; // ProcessStartInfo, ProcessWindowStyle
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.ConnectionService;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Core.PresentAs.Pdf3D;
using Cyvovo.Novapoint.Core.PresentationTools.TaskPerformers;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.UserControls;
using Cyvovo.Novapoint.TcConnect.TcService;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.Tools;

using log4net;

using Novapoint.Core.UI.PresentationSetup;
using ConnectResources = Cyvovo.Novapoint.Properties.Resources;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D.UI
{
    internal class PresentAsPdf3DTool : TaskPerformerComprehensiveTool
    {
        /// <summary>
        /// Records which source DoCreateOutputFile chose, so its later switch knows how to load
        /// parameters.
        /// </summary>
        private enum ExportFrom
        {
            ActiveWindow = 0,
            Task = 1
        }

        /// <summary>
        /// Sight (camera) XML from the window or the task; ConvertToPdf turns it into camera
        /// arguments, and on the task path an empty value aborts the export.
        /// </summary>
        private string m_sightXml = "";

        /// <summary>
        /// Passed to the connection options when exporting to a connected service.
        /// </summary>
        private static readonly string pdfFilter = "(PDF 3D file|*.pdf)";
        /// <summary>
        /// Uses the "description|pattern" form that SaveFileDialog.Filter expects.
        /// </summary>
        private static readonly string saveAsPdfFilter = "PDF 3D file|*.pdf";

        private static ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private PresentAsPdf3DOptionsTool m_presentOptionsTool;
        private SelectViewOptionsTool     m_selViewTool;

        private DrawRectangleWithDirectionTool m_drawRectangularWithDirectionTool;
        private DrawPolygonTool m_PolygonTool;

        /// <summary>
        /// Kept so hideProgress can unsubscribe the same delegate instance that showProgress added.
        /// </summary>
        private EventHandler m_ProgressHandler;
        /// <summary>
        /// Full path of the PDF to write, set by DoCreateOutputFileName or InitializeOptions; the
        /// temporary PRC path and the exit check in PdfProcess_Exited are both derived from it.
        /// </summary>
        private string m_outputPdf;
        /// <summary>
        /// Either the active window's own render manager or a new one built from the selected
        /// task's drawing rules.
        /// </summary>
        private RenderManager m_RenderManager;
        private ExternalDeliveryTool m_ExternalDeliveryTool;
        private ConnectAccessController m_ConnectAccessController;
        private ExportFrom m_ExportFrom;
        /// <summary>
        /// Draw orders of the DrawingList entries saved before renumbering and restored by position
        /// in DoCreateFile, which depends on DrawingList enumerating in the same order both times.
        /// </summary>
        private List<int> m_oldRHOrder = new List<int>();

        // local signal handlers
        private TaskCompletionSource<bool> m_eventHandled;

        private SpinnerImage m_SpinnerImage;

        /// <summary>
        /// The SelectedArea property casts Options to PresentAsPdf3DToolOptions, so the options
        /// object passed here must be of that type.
        /// </summary>
        public PresentAsPdf3DTool () : base(new PresentAsPdf3DToolOptions())
        {
            m_SpinnerImage = new SpinnerImage();
        }

        public override bool IsAsyncEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Shows the spinner over the active window; only when ShowSpinner succeeds does it hook
        /// ProgressDone on m_RenderManager and reset the spinner to 0, so m_RenderManager must be
        /// set first.
        /// </summary>
        private void showProgress()
        {
            var mainWindow = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
            if (m_SpinnerImage != null && m_SpinnerImage.ShowSpinner(true, enableStopButton: false, mainWindow, Color.White))
            {
                m_SpinnerImage.BringToFront();
                m_ProgressHandler = new EventHandler(m_SpinnerImage.OnProgressDone);
                m_RenderManager.ProgressDone += m_ProgressHandler;
                m_SpinnerImage.OnProgressDone(0);
            }
        }

        private void updateProgress(int step, int totalSteps)
        {
            if (m_SpinnerImage != null)
            {
                m_SpinnerImage.BringToFront();
                m_SpinnerImage.OnProgressDone(step);
            }            
        }

        /// <summary>
        /// Unhooks ProgressDone only when HideSpinner reports success, mirroring the hook made in
        /// showProgress.
        /// </summary>
        private void hideProgress()
        {
            var mainWindow = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
            if (m_SpinnerImage != null && m_SpinnerImage.HideSpinner(mainWindow))
            {
                m_RenderManager.ProgressDone -= m_ProgressHandler;
            }
        }

        /// <summary>
        /// Two-stage export: the render target writes a PRC file next to the output, then
        /// prctopdf.exe turns it into the PDF. The whole path is lowercased before the suffix is
        /// replaced, so "D:\Out\Road.PDF" gives "d:\out\road.pdf.prc".
        /// </summary>
        private void ExportTo3DPdf(string filename, RenderManager rm, string sightXml, OcclusionRenderFilter occlusionRenderFilter)
        {
            // Step 1: Export to PRC file
            string prcFilePath = m_outputPdf.ToLower().Replace(".pdf", ".pdf.prc");
            // When Initialize returns false nothing is exported and no message is shown here.
            Pdf3DRenderTarget rt = new Pdf3DRenderTarget();
            var opt = m_presentOptionsTool.Options.Options;

            if (rt.Initialize(prcFilePath, opt, rm, occlusionRenderFilter))
            {
                // Stored so that progress handling and later steps work on the same render manager
                // the target uses.
                m_RenderManager = rm;
                rt.SetRenderManager(rm);

                // DoExport runs under a modal, cancellable progress; conversion happens only when
                // StartProgress returns true. Afterwards m_eventHandled.Task.Result blocks until
                // the converter signals, and the PRC file is deleted only on a true result.
                if (ProgressManager.StartProgress(ProgressFlags.EnableCancel | ProgressFlags.EnableProgressInfo | ProgressFlags.ShowAsModal, rt.DoExport))
                {
                    // Step 2: Convert to PDF
                    ConvertToPdf(rt, sightXml, prcFilePath, m_outputPdf);

                    // Delete temporary prc
                    if (m_eventHandled.Task.Result && File.Exists(prcFilePath))
                        File.Delete(prcFilePath);
                }
            }
        }

        /// <summary>
        /// Builds the converter command line: quoted PRC path, quoted PDF path, the script name,
        /// camera parameters from the sight XML, then the background colour. Completion is
        /// signalled through m_eventHandled by the Exited handler or by the catch block below.
        /// </summary>
        private async void ConvertToPdf(Pdf3DRenderTarget renderTarget, string sightXml, string prcFilePath, string pdfFilePath)
        {
            // Retrieve the bgColor info
            PresentAsPdf3DOptions opt = m_presentOptionsTool.Options.Options;

            // UseShellExecute must be false for CreateNoWindow to apply; the executable is given
            // as a path relative to the process's working directory.
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.CreateNoWindow = true;            
            startInfo.UseShellExecute = false;
            startInfo.FileName = @"3rdParty\Prc2Pdf\prctopdf.exe";
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            Color color = opt.BgColor;

            string cameraPosition = renderTarget.GetCameraPositionParams(sightXml);
            // Colour channels as decimal values separated by spaces, e.g. R=0, G=128, B=255 gives
            // "0 128 255".
            string bgColorValue = color.R.ToString() + " " + color.G.ToString() + " " + color.B.ToString();

            startInfo.Arguments = " \"" + prcFilePath +"\" \"" + pdfFilePath + "\" " + "s2plot-prc.js " + cameraPosition + " " + bgColorValue;
            startInfo.ErrorDialog = true;
            m_Log.DebugFormat("Executing prctopdf.exe {0}", startInfo.Arguments);

            // Created before the process starts, so both the Exited handler and the catch block
            // complete the source belonging to this call.
            m_eventHandled = new TaskCompletionSource<bool>();

            // The Process is disposed only when the using block ends, after the await; if 30000 ms
            // pass first, the method returns while the source may still be pending.
            using (Process p = new Process())
            {
                try
                {
                    // executable actually starts running
                    p.StartInfo = startInfo;                   
                    // Process raises Exited only when EnableRaisingEvents is true.
                    p.EnableRaisingEvents = true;
                    p.Exited += PdfProcess_Exited;
                    p.Start();                    
                }

                catch (Exception ex)
                {
                    // A failed start hides the spinner, logs the error and completes with false,
                    // which keeps the PRC file.
                    hideProgress();
                    m_Log.ErrorFormat("Error executing prctopdf.exe: {0}", ex.Message);
                    m_eventHandled.TrySetResult(false);
                }

                // execution happens in a different thread which we wait for
                await Task.WhenAny(m_eventHandled.Task, Task.Delay(30000));
            }                            
        }      

        /// <summary>
        /// Raised by the Process, not necessarily on the UI thread. Success is judged by whether
        /// the output PDF exists, not by the exit code, and the result is true either way, so the
        /// PRC file is deleted even when no PDF was produced.
        /// </summary>
        private void PdfProcess_Exited(object sender, EventArgs e)
        {
            if (File.Exists(m_outputPdf))
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).InfoFormat(Resources.FileGenerated, m_outputPdf);
            }
            else
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Error("Error executing prctopdf.exe");
            }
            m_eventHandled.TrySetResult(true);
        }

        // Creates node data for a drawing rule tree and assigns draw orders (recursive)
        private void RecursiveCreateDataForRuleNode(IRuleNode ruleNode, List<DataForNodeBase> dataObjects, ref int sortKey)
        {
            // Data for this node is created first, which may advance sortKey before the children
            // are visited.
            RuleNodeDRBuilderBase.CreateDataForRuleNode(ruleNode, dataObjects, ref sortKey, false);

            var sortedNodes = new List<IRuleNode>(ruleNode.Children);
            // Children are visited in ascending Text order, e.g. "Road" and "Bridge" are visited
            // as Bridge then Road; a pair with a null entry compares as equal.
            sortedNodes.Sort((x, y) => x == null || y == null ? 0 : x.Text.CompareTo(y.Text));

            foreach (var childNode in sortedNodes)
            {
                DrawingRuleTreeNode drawingRuleTreeNode = childNode as DrawingRuleTreeNode;
                if (drawingRuleTreeNode != null)
                {
                    foreach (var renderHandler in drawingRuleTreeNode.RenderHandlers)
                    {
                        // Each render handler of a child gets the sortKey value reached after the
                        // previous sibling's subtree, before the child's own data advances it
                        // further.
                        renderHandler.DrawOrder = sortKey;
                    }
                }

                // Depth-first recursion, so its depth equals the depth of the rule tree.
                RecursiveCreateDataForRuleNode(childNode, dataObjects, ref sortKey);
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
        /// Opens the selected view task; a deleted task shows a message instead, and an ID not
        /// found in the task index does nothing.
        /// </summary>
        [ActionMethod("Preview", AllowedToRunMethodName="CanPreview")]
        public void Preview()
        {
            QuadriTaskDefinition taskDefinition =
               ((QuadriModel) ApplicationBase.DataManager.ActiveModel).TaskTree.TaskIndex.FindTaskDefinition(
                    m_selViewTool.Options.TaskTypeID);

            if (taskDefinition != null)
            {               
                if (taskDefinition.IsDeleted)
                {
                    MessageBox.Show(Resources.TaskDeleted);
                    return;
                }
                
                TaskActions.PerformTask(taskDefinition, TaskPerformerVerb.Open);
            }          
        }

        /// <summary>
        /// TaskTypeID 0 means no view task is selected; the same test guards Preview and
        /// CanConfirm.
        /// </summary>
        public bool CanPreview()
        {
            return m_selViewTool.Options.TaskTypeID != 0;
        }

        /// <summary>
        /// Confirm is disabled while an asynchronous confirm is running, so it cannot be started
        /// twice at once.
        /// </summary>
        protected override bool CanConfirm()
        {
            if (IsAsyncConfirmInAction) return false;

            if (!CanPreview())
                return false;
            else
                return base.CanConfirm();
        }

        /// <summary>
        /// Set at the start of ConfirmAsync and read by CanConfirm.
        /// </summary>
        private bool IsAsyncConfirmInAction { get; set; }

        public override TaskPerformerVerb Verb
        {
            get { return TaskPerformerVerb.EditWithSampleOutput; }
        }

        /// <summary>
        /// Stored on the tool options; the rectangle and polygon handlers replace it with a new
        /// line string.
        /// </summary>
        public Cyvovo.Core.Math.LineString2D SelectedArea
        {
            get { return (Options as PresentAsPdf3DToolOptions).SelectedArea; }
            set
            {
                (Options as PresentAsPdf3DToolOptions).SelectedArea = value;
            }
        }

        /// <summary>
        /// Order matters: the default name must be set before DoCreateOutputFile offers it, PATH
        /// must include libHaru before the export runs, and the upload can only follow a written
        /// file.
        /// </summary>
        [ActionMethod("ConfirmAsync", AllowedToRunMethodName = "CanConfirm")]
        protected override async Task<bool> ConfirmAsync()
        {
            IsAsyncConfirmInAction = true;

            SetSuggestedFilename();                  
            SetEnvironmentPath();

            // Call async version of DoCreateOutputFile
            var options = m_presentOptionsTool.Options.Options;
            if (options != null)
            {
                // Passes the drawn rectangle or polygon to the export options as the boundary.
                options.SetBoundary(SelectedArea);
            }
            
            if (!await DoCreateOutputFile())
            {
                IsAsyncConfirmInAction = false;
                return false;
            }
            else if (m_ExternalDeliveryTool?.Options?.DoExportToConnection == true)
            {
                // Uploads the local PDF together with the extra files registered in
                // DoCreateOutputFileName; on success the remote file name replaces SaveFileName.
                var uploadedFileInfo = await m_ConnectAccessController.UploadFile();
                if (uploadedFileInfo.UploadedSuccessfully)
                {
                    m_presentOptionsTool.Options.Options.SaveFileName = uploadedFileInfo.Filename;
                }
                else // error reported from uploadmethod           
                {
                    IsAsyncConfirmInAction = false;
                    return false;
                }
            }

            // update QTSd            
            Helper.EnsureTaskExecution(true);
            // Only the PDF 3D serializer can store the results; any other serializer ends the
            // confirm with false.
            var taskSerializer = Helper.TaskSerializer as PresentAsPdf3DTaskSerializer;
            if (taskSerializer == null)
                return false;

            taskSerializer.OutputPdf3DFile = m_outputPdf;
            taskSerializer.ViewTaskID = m_selViewTool.Options.TaskTypeID;
            taskSerializer.BackColor = options.BgColor;

            // For a connection the serializer keeps the uploaded name, provider, project and
            // serialized object paths; otherwise it keeps the local path and clears the connection
            // flag.
            if (m_ExternalDeliveryTool?.Options?.DoExportToConnection == true)
            {
                taskSerializer.OutputPdf3DFile = m_presentOptionsTool.Options.Options.SaveFileName;
                taskSerializer.DoExportToConnection = true;
                taskSerializer.ConnectedServiceProvider = m_ExternalDeliveryTool.Options.ConnectedServiceProvider;
                taskSerializer.ConnectedProject = m_ExternalDeliveryTool.Options.ConnectedProject;
                string data = string.Empty;
                ExportSerializeDeserializeToolkit.SerializeConnectedObjects(ref data, m_ExternalDeliveryTool.Options.ConnectedObjects);
                taskSerializer.ConnectedObjectPath = data;
            }
            else
            {
                taskSerializer.OutputPdf3DFile = m_outputPdf;
                taskSerializer.DoExportToConnection = false;
            }

            IsAsyncConfirmInAction = false;
            return true;
        }

        /// <summary>
        /// A selected view task takes precedence over the active window; with neither, an error is
        /// logged and false is returned before any dialog opens.
        /// </summary>
        private async Task<bool> DoCreateOutputFile()
        {
            GraphicalWindow activeWnd = null;
            QuadriTaskDefinition taskDefinition = null;
            bool isTemp = false;
            string drawingRulePath = "";
            PresentationTaskSerializerBase taskSerializer = null;

            if (HasValidTaskSelected())
            {
                GetTaskParameters(out taskDefinition, out taskSerializer, out drawingRulePath, out isTemp);
                m_ExportFrom = ExportFrom.Task;
            }
            else if (HasValidActiveWindow(out activeWnd))
            {
                m_ExportFrom = ExportFrom.ActiveWindow;
            }
            else
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(Properties.Resources.NoSelectionNorWindow);
                return false;
            }

            // The output name is asked for before the render data is built, so cancelling the
            // dialog stops the export early.
            if (!await DoCreateOutputFileName())
                return false;

            switch (m_ExportFrom)
            {
                case ExportFrom.ActiveWindow :
                    // On this path the serializer stays null when the window belongs to no task,
                    // and null is then passed on to the occlusion filter.
                    DoSetParamsFromActiveWindow(activeWnd, out taskSerializer);                  
                    break;

                case ExportFrom.Task:                    
                    // Without sight XML no camera can be set, so the export is aborted with an
                    // error box.
                    DoSetParamsFromSelectedTask(taskSerializer, drawingRulePath);                    
                    if (string.IsNullOrEmpty(m_sightXml))
                    {
                        // m_sightXml empty => warning and abort
                        MessageBox.Show(Novapoint.Core.PresentAs.Pdf3D.UI.Resources.NoCameraError, Novapoint.Core.PresentAs.Pdf3D.UI.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }                    
                    // A temporary drawing rule file is deleted only after
                    // DoSetParamsFromSelectedTask has read it.
                    if (isTemp)
                        File.Delete(drawingRulePath);
                    break;
            }

            return DoCreateFile(taskSerializer);
        }

        /// <summary>
        /// Reuses the window's own render manager and background colour; the sight XML is taken
        /// only from windows implementing IZoom, otherwise m_sightXml keeps its previous value.
        /// </summary>
        private void DoSetParamsFromActiveWindow(GraphicalWindow activeWnd, out PresentationTaskSerializerBase taskSerializer)
        {
            var drawingRuleType = DrawingRuleType.Present3DPdf;
            string drawingRulePath = null;

            taskSerializer = null;
            bool isTemp = false;

            QuadriTaskDefinition taskDefinition = PresentationOpenerBase.FindTaskOfPresentationWindow(activeWnd);
            if (taskDefinition != null)
            {
                taskSerializer = TaskUtils.CreateSerializer(taskDefinition, ref drawingRulePath, isTemp, drawingRuleType);
            }

            m_presentOptionsTool.Options.Options.SetBgColorFromWindow(activeWnd);
            m_RenderManager = activeWnd.RenderManager;

            IZoom zoomable = activeWnd as IZoom;
            if (zoomable == null)
                return;
            // Wraps the window's sight in a complete XML document, which is then logged and stored
            // as m_sightXml.
            StringWriter stringWriter = new StringWriter();
            XmlWriter writer = XmlWriter.Create(stringWriter);
            writer.WriteStartDocument();
            zoomable.WriteSightToXML(writer);
            writer.WriteEndDocument();
            writer.Close();

            m_Log.Debug(stringWriter.ToString());

            m_sightXml = stringWriter.ToString();
        }

        /// <summary>
        /// Runs the task's source selection in memory, takes the background from the
        /// "3D_PRESENTATION" tag and reads the sight XML; when that is empty it returns before
        /// building anything, so the caller can abort.
        /// </summary>
        private void DoSetParamsFromSelectedTask(PresentationTaskSerializerBase taskSerializer, string drawingRulePath)
        {
            QuadriModel model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (model == null)
                return;
            var opt = m_presentOptionsTool.Options.Options;         
            
            QuadriFeatureSet fset = model.RunQueryInMemory(taskSerializer.SourceSelection) as QuadriFeatureSet;
            
            opt.SetBgColorFromTaskTag("3D_PRESENTATION");
            m_sightXml = taskSerializer.SightXmlData;
            if (string.IsNullOrEmpty(m_sightXml))
                return;
            
            // A fresh render manager, so renumbering draw orders here leaves every open window
            // untouched.
            m_RenderManager = new RenderManager();
            DrawingRuleTreeReadArgs drTreeReadArgs = DrawingRuleToolkit.CreateDrawingRuleTreeReadArgs(DrawingRuleType.Present3DPdf);
            // The tree is read with this manager's factory registry, so its nodes are created by
            // this manager's factories.
            drTreeReadArgs.FactoryRegistry = m_RenderManager.RenderFactoryRegistry;

            // The drawing rule comes from XML embedded in the task when the whole rule was saved,
            // otherwise from the file at drawingRulePath.
            if (taskSerializer.SaveWholeDrawingRule)
            {
                m_RenderManager.DrawingRuleTree.ReadFromXMLString(taskSerializer.DrawingRule, drTreeReadArgs);
            }
            else
            {
                m_RenderManager.DrawingRuleTree.ReadFromXML(drawingRulePath, drTreeReadArgs);
            }
            m_RenderManager.BuildDrawing(fset, true);
        }

        private bool HasValidTaskSelected()
        {
            int taskID = m_selViewTool.Options.TaskTypeID;
            return taskID != 0;
        }

        /// <summary>
        /// Only a GraphicalWindow can be exported; other active windows count as no window.
        /// </summary>
        private bool HasValidActiveWindow(out GraphicalWindow presentedWnd)
        {
            UiWindowBase activeWnd = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();

            presentedWnd = activeWnd as GraphicalWindow;
            return presentedWnd != null;
        }

        /// <summary>
        /// Out values are reset first, so an early return leaves null or empty values. Returns true
        /// only when the serializer has a source selection and the drawing rule path is not blank.
        /// </summary>
        private bool GetTaskParameters(out QuadriTaskDefinition taskDefinition, out PresentationTaskSerializerBase taskSerializer, out string drawingRulePath, out bool isTemp)
        {
            taskDefinition = null;
            taskSerializer = null;
            drawingRulePath = "";
            isTemp = false;

            QuadriModel model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (model == null)
                return false;

            taskDefinition = model.TaskTree.TaskIndex.FindTaskDefinition(m_selViewTool.Options.TaskTypeID);
            if (taskDefinition == null)
                return false;

            if (taskDefinition.IsDeleted)
            {
                MessageBox.Show(Properties.Resources.TaskDeleted);
                return false;
            }

            QuadriSelection sourceSelection = null;

            var drawingRuleType = DrawingRuleType.Present3DPdf;            

            // CreateSerializer can fill drawingRulePath through the ref argument.
            taskSerializer = TaskUtils.CreateSerializer(taskDefinition, ref drawingRulePath, isTemp, drawingRuleType);

            if (taskSerializer != null)
            {
                sourceSelection = taskSerializer.SourceSelection;
            }
          
            return (sourceSelection != null && !string.IsNullOrWhiteSpace(drawingRulePath));
        }

        /// <summary>
        /// Two branches: for a connection it builds the access controller, lets the user choose the
        /// remote file and records project, objects and provider, with m_outputPdf set to the local
        /// file to be written before upload. Otherwise a save dialog supplies the path, and
        /// cancelling returns false.
        /// </summary>
        private async Task<bool> DoCreateOutputFileName()
        {
            if (m_ExternalDeliveryTool?.Options?.DoExportToConnection == true)
            {
                var serviceProvider = m_ExternalDeliveryTool.Options.ConnectedServiceProvider;
                var toBeExportedAs = m_presentOptionsTool.Options.Options.SaveFileName;
                var options = ConnectOptionsHelper.SetAccessControllerExportOptions(pdfFilter, m_ExternalDeliveryTool.Options, toBeExportedAs);                

                var service = ApplicationBase.DataManager.GetConnectionServiceClient(serviceProvider);
                if (service == null)
                {
                    ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(ConnectResources.UnableToGetConnection, m_ExternalDeliveryTool.Options.ConnectedServiceProvider);
                    return false;
                }
                m_ConnectAccessController = new ConnectAccessController(service, options);

                // User may have selected file and location
                string filename;
                // The first run asks for file and location; a task that already has a connected
                // file reuses it or lets the user reselect.
                if (!HasConnectedOutputFile())
                {                    
                    filename = await m_ConnectAccessController.SelectFileAndLocation();
                }
                else
                {                    
                    filename = await m_ConnectAccessController.GetOrReselectFileAndLocation();                                        
                }
                   
                // An empty name means no file was chosen, so the export stops.
                if (string.IsNullOrEmpty(filename))
                    return false;

                m_ExternalDeliveryTool.Options.ConnectedProject = m_ConnectAccessController.GetSelectedProjectName();
                m_ExternalDeliveryTool.Options.ConnectedObjects = m_ConnectAccessController.GetObjectPathListFromSecond();
                m_ExternalDeliveryTool.Options.ConnectedServiceProvider = m_ConnectAccessController.GetServiceProvider();
                m_outputPdf = options.OutPutFileName;

                // Registers the companion PRC file for upload, e.g. "road.pdf" gives
                // "road.pdf.prc".
                var additionalFiles = GetAdditionalFileNames(m_outputPdf);
                m_ConnectAccessController.SetAdditionalFiles(additionalFiles);

                m_presentOptionsTool.Options.Options.SaveFileName = filename;
                return true;
            }

            // The dialog is seeded with SaveFileName, which SetSuggestedFilename fills with the
            // task name when it is empty.
            SaveFileDialog saveFileDialog = CreateSaveFileDialog(m_presentOptionsTool.Options.Options.SaveFileName);

            if (saveFileDialog.ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.OK)
            {
                m_outputPdf = saveFileDialog.FileName;
                m_presentOptionsTool.Options.Options.SaveFileName = saveFileDialog.FileName;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// With DefaultExt "pdf", the dialog appends .pdf when the user types a name without an
        /// extension.
        /// </summary>
        private SaveFileDialog CreateSaveFileDialog(string suggestedFilename)
        {
            return new SaveFileDialog
            {
                DefaultExt = "pdf",
                Filter = saveAsPdfFilter,
                Title  = Properties.Resources.SaveAs3dPdf,
                FileName = suggestedFilename,
            };
        }

        /// <summary>
        /// Saves the current draw orders, renumbers them along the rule tree, builds the occlusion
        /// filter and exports. The finally block restores the saved orders even after an exception;
        /// errors are logged, shown in a message box and return false.
        /// </summary>
        private bool DoCreateFile(PresentationTaskSerializerBase taskSerializer)
        {
            try
            {
                m_oldRHOrder.Clear();
                foreach (KeyValuePair<RenderHandlerProxy, DrawingObjects> drawingEntry in m_RenderManager.DrawingList)
                {
                    m_oldRHOrder.Add(drawingEntry.Key.DrawOrder);
                }

                // Draw orders start at 0 and grow along the depth-first traversal of the rule
                // tree.
                int zSortKey = 0;

                IRuleNode rootNode = m_RenderManager.DrawingRuleTree.Root;
                List<DataForNodeBase> dataObjects = new List<DataForNodeBase>();
                RecursiveCreateDataForRuleNode(rootNode, dataObjects, ref zSortKey);

                var occlusionRenderFilter = OcclusionRenderFilter.CreateOcclusionRenderFilter(taskSerializer, null);

                ExportTo3DPdf(m_outputPdf, m_RenderManager, m_sightXml, occlusionRenderFilter);
                return true;
            }
            catch (Exception e)
            {
                m_Log.ErrorFormat("Error in PDF export {0}", e.Message);
                MessageBox.Show(e.Message);
                return false;
            }
            finally
            {
                {
                    // Restores each entry's order by its position in m_oldRHOrder.
                    int i = 0;
                    foreach (KeyValuePair<RenderHandlerProxy, DrawingObjects> drawingEntry in m_RenderManager.DrawingList)
                    {
                        drawingEntry.Key.DrawOrder = m_oldRHOrder[i++];
                    }
                }
            }
        }

        /// <summary>
        /// Appends "&lt;startup folder&gt;\3rdParty\libHaru" to this process's PATH when no entry
        /// containing "libHaru" exists, so repeated confirms add it only once; processes started
        /// afterwards inherit the changed PATH.
        /// </summary>
        private void SetEnvironmentPath()
        {
            string envPath = Environment.GetEnvironmentVariable("PATH");
            if (!envPath.Contains("libHaru"))
            {
                Environment.SetEnvironmentVariable("PATH", envPath + ";" + System.Windows.Forms.Application.StartupPath + @"\3rdParty\libHaru");
            }
        }

        /// <summary>
        /// Creates the sub tools, hooks the rectangle and polygon finish events that set
        /// SelectedArea, and registers all five tools with the base class.
        /// </summary>
        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            m_selViewTool = new SelectViewOptionsTool();
            m_presentOptionsTool = new PresentAsPdf3DOptionsTool();
            m_drawRectangularWithDirectionTool = new DrawRectangleWithDirectionTool();
            m_drawRectangularWithDirectionTool.RectangleWithDirectionFinished +=
                DrawRectangleWithDirectionTool_RectangleFinished;
            m_PolygonTool = new DrawPolygonTool("SelectByPolygon");

            m_PolygonTool.PolygonFinished += DrawPolygonTool_Finished;

            m_ExternalDeliveryTool = new ExternalDeliveryTool();
                        
            subTools.Add(m_selViewTool);
            subTools.Add(m_presentOptionsTool);
            subTools.Add(m_drawRectangularWithDirectionTool);
            subTools.Add(m_PolygonTool);
            subTools.Add(m_ExternalDeliveryTool);            
        }

        /// <summary>
        /// Must match the PresentAsPdf3DTaskSerializer casts in ConfirmAsync and InitializeOptions.
        /// </summary>
        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new PresentAsPdf3DTaskSerializer();
        }

        /// <summary>
        /// Restores the saved view task, output path, selected area and file name from a stored
        /// task, then the connection provider, project, object paths and export flag.
        /// </summary>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            var pdf3dTaskSerializer = taskSerializer as PresentAsPdf3DTaskSerializer;
            m_selViewTool.Options.TaskTypeID = pdf3dTaskSerializer.ViewTaskID;
            m_outputPdf = pdf3dTaskSerializer.OutputPdf3DFile;

            SelectedArea = pdf3dTaskSerializer.SelectedArea;

            m_presentOptionsTool.Options.Options.SaveFileName = pdf3dTaskSerializer.OutputPdf3DFile;

            if (m_ExternalDeliveryTool?.Options?.DoExportToConnection != null)
            {
                m_ExternalDeliveryTool.Options.ConnectedServiceProvider = pdf3dTaskSerializer.ConnectedServiceProvider;
                m_ExternalDeliveryTool.Options.ConnectedProject = pdf3dTaskSerializer.ConnectedProject;
                List<string> connectedObjectPath = new List<string>();
                ExportSerializeDeserializeToolkit.DeserializeConnectedObjects(pdf3dTaskSerializer.ConnectedObjectPath, ref connectedObjectPath);
                m_ExternalDeliveryTool.Options.ConnectedObjects = connectedObjectPath;
                m_ExternalDeliveryTool.Options.DoExportToConnection = pdf3dTaskSerializer.DoExportToConnection;
            }
        }

        /// <summary>
        /// Calls the base behaviour first, then makes sure a current model exists.
        /// </summary>
        protected override void Enter()
        {
            base.Enter();
            Helper.EnsureCurrentModel();
        }

        /// <summary>
        /// Replaces the selected area with a new line string holding the rectangle's points in
        /// their given order.
        /// </summary>
        private void DrawRectangleWithDirectionTool_RectangleFinished(object sender,
            DrawRectangleWithDirectionTool.RectangleWithDirectionEventArgs e)
        {
            SelectedArea = new Cyvovo.Core.Math.LineString2D();
            for(var i = 0; i < e.Result.RectangleWithDirection.Count; i++)
            {
                SelectedArea.Add(e.Result.RectangleWithDirection[i]);
            }
        }

        /// <summary>
        /// Copies only the X and Y of each polygon vertex into a new selected area.
        /// </summary>
        private void DrawPolygonTool_Finished(object sender, DrawPolygonTool.PolygonEventArgs e)
        {
            SelectedArea = new Cyvovo.Core.Math.LineString2D();
            for (var i = 0; i < e.Result.Polygon.Count; i++)
            {
                var point2d = new Cyvovo.Core.Math.Point2D(e.Result.Polygon[i].X, e.Result.Polygon[i].Y);
                SelectedArea.Add(point2d);
            }
        }

        private double ReadDoubleFromXML(XmlNode xml, string nodeName)
        {
            if (xml[nodeName] == null)
                return 0.0;

            double val = 0.0;
            Double.TryParse(xml[nodeName].InnerText, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out val);
            return val;
        }

        /// <summary>
        /// An empty save name is filled with the task name; a name the user already gave is kept.
        /// </summary>
        private void SetSuggestedFilename()
        {
            if (string.IsNullOrEmpty(m_presentOptionsTool.Options.Options.SaveFileName))
            {
                m_presentOptionsTool.Options.Options.SaveFileName = Helper.TaskName;
            }
        }

        /// <summary>
        /// True only when connection export is enabled, a project is set and a save file name
        /// exists, meaning the task already points to a connected file.
        /// </summary>
        public bool HasConnectedOutputFile()
        {
            if (!m_ExternalDeliveryTool.Options.DoExportToConnection)
            {
                return false;
            }

            if (string.IsNullOrEmpty(m_ExternalDeliveryTool.Options.ConnectedProject))
            {
                return false;
            }

            string filename = m_presentOptionsTool?.Options?.Options?.SaveFileName;
            if (!string.IsNullOrEmpty(filename))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The PRC companion file is named by appending ".prc" to the PDF name.
        /// </summary>
        private List<string> GetAdditionalFileNames(string originalFilename)
        {            
            return new List<string>() { originalFilename + ".prc" };
        }

    }
}
