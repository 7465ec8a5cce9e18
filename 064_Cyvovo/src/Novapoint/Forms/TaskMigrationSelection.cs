using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Beldalio.Forms;

namespace Cyvovo.Novapoint.Forms
{
    /// <summary>
    /// A migration item list with the buttons that ask for the checked items to be upgraded and
    /// for the upgrade window to close.
    /// </summary>
    public class TaskMigrationSelection : UserControl
    {
        private readonly BaseTaskMigrationItemListViewer m_Viewer;
        private readonly Button m_UpgradeButton = new Button { AutoSize = true };
        private readonly Button m_ExitButton = new Button { AutoSize = true, Text = "Close" };
        private readonly List<ITaskMigrationItem> m_Items = new List<ITaskMigrationItem>();

        public TaskMigrationSelection(BaseTaskMigrationItemListViewer viewer, string upgradeButtonText)
        {
            m_Viewer = viewer;
            m_Viewer.Dock = DockStyle.Fill;
            m_UpgradeButton.Text = upgradeButtonText;
            m_UpgradeButton.Click += OnUpgradeClick;
            m_ExitButton.Click += (s, e) => TaskMigrationRequireExit?.Invoke(this, EventArgs.Empty);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(m_ExitButton);
            buttons.Controls.Add(m_UpgradeButton);
            Controls.Add(m_Viewer);
            Controls.Add(buttons);
        }

        /// <summary>
        /// Raised by the upgrade button with the items checked for upgrade.
        /// </summary>
        public event EventHandler<TaskMigrationUpgradeArgs> TaskMigrationRequireUpdated;

        public event EventHandler TaskMigrationRequireExit;

        /// <summary>
        /// Off while an upgrade runs.
        /// </summary>
        public bool EnablePanel
        {
            get { return m_Viewer.ViewerEnabled; }
            set
            {
                m_Viewer.ViewerEnabled = value;
                m_UpgradeButton.Enabled = value;
                m_ExitButton.Enabled = value;
            }
        }

        public void SetMigrationItemsToPresentation(IEnumerable<ITaskMigrationItem> items)
        {
            foreach (ITaskMigrationItem item in items)
            {
                m_Items.Add(item);
                m_Viewer.AddTaskMigrationItem(item);
            }
        }

        private void OnUpgradeClick(object sender, EventArgs e)
        {
            var args = new TaskMigrationUpgradeArgs();
            args.MigrationItems.AddRange(m_Items.Where(item => item.RequireUpgrade));
            TaskMigrationRequireUpdated?.Invoke(this, args);
        }
    }
}
