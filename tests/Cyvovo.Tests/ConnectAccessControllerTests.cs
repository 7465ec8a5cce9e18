/*
 * Exercises the controller that replays remembered Connect choices. Options naming a project and a
 * folder path are given to it together with a signed-in client, and it resolves those names
 * against the server. The import test uploads two revisions into Models, has the controller
 * download the file again from the remembered folder, and then points the options at a folder that
 * does not exist. The export test asks the controller for the local output path, writes a file
 * there, and lets the controller upload it into the remembered folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Brimeto.Connect.Server;
using Cyvovo.Beldalio.Extensions.BrimetoConnect;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Novapoint.TcConnect.TcService;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The tools' access to Connect: reruns of an import and of an export find the project folder
    /// chosen last time again, download the file read there or upload the file written, through the
    /// Connect client and the server stand-in.
    /// </summary>
    public class ConnectAccessControllerTests
    {
        /// <summary>
        /// The client signed in to the Connect stand-in (the identity service is not part of this job).
        /// </summary>
        private class SignedInClient : BrimetoConnectServiceClient
        {
            /// <summary>
            /// Kept so the login goes through the same data service that the base client uses for
            /// every later call.
            /// </summary>
            private readonly BrimetoDataService m_Service;

            public SignedInClient(BrimetoDataService service) : base(null, service)
            {
                m_Service = service;
            }

            /// <summary>
            /// Replaces the interactive sign-in with a fixed token, so no identity service is
            /// needed. It returns true when LoginAsync gives a result.
            /// </summary>
            public override async Task<bool> AuthenticateAndLogin()
            {
                var result = new BrimetoIdentityAuthenticationResult(new Brimeto.Identity.AuthenticationResult
                {
                    AccessToken = "token-1",
                    UserInfo = new Brimeto.Identity.UserInfo { GivenName = "Ada", FamilyName = "Lovelace" }
                });
                return await m_Service.LoginAsync(result) != null;
            }
        }

        private static ConnectServer StartServer()
        {
            // The same free-port pick as before: bind to port 0, read the port, and release it so
            // the server can take it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = new ConnectServer(new Uri("http://localhost:" + port + "/connect/api/"));
            server.Start();
            return server;
        }

        [Fact]
        public void ARerunOfAnImportDownloadsTheNewestRevisionOfTheFileFromTheRememberedFolder()
        {
            string work = Path.Combine(Path.GetTempPath(), "ConnectAccessTest" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            using (var server = StartServer())
            {
                server.AddProject("Ring road", "europe");
                var client = new SignedInClient(new BrimetoDataService(server.Address));
                Assert.True(client.AuthenticateAndLogin().Result);
                ConnectedProject project = client.GetProjects().Result.Single();
                // With a null parent, MakeFolderAsync makes Models directly under the project and
                // returns it, so the uploads below land in that folder.
                ConnectedFolder models = client.DataService.MakeFolderAsync(project, null, "Models").Result;
                string local = Path.Combine(work, "plan.txt");
                File.WriteAllText(local, "first");
                client.UploadFile(project, models, "plan.txt", local, "", false).Wait();
                File.WriteAllText(local, "second");
                client.UploadFile(project, models, "plan.txt", local, "", false).Wait();

                // The remembered file names an older local path and revision 1. The checks below
                // show that the rerun goes by the project and folder names, fetching revision 2
                // into the output base rather than that path.
                var remembered = new ConnectAccessControllerOptions
                {
                    SelectedProject = "Ring road",
                    SelectedObjectList = new List<string> { "Models" },
                    SelectedFiles = new List<Tuple<string, string>> { Tuple.Create(@"C:\earlier\plan.txt", "1") }
                };
                var controller = new ConnectAccessController(client, remembered);
                // Exactly one file comes back. It is downloaded into OutputPathBase, carries the
                // newest revision, and has an external path that runs from the project to the
                // folder.
                SelectedFileInfo file = controller.GetFilesToReImportAsync().Result.Single();

                Assert.Equal("second", File.ReadAllText(file.FilePath));
                Assert.Equal(ConnectAccessController.OutputPathBase, Path.GetDirectoryName(file.FilePath));
                Assert.Equal("2", file.Revision);
                Assert.Equal(new[] { "Ring road", "Models" }, file.ExternalPath.Select(p => p.Name));
                // The result holds the folder names below the project, without the project itself.
                Assert.Equal(new List<string> { "Models" }, controller.GetObjectPathListFromSecond());

                // A folder that is gone gives nothing to read.
                remembered.SelectedObjectList = new List<string> { "Drawings" };
                // The options are changed in place and a new controller is built. With no folder
                // of that name, the result is an empty list rather than an error.
                Assert.Empty(new ConnectAccessController(client, remembered).GetFilesToReImportAsync().Result);
            }
        }

        [Fact]
        public void ABatchRerunOfAnExportUploadsTheWrittenFileIntoTheRememberedFolder()
        {
            using (var server = StartServer())
            {
                server.AddProject("Ring road", "europe");
                var client = new SignedInClient(new BrimetoDataService(server.Address));
                Assert.True(client.AuthenticateAndLogin().Result);
                ConnectedProject project = client.GetProjects().Result.Single();
                ConnectedFolder models = client.DataService.MakeFolderAsync(project, null, "Models").Result;

                // OutPutFileName is a bare file name; the controller places it under the export
                // base path.
                var remembered = new ConnectAccessControllerOptions
                {
                    SelectedProject = "Ring road",
                    SelectedObjectList = new List<string> { "Models" },
                    OutPutFileName = "road.dwg"
                };
                var controller = new ConnectAccessController(client, remembered);
                // The local path is the export base joined with the remembered file name, and it
                // is written before the upload reads it.
                string local = controller.GetSelectedFullPathOutputFileFromOptions();
                Assert.Equal(Path.Combine(ConnectAccessController.GetExportPathBase(), "road.dwg"), local);
                File.WriteAllText(local, "drawing");

                // UploadFileAsBatch takes the file from that path and the folder from the options.
                // Afterwards road.dwg is the only file in Models.
                Assert.True(controller.UploadFileAsBatch().Result.UploadedSuccessfully);
                Assert.Equal("road.dwg", client.GetFiles(project, models).Result.Single().Name);
                Assert.Equal(new List<string> { "Models" }, controller.GetObjectPathListFromSecond());
            }
        }
    }
}
