using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.IO.ConnectionService;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Core.PresentAs.Dgn;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.TcConnect.TcService;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Beldalio.Core.PresentAs;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// Performes the tasks of the Present As DGN task
    /// </summary>
    /// <remarks>Since DGN is a static document type there is not verb <i>preview</i> for the this performer.</remarks>
    internal class PresentAsDgnTaskPerformer : ITaskPerformer
    {
        private static readonly string DgnFilter = "(DGN |*.dgn)";
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private string m_OutputDgnFile = "";

        private PresentAsDgnTaskSerializer m_TaskSerializer;
        private ExternalDeliveryToolOptions m_ExternalDeliveryOptions;
        private QuadriTaskDefinition m_TaskDefinition;
        private int m_ViewTaskID;
        private string m_SaveFileName = "";
        private QuadriModel m_Model;
        private PresentAsDgnToolOptions m_presentToolOptions;
        private ConnectAccessController m_ConnectAccessController;

        /// <summary>
        /// Initializes an instance of the <see cref="PresentAsDgnTaskPerformer"/> class with
        /// the specified <see cref="PresentAsDgnTaskSerializer"/> instance
        /// </summary>
        public PresentAsDgnTaskPerformer(PresentAsDgnTaskSerializer taskSerializer)
        {
            if (taskSerializer == null)
            {
                throw new ArgumentNullException("taskSerializer");
            }
            m_TaskSerializer = taskSerializer;
        }

        /// <summary>
        /// Schedules a Performer job to perform the task defined by the supplied task definition.
        /// </summary>
        /// <param name="taskDefinition">Definition of task to perform</param>
        public void PerformTask(QuadriTaskDefinition taskDefinition)
        {
            IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Info(Properties.Resources.RunTaskAsBatch);

            // The definition is stored before the null check, so a null call also clears the task
            // from the previous run.
            m_TaskDefinition = taskDefinition;

            if (taskDefinition == null)
            {
                return;
            }

            // The serializer has to be initialized from the task definition before
            // InitializeOptions, because every option is read back from the serializer.
            m_TaskSerializer.InitializeNormal(taskDefinition);
            InitializeOptions();
            // The file is written before any upload is tried. When it fails, nothing is uploaded
            // and the last execution time is left unchanged.
            if (!DoCreateOutputFile())
            {
                log.Error(Properties.Resources.UnableToGenerateFileBatchRunNotComplete);
                return;
            }

            ObjectModel objModel = m_Model;
            try
            {
                // BeginUpdate and EndUpdate bracket the upload and the execution time stamp, so
                // the model sees them as one update. The finally block closes the update even when
                // the upload throws.
                objModel.BeginUpdate();
                if (m_ExternalDeliveryOptions != null && m_ExternalDeliveryOptions.DoExportToConnection)
                {
                    // Blocks the calling thread until the upload finishes; a null result would
                    // throw here. The serializer's output name is replaced only when the upload
                    // reports success, so a failed upload keeps the local file name.
                    IUploadedFileInfo uploadedFileInfo = Task.Run(m_ConnectAccessController.UploadFileAsBatch).Result;
                    if (uploadedFileInfo.UploadedSuccessfully)
                    {
                        m_TaskSerializer.OutputDgnFile = uploadedFileInfo.Filename;
                    }
                }
                // Update last execution data
                m_TaskDefinition.LastExecution.Time = DateTime.Now;
            }
            finally
            {
                objModel.EndUpdate();
            }
            log.Info(Properties.Resources.RunTaskAsBatchCompleted);
        }
        #region helpers

        private void InitializeOptions()
        {
            m_ViewTaskID = 0;
            m_OutputDgnFile = "";

            m_Model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            InitializeOptionsFromSerializer();
        }

        public bool CanPerformTask(QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null)
            {
                return false;
            }

            // Task folders can not be executed
            if (taskDefinition?.ParentFolder is QuadriCompositeTaskDefinition myfolder)
            {
                if (myfolder.TaskTypeTag == Tag && myfolder.ReadOnly)
                {
                    return false;
                }
            }
            // Executable tasks must be of read-write type
            if (taskDefinition.ReadOnly == false && taskDefinition.LastExecution != null)
            {
                if (taskDefinition?.TaskTypeTag == Tag)
                {
                    // The task needs either a chosen source view task (non-zero id) or a valid
                    // active window. Without one of them, DoCreateOutputFile would have nothing to
                    // render.
                    return ((m_ViewTaskID != 0) || TaskPerformerHelper.HasValidActiveWindow());
                }
            }

            return false;
        }

        public bool Prepare(TaskPerformerPrepareMode mode, QuadriTaskDefinition taskDefinition)
        {
            return false;
        }

        /// <summary>
        /// Initializes the options form the tasks last execution values
        /// </summary>
        private void InitializeOptionsFromSerializer()
        {
            m_OutputDgnFile = m_TaskSerializer.OutputDgnFile;
            m_ViewTaskID = m_TaskSerializer.ViewTaskID;

            // Present as dgn
            m_presentToolOptions = new PresentAsDgnToolOptions();
            m_presentToolOptions.Options.SaveFileName = m_TaskSerializer.OutputDgnFile;

            m_SaveFileName = m_TaskSerializer.OutputDgnFile;
            m_OutputDgnFile = m_TaskSerializer.OutputDgnFile;
            m_ExternalDeliveryOptions = new ExternalDeliveryToolOptions
            {
                DoExportToConnection = m_TaskSerializer.DoExportToConnection
            };

            if (m_ExternalDeliveryOptions.DoExportToConnection)
            {
                m_ExternalDeliveryOptions.ConnectedServiceProvider = m_TaskSerializer.ConnectedServiceProvider;
                m_ExternalDeliveryOptions.ConnectedProject = m_TaskSerializer.ConnectedProject;
                m_ExternalDeliveryOptions.ConnectedRepositoryId = m_TaskSerializer.ConnectedRepositoryId;

                List<string> connectedObjectIdList = new List<string>();
                ExportSerializeDeserializeToolkit.DeserializeConnectedObjects(m_TaskSerializer.ConnectedObjectPath, ref connectedObjectIdList);
                m_ExternalDeliveryOptions.ConnectedObjects = connectedObjectIdList;

                List<string> selectionIdPathList = new List<string>();
                ExportSerializeDeserializeToolkit.DeserializeSelectedObjectIdList(m_TaskSerializer.ConnectedObjectIdPath, ref selectionIdPathList);
                m_ExternalDeliveryOptions.ConnectedSelectionIdPathList = selectionIdPathList;

                var connectionFilter = DgnFilter;
                // The controller is created only when connection export is enabled. PerformTask
                // relies on that and reads it only under the same flag.
                m_ConnectAccessController = ExternalConnectionHelper.GetConnectAccessController(connectionFilter, m_ExternalDeliveryOptions, m_SaveFileName);

                // With connection export on, the output path comes from the connect access
                // controller instead of the serializer. The local name read earlier is overwritten
                // here.
                m_OutputDgnFile = m_ConnectAccessController.GetSelectedFullPathOutputFileFromOptions();
                m_ExternalDeliveryOptions.DoExportToConnection = m_TaskSerializer.DoExportToConnection;
            }
        }

        /// <summary>
        /// Creates the dgn file from the specofied view or window and wiith the current options
        /// </summary>
        /// <returns>True if succesful</returns>
        private bool DoCreateOutputFile()
        {
            bool res = false;
            QuadriTaskDefinition  taskDefinition = null;
            PresentationTaskSerializerBase taskSerializer = null;
            bool deleteDrawingRule = false;
            string drawingRulePath = "";

            ExportFrom from;
            // A non-zero view task id means a saved presentation task is the source. Zero means
            // the active window is the source, and an error is logged when there is none.
            if (m_ViewTaskID != 0)
            {
                // View task ID is given
                TaskPerformerHelper.GetTaskParameters(m_ViewTaskID, out taskDefinition, out taskSerializer, out drawingRulePath, out deleteDrawingRule);
                from = ExportFrom.Task;
            }
            else
            {
                // View from active window
                if (TaskPerformerHelper.HasValidActiveWindow())
                {
                    from = ExportFrom.ActiveWindow;
                }
                else
                {
                    IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    log.Error(Properties.Resources.NoSelectionNorWindow);
                    return false;
                }

            }
            // Check if valid output file
            if (string.IsNullOrEmpty(m_OutputDgnFile))
            {
                return false;
            }
            switch (from)
            {
                case ExportFrom.ActiveWindow:
                    res = DoCreateFileFromActiveWindow();
                    break;
                case ExportFrom.Task:
                    // The task being performed is passed here, not the view task definition that
                    // GetTaskParameters returned, while the serializer and drawing rule path come
                    // from the view task.
                    res = DoCreateFileFromSelectedTask(m_TaskDefinition, taskSerializer, drawingRulePath);
                    // The drawing rule file is deleted only on this path and only after rendering.
                    // An exception during rendering leaves the temporary file in place.
                    if (deleteDrawingRule)
                    {
                        System.IO.File.Delete(drawingRulePath);
                    }

                    break;

            }
            return res;
        }

        private bool DoCreateFileFromActiveWindow()
        {
            GraphicalWindow graphicalWindow = TaskPerformerHelper.GetActiveWindow();
            bool res = false;
            if (graphicalWindow != null)
            {
                // The null-conditional does not protect the next line: a null options object would
                // still throw at SetBgColorFromWindow.
                PresentAsDgnOptions options = m_presentToolOptions?.Options;
                options.SetBgColorFromWindow(graphicalWindow);
                DgnRenderTarget rt = new DgnRenderTarget();

                QuadriModel model = null;
                // The model is taken from the first window data item that has one. When no item
                // has a model, the active model is used instead.
                foreach (var item in graphicalWindow.Data)
                {
                    model = item.Display?.ObjectSet?.Model as QuadriModel;
                    if (model != null)
                    {
                        break;
                    }
                }
                if (model == null)
                {
                    model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
                }

                res = rt.Initialize(m_OutputDgnFile, options.BgColor, options.UseGemetryTypeAsSurfix, options.Is3dWindow, model, graphicalWindow.RenderManager);
                
                // Render and Close run only when Initialize succeeded, so a failed initialization
                // never writes to the target.
                if (res)
                {
                    graphicalWindow.RenderManager.Render(rt);
                    rt.Close();
                }
            }
            return res;
        }

        private bool DoCreateFileFromSelectedTask(QuadriTaskDefinition taskDefinition, PresentationTaskSerializerBase taskSerializer, string drawingRulePath)
        {
            bool res = false;
            if (taskDefinition == null)
            {
                return false;
            }
            // A deleted task is reported with a message box even during a batch run, and the
            // method then returns false.
            if (taskDefinition.IsDeleted)
            {
                MessageBox.Show(Properties.Resources.TaskDeleted);
                return res;
            }
            PresentAsDgnOptions options = m_presentToolOptions.Options;
            options.SetBgColorFromTaskTag(taskDefinition.TaskTypeTag);

            var selection = taskSerializer.SourceSelection;
            QuadriModel model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            // The task's saved selection is queried against the active model in memory. That
            // result set is what the rendering is built from.
            var esultSet = model.RunQueryInMemory(selection) as QuadriFeatureSet;

            // Create and build graphic cache eg rendermanager
            var renderManager = new RenderManager();
            // The drawing rule tree is always read with the Plan rule type, even when the source
            // is a 3D presentation task.
            var args = DrawingRuleToolkit.CreateDrawingRuleTreeReadArgs(DrawingRuleType.Plan);
            args.FactoryRegistry = renderManager.RenderFactoryRegistry;
            // The tree has to be read before BuildDrawing, because building the drawing uses these
            // rules.
            renderManager.DrawingRuleTree.ReadFromXML(drawingRulePath, args);
            renderManager.BuildDrawing(esultSet, true);

            // Create render target
            var rt = new DgnRenderTarget();
            // With the options (representation, color, convert to dgn...) initialize it
            res = rt.Initialize(m_OutputDgnFile, options.BgColor, options.UseGemetryTypeAsSurfix, options.Is3dWindow, model, renderManager);
            if (res) // Everythig seems ok continue to create model by rendering it
            {
                renderManager.Render(rt);
                rt.Close();
            }
            return res;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the current task being performed (if any).
        /// </summary>
        /// <value></value>
        public QuadriTaskDefinition TaskBeingPerformed => null;

        /// <summary>
        /// Gets the verb corresponding to what the performer does.
        /// </summary>
        /// <value></value>
        public TaskPerformerVerb Verb => TaskPerformerVerb.Export;

        /// <summary>
        /// Gets the Quadri task type definition object for
        /// the tasks handled by the task performer.
        /// </summary>
        /// <value></value>
        public TaskTypeDefinition Definition => ((TaskSerializerBase)m_TaskSerializer).Definition;

        /// <summary>
        /// Gets the task tag.
        /// </summary>
        /// <value></value>
        public string Tag => ((TaskSerializerBase)m_TaskSerializer).Tag;
        #endregion
    }

    #region Helper classes
    /// <summary>
    /// Extends the <see cref="ToolOptions"/> class with new presperites
    /// </summary>
    public class PresentAsDgnToolOptions : ToolOptions
    {
        /// <summary>
        /// Initializes an instance of the presentAsDgnToolOptions class
        /// </summary>
        public PresentAsDgnToolOptions()
        {
            Options = new PresentAsDgnOptions();
        }

        /// <summary>
        /// Resets the options object to its default property values
        /// </summary>
        public override void Reset()
        {
            Options?.Reset();
        }

        /// <summary>
        /// Gets the Dgn presentation options 
        /// </summary>
        public PresentAsDgnOptions Options
        {
            get;
        }
    }

    /// <summary>
    /// This class encapsulates a piece of Novapoint user behaviour 
    /// used to solely to select plan view task when presenting as dgn
    /// </summary>
    public class SelectViewOptionsTool : Tool
    {
        /// <summary>
        /// Initalize instance of the viewerTool class
        /// </summary>
        public SelectViewOptionsTool()
            : base(true, new SelectViewOptions())
        {
        }

        /// <summary>
        /// Gets the current toolOptions object as a SelectViewOptions Tool options object
        /// </summary>
        public SelectViewOptions Options => base.Options as SelectViewOptions;
    }

    /// <summary>
    /// Options holding the task used as view source when presenting as dgn
    /// </summary>
    public class SelectViewOptions : ToolOptions
    {
        private int m_taskTypeId;

        /// <summary>
        /// Resets the selected task id
        /// </summary>
        public override void Reset()
        {
            m_taskTypeId = 0;
        }

        /// <summary>
        /// Get or set the Id of task that will be used to create the dgn file
        /// </summary>
        public int TaskTypeId
        {
            get => m_taskTypeId;
            set
            {
                // Change notification fires only on a real change, so setting the same id again
                // does not trigger UpdateUI.
                if (value != m_taskTypeId)
                {
                    m_taskTypeId = value;
                    NotifyChange();
                }
            }
        }
    }

    /// <summary>
    /// Provides a dropdownlist with available tasks on Ribbon.
    /// This list will be the provider of the plan view task when presenting as Dgn
    /// </summary>
    public class SelectViewTaskRibbon : RibbonToolOptionsControl
    {
        private static ILog m_Log = LogManager.GetLogger(typeof(SelectViewTaskRibbon));

        internal class UiRibbonGalleryButtonEx : UiRibbonGalleryButton
        {
            public UiRibbonGalleryButtonEx(string name, int taskTypeId) :
                base(name, string.Empty)
            {
                TaskTypeID = taskTypeId;
            }

            public int TaskTypeID;
        }

        bool m_isUpdating;

        UiRibbonComboBox m_cbPlanViewTask;
        UiRibbonChunkItem m_activeView;
        UiRibbonChunkItem m_deletedTask;
        EventHandler<FormChangedEventArgs> m_handleActiveViewEvent;

        /// <summary>
        /// Initializes an instance of the SelectViewTaskRibbon class
        /// </summary>
        public SelectViewTaskRibbon()
        {
            // The flag stays set during construction, so combo box events raised while building
            // the controls are ignored.
            m_isUpdating = true;
            RibbonChunkItem = new UiRibbonChunk("Select View");

            UiStripLayout contextualCombos = new UiStripLayout();
            contextualCombos.LayoutDirection = UiLayoutDirection.Vertical;
            contextualCombos.ItemJustification = UiItemJustification.Right;
            contextualCombos.ItemSpacing = 6;

            RibbonChunkItem.RibbonChunkItems.Add(contextualCombos);

            m_cbPlanViewTask = new UiRibbonComboBox("m_cbPlanViewTask");
            m_cbPlanViewTask.DropDownSize = new System.Drawing.Size(300, 400);
            m_cbPlanViewTask.DisplaySize = new System.Drawing.Size(300, 20);
            contextualCombos.RibbonChunkItems.Add(m_cbPlanViewTask);
            //add event handler here
            m_cbPlanViewTask.SelectedItemChanged += OnSelectViewChanged;
            m_cbPlanViewTask.BeforeDropDown += OnBeforeDropDown;

            m_activeView = CreateComboBoxItem("Active View", 0);
            // The id -1 is only a placeholder. UpdateUI overwrites it with the id of the missing
            // task before this item is shown.
            m_deletedTask = CreateComboBoxItem("Task is deleted", -1);

            m_handleActiveViewEvent = OnActiveViewChanged;

            m_isUpdating = false;
        }

        /// <summary>
        /// Gets the type of the options handled by this control
        /// </summary>
        public override Type ToolOptionsType => typeof(SelectViewOptions);

        /// <summary>
        /// Gets the object that specifies options configuration and state for the ViewerTool
        /// </summary>
        public SelectViewOptions Options => (SelectViewOptions)base.Options;


        /// <summary>
        /// Fills the task list when the tool is activated
        /// </summary>
        public override void OnToolActivated()
        {
            base.OnToolActivated();
            //Hook up to catch any changes to the active view
            ApplicationBase.Instance.UI.WindowManager.ActiveWindowChanged += m_handleActiveViewEvent;

            m_cbPlanViewTask.RibbonChunkItems.Clear();

            GraphicalWindow gw = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as GraphicalWindow;
            if (gw != null)
            {
                m_cbPlanViewTask.RibbonChunkItems.Add(m_activeView);
            }

            QuadriModel model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            InitTaskList(model.TaskRoot, false, string.Empty, true);

            UpdateUI();
        }

        /// <summary>
        /// Stops listening to active view changes when the tool is deactivated
        /// </summary>
        public override void OnToolDeactivated()
        {
            base.OnToolDeactivated();
            ApplicationBase.Instance.UI.WindowManager.ActiveWindowChanged -= m_handleActiveViewEvent;
        }

        #region Private methods

        /// <summary>
        /// Reinitialize UI based on SelectViewOptions
        /// </summary>
        protected void UpdateUI()
        {
            // This guard stops re-entry from Options_Changed and from the selection handler while
            // the combo box is being filled.
            if (m_isUpdating)
            {
                return;
            }
            try
            {
                m_isUpdating = true;
                int taskTypeId = Options.TaskTypeId;
                m_cbPlanViewTask.SelectedItem = null;

                foreach (UiRibbonChunkItem item in m_cbPlanViewTask.RibbonChunkItems)
                {
                    // Every combo box item is expected to be a UiRibbonGalleryButtonEx; any other
                    // item type makes this cast yield null and throw.
                    if (taskTypeId == (item as UiRibbonGalleryButtonEx).TaskTypeID)
                    {
                        m_cbPlanViewTask.SelectedItem = item;
                        break;
                    }
                }

                // No selection => add deleted item if needed
                if (m_cbPlanViewTask.SelectedItem == null)
                {
                    // A non-zero id that matches no listed task is shown as the deleted-task item,
                    // which takes that id. An id of 0 with no active view item leaves nothing
                    // selected.
                    if (taskTypeId != 0)
                    {
                        m_cbPlanViewTask.RibbonChunkItems.Add(m_deletedTask);
                        (m_deletedTask as UiRibbonGalleryButtonEx).TaskTypeID = taskTypeId;
                        m_cbPlanViewTask.SelectedItem = m_deletedTask;
                    }
                }
                // The flag is reset only on success. After an exception it stays set, and from
                // then on UpdateUI and OnSelectViewChanged do nothing.
                m_isUpdating = false;
            }
            catch (Exception e)
            {
                m_Log.Error("Exception in UpdateUI", e);
            }
        }
        #endregion

        #region ToolOptions event override.
        /// <summary>
        /// Updates the UI when new options are set
        /// </summary>
        /// <param name="options"></param>
        protected override void OnOptionsSet(ToolOptions options)
        {
            base.OnOptionsSet(options);
            UpdateUI();
        }

        /// <summary>
        /// Updates the UI when the options change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
            UpdateUI();
        }
        #endregion

        #region UI events
        private void OnSelectViewChanged(object sender, EventArgs e)
        {
            if (m_isUpdating)
            {
                return;
            }

            if (m_cbPlanViewTask.SelectedItem != null)
            {
                // This true when "Task is deleted" is selected,
                // which can only happen when SelectViewTask.Options.TaskTypeId is this specific id.
                if (m_cbPlanViewTask.SelectedItem != m_deletedTask)
                {
                    UiRibbonGalleryButtonEx btn = m_cbPlanViewTask.SelectedItem as UiRibbonGalleryButtonEx;
                    Options.TaskTypeId = btn.TaskTypeID;
                    bool remove = (m_cbPlanViewTask.RibbonChunkItems.Contains(m_deletedTask));
                    if (remove)
                    {
                        m_cbPlanViewTask.RibbonChunkItems.Remove(m_deletedTask);
                    }
                }
            }
            else
            {
                // Clearing the selection falls back to id 0, which means the active window is the
                // source.
                Options.TaskTypeId = 0;
            }
        }

        private void OnBeforeDropDown(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Adds or removes the active view item when the active window changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnActiveViewChanged(object sender, FormChangedEventArgs e)
        {
            bool has2dOr3d = false;
            if (e.Form != null && e.ChangeType == FormChangeType.Activate)
            {
                string myname = e.Form.GetType().Name;

                // A 2D or 3D window is recognised only by "2D" or "3D" in the form's type name.
                // Any other activation, or a null form, counts as no graphical view.
                has2dOr3d = (myname.IndexOf("2D") >= 0) || (myname.IndexOf("3D") >= 0);
            }

            int myindex = -1;
            for (int i = 0; i < m_cbPlanViewTask.RibbonChunkItems.Count; i++)
            {
                if (m_cbPlanViewTask.RibbonChunkItems[i] == m_activeView)
                {
                    myindex = i;
                    break;
                }
            }

            if (has2dOr3d)
            {
                if (myindex < 0)
                {
                    // The active view item always goes first in the list. It becomes the selection
                    // only when nothing else is selected.
                    m_cbPlanViewTask.RibbonChunkItems.Insert(0, m_activeView);
                    {
                        if (m_cbPlanViewTask.SelectedItem == null)
                        {
                            m_cbPlanViewTask.SelectedItem = m_activeView;
                        }
                    }
                }
            }
            else
            {
                if (myindex >= 0)
                {
                    m_cbPlanViewTask.RibbonChunkItems.RemoveAt(myindex);
                    {
                        if (m_activeView == m_cbPlanViewTask.SelectedItem)
                        {
                            // When the active view item is removed while it is selected, the
                            // selection is cleared. That raises the selection change and sets the
                            // id to 0.
                            m_cbPlanViewTask.SelectedItem = null;
                        }
                    }
                }
            }
        }

        #region Tree construction

        protected string FormatTaskName(string taskName, string parrentName)
        {
            if (string.IsNullOrEmpty(parrentName))
            {
                return taskName;
            }

            return string.Format("{0}/{1}", parrentName, taskName);
        }

        protected bool IsSupportedTask(QuadriTaskDefinition def)
        {
            return def != null && ("PLAN_PRESENTATION" == def.TaskTypeTag || "3D_PRESENTATION" == def.TaskTypeTag);
        }

        protected void InitTaskList(ITaskFolder taskFolder, bool onlyReserved, string parentTask, bool isRoot)
        {
            // For example, task "A" under parent "Root" gives "Root/A". An empty parent leaves the
            // name unchanged.
            string thisTaskName = FormatTaskName(taskFolder.Name, parentTask);

            QuadriTaskDefinition taskDef = taskFolder as QuadriTaskDefinition;
            if (IsSupportedTask(taskDef))
            {
                m_cbPlanViewTask.RibbonChunkItems.Add(CreateComboBoxItem(thisTaskName, taskDef.TaskTypeID));
            }
            foreach (ITaskType taskType in taskFolder.SubTaskTypes)
            {
                ITaskFolder tdef = taskType as ITaskFolder;
                if (tdef != null)
                {
                    // Children of the root get no parent prefix, so names start below the root
                    // folder.
                    InitTaskList(tdef, onlyReserved, isRoot ? string.Empty : thisTaskName, false);
                }
                else
                {
                    QuadriTaskDefinition td = taskType as QuadriTaskDefinition;
                    if (IsSupportedTask(td)) // Only plan presentation
                    {
                        // Read-only tasks are skipped only when onlyReserved is true.
                        if (!taskType.ReadOnly || !onlyReserved)
                        {
                            string path = taskType.Path;
                            m_cbPlanViewTask.RibbonChunkItems.Add(CreateComboBoxItem(path, td.TaskTypeID)); // Must give path to identify the item
                        }
                    }
                }
            }
        }


        protected UiRibbonChunkItem CreateComboBoxItem(string name, int id)
        {
            int k = 0;
            // This keeps only the text from the second-to-last '/' onward. For example, "a/b/c/d"
            // becomes ".../c/d". The first character is never checked, and names with fewer than
            // two slashes are left unchanged.
            for (int i = name.Length - 1; i > 0; i--)
            {
                if (name[i] == '/')
                {
                    k += 1;
                }
                if (k == 2)
                {
                    name = "..." + name.Substring(i);

                    break;
                }
            }
            UiRibbonGalleryButtonEx item = new UiRibbonGalleryButtonEx(name, id);
            item.Stretch = true;
            return item;
        }
        #endregion
    }

    /// <summary>
    /// Contains utility funcitons assosiated with tasks
    /// </summary>
    public class TaskUtils
    {
        /// <summary>
        /// creates the specific serializer using task definition as input
        /// </summary>
        /// <param name="taskDefinition">The task defintion from which to create the serializer</param>
        /// <param name="drawingRuleItem">Input as the drawingRuleItem in any scope and will always 
        /// output a drawing rule item in its original or default scope</param>
        /// <param name="drawingRule">String representation of the drawing rule. Original drawing rule if defined in the
        /// seriazer, otherwise null</param>
        /// <returns></returns>
        public static PresentationTaskSerializerBase CreateSerializer(QuadriTaskDefinition taskDefinition, ref DrawingRuleItem drawingRuleItem, out string drawingRule)
        {
            drawingRule = null;
            DrawingRuleType dtype;
            PresentationTaskSerializerBase taskSerializer = null;
            // Only plan and 3D presentation tasks are supported. Any other tag returns null and
            // leaves drawingRuleItem unchanged.
            if (taskDefinition.TaskTypeTag == "PLAN_PRESENTATION")
            {
                taskSerializer = new PlanPresentationTaskSerializer();
                dtype = DrawingRuleType.Plan;
            }
            else if (taskDefinition.TaskTypeTag == "3D_PRESENTATION")
            {
                taskSerializer = new VRPresentationTaskSerializer();
                dtype = DrawingRuleType.Config3D;
            }
            else
            {
                return null;
            }
            if (taskSerializer != null)
            {
                // Settings from the last execution take precedence. The definition is used only
                // when no execution data exists.
                if (taskDefinition.LastExecution != null)
                {
                    taskSerializer.Initialize(taskDefinition.LastExecution);
                }
                else
                {
                    taskSerializer.Initialize(taskDefinition);
                }

                if (taskSerializer.SaveWholeDrawingRule)
                {
                    drawingRule = taskSerializer.DrawingRule;
                }
                // The drawing rule is looked up by relative name in the project rule folders. As
                // the lookup's name says, it falls back to the first rule of this type.
                drawingRuleItem = NovapointConfiguration.FindOrFirstDrawingRule(dtype, taskSerializer.DrawingRuleRelativeName, ProjectRuleTaskHelper.GetProjectRuleFolders(taskDefinition.Model));
            }
            return taskSerializer;
        }

        /// <summary>
        /// Creates the serializer of a plan or 3D presentation task and its drawing rule file, as the overload
        /// below (the rule type follows the task's tag).
        /// </summary>
        public static PresentationTaskSerializerBase CreateSerializer(QuadriTaskDefinition taskDefinition, ref string drawingRuleFileName, ref bool isTemporary)
        {
            return CreateSerializer(taskDefinition, out drawingRuleFileName, out isTemporary, DrawingRuleType.Plan);
        }

        /// <summary>
        /// creates the specific serializer using task definition as input
        /// If the task performer use a file format for the drawing rule according to the task performer Verb.
        /// this function will make sure the drawing rule file will show up according to task performer Verb.
        /// If the drawing rule is stored in the serializer and not a file,
        /// it will store the rule in a temporary file and the boolean flag isTemporary indicate so.   
        /// </summary>
        /// <param name="taskDefinition">The task defintion from which to create the serializer</param>
        /// <param name="drawingRuleFileName">Fileneme of the drawing rule</param>
        /// <param name="isTemporary">Indicates if its a temporary drawing rule created when the original is 
        /// stored in the serializer</param>
        /// <param name="dtype">The drawing rule item scope</param>
        /// <returns></returns>
        public static PresentationTaskSerializerBase CreateSerializer(QuadriTaskDefinition taskDefinition, out string drawingRuleFileName, out bool isTemporary, DrawingRuleType dtype)
        {
            drawingRuleFileName = null;
            isTemporary = false;
            PresentationTaskSerializerBase taskSerializer = null;
            if (taskDefinition.TaskTypeTag == "PLAN_PRESENTATION")
            {
                taskSerializer = new PlanPresentationTaskSerializer();
                // The dtype argument is overwritten for supported tags, so the value passed in is
                // never used.
                dtype = DrawingRuleType.Plan;
            }
            else if (taskDefinition.TaskTypeTag == "3D_PRESENTATION")
            {
                taskSerializer = new VRPresentationTaskSerializer();
                dtype = DrawingRuleType.Config3D;
            }
            else
            {
                return null;
            }
            if (taskSerializer != null)
            {
                if (taskDefinition.LastExecution != null)
                {
                    taskSerializer.Initialize(taskDefinition.LastExecution);
                }
                else
                {
                    taskSerializer.Initialize(taskDefinition);
                }
                // If drawing rule is to be saved in serializer, create a temp file
                // remove this created file when task is finished.
                if (taskSerializer.SaveWholeDrawingRule && !string.IsNullOrWhiteSpace(taskSerializer.DrawingRule))
                {
                    isTemporary = true;
                    drawingRuleFileName = Path.GetTempFileName();
                    StreamWriter sw = File.CreateText(drawingRuleFileName);
                    sw.Write(taskSerializer.DrawingRule);
                    sw.Close();
                }
                else
                {
                    isTemporary = false;
                    DrawingRuleItem dr = NovapointConfiguration.FindOrFirstDrawingRule(dtype, taskSerializer.DrawingRuleRelativeName, ProjectRuleTaskHelper.GetProjectRuleFolders(taskDefinition.Model));
                    // When no rule is found, the file name stays null.
                    if (dr != null)
                    {
                        drawingRuleFileName = dr.FileName.FullName;
                    }
                }
            }
            return taskSerializer;
        }


    }
    #endregion

    enum ExportFrom
    {
        ActiveWindow,
        Task,
        NoValue
    }
}
