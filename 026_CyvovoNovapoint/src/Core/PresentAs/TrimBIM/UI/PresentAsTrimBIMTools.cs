/*
 * Holds the options for presenting a model as TrimBIM, and a ribbon control where the user picks a
 * 3D presentation task and sets the clip, export-attributes and save-to-task flags. The control
 * reads and writes a SelectViewOrPresentationTaskOptions object. That object also points at the
 * shared PresentAsTrimBIMOptions, where the save-to-task flag is stored. When the tool is
 * activated, the combo box is refilled from the model's task tree, and UpdateUI then selects the
 * entry whose id matches the stored TaskTypeID. A user's selection writes the id back. TaskUtils
 * picks a plan or 3D presentation serializer from a task definition's type tag and resolves its
 * drawing rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cyvovo.Core.Tools;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.Configuration;

using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.PresentationTools;
using Cyvovo.Novapoint.Core.PresentAs.TrimBIM;

using System.IO;
using System.Drawing;
using Cyvovo.Core;
using System.Diagnostics;
using Cyvovo.Core.Plugins;
using Cyvovo.Core.Actions;
using Cyvovo.Novapoint.Core.IO;
using log4net;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace Cyvovo.Novapoint.Core.PresentAs.TrimBIM.UI
{
    /// <summary>
    /// Present As TrimBIM tool option class
    /// </summary>
    public class PresentAsTrimBIMToolOptions : ToolOptions
    {
        #region Public constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public PresentAsTrimBIMToolOptions()
        {
            // The wrapped options object is created here, so Options is non-null after
            // construction unless a subclass replaces the field.
            m_options = new PresentAsTrimBIMOptions();
        }

        #endregion

        #region Public methods inherited from ToolOptions

        /// <summary>
        /// Reset the options of the tool.
        /// </summary>
        public override void Reset()
        {
            // Reset is passed on to the wrapped options; this wrapper keeps no state of its own.
            if (m_options != null)
                m_options.Reset();
        }

        #endregion Public methods inherited from ToolOptions


        #region Public properties

        /// <summary>
        /// Returns the ProjectPresentAs subtasks options
        /// </summary>
        /// <value>The options.</value>
        /// 
        public PresentAsTrimBIMOptions Options
        {
            get
            {
                return m_options;
            }
        }

        #endregion Public properties


        #region Private members

        /// <summary>
        /// Set only in the constructor. Options returns this same instance every time, so callers
        /// share and change one object.
        /// </summary>
        private PresentAsTrimBIMOptions m_options;

        #endregion Private members
    }

    /// <summary>
    /// localized strings, that support fallback to English if localization is missing
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        /// <summary>
        /// Created on first use by ResourceManager and then reused for every later lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Stays null unless Culture is set. ResourceManager.GetString with a null culture looks
        /// strings up for the current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Lazy creation with no lock. Two threads racing here can each build a manager,
                // and the last assignment wins; both read the same resources.
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cyvovo.Novapoint.Core.PresentAs.TrimBIM.UI.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ActiveView
        {
            get
            {
                // Each string property does a fresh lookup by key under resourceCulture. A key
                // missing from every satellite assembly and from the neutral resources gives null.
                return ResourceManager.GetString("ActiveView", resourceCulture);
            }
        }

        internal static string ClipLabel
        {
            get
            {
                return ResourceManager.GetString("ClipLabel", resourceCulture);
            }
        }

        internal static string ExportAttributes
        {
            get
            {
                return ResourceManager.GetString("ExportAttributes", resourceCulture);
            }
        }

        internal static string FileGenerated
        {
            get
            {
                return ResourceManager.GetString("FileGenerated", resourceCulture);
            }
        }

        internal static string SaveToTask
        {
            get
            {
                return ResourceManager.GetString("SaveToTask", resourceCulture);
            }
        }

        internal static string SelectView
        {
            get
            {
                return ResourceManager.GetString("SelectView", resourceCulture);
            }
        }

        internal static string TaskDeleted
        {
            get
            {
                return ResourceManager.GetString("TaskDeleted", resourceCulture);
            }
        }

        internal static string VisualizerNotInstalled
        {
            get
            {
                return ResourceManager.GetString("VisualizerNotInstalled", resourceCulture);
            }
        }
    }

    /// <summary>
    /// Tool Options for control which presentation task should be available from the QuickTask menu
    /// </summary>
    public class SelectViewOrPresentationTaskOptions : ToolOptions
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SelectViewOrPresentationTaskOptions(PresentAsTrimBIMOptions refOptions)
        {
            // The caller supplies the PresentAsTrimBIMOptions and keeps it. The same object is
            // shared, so the SaveToTask checkbox changes options seen elsewhere.
            m_refOptions = refOptions;
        }

        /// <summary>
        /// Options is reset
        /// </summary>
        public override void Reset()
        {
            // TaskTypeID 0 means "no task selected": UpdateUI neither matches a real task to it
            // nor shows the deleted-task entry. ExportAttributes goes back to true, unlike the
            // clip flag.
            TaskTypeID = 0;
            LocationalClip = false;
            ExportAttributes = true;
        }

        /// <summary>
        /// Return/set the TaskType ID
        /// </summary>
        public int TaskTypeID
        {
            get { return m_taskTypeId; }
            set { m_taskTypeId = value; }
        }

        /// <summary>
        /// Return PresentAsTrimBIMOptions 
        /// </summary>
        public PresentAsTrimBIMOptions TrimBimOptions
        {
            get { return m_refOptions; }
        }

        /// <summary>
        /// Return/set Locational Clip
        /// </summary>
        public bool LocationalClip { get; internal set; }

        /// <summary>
        /// Return/set ExportAttributes to Visualizer  
        /// </summary>
        public bool ExportAttributes { get; internal set; }

        /// <summary>
        /// Shared with the owning TrimBIM options; it is not copied.
        /// </summary>
        PresentAsTrimBIMOptions m_refOptions;
        /// <summary>
        /// 0 means nothing chosen. Any other value is the TaskTypeID of a task definition, or the
        /// id of a task that no longer exists and is kept through the deleted-task placeholder.
        /// </summary>
        int m_taskTypeId;
    }

    /// <summary>
    /// Tool holding the SelectViewOrPresentationTaskOptions
    /// </summary>
    public class SelectViewOrPresentationTaskOptionsTool : Tool
    {
        /// <summary>
        /// A new SelectViewOrPresentationTaskOptions is built around the given TrimBIM options and
        /// handed to the base Tool. The Options property below casts back to that type.
        /// </summary>
        public SelectViewOrPresentationTaskOptionsTool(PresentAsTrimBIMOptions refOptions)
            : base(true, new SelectViewOrPresentationTaskOptions(refOptions))
        {
        }

        /// <summary>
        /// Get the options object as a SelectViewOrPresentationTaskOptions
        /// </summary>
        /// <value>The options .</value>
        public SelectViewOrPresentationTaskOptions Options
        {
            // The cast goes through the base Tool's Options, because this property hides it under
            // the same name.
            get { return (SelectViewOrPresentationTaskOptions) ((Cyvovo.Core.Tools.Tool)this).Options; }
        }
    }

    /// <summary>
    /// Extension of UiRibbonGalleryButton with a task type key
    /// </summary>
    internal class UiRibbonGalleryButtonEx : UiRibbonGalleryButton
    {
        /// <summary>
        /// The id of the task this combo box entry stands for. UpdateUI compares it with the stored
        /// TaskTypeID, and OnSourceChanged copies it back into the options.
        /// </summary>
        public int TaskTypeID;
        public UiRibbonGalleryButtonEx(string name, int taskTypeId) : base(name, string.Empty)
        {
            TaskTypeID = taskTypeId;
        }
    }

    /// <summary>
    /// User interface control associated with the SelectViewOrPresentationTaskOptions
    /// </summary>
    public class SelectViewOrPresentationTaskRibbon : RibbonToolOptionsControl
    {
        static private ILog m_Log = LogManager.GetLogger(typeof(SelectViewOrPresentationTaskRibbon));

        /// <summary>
        /// Constructor
        /// </summary>
        public SelectViewOrPresentationTaskRibbon()
        {
            // Set while the controls are built so handlers that fire during setup cannot write
            // into the options. It is cleared at the end of the constructor.
            m_isUpdating = true;
            RibbonChunkItem = new UiRibbonChunk(Resources.SelectView) {ItemsLayout = UiItemsLayout.TwoPerColumn};
            var stackContainer = new UiStripLayout() { LayoutDirection = UiLayoutDirection.Vertical, ItemJustification = UiItemJustification.CenterAlign };
            RibbonChunkItem.RibbonChunkItems.Add(stackContainer);

            // First row of the vertical stack: the three checkboxes. The task combo box goes on a
            // second row below it.
            var chunkContainer = new UiStripLayout { LayoutDirection = UiLayoutDirection.Horizontal, ItemJustification = UiItemJustification.CenterAlign, ItemSpacing = 6 };
            stackContainer.RibbonChunkItems.Add(chunkContainer);

            m_ClipCheckbox = new UiRibbonCheckbox(Resources.ClipLabel);
            m_ClipCheckbox.Changed += ClipChanged;
            chunkContainer.RibbonChunkItems.Add(m_ClipCheckbox);

            m_ExportAttributes = new UiRibbonCheckbox(Resources.ExportAttributes);
            m_ExportAttributes.Changed += ExportAttributesChanged;
            chunkContainer.RibbonChunkItems.Add(m_ExportAttributes);

            m_SaveToTask = new UiRibbonCheckbox(Resources.SaveToTask);
            m_SaveToTask.Changed += OnSaveToTask_Changed;
            chunkContainer.RibbonChunkItems.Add(m_SaveToTask);

            var taskSelectionContainer = new UiStripLayout { LayoutDirection = UiLayoutDirection.Horizontal, ItemJustification = UiItemJustification.CenterAlign, ItemSpacing = 6 };
            stackContainer.RibbonChunkItems.Add(taskSelectionContainer);

            // The combo box holds every selectable task as a UiRibbonGalleryButtonEx. UpdateUI and
            // OnSourceChanged cast its items to that type.
            m_cbSource = new UiRibbonComboBox("m_cbPlanViewTask");
            m_cbSource.DropDownSize = new Size(300, 400);
            m_cbSource.DisplaySize = new Size(300, 20);
            taskSelectionContainer.RibbonChunkItems.Add(m_cbSource);
            m_cbSource.SelectedItemChanged += OnSourceChanged;
            m_cbSource.BeforeDropDown += OnBeforeDropDown;

            m_activeView = null;

            // One placeholder entry is kept for the lifetime of the control. UpdateUI stamps it
            // with a stored id that matches no listed task, so the user still sees that a task was
            // chosen.
            m_deletedTask = CreateComboBoxItem(Resources.TaskDeleted, -1);

            // Keeping the delegate in a field lets the same instance be added on activation and
            // removed on deactivation.
            m_handleActiveViewEvent = OnActiveViewChanged;
            m_isUpdating = false;
        }

        void OnSaveToTask_Changed(object sender, ActionChangedEventArgs e)
        {
            SelectViewOrPresentationTaskOptions taskViewOptions = (SelectViewOrPresentationTaskOptions)this.Options;
            // Unlike the other two checkboxes, this writes into the shared TrimBIM options, not
            // the view options. UpdateUI never sets this checkbox from the options.
            taskViewOptions.TrimBimOptions.SaveToTask = m_SaveToTask.Checked;
            
        }

        void ExportAttributesChanged(object sender, ActionChangedEventArgs e)
        {
            SelectViewOrPresentationTaskOptions viewOptions = (SelectViewOrPresentationTaskOptions) this.Options;
            viewOptions.ExportAttributes = m_ExportAttributes.Checked;
        }
        void ClipChanged(object sender, ActionChangedEventArgs e)
        {
            SelectViewOrPresentationTaskOptions viewOptions = (SelectViewOrPresentationTaskOptions)this.Options;
            viewOptions.LocationalClip = m_ClipCheckbox.Checked;
        }

        /// <summary>
        /// Return the tool options for the select view or presentation task tool.
        /// </summary>
        /// <value>The tool options</value>
        public SelectViewOrPresentationTaskOptions Options
        {
            get 
            {
                // The options set on this control must be a SelectViewOrPresentationTaskOptions,
                // matching ToolOptionsType; anything else throws InvalidCastException here.
                SelectViewOrPresentationTaskOptions o = (SelectViewOrPresentationTaskOptions)base.Options;
                return o;
            }
        }

        /// <summary>
        /// Type of the tool options handled by this control.
        /// </summary>
        public override Type ToolOptionsType
        {
            get { return typeof(SelectViewOrPresentationTaskOptions); }
        }

        /// <summary>
        /// Notify that the tool is being activated.
        /// </summary>
        public override void OnToolActivated()
        {
            base.OnToolActivated();

            // Add us as a user interface listener. So that we will be informed when the active window changes.
            ApplicationBase.Instance.UI.WindowManager.ActiveWindowChanged += m_handleActiveViewEvent;

            // The list is rebuilt from scratch on each activation, so tasks added or removed since
            // the last activation show up.
            m_cbSource.RibbonChunkItems.Clear();

            UiWindowBase window = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
            GraphicalWindow docwin = window as GraphicalWindow;
            // The active-view entry goes first only when the current window is a GraphicalWindow
            // and an active-view item exists.
            if (docwin != null && m_activeView != null)
            {
                m_cbSource.RibbonChunkItems.Add(m_activeView);
            }

            // The active model must be a QuadriModel; the cast throws if it is not.
            QuadriModel qmodel = (QuadriModel)ApplicationBase.DataManager.ActiveModel;

            // onlyReserved is false here, so read-only tasks are listed too. isRoot keeps the root
            // folder's name out of the displayed paths.
            InitTaskList(qmodel.TaskRoot, false, string.Empty, true);

            // Runs after the list is filled so the stored TaskTypeID can be matched against the
            // new entries.
            UpdateUI();
        }

        /// <summary>
        /// Notify that the tool is being deactivated.
        /// </summary>
        public override void OnToolDeactivated()
        {
            // Unsubscribing with the same stored delegate ensures window changes after
            // deactivation no longer edit the combo box.
            base.OnToolDeactivated();
            // Remove us as a user interface listener.
            ApplicationBase.Instance.UI.WindowManager.ActiveWindowChanged -= m_handleActiveViewEvent;
        }

        /// <summary>
        /// Updates the UI.
        /// </summary>
        protected void UpdateUI()
        {
            // The flag blocks re-entry while this method sets the selection and checkboxes. It
            // also makes OnSourceChanged ignore those programmatic changes.
            if (m_isUpdating) return;
            try
            {
                m_isUpdating = true;

                int taskTypeID = this.Options.TaskTypeID;

                m_cbSource.SelectedItem = null;
                // Every item is cast to UiRibbonGalleryButtonEx. An item of another type throws,
                // and the catch below logs it.
                foreach (UiRibbonGalleryButtonEx inst in m_cbSource.RibbonChunkItems)
                {
                    if (taskTypeID == inst.TaskTypeID)
                    {
                        m_cbSource.SelectedItem = inst;
                        break;
                    }
                }

                // A non-zero id with no matching task gets the placeholder, carrying that id. For
                // example, a stored id of 42 with no such task selects the "task deleted" entry,
                // and TaskTypeID stays 42.
                if (m_cbSource.SelectedItem == null && taskTypeID != 0)
                {
                    m_cbSource.RibbonChunkItems.Add(m_deletedTask);
                    ((UiRibbonGalleryButtonEx)m_deletedTask).TaskTypeID = taskTypeID;
                    m_cbSource.SelectedItem = m_deletedTask;
                }

                // The checkboxes are set from the options only after the selection, inside the
                // same update guard.
                m_ClipCheckbox.Checked = this.Options.LocationalClip;
                m_ExportAttributes.Checked = this.Options.ExportAttributes;

                m_isUpdating = false;
            }
            catch (Exception ex)
            {
                // After an exception the flag is not reset, so later UpdateUI calls return at the
                // guard.
                m_Log.Error("Exception in UpdateUI", ex);
            }
        }

        bool m_isUpdating;
        UiRibbonComboBox m_cbSource;
        UiRibbonChunkItem m_activeView;
        UiRibbonChunkItem m_deletedTask;

        EventHandler<FormChangedEventArgs> m_handleActiveViewEvent;

        UiRibbonCheckbox m_ClipCheckbox;
        UiRibbonCheckbox m_ExportAttributes;
        UiRibbonCheckbox m_SaveToTask;


        #region Private methods

        protected void OnBeforeDropDown(object sender, EventArgs e)
        { 
        }

        /// <summary>
        /// Only an activation of a form whose type name contains "2D" or "3D" counts as a graphical
        /// window. Any other change, such as a deactivation, is treated as leaving one.
        /// </summary>
        protected void OnActiveViewChanged(object sender, FormChangedEventArgs e)
        {
            bool isGraphicalWindow = false;
            if ((e.Form != null) && (e.ChangeType == FormChangeType.Activated))
            {
                string typeName = e.Form.GetType().Name;
                isGraphicalWindow = typeName.IndexOf("2D") >= 0 || typeName.IndexOf("3D") >= 0;
            }

            int index = -1;
            // Finds where the active-view entry sits in the list; -1 when it is absent.
            for (int i = 0; i < m_cbSource.RibbonChunkItems.Count; ++i)
            {
                UiRibbonChunkItem item = m_cbSource.RibbonChunkItems[i];
                if (item == m_activeView)
                {
                    index = i;
                    break;
                }
            }

            // On entering a graphical window the entry is put back at the top and selected only if
            // nothing else is selected. An existing user choice is kept.
            if (isGraphicalWindow && m_activeView != null)
            {
                if (index < 0)
                {
                    m_cbSource.RibbonChunkItems.Insert(0, m_activeView);
                    if (m_cbSource.SelectedItem == null) 
                        m_cbSource.SelectedItem = m_activeView;
                }
            }
            else
            {
                // On leaving a graphical window the entry is removed. The selection is cleared
                // only when that entry was the one selected.
                if (index >= 0)
                {
                    m_cbSource.RibbonChunkItems.RemoveAt(index);
                    if (m_activeView == m_cbSource.SelectedItem) 
                        m_cbSource.SelectedItem = null;
                }
            }

        }

        protected void OnSourceChanged(object sender, EventArgs e)
        {
            // Programmatic selection changes made by UpdateUI end here, so only user picks reach
            // the options.
            if (m_isUpdating) return; //Ignore when we are programmatically changing selection.

            if (m_cbSource.SelectedItem != null)
            {
                // Picking the placeholder leaves TaskTypeID unchanged, so the missing task's id is
                // kept. Picking a real task stores its id and drops the placeholder from the list.
                if (m_cbSource.SelectedItem != m_deletedTask)
                {
                    Options.TaskTypeID = ((UiRibbonGalleryButtonEx)m_cbSource.SelectedItem).TaskTypeID;
                    m_cbSource.RibbonChunkItems.Remove(m_deletedTask);
                }
            }
            else
            {
                // No selection is stored as 0, the value Reset uses for "no task".
                Options.TaskTypeID = 0;
            }
        }


        #region ToolOptionsFormBase members

        /// <summary>
        /// Called, when the options in the form has been set.
        /// </summary>
        protected override void OnOptionsSet(ToolOptions options)
        {
            // A newly assigned options object is shown straight away.
            base.OnOptionsSet(options);
            UpdateUI();
        }

        /// <summary>
        /// Handle changed properties of the options object.
        /// </summary>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
            // Changes made elsewhere to the options are reflected in the controls.
            UpdateUI();
        }

        #endregion ToolOptionsFormBase members

        /// <summary>
        /// Recursively initialize the combobox list with tasks
        /// </summary>
        /// <param name="taskFolder">Task folder to add tasks from</param>
        /// <param name="onlyReserved">Only Reserved taks</param>
        /// <param name="parentTask">top taskname for propose instance</param>
        /// <param name="isRoot">Is it begun in the task's root folder</param>
        protected void InitTaskList(ITaskFolder taskFolder, bool onlyReserved, string parentTask, bool isRoot)
        {
            // fullName joins the parent path and this folder's name with '/', or is just the name
            // when there is no parent.
            string fullName = FormatTaskName(taskFolder.Name, parentTask);

            QuadriTaskDefinition taskDef = taskFolder as QuadriTaskDefinition;
            // A folder that is itself a 3D presentation task definition is listed under its full
            // path.
            if (IsSupportedTask(taskDef))
            {
                m_cbSource.RibbonChunkItems.Add(CreateComboBoxItem(fullName, taskDef.TaskTypeID));
            }

            foreach (ITaskType subTaskType in taskFolder.SubTaskTypes)
            {
                ITaskFolder subTaskFolder = subTaskType as ITaskFolder;
                if (subTaskFolder != null)
                {
                    // Children of the root get an empty parent, so paths start below the root. For
                    // a root "Tasks" with folder "Road" containing "Plans", the names are "Road"
                    // and "Road/Plans".
                    InitTaskList(subTaskFolder, onlyReserved, isRoot ? string.Empty : fullName, false );
                }
                else
                {
                    QuadriTaskDefinition subTaskDef = subTaskType as QuadriTaskDefinition;
                    if (IsSupportedTask(subTaskDef))
                    {
                        // A read-only task is skipped only when onlyReserved is true.
                        if (!subTaskType.ReadOnly || !onlyReserved)
                        {
                            // Leaf tasks are shown by their own Path, not by the fullName built
                            // here.
                            string shortName = subTaskType.Path;
                            m_cbSource.RibbonChunkItems.Add(CreateComboBoxItem(shortName, subTaskDef.TaskTypeID));
                        }
                    }
                }
            }
        }

        protected string FormatTaskName(string taskName, string parrentName)
        {
            // Empty or null parents give the bare name, so root-level entries get no leading '/'.
            if (string.IsNullOrEmpty(parrentName))
                return taskName;
            else
                return string.Format("{0}/{1}", parrentName, taskName);
        }

        protected UiRibbonChunkItem CreateComboBoxItem(string name, int id)
        {
            // Walks back from the end and, at the second '/', keeps "..." plus the rest from that
            // slash. "A/B/C/D" becomes ".../C/D". A name with fewer than two slashes after index 0
            // is kept unchanged.
            int count = 0;
            for (int i = name.Length - 1; i > 0; i--)
            {
                if (name[i] == '/') count++;
                // The loop stops before index 0, so a slash in the first character is never
                // counted.
                if (count == 2)
                {
                    name = "..." + name.Substring(i);
                    break;
                }
            }
            UiRibbonGalleryButtonEx button = new UiRibbonGalleryButtonEx(name, id) {Stretch = true};
            return button;
        }

        protected bool IsSupportedTask(QuadriTaskDefinition def)
        {
            // Only task definitions tagged "3D_PRESENTATION" may be picked here; null counts as
            // unsupported.
            return def != null && "3D_PRESENTATION" == def.TaskTypeTag;
        }

        #endregion Private methods
    }

    /// <summary>
    /// Builds the serializer for a plan or 3D presentation task definition and returns the drawing
    /// rule it uses, either as rule text or as a rule file path.
    /// </summary>
    class TaskUtils
    {
        public static PresentationTaskSerializerBase CreateSerializer(QuadriTaskDefinition taskDefinition, ref DrawingRuleItem drawingRuleItem, ref string drawingRule, DrawingRuleType dtype)
        {
            // drawingRule stays null unless the serializer keeps the whole drawing rule.
            // drawingRuleItem is left untouched when the tag is unsupported.
            drawingRule = null;
            PresentationTaskSerializerBase taskSerializer = null;
            
            // The tag picks both the serializer class and the drawing-rule type used for the
            // lookup. Any other tag returns null.
            if (taskDefinition.TaskTypeTag == "PLAN_PRESENTATION" )
            {
                taskSerializer = new PlanPresentationTaskSerializer();
                dtype = DrawingRuleType.TwoDimensions;
            }
            else if (taskDefinition.TaskTypeTag == "3D_PRESENTATION")
            {
                taskSerializer = new VRPresentationTaskSerializer();
                dtype = DrawingRuleType.Novapoint3DPresentation;
            }

            if (taskSerializer != null)
            {
                // The last execution is used when one exists, so the serializer reflects the most
                // recent run rather than only the definition.
                if (taskDefinition.LastExecution != null)
                    taskSerializer.Initialize(taskDefinition.LastExecution);
                else
                    taskSerializer.Initialize(taskDefinition);

                if (taskSerializer.SaveWholeDrawingRule)
                    drawingRule = taskSerializer.DrawingRule;

                // The lookup by relative name runs even when the whole rule text was returned. Its
                // result depends on NovapointConfiguration.FindOrFirstDrawingRule.
                drawingRuleItem = NovapointConfiguration.FindOrFirstDrawingRule(dtype, taskSerializer.DrawingRuleRelativeName);
            }

            return taskSerializer;
        }

        public static PresentationTaskSerializerBase CreateSerializer(QuadriTaskDefinition taskDefinition, ref string drawingRuleFileName, bool isTemporary, DrawingRuleType dtype)
        {
            // drawingRuleFileName becomes either a new temporary file holding the rule text or the
            // full path of a configured drawing rule. It stays null when the tag is unsupported or
            // no rule is found.
            drawingRuleFileName = null;
            isTemporary = false;

            PresentationTaskSerializerBase taskSerializer = null;

            if (taskDefinition.TaskTypeTag == "PLAN_PRESENTATION")
            {
                taskSerializer = new PlanPresentationTaskSerializer();
                dtype = DrawingRuleType.TwoDimensions;
            }
            else if (taskDefinition.TaskTypeTag == "3D_PRESENTATION")
            {
                taskSerializer = new VRPresentationTaskSerializer();
                dtype = DrawingRuleType.Novapoint3DPresentation;
            }

            if (taskSerializer != null)
            {
                if (taskDefinition.LastExecution != null)
                    taskSerializer.Initialize(taskDefinition.LastExecution);
                else
                    taskSerializer.Initialize(taskDefinition);

                if (taskSerializer.SaveWholeDrawingRule)
                {
                    isTemporary = true;
                    // Path.GetTempFileName creates an empty file, which is then overwritten with
                    // the rule text. Nothing here deletes it, so removing it is up to whoever uses
                    // the returned path.
                    drawingRuleFileName = Path.GetTempFileName();
                    using (StreamWriter writer = File.CreateText(drawingRuleFileName))
                    {
                        writer.Write(taskSerializer.DrawingRule);
                    }
                }
                else
                {
                    isTemporary = false;
                    // Without a stored whole rule, the rule file is looked up by the serializer's
                    // relative name under the type chosen above.
                    DrawingRuleItem item = NovapointConfiguration.FindOrFirstDrawingRule(dtype, taskSerializer.DrawingRuleRelativeName);
                    if (item != null)
                        drawingRuleFileName = item.FileName.FullName;
                }
            }

            return taskSerializer;
        }
    }
}
