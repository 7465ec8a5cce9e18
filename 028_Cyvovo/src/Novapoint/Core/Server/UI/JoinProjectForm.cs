using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.Toolkits;
using QuadriBIMClientAPI.Model;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// Joins the user to a project of a server logged on to: the projects of those servers (those the server explorer
    /// logged on to among them) are listed; the user is added to the chosen one's users, and a workset of it is
    /// downloaded and opened.
    /// </summary>
    public class JoinProjectForm : Form
    {
        private readonly ListBox m_Projects = new ListBox { Dock = DockStyle.Fill, FormattingEnabled = true };

        public JoinProjectForm()
        {
            Text = "Join project";
            ClientSize = new Size(400, 320);
            MinimizeBox = MaximizeBox = false;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var join = new Button { Text = "Join", Enabled = false };
            m_Projects.SelectedIndexChanged += (sender, e) => join.Enabled = m_Projects.SelectedItem != null;
            join.Click += (sender, e) =>
            {
                Join((ServerProjectModel)m_Projects.SelectedItem);
                DialogResult = DialogResult.OK;
            };
            buttons.Controls.AddRange(new Control[] { cancel, join });
            Controls.Add(m_Projects);
            Controls.Add(buttons);
            CancelButton = cancel;
            foreach (ServerModel serverModel in ServerModelManager.Instance.ServerModels
                .Concat(ServerModelManager.Instance.ServerEntities.SelectMany(entity => entity.ServerModels)).Where(model => model.IsLoggedOn))
            {
                foreach (ServerProjectModel project in serverModel.ServerProjects)
                {
                    m_Projects.Items.Add(project);
                }
            }
            m_Projects.Format += (sender, e) => e.Value = ((ServerProjectModel)e.ListItem).TaskType.Name;
        }

        /// <summary>
        /// Adds the user logged on to the project's server to the project's users, and downloads a workset of the
        /// project into a folder of its own in the download folder (named after the project), opened in the binder.
        /// </summary>
        internal static void Join(ServerProjectModel project)
        {
            ServerUI.AddAdminUser((ServerProject)project.TaskType);
            string projectFolder = ServerUI.EnsureDownloadFolder(ServerUI.FindQuadriDownloadFolder(project.Project));
            string worksetName = ServerUI.GetSuggestedQuadriModelName(project.Project, projectFolder);
            string workset = Path.Combine(ServerUI.EnsureDownloadFolder(Path.Combine(projectFolder, worksetName)), worksetName);
            List<LockWrapper> locks = null;
            if (ServerUI.GetModelFromServer(project.Project, workset, project.TaskType.Description, ServerManagerFactory.Instance().getArchive().CRS, ref locks)
                && (BinderActions.HasCurrentBinder || BinderActions.NewDefaultBinder()))
            {
                Novapoint.CurrentBinder.ActiveModel = new FileHandlingPolicies(Cyvovo.Core.ServiceManager.Instance)
                    .OpenQuadriModelFileAndAddToBinder(workset + QuadriModel.FileExtension);
            }
        }
    }
}
