/*
 * Shows task migration items as checkable rows in a details list and reports the user's edits as
 * events. Items come in through AddTaskMigrationItem, which asks a subclass hook for a row, tags
 * the row with the item and indexes it by task ID. The Update methods later find rows through that
 * index. A flag is set around each update made from code, so the check events it causes are not
 * raised back to subscribers. Disabled task IDs are kept in a list that the check and selection
 * handlers consult to refuse changes. Subclasses supply the columns, row creation, status and note
 * display, and click handling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Beldalio.Forms;

namespace Cyvovo.Novapoint.Forms
{
    public partial class BaseTaskMigrationItemListViewer : UserControl, ITaskMigrationViewer, ITaskMigrationUpdatable
    {
        #region ITaskMigrationViewer Members

        public bool ViewerEnabled
        {
            get
            {
                return Enabled;
            }
            set
            {
                Enabled = value;
            }
        }

        public event System.EventHandler<TaskMigrationItemArgs> MigrationItemRequireUpgradeChanged;
        public event System.EventHandler<MigrationItemTypeChangedArgs> MigrationItemTypeChanged;

        /// <summary>
        /// Adds nothing when CreateTaskMigrationViewerItem returns null, which the base class
        /// always does, so a subclass must override it. A second item with an existing TaskID makes
        /// Dictionary.Add throw before the row reaches the list.
        /// </summary>
        public virtual void AddTaskMigrationItem(ITaskMigrationItem item)
        {
            ListViewItem viewerItem = CreateTaskMigrationViewerItem(item);
            if (viewerItem != null)
            {
                viewerItem.Tag = item;
                _taskItemMapping.Add(item.TaskID, viewerItem);
                listView.Items.Add(viewerItem);

                // Runs after the row is in _taskItemMapping because DisableTaskMigrationItem looks
                // the row up there. A new item that is not read-only hits that method's early
                // return, since its ID is not in _disableItems.
                DisableTaskMigrationItem(item.TaskID, item.IsReadOnly);
            }
        }

        public void UpdateTaskMigrationItemAction(int taskID, bool needToUpdate)
        {
            if (_taskItemMapping.ContainsKey(taskID))
            {
                // Setting Checked raises ItemChecked; the flag stops listView_ItemChecked from
                // echoing this change back through MigrationItemRequireUpgradeChanged.
                _updateFromOutside = true;
                ListViewItem viewerItem = _taskItemMapping[taskID];
                viewerItem.Checked = needToUpdate;
                _updateFromOutside = false;
            }
        }

        public void UpdateTaskMigrationItemStatus(int taskID, UpdateStatus status)
        {
            if (_taskItemMapping.ContainsKey(taskID))
            {
                _updateFromOutside = true;
                UpdateStatus(_taskItemMapping[taskID], status);
                _updateFromOutside = false;
            }
        }

        protected virtual void UpdateStatus(ListViewItem item, UpdateStatus status)
        { }

        public void UpdateTaskMigrationItemNote(int taskID, string note)
        {
            if (_taskItemMapping.ContainsKey(taskID))
            {
                _updateFromOutside = true;
                UpdateNote(_taskItemMapping[taskID], note);
                _updateFromOutside = false;
            }
        }

        protected virtual void UpdateNote(ListViewItem item, string note)
        { }

        /// <summary>
        /// Returns early when the requested state already matches membership in _disableItems. For
        /// example, disabling task 5 twice greys the row once and adds 5 only once. Past that check
        /// the ID must be in _taskItemMapping, or the indexer throws KeyNotFoundException.
        /// </summary>
        public void DisableTaskMigrationItem(int taskID, bool disable)
        {
            if (disable && _disableItems.Contains(taskID) ||
                    !disable && !_disableItems.Contains(taskID))
            {
                return;
            }

            ListViewItem item = _taskItemMapping[taskID];
            // Recolours every subitem, including index 0, which holds the row's main text.
            for (int i = 0; i < item.SubItems.Count; ++i)
            {
                ListViewItem.ListViewSubItem subItem = item.SubItems[i];
                subItem.ForeColor = disable ? SystemColors.GrayText : SystemColors.WindowText;
            }

            if (disable)
            { _disableItems.Add(taskID); }
            else
            { _disableItems.Remove(taskID); }
        }

        /// <summary>
        /// Uses the TypeConverter registered for the enum, which by default yields the member name.
        /// </summary>
        protected string GetStatusMessage(UpdateStatus status)
        {
            TypeConverter myConverter = TypeDescriptor.GetConverter(typeof(UpdateStatus));
            string result = myConverter.ConvertToString(status);
            return result;
        }
        #endregion

        /// <summary>
        /// True only while an Update method is changing a row from code, so the handlers can tell
        /// those changes from the user's.
        /// </summary>
        private bool _updateFromOutside = false;
        Dictionary<int, ListViewItem> _taskItemMapping = new Dictionary<int, ListViewItem>();
        List<int> _disableItems = new List<int>();

        public BaseTaskMigrationItemListViewer()
        {
            InitializeComponent();
            // Columns are added after InitializeComponent has created listView. This virtual call
            // runs before the body of any derived constructor.
            InitializeColumn(listView);
        }

        private void listView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (MigrationItemRequireUpgradeChanged != null && !_updateFromOutside)
            {
                ITaskMigrationItem task = (ITaskMigrationItem)e.Item.Tag;
                TaskMigrationItemArgs args = new TaskMigrationItemArgs();
                args.TaskID = task.TaskID;
                args.NeedToUpdate = e.Item.Checked;
                MigrationItemRequireUpgradeChanged(this, args);
            }
        }

        protected virtual void listView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            ITaskMigrationItem task = (ITaskMigrationItem)e.Item.Tag;
            // Drops the selection as soon as a row of a disabled task becomes selected, so such
            // rows never stay selected.
            if (_disableItems.Contains(task.TaskID))
            {
                e.Item.Selected = false;
            }
        }

        /// <summary>
        /// ItemCheck fires before the check state changes, so resetting NewValue to CurrentValue
        /// cancels the toggle for disabled tasks. This also applies to changes made from code
        /// through UpdateTaskMigrationItemAction.
        /// </summary>
        protected virtual void listView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ListViewItem item = listView.Items[e.Index];
            ITaskMigrationItem task = (ITaskMigrationItem)item.Tag;
            if (_disableItems.Contains(task.TaskID))
            {
                e.NewValue = e.CurrentValue;
            }
        }

        /// <summary>
        /// Remember item selected and click on a subItem to do custom action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView_Click(object sender, System.EventArgs e)
        {
            // MousePosition is in screen coordinates, so it is converted to list coordinates
            // before hit testing.
            System.Drawing.Point hp = this.listView.PointToClient(System.Windows.Forms.Control.MousePosition);
            var hitTest = this.listView.HitTest(hp);
            ItemClicked(hitTest.Item, hitTest.SubItem);
        }

        protected virtual void ItemClicked(ListViewItem item, ListViewItem.ListViewSubItem subItem)
        {
            int index = item.SubItems.IndexOf(subItem);
        }

        /// <summary>
        /// Raises MigrationItemTypeChanged for subclasses, and is skipped while an update from code
        /// is running.
        /// </summary>
        protected void NotifyToSubscriber(int taskID, string newType)
        {
            if (MigrationItemTypeChanged != null && !_updateFromOutside)
            {
                MigrationItemTypeChangedArgs args = new MigrationItemTypeChangedArgs();
                args.TaskID = taskID;
                args.Type = newType;
                MigrationItemTypeChanged(this, args);
            }
        }

        protected virtual void InitializeColumn(ListView listView) { }

        /// <summary>
        /// Base returns null, so AddTaskMigrationItem adds nothing unless a subclass overrides
        /// this.
        /// </summary>
        protected virtual ListViewItem CreateTaskMigrationViewerItem(ITaskMigrationItem item)
        { return null; }
    }
}
