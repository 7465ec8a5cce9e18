using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using QuadriBIMClientAPI.Model;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// The dialog a share asks its change set's description with: it shows what the share sends (new, updated and
    /// deleted features, net elements and tasks, see ChangeSetModel) and takes the description the change set is
    /// known by on the server.
    /// </summary>
    public class ChangeSetDialogController
    {
        private readonly ChangeSetModel m_ChangeSet;
        private readonly string m_ModelName;

        /// <param name="itemsToShare">What the share sends; null for every change of the model.</param>
        public ChangeSetDialogController(QuadriModel model, ItemsToShare itemsToShare)
        {
            m_ChangeSet = new ChangeSetModel(model, itemsToShare);
            m_ModelName = model.Name;
        }

        /// <summary>The description the user gave the change set.</summary>
        public string Description { get; private set; }

        /// <summary>Shows the dialog; false when the user cancels it (the share then stops).</summary>
        public bool Show()
        {
            m_ChangeSet.Update(CancellationToken.None);
            using (var form = new Form { Text = Resource1.ProgressBarTitleShare + " - " + m_ModelName, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(420, 250) })
            {
                var changes = new Label { Location = new Point(12, 12), Size = new Size(396, 70), Text = string.Format(
                    "Features: {0} new, {1} updated, {2} deleted\nNet elements: {3} new, {4} updated, {5} deleted\nTasks: {6} new, {7} updated, {8} deleted",
                    m_ChangeSet.FeatureCounters.New, m_ChangeSet.FeatureCounters.Updated, m_ChangeSet.FeatureCounters.Deleted,
                    m_ChangeSet.NetElementCounters.New, m_ChangeSet.NetElementCounters.Updated, m_ChangeSet.NetElementCounters.Deleted,
                    m_ChangeSet.TaskCounters.New, m_ChangeSet.TaskCounters.Updated, m_ChangeSet.TaskCounters.Deleted) };
                var description = new TextBox { Location = new Point(12, 90), Size = new Size(396, 110), Multiline = true };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(252, 212), Enabled = false };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 212) };
                // a change set is known by its description: it cannot be shared without one
                description.TextChanged += (sender, e) => ok.Enabled = description.Text.Trim().Length > 0;
                form.Controls.AddRange(new Control[] { changes, description, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog(ServerOperations.ParentForm) != DialogResult.OK)
                {
                    return false;
                }
                Description = description.Text.Trim();
                return true;
            }
        }
    }
}
