/*
 * Provides a ribbon control with one searchable combo box, through which the user picks the
 * presentation task, or the active window, that the tool's SelectPlanViewOptions point to, stored
 * as TaskTypeID with 0 meaning the active view. Activating the tool rebuilds the list: an
 * active-view entry comes first when the active window is supported, followed by supported tasks
 * found by walking the active model's task tree. While the tool is active, window changes add or
 * remove that active-view entry. UpdateUI copies the option value into the combo and
 * OnSelectPlanViewChanged copies a user choice back, with m_isUpdating keeping each from reacting
 * to the other's changes. A stored ID with no matching entry is shown through a shared "task
 * deleted" placeholder that carries that ID.
 */
using log4net;
using System;
using System.Drawing;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Beldalio.Core.PresentAs.ResourceFiles;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.PresentAs;
using RibbonResources = Cyvovo.Beldalio.Core.PresentAs.ResourceFiles.RibbonResources;

namespace Cyvovo.Beldalio.Core.PresentAs
{
    /// <summary>
    /// Provide options to select or create a new plan view task
    /// </summary>
    public class SelectPlanViewTaskRibbon : RibbonToolOptionsControl
    {
        /// <summary>
        /// Used by the catch blocks in UpdateUI and UpdateSectionIndex, which log errors instead of
        /// letting them leave the ribbon handlers.
        /// </summary>
        private readonly ILog m_Log = LogManager.GetLogger(typeof(SelectPlanViewTaskRibbon));

        /// <summary>
        /// True while this control sets the selection itself, so that OnSelectPlanViewChanged and
        /// nested UpdateUI calls ignore the change.
        /// </summary>
        bool m_isUpdating;
        UiRibbonSearchableCombo m_cbPlanViewTask;
        /// <summary>
        /// Created once with TaskTypeID 0; the same instance is inserted and removed as the active
        /// window changes, so reference comparisons against it are valid.
        /// </summary>
        UiRibbonSearchableCombo.IComboItem m_activeView;

        /// <summary>
        /// One reusable placeholder whose TaskTypeID starts at -1 and is overwritten by UpdateUI
        /// with the ID that could not be found in the list.
        /// </summary>
        private UiRibbonSearchableCombo.IComboItem m_deletedTask;
        /// <summary>
        /// Stays -1 until UpdateSectionIndex reads a section count from the active window.
        /// </summary>
        private int m_numberOfSecIndex;

        /// <summary>
        /// Combo entry whose Text may be shortened by CreateComboBoxItem, while Tooltip always
        /// keeps the full, unshortened name.
        /// </summary>
        internal class UiRibbonGalleryButtonEx : UiRibbonSearchableCombo.IComboItem
        {
            public int TaskTypeID;
            public string Name;
            private string Tooltip;

            public UiRibbonGalleryButtonEx(string name, int taskTypeId, string tooltip)
            {
                Name = name;
                TaskTypeID = taskTypeId;
                Tooltip = tooltip;
            }

            /// <summary>
            /// An empty or whitespace filter matches every item; any other filter is a
            /// culture-aware, case-insensitive substring test on the full tooltip, so text cut from
            /// the displayed name can still be found.
            /// </summary>
            public bool MatchFilter(string filter)
            {
                if (string.IsNullOrWhiteSpace(filter))
                {
                    return true;
                }
                return Tooltip.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0;
            }

            #region IComboItem Members

            public UiRibbonSearchableCombo.ComboItemGroup Group =>
                null; //no group in the dropdown list

            public Image Icon =>
                null; //no icon in the dropdown list

            public object Tag => null; //No Tag

            public string Text => Name; //Has a name shown in the dropdown list. The name is set in the constructor.

            public string ToolTip => Tooltip; //The full task path shown as tooltip in the dropdown list.

            #endregion
        }

        /// <summary>
        /// The base class stores the options untyped; ToolOptionsType below tells it which type to
        /// create, and that is what makes this cast hold.
        /// </summary>
        public Cyvovo.Beldalio.Core.PresentAs.SelectPlanViewOptions Options
        {
            get { return (SelectPlanViewOptions)base.Options; }
        }

        public override Type ToolOptionsType
        {
            get {return typeof (SelectPlanViewOptions);}
        }

