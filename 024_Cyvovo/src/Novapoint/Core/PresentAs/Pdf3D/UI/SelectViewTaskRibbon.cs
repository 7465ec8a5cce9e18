/*
 * Builds a ribbon chunk with one combo box where the user picks which 3D presentation task sets
 * the options' TaskTypeID, with 0 meaning the active view. On tool activation the list is rebuilt
 * from the active model's task tree, and UpdateUI selects the entry matching Options. A user's
 * pick is written back to Options through OnSelectViewChanged. A shared m_isUpdating flag keeps
 * selections made by code from being written back into Options. Two reusable entries are kept: an
 * active-view entry added or removed as windows change, and a placeholder shown when the stored id
 * matches no listed task.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.UI;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D.UI
{
    /// <summary>
    /// Combo box entry that carries the task type id it stands for; UpdateUI and
    /// OnSelectViewChanged map selections to and from Options through this field.
    /// </summary>
    internal class UiRibbonGalleryButtonEx : UiRibbonGalleryButton
    {
        public int TaskTypeID;
        public UiRibbonGalleryButtonEx(string name, int taskTypeId)
            : base(name, string.Empty)
        {
            TaskTypeID = taskTypeId;
        }
    }

    public class SelectViewTaskRibbon : RibbonToolOptionsControl
    {   
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(SelectViewTaskRibbon));
        #region Members
        private bool m_isUpdating;
        private UiRibbonComboBox m_cbPlanViewTask;
        /// <summary>
        /// Reusable entry with id 0, listed while a 2D or 3D window is active.
        /// </summary>
        private UiRibbonChunkItem m_activeView = null;
        /// <summary>
        /// Reusable placeholder created with id -1; UpdateUI overwrites its id with a stored task
        /// id that has no matching entry.
        /// </summary>
        private UiRibbonChunkItem m_deletedTask = null;
        /// <summary>
        /// Kept in a field so the same handler is added on activation and removed on deactivation.
        /// </summary>
        private EventHandler<FormChangedEventArgs> m_handleActiveViewEvent;
        #endregion members

        #region Constructors
        public SelectViewTaskRibbon()
        {

            // Held true during construction so that no selection event raised while the combo box
            // is built reaches Options.
            m_isUpdating = true;
            RibbonChunkItem = new UiRibbonChunk(Resources.SelectView);

            UiStripLayout stripLayout = new UiStripLayout();
            stripLayout.LayoutDirection = UiLayoutDirection.TopToBottom;
            stripLayout.ItemJustification = UiItemJustification.Center;
            stripLayout.ItemSpacing = 6;
            base.RibbonChunkItem.RibbonChunkItems.Add(stripLayout);

            m_cbPlanViewTask = new UiRibbonComboBox("m_cbPlanViewTask");
            m_cbPlanViewTask.DropDownSize = new System.Drawing.Size(300, 400);
            m_cbPlanViewTask.DisplaySize = new System.Drawing.Size(300, 20);
            stripLayout.RibbonChunkItems.Add(m_cbPlanViewTask);
            m_cbPlanViewTask.SelectedItemChanged += OnSelectViewChanged;
            m_cbPlanViewTask.BeforeDropDown += OnBeforeDropDown;
            m_activeView = CreateComboBoxItem(Resources.ActiveView, 0);
            m_deletedTask = CreateComboBoxItem(Resources.TaskDeleted, -1);
            m_handleActiveViewEvent = OnActiveViewChanged;
            m_isUpdating = false;
        }

        public SelectViewOptions Options
        {
            get
            {
                return ((SelectViewOptions)base.Options);
            }
        }

        public override Type ToolOptionsType
        {
            get
            {
                return typeof(SelectViewOptions);
            }
        }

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

        public override void OnToolActivated()
        {
            base.OnToolActivated();
            // Subscribed only while the tool is active; OnToolDeactivated removes it.
            ApplicationBase.Instance.UI.WindowManager.ActiveWindowChanged += m_handleActiveViewEvent;

            // The list is rebuilt from scratch on each activation, so task changes made while the
            // tool was inactive are picked up.
            m_cbPlanViewTask.RibbonChunkItems.Clear();
            GraphicalWindow gw = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as GraphicalWindow;
            if (gw != null)
            {
                m_cbPlanViewTask.RibbonChunkItems.Add(m_activeView);
            }

            QuadriModel model = (QuadriModel)ApplicationBase.DataManager.ActiveModel;
            InitTaskList(model.TaskRoot, false, string.Empty, true);
            UpdateUI();
        }

        public override void OnToolDeactivated()
        {
            base.OnToolDeactivated();
            ApplicationBase.Instance.UI.WindowManager.ActiveWindowChanged -= m_handleActiveViewEvent;
        }
        #endregion

        #region Methods
        protected void UpdateUI()
        {
            if (m_isUpdating)
            {
                return;
            }
            try
            {
                m_isUpdating = true;
                int taskTypeId = Options.TaskTypeID;
                // Cleared first so that the null check below can detect when no entry matches.
                m_cbPlanViewTask.SelectedItem = null;
                // Every entry is expected to be a UiRibbonGalleryButtonEx, as CreateComboBoxItem
                // makes them. Matching is by id, so id 0 selects the active-view entry when it is
                // listed.
                foreach (UiRibbonGalleryButtonEx b in m_cbPlanViewTask.RibbonChunkItems)
                {
                    if (taskTypeId == b.TaskTypeID)
                    {
                        m_cbPlanViewTask.SelectedItem = b;
                        break;
                    }
                }
                // A nonzero id with no entry means the stored task is not listed. For example, id
                // 42 with no such task appends the placeholder, sets its id to 42 and selects it,
                // so Options keeps 42.
                if ((m_cbPlanViewTask.SelectedItem == null) && (taskTypeId != 0))
                {
                    m_cbPlanViewTask.RibbonChunkItems.Add(m_deletedTask);
                    ((m_deletedTask as UiRibbonGalleryButtonEx)).TaskTypeID = taskTypeId;
                    m_cbPlanViewTask.SelectedItem = m_deletedTask;
                }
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
        /// Shows the active-view entry only while the form just changed to has a type name
        /// containing "2D" or "3D". Any other change, including a null form, removes it.
        /// </summary>
        protected void OnActiveViewChanged(object sender, FormChangedEventArgs e)
        {
            bool isOpen = false;
            if ((e.Form != null) && (e.ChangeType == FormChangeType.Changed))
            {
                string sn = e.Form.GetType().Name;
                isOpen = ((sn.IndexOf("2D") >= 0) || (sn.IndexOf("3D") >= 0));
            }

            int foundIndex = -1;
            for (int i = 0; i < m_cbPlanViewTask.RibbonChunkItems.Count; i++)
            {
                if (m_cbPlanViewTask.RibbonChunkItems[i] == m_activeView)
                {
                    foundIndex = i;
                    break;
                }
            }

            if (isOpen)
            {
                if (foundIndex < 0)
                {
                    // Put first in the list, and selected automatically only when nothing else is
                    // selected.
                    m_cbPlanViewTask.RibbonChunkItems.Insert(0, m_activeView);
                    if (m_cbPlanViewTask.SelectedItem == null)
                    {
                        m_cbPlanViewTask.SelectedItem = m_activeView;
                    }
                }
            }
            else if (foundIndex >= 0)
            {
                m_cbPlanViewTask.RibbonChunkItems.RemoveAt(foundIndex);
                // A removed entry must not stay selected.
                if (m_activeView == m_cbPlanViewTask.SelectedItem)
                {
                    m_cbPlanViewTask.SelectedItem = null;
                }
            }

        }

        protected void OnSelectViewChanged(object sender, EventArgs e)
        {
            if (m_isUpdating)
            {
                return;
            }

            if (m_cbPlanViewTask.SelectedItem != null)
            {
                // Picking the placeholder leaves Options unchanged, so the stored id survives.
                // Picking any real task removes the placeholder.
                if (m_cbPlanViewTask.SelectedItem != m_deletedTask)
                {
                    Options.TaskTypeID = (m_cbPlanViewTask.SelectedItem as UiRibbonGalleryButtonEx).TaskTypeID;
                    m_cbPlanViewTask.RibbonChunkItems.Remove(m_deletedTask);
                }
            }
            else
            {
                // An empty selection falls back to 0, the active-view id.
                Options.TaskTypeID = 0;
            }
        }

        /// <summary>
        /// Walks the task tree depth-first. It adds each folder that is itself a supported task
        /// definition under its slash-joined name, and each supported leaf under its Path.
        /// </summary>
        protected void InitTaskList(ITaskFolder taskFolder, bool onlyReserved, string parentTask, bool isRoot)
        {
            string taskName = FormatTaskName(taskFolder.Name, parentTask);
            if (IsSupportedTask(taskFolder as QuadriTaskDefinition))
            {
                m_cbPlanViewTask.RibbonChunkItems.Add(CreateComboBoxItem(taskName, ((QuadriTaskDefinition)taskFolder).TaskTypeID));
            }
            foreach (ITaskType t in taskFolder.SubTaskTypes)
            {
                ITaskFolder tf = t as ITaskFolder;
                if (tf != null)
                {
                    // The root's name is not passed down, so top-level folders get no prefix;
                    // deeper folders get "parent/child" names through FormatTaskName.
                    InitTaskList(tf, onlyReserved, isRoot ? string.Empty : taskName, false);
                }
                else
                {
                    QuadriTaskDefinition def = t as QuadriTaskDefinition;

                    if (IsSupportedTask(def))
                    {
                        // Read-only tasks are skipped only when onlyReserved is true; activation
                        // passes false, so every supported leaf is listed.
                        if (!t.ReadOnly || !onlyReserved)
                        {
                            string name = t.Path;
                            m_cbPlanViewTask.RibbonChunkItems.Add(CreateComboBoxItem(name, def.TaskTypeID));
                        }
                    }
                }
            }
        }

        protected string FormatTaskName(string taskName, string parrentName)
        {
            if (string.IsNullOrEmpty(parrentName))
            {
                return taskName;
            }
            return string.Format("{0}/{1}", parrentName, taskName);
        }

        /// <summary>
        /// Shortens a name to its last two segments. Scanning from the end, at the second '/' the
        /// name becomes "..." plus the rest, so "A/B/C/D" becomes ".../C/D". Names with fewer than
        /// two slashes after index 0 are kept whole.
        /// </summary>
        protected UiRibbonChunkItem CreateComboBoxItem(string name, int id)
        {
            int slashCount = 0;
            for (int i = name.Length - 1; i > 0; i--)
            {
                if (name[i] == '/')
                {
                    slashCount++;
                }
                if (slashCount == 2)
                {
                    name = "..." + name.Substring(i);
                    break;
                }
            }
            UiRibbonGalleryButtonEx item = new UiRibbonGalleryButtonEx(name, id);
            item.Stretch = true;
            return item;
        }

        protected bool IsSupportedTask(QuadriTaskDefinition def)
        {
            // Only tasks tagged 3D_PRESENTATION are listed. Null is rejected, for example a folder
            // that is not a task definition.
            bool result = def != null && "3D_PRESENTATION" == def.TaskTypeTag;
            return result;
        }
        #endregion
    }
}
