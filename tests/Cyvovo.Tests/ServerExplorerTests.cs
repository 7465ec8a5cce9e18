using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core.UI.ServerExplorerView;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Server.UI;
using Divelements.SandGrid;
using QuadriBIMClientAPI.Model;
using QuadriBIMClientAPI.Server;
using Xunit;
using Utilities = Cyvovo.Novapoint.Core.Server.UI.Utilities;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The server explorer of the viewer (its View tab's button): the model server connections, each logging on when
    /// first expanded and listing the server's models and their projects; a project's context menu joins it (a workset
    /// of it is downloaded and opened).
    /// </summary>
    public class ServerExplorerTests
    {
        /// <summary>
        /// Once the viewer's main window is shown: starts a model server stand-in with a connection to it, opens the
        /// server explorer and uses it.
        /// </summary>
        public class ServerExplorerJob : ViewerJob
        {
            /// <summary>Answers the first dialog of type <typeparamref name="TDialog"/> shown while <paramref name="act"/> runs.</summary>
            internal static void Answering<TDialog>(Action<TDialog> inDialog, Action act) where TDialog : Form
            {
                var timer = new Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    TDialog dialog = Application.OpenForms.OfType<TDialog>().FirstOrDefault(form => form.Visible);
                    if (dialog == null)
                        return;
                    timer.Stop();
                    inDialog(dialog);
                };
                timer.Start();
                try
                {
                    act();
                    Application.DoEvents();
                }
                finally
                {
                    timer.Stop();
                }
            }

            /// <summary>Types the user name and password into the log on dialog and confirms it.</summary>
            internal static void LogOnAs(NovapointLoginForm form, string userName)
            {
                TextBox[] boxes = form.Controls.OfType<TextBox>().ToArray();
                boxes[0].Text = userName;
                boxes[1].Text = "secret";
                form.Controls.OfType<Button>().Single(button => button.Text == "OK").PerformClick();
            }

            private static IEnumerable<string> Texts(GridRowCollection rows)
            {
                return rows.Cast<GridRow>().Select(row => row.Cells[0].Text);
            }

            protected override void Run()
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                Directory.CreateDirectory(Utilities.ServerConnectionsFolder);
                string name = "Test" + Guid.NewGuid().ToString("N").Substring(0, 8);
                string connectionFile = Path.Combine(Utilities.ServerConnectionsFolder, name + ".Server.xml");
                File.WriteAllText(connectionFile, "<Servers><Server><Alias>" + name + "</Alias><ServerName>127.0.0.1</ServerName><Port>" + port +
                    "</Port><QMMName>qmm</QMMName></Server></Servers>");
                using (var server = new QuadriServer(port, "qmm"))
                {
                    server.AddSchema("Road", "Road model", 25832, "");
                    int projectId = server.AddProject("Road", "Project A", "");
                    server.Start();
                    string source = Path.Combine(Path.GetTempPath(), name + QuadriModel.FileExtension);
                    using (QuadriModel objects = QuadriModel.CreateNew(source, new QuadriProjectCreateArgs(), QuadriModelCategory.Local))
                    {
                        objects.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                        objects.Save();
                    }
                    server.SetProjectObjects(projectId, File.ReadAllText(Path.ChangeExtension(source, QuadriModel.GddFileExtension)));
                    string worksetFolder = null;
                    try
                    {
                        ApplicationBase.Instance.ActionManager.Find("Cyvovo.Core.UI.ViewGroupAction:ServerExplorerViewId").Execute();
                        var explorer = ApplicationBase.Instance.UI.WindowManager.Views.OfType<ServerExplorerViewContainer>().Single();
                        GridRow connection = explorer.Tree.Rows.Cast<GridRow>().Single(row => row.Cells[0].Text == name);

                        // Expanding the connection logs on (the user types name and password) and lists its models; a model
                        // expanded lists its projects.
                        Answering<NovapointLoginForm>(form => LogOnAs(form, "surveyor"), () => connection.Expanded = true);
                        GridRow model = connection.NestedRows.Cast<GridRow>().Single();
                        model.Expanded = true;
                        GridRow project = model.NestedRows.Cast<GridRow>().Single();

                        // The project's menu joins it: the user becomes one of its users, and a workset of it is downloaded
                        // (with the project's objects) and opened.
                        explorer.Tree.SelectElement(project);
                        Answering<JoinProjectForm>(form =>
                        {
                            form.Controls.OfType<ListBox>().Single().SelectedIndex = 0;
                            form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(button => button.Text == "Join").PerformClick();
                        }, () => explorer.GetMenuItems(explorer.Tree.GetRowNode(project)).Single(item => item.Text == "Join Project...").PerformClick());
                        var workset = (QuadriModel)ApplicationBase.DataManager.ActiveModel;
                        worksetFolder = Path.GetDirectoryName(workset.FileName);
                        Result = new[]
                        {
                            string.Join(",", Texts(connection.NestedRows)), string.Join(",", Texts(model.NestedRows)),
                            string.Join(",", ((ServerProject)ServerManagerFactory.Instance().taskTypeGet(projectId)).UserList.Select(user => user.Id)),
                            workset.Name, workset.IsFromServer().ToString(), workset.Project.GetCompleteFeatureSet().Count.ToString(),
                        };
                    }
                    finally
                    {
                        ApplicationBase.DataManager.CurrentModelSet = null;
                        ServerModelManager.Instance.EnsureAllEntitiesAreLoggedOff();
                        File.Delete(connectionFile);
                        File.Delete(source);
                        if (worksetFolder != null)
                            Directory.Delete(worksetFolder, true);
                    }
                }
            }
        }

        [Fact]
        public void AConnectionLogsOnWhenExpandedAndAProjectJoinedFromItsMenuOpensAWorksetOfIt()
        {
            using (var viewer = new ViewerDomain())
            {
                var job = viewer.Create<ServerExplorerJob>();
                job.RunWhenShown();
                viewer.Run();

                Assert.True(job.Error == null, job.Error);
                Assert.Equal(new[] { "Road model", "Project A", "surveyor", "Project A_1", "True", "1" }, job.Result);
            }
        }
    }
}