        public SelectPlanViewTaskRibbon()
        {
            // Remains true until the end of the constructor, so no selection events are handled
            // while the control is only half built.
            m_isUpdating = true; //while true, change events are ignored

            RibbonChunkItem = new UiStripLayout
            {
                LayoutDirection = UiLayoutDirection.Horizontal, //direction should be horizontal
                ItemJustification = UiItemJustification.Inner,
                ItemSpacing = 6
            };
            // The cast relies on RibbonChunkItem having been assigned a UiStripLayout just above.
            UiStripLayout stripLayout = (UiStripLayout)RibbonChunkItem;

            m_cbPlanViewTask = new UiRibbonSearchableCombo("m_cbPlanViewTask")
            {
                DisplaySize = new Size(150, 20)
            };
            m_cbPlanViewTask.Text = "";

            //set the tooltip. Normal method using the ribbon item
            m_cbPlanViewTask.SuperToolTip = new SuperToolTip(RibbonResources.SelectPlanViewTaskToolTip, RibbonResources.SelectPlanViewTaskToolTipDesc);

            //Set the tooltip using the ToolStrip item
            RibbonChunkItem.SuperToolTip = new SuperToolTip(RibbonResources.SelectPlanViewTaskToolTip, RibbonResources.SelectPlanViewTaskToolTipDesc);
            // The combo ends up sharing the layout's SuperToolTip instance, which replaces the
            // tooltip assigned to it two statements earlier.
            m_cbPlanViewTask.SuperToolTip = RibbonChunkItem.SuperToolTip;

            stripLayout.RibbonChunkItems.Add(m_cbPlanViewTask);

            m_cbPlanViewTask.SelectedItemChanged += OnSelectPlanViewChanged;
            m_cbPlanViewTask.BeforeDropDown += OnBeforeDropDown;

            // An ID of 0 marks the active window everywhere in this class; -1 is only the
            // placeholder's value before UpdateUI first sets it.
            m_activeView = CreateComboBoxItem(RibbonResources.ActiveView, 0);
            m_deletedTask = CreateComboBoxItem(RibbonResources.TaskDeleted, -1);
            m_numberOfSecIndex = -1;
            m_isUpdating = false;
        }

        /// <summary>
        /// The order matters: the list is cleared, the active view is put first if possible, tasks
        /// are appended, and only then does UpdateUI look up the stored ID among the new items.
        /// </summary>
        public override void OnToolActivated()
        {
            base.OnToolActivated();

            // Update the drop down list
            m_cbPlanViewTask.DropDownItems.Clear();
            if (CreateFileHelper.IsSupportedWnd(ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as GraphicalWindow))
            {
                m_cbPlanViewTask.DropDownItems.Add(m_activeView);
            }

            // Paired with the removal in OnToolDeactivated, so window changes are tracked only
            // while the tool is active.
            ApplicationBase.Instance.UI.WindowManager.ActiveWindowChanged += WindowManager_ActiveWindowChanged;

            QuadriModel qua = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            // isRoot true keeps the root folder's name out of its children's paths; onlyReserved
            // false lists read-only tasks too.
            InitTaskList(qua.TaskRoot, false, string.Empty, true);
            UpdateUI();
        }

        public override void OnToolDeactivated()
        {
            ApplicationBase.Instance.UI.WindowManager.ActiveWindowChanged -= WindowManager_ActiveWindowChanged;
            base.OnToolDeactivated();
        }

        /// <summary>
        /// A closed or unsupported window removes the active-view entry and clears the selection if
        /// that entry was selected; a supported window puts the entry back at index 0.
        /// </summary>
        private void WindowManager_ActiveWindowChanged(object sender, FormChangedEventArgs e)
        {
            if (!Options.Enabled)
            {
                return;
            }

            if (e.ChangeType == FormChangeType.Close || !CreateFileHelper.IsSupportedWnd(e.Form as GraphicalWindow))
            {
                // Remove the active window item
                if (m_cbPlanViewTask.DropDownItems.Contains(m_activeView))
                {
                    m_cbPlanViewTask.DropDownItems.Remove(m_activeView);
                    if (m_cbPlanViewTask.SelectedItem == m_activeView)
                    {
                        m_cbPlanViewTask.SelectedItem = null;
                    }
                }
            }
            else 
            {
                if (!m_cbPlanViewTask.DropDownItems.Contains(m_activeView))
                {
                    // Ensure that the active view is the first item in the list
                    if (m_cbPlanViewTask.DropDownItems.Count == 0)
                    {
                        m_cbPlanViewTask.DropDownItems.Add(m_activeView);
                    }
                    else
                    {
                        m_cbPlanViewTask.DropDownItems.Insert(0, m_activeView);
                    }

                    // Set active view if only item in list
                    if (m_cbPlanViewTask.DropDownItems.Count == 1)
                    {
                        m_cbPlanViewTask.SelectedItem = m_activeView;
                    }

                    if (m_cbPlanViewTask.SelectedItem == null)
                    {
                        m_cbPlanViewTask.SelectedItem = m_activeView;
                    }
                }
            }
        }

