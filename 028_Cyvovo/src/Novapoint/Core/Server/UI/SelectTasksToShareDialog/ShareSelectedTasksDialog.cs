/*
 * Lists the given tasks, all checked, and lets the user share the checked ones with a description.
 * The Share button is enabled only while at least one task is checked and the trimmed description
 * is not blank. Clicking it runs ShareCheckedTasks, which reads the workset's result-object maps
 * from the server, turns the checked task IDs into the items to share with their dependencies, and
 * hands them to Share.Run. A true result closes the dialog with OK; a false one, or a handled
 * server access failure, leaves it open so the user can try again.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using QuadriBIMClientAPI.Model;

namespace Cyvovo.Novapoint.Core.Server.UI.SelectTasksToShareDialog
{
    /// <summary>
    /// Shares the tasks selected in the task tree (with what depends on them: the task types below them and their
    /// results' objects) as one change set: the dialog lists them, the user checks those to share and gives the
    /// description; with release set, their reservations are given back after the share.
    /// </summary>
    public class ShareSelectedTasksDialog : Form
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly QuadriModel m_Model;
        private readonly bool m_ReleaseReservations;
        private readonly CheckedListBox m_Tasks = new CheckedListBox { Location = new Point(12, 12), Size = new Size(396, 150), CheckOnClick = true };
        private readonly TextBox m_Description = new TextBox { Location = new Point(12, 170), Size = new Size(396, 60), Multiline = true };
        /// <summary>
        /// Starts disabled: every task is checked, but the description is still empty.
        /// </summary>
        private readonly Button m_Share = new Button { Text = "Share", Location = new Point(252, 240), Enabled = false };

        public ShareSelectedTasksDialog(QuadriModel model, List<QuadriTaskType> taskTypes, bool releaseReservations)
        {
            m_Model = model;
            // Passed to Share.Run so the reservations are released after the share.
            m_ReleaseReservations = releaseReservations;
            Text = Resource1.ShareSelectedTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 275);
            foreach (QuadriTaskType taskType in taskTypes)
            {
                m_Tasks.Items.Add(taskType, true);
            }
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 240) };
            m_Description.TextChanged += (sender, e) => UpdateShareEnabled();
            // ItemCheck fires before CheckedItems changes, so the update is posted to run after
            // the new check state is applied.
            m_Tasks.ItemCheck += (sender, e) => BeginInvoke(new MethodInvoker(UpdateShareEnabled));
            m_Share.Click += (sender, e) =>
            {
                if (ShareCheckedTasks(m_Description.Text.Trim()))
                {
                    DialogResult = DialogResult.OK;
                }
            };
            Controls.AddRange(new Control[] { m_Tasks, m_Description, m_Share, cancel });
            // No AcceptButton is set, so only a click on Share starts the share.
            CancelButton = cancel;
        }

        private void UpdateShareEnabled()
        {
            m_Share.Enabled = m_Tasks.CheckedItems.Count > 0 && m_Description.Text.Trim().Length > 0;
        }

        /// <summary>
        /// Shares the checked tasks with the description; false when the share failed or was refused.
        /// </summary>
        internal bool ShareCheckedTasks(string description)
        {
            List<int> taskIds = m_Tasks.CheckedItems.Cast<QuadriTaskType>().Select(taskType => taskType.TaskTypeID).ToList();
            string quadriModelName = Utilities.GetQuadriModelNameFromQuadriModel(m_Model);
            var affected = new Dictionary<int, HashSet<int>>();
            var modified = new Dictionary<int, HashSet<int>>();
            // Fills the affected and modified maps by ref; getShareDependencies uses them to add
            // the checked tasks' result objects.
            ServerManagerFactory.Instance().downloadResultObjectsToTaskTypes(quadriModelName, Utilities.getWorksetProperties(m_Model), ref affected, ref modified);
            ItemsToShare itemsToShare = ServerManagerFactory.Instance().getShareDependencies(quadriModelName, m_Model.TaskTree.TaskManagerPtr, taskIds, affected, modified);
            try
            {
                bool shared = Share.Run(m_Model, m_ReleaseReservations, false, itemsToShare, description);
                // Runs when Share.Run returns, whether it returned true or false.
                ServerUI.RefreshLocallyChangedFlag(m_Model);
                return shared;
            }
            catch (ServerAccessException ex)
            {
                m_Log.Error("Share of the selected tasks failed", ex);
                // Hands the failure to the common server error handling; returning false keeps the
                // dialog open.
                ServerOperations.HandleServerAccessException(ex);
                return false;
            }
        }
    }
}
