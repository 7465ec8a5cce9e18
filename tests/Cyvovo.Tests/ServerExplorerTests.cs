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
using Cyvovo.Novapoint.Core.Server.UI;
using Divelements.SandGrid;
using QuadriBIMClientAPI.Server;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The server explorer of the viewer (its View tab's button): the model server connections, each logging on when
    /// first expanded and listing the server's models and their projects; a node's context menu runs the server
    /// actions written for it.
    /// </summary>
    public class ServerExplorerTests
    {
        /// <summary>
        /// Once the viewer's main window is shown: starts a model server stand-in with a connection to it, opens the
        /// server explorer and uses it.
        /// </summary>
        public class ServerExplorerJob : MarshalByRefObject
        {
            public string[] Result { get; private set; }

            public string Error { get; private set; }

            public void RunWhenShown()
            {
                var timer = new Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    if (ApplicationBase.Instance?.MainForm == null || !ApplicationBase.Instance.MainForm.Visible)
                        return;
                    timer.Stop();
                    try
                    {
                        Run();
                    }
                    catch (Exception ex)
                    {
                        Error = ex.ToString();
                    }
                    finally
                    {
                        ApplicationBase.Exit();
                    }
                };
                timer.Start();
            }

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

            private void Run()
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
                    server.AddProject("Road", "Project A", "");
                    server.Start();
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
                        Result = new[] { string.Join(",", Texts(connection.NestedRows)), string.Join(",", Texts(model.NestedRows)) };
                    }
                    finally
                    {
                        ServerModelManager.Instance.EnsureAllEntitiesAreLoggedOff();
                        File.Delete(connectionFile);
                    }
                }
            }
        }

        [Fact]
        public void AConnectionLogsOnWhenExpandedAndListsItsModelsAndProjects()
        {
            string program = typeof(NovapointViewer).Assembly.Location;
            var domain = AppDomain.CreateDomain("Viewer", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(program), ConfigurationFile = program + ".config" });
            try
            {
                var job = (ServerExplorerJob)domain.CreateInstanceAndUnwrap(typeof(ServerExplorerJob).Assembly.FullName, typeof(ServerExplorerJob).FullName);
                job.RunWhenShown();
                domain.ExecuteAssembly(program, new[] { "--language", "ENU", "--config", "NOR" });

                Assert.True(job.Error == null, job.Error);
                Assert.Equal(new[] { "Road model", "Project A" }, job.Result);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