        /// <summary>
        /// Selects the first item whose TaskTypeID equals the stored one. For example, a stored 0
        /// selects the active-view entry when it is listed and leaves no selection otherwise; a
        /// stored 42 that matches no task adds the placeholder, sets its ID to 42 and selects it.
        /// </summary>
        protected void UpdateUI()
        {
            if (m_isUpdating)
            {
                return;
            }

            try
            {
                m_isUpdating = true;

                // Look up the item of the selected task
                int item = Options.TaskTypeID;
                m_cbPlanViewTask.SelectedItem = null;
                // Every item is cast to UiRibbonGalleryButtonEx; this holds because all items are
                // created by CreateComboBoxItem.
                foreach (UiRibbonGalleryButtonEx obj in m_cbPlanViewTask.DropDownItems)
                {
                    if (item == obj.TaskTypeID)
                    {
                        m_cbPlanViewTask.SelectedItem = obj;
                        break;
                    }
                }

                // Check if item was deleted
                if (m_cbPlanViewTask.SelectedItem == null && item != 0)
                {
                    m_cbPlanViewTask.DropDownItems.Add(m_deletedTask);
                    UiRibbonGalleryButtonEx deletedTask = ((UiRibbonGalleryButtonEx)m_deletedTask);
                    deletedTask.TaskTypeID = item;
                    m_cbPlanViewTask.SelectedItem = deletedTask;
                }

                // The combo's enabled state follows Options.Enabled on every update.
                m_cbPlanViewTask.Enabled = Options.Enabled;
                m_isUpdating = false;
            }
            catch (Exception ex)
            {
                m_Log.Error("Exception in UpdateUI", ex);
            }
        }

        protected void OnBeforeDropDown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Choosing the placeholder leaves the stored ID unchanged; choosing a real task stores its
        /// ID and drops the placeholder; an empty selection stores 0, the active view.
        /// </summary>
        protected void OnSelectPlanViewChanged(object sender, EventArgs e)
        {
            if (m_isUpdating)
            {
                return;
            }

            if (!Options.Enabled)
            {
                return;
            }

            if (m_cbPlanViewTask.SelectedItem != null)
            {
                if (m_cbPlanViewTask.SelectedItem != m_deletedTask)
                {
                    if (!(m_cbPlanViewTask.SelectedItem is UiRibbonGalleryButtonEx selectedItem))
                    {
                        return;
                    }

                    // Update the options
                    Options.TaskTypeID = selectedItem.TaskTypeID;
                    m_cbPlanViewTask.DropDownItems.Remove(m_deletedTask);
                }
            }
            else
            {
                // Handle "active view" item
                Options.TaskTypeID = 0;
            }
        }

        /// <summary>
        /// Both overrides resynchronize the combo, once when a new options object is assigned and
        /// again whenever its values change.
        /// </summary>
        protected override void OnOptionsSet(ToolOptions options)
        {
            base.OnOptionsSet(options);
            UpdateUI();
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
            UpdateUI();
        }

        /// <summary>
        /// Adds the folder itself if it is a supported task definition, then handles each child:
        /// folders recurse, and supported leaf definitions are added under their Path. Read-only
        /// leaves are skipped only when onlyReserved is set. A leaf that is not a
        /// QuadriTaskDefinition ends processing of this folder's remaining children. Example: below
        /// the root, folder "Roads" is named "Roads", and its subfolder "Plans" becomes
        /// "Roads/Plans".
        /// </summary>
        protected void InitTaskList(ITaskFolder taskFolder, bool onlyReserved, string parentTask, bool isRoot)
        {
            string taskName = FormatTaskName(taskFolder.Name, parentTask);
            QuadriTaskDefinition taskDef = taskFolder as QuadriTaskDefinition;
            //If the folder is supported, add it to the collection of items
            if (IsSupportedTask(taskDef))
            {
                m_cbPlanViewTask.DropDownItems.Add(CreateComboBoxItem(taskName, taskDef.TaskTypeID));
            }

            //for all of the tasks in the taskFolder
            foreach (ITaskType t in taskFolder.SubTaskTypes)
            {
                if (t is ITaskFolder folder)
                {
                    // Recurse
                    InitTaskList(folder, onlyReserved, isRoot ? string.Empty : taskName, false);
                }
                else
                {
                    if (!(t is QuadriTaskDefinition def))
                    {
                        return;
                    }

                    if (IsSupportedTask(def))
                    {
                        if (t.ReadOnly && onlyReserved)
                        {
                            continue;
                        }

                        string parentTasks = t.Path;
                        //create all the items in the dropdown
                        m_cbPlanViewTask.DropDownItems.Add(CreateComboBoxItem(parentTasks, def.TaskTypeID));
                    }
                }
            }
        }

