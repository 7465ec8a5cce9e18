using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using QuadriBIMClientAPI.Model;
using Cyvovo.Novapoint.Core.Server.UI.Tools;

namespace Cyvovo.Novapoint.Core.Server.UI.SelectTasksToShareDialog
{
    /// <summary>
    /// The share tool's choice of what to share: the workset's tasks, checked as the
    /// tool's options hold them (all while it shares all). OK with every task checked shares all; otherwise the
    /// options get the checked tasks with what depends on them (the task types below them and their results'
    /// objects), which the share and the tool's windows of the local changes then keep to.
    /// </summary>
    public class SelectTasksToShareDialog : Form
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly ShareToolOptions m_Options;
        private readonly CheckedListBox m_Tasks = new CheckedListBox { Location = new Point(12, 12), Size = new Size(396, 200), CheckOnClick = true };

        public SelectTasksToShareDialog(ShareToolOptions options)
        {
            m_Options = options;
            Text = Resource1.ShareSelectedTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 255);
            QuadriModel model = options.CurrentModel;
            if (model != null)
            {
                foreach (QuadriTaskDefinition taskType in model.TaskTree.TaskIndex.All.OfType<QuadriTaskDefinition>())
                {
                    bool chosen = options.ShareAll || (options.SelectedTaskTypeIDs != null && options.SelectedTaskTypeIDs.Contains(taskType.TaskTypeID));
                    m_Tasks.Items.Add(taskType, chosen);
                }
            }
            var ok = new Button { Text = "OK", Location = new Point(252, 220) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 220) };
            ok.Click += (sender, e) =>
            {
                if (ApplyCheckedTasks())
                {
                    DialogResult = DialogResult.OK;
                }
            };
            Controls.AddRange(new Control[] { m_Tasks, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Gives the options the checked tasks; false (the options unchanged) when none is checked or the server
        /// could not tell what they depend on.
        /// </summary>
        internal bool ApplyCheckedTasks()
        {
            List<QuadriTaskType> checkedTasks = m_Tasks.CheckedItems.Cast<QuadriTaskType>().ToList();
            if (checkedTasks.Count == 0)
            {
                return false;
            }
            if (checkedTasks.Count == m_Tasks.Items.Count)
            {
                m_Options.ItemsToShare = null;
                m_Options.SelectedTaskTypeIDs = null;
                m_Options.TasksToShareCount = 0;
                m_Options.ShareAll = true;
            }
            else
            {
                QuadriModel model = m_Options.CurrentModel;
                List<int> taskIds = checkedTasks.Select(taskType => taskType.TaskTypeID).ToList();
                string quadriModelName = Utilities.GetQuadriModelNameFromQuadriModel(model);
                var affected = new Dictionary<int, HashSet<int>>();
                var modified = new Dictionary<int, HashSet<int>>();
                ServerOperationStatusCodeEnum status = ServerManagerFactory.Instance().downloadResultObjectsToTaskTypes(quadriModelName, Utilities.getWorksetProperties(model), ref affected, ref modified);
                if (!Utilities.CheckErrorCode(status, quadriModelName))
                {
                    m_Log.Error("The results of the tasks to share could not be read from the server: " + status);
                    return false;
                }
                m_Options.ItemsToShare = ServerManagerFactory.Instance().getShareDependencies(quadriModelName, model.TaskTree.TaskManagerPtr, taskIds, affected, modified);
                m_Options.SelectedTaskTypeIDs = new HashSet<int>(taskIds);
                m_Options.TasksToShareCount = taskIds.Count;
                m_Options.ShareAll = false;
            }
            m_Options.SelectTasksToShareDialog_OkPressed = true;
            m_Options.UpdateWindow2DAnd3D();
            return true;
        }
    }
}