        /// <summary>
        /// Joins names with '/'; "Plans" under "Roads" gives "Roads/Plans", and an empty parent
        /// returns the name unchanged.
        /// </summary>
        protected string FormatTaskName(string taskName, string parrentName)
        {
            if (string.IsNullOrEmpty(parrentName))
            {
                return taskName;
            }
            return $"{parrentName}/{taskName}";
        }

        /// <summary>
        /// Scans from the end and cuts at the second '/' it finds. For "A/B/C/D", that slash is at
        /// index 3, so the shown text is ".../C/D" and the tooltip keeps "A/B/C/D". Index 0 is
        /// never examined, so "/B/C" counts only one slash and stays whole.
        /// </summary>
        protected UiRibbonSearchableCombo.IComboItem CreateComboBoxItem(string name, int id)
        {
            string tooltip = name;

            // Cut away some, if too long, since it looks bad in the gui
            int pTemp = 0;
            for (int i = name.Length - 1; i > 0; --i)
            {
                if (name[i] == '/')
                {
                    pTemp++;
                }

                if (pTemp == 2)
                {
                    name = "..." + name.Substring(i);
                    break;
                }
            }
            return new UiRibbonGalleryButtonEx(name, id, tooltip);
        }

        /// <summary>
        /// Only these four task type tags are listed; a null definition, such as a folder that is
        /// not a task definition, returns false.
        /// </summary>
        protected bool IsSupportedTask(QuadriTaskDefinition def)
        {
            return def != null && (
                def.TaskTypeTag == "PLAN_PRESENTATION" ||
                def.TaskTypeTag == "CROSS_SECTION_PRESENTATION" ||
                def.TaskTypeTag == "LONG_SECTION_PRESENTATION" ||
                def.TaskTypeTag == "3D_PRESENTATION");
        }

        protected void OnCurIndexChanged(object sender, EventArgs arg)
        {
        }
        /// <summary>
        /// With ID 0, the section count is read from the active window if it can be wrapped.
        /// Otherwise, the stored ID is looked up in the model's task index; for a non-deleted
        /// cross-section task, the serializer is built from the last execution if there is one,
        /// else from the definition, and its source selection is run in memory on the model.
        /// </summary>
        protected void UpdateSectionIndex()
        {
            try
            {
                if (Options.TaskTypeID == 0)
                {
                    // Current active drawing
                    SectionWindowWrapper wnd = SectionWindowWrapper.Create(ApplicationBase.Instance.UI.WindowManager.FindActiveWindow());
                    if (wnd != null)
                    {
                        m_numberOfSecIndex = wnd.NumSections;
                    }
                }
                else
                {
                    // Only if it is a cross-section task
                    if (ApplicationBase.DataManager.ActiveModel is QuadriModel qua)
                    {
                        QuadriTaskDefinition taskDefinition = qua.TaskTree.TaskIndex.FindTaskDefinition(Options.TaskTypeID);
                        if (taskDefinition != null && !taskDefinition.IsDeleted && taskDefinition.TaskTypeTag == "CROSS_SECTION_PRESENTATION")
                        {
                            CrossSectionTaskSerializer taskSerializer = new CrossSectionTaskSerializer();
                            if (taskDefinition.LastExecution != null)
                            {
                                taskSerializer.Initialize(taskDefinition.LastExecution);
                            }
                            else
                            {
                                taskSerializer.Initialize(taskDefinition);
                            }

                            CrossSectionRenderTarget rt = new CrossSectionRenderTarget();
                            QuadriModel localModel = qua;

                            localModel.RunQueryInMemory(taskSerializer.SourceSelection);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Log.Error("Exception in UpdateSectionIndex", ex);
            }
        }
    }
}
