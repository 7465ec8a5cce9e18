using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Brimeto.Connect.Server;
using Cyvovo.Beldalio.Extensions.BrimetoConnect;
using Cyvovo.Core.IO.ConnectionModel;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The Brimeto Connect client: signed in, it lists a project's folders and files, uploads a
    /// file and downloads it into a model's folder, through the Connect server stand-in on loopback.
    /// </summary>
    public class BrimetoConnectTests
    {
        private static ConnectServer StartServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = new ConnectServer(new Uri("http://localhost:" + port + "/connect/api/"));
            server.Start();
            return server;
        }

        private static BrimetoIdentityAuthenticationResult SignedIn(string token)
        {
            return new BrimetoIdentityAuthenticationResult(new Brimeto.Identity.AuthenticationResult
            {
                AccessToken = token,
                UserInfo = new Brimeto.Identity.UserInfo { GivenName = "Ada", FamilyName = "Lovelace" }
            });
        }

        [Fact]
        public void ListsAProjectsFoldersUploadsAFileAndDownloadsItIntoAModelFolder()
        {
            string work = Path.Combine(Path.GetTempPath(), "ConnectTest" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            using (var server = StartServer())
            {
                server.AddProject("Ring road", "europe");
                var dataService = new BrimetoDataService(server.Address);
                Assert.NotNull(dataService.LoginAsync(SignedIn("token-1")).Result);
                var client = new BrimetoConnectServiceClient(null, dataService);

                ConnectedProject project = client.GetProjects().Result.Single();
                Assert.Equal("Ring road", project.Name);
                dataService.MakeFolderAsync(project, null, "Models").Wait();
                string local = Path.Combine(work, "plan.txt");
                File.WriteAllText(local, "first");
                Assert.True(client.UploadFile(project, null, "plan.txt", local, "", false).Result.UploadedSuccessfully);
                File.WriteAllText(local, "second");
                Assert.True(client.UploadFile(project, null, "plan.txt", local, "", false).Result.UploadedSuccessfully);

                client.UpdateChildObjects(project).Wait();
                Assert.Equal("Models", project.FolderList.Single().Name);
                ConnectedFile file = project.FileList.Single();
                Assert.Equal(2, file.Sequence);

                string modelFolder = Path.Combine(work, "Model");
                Directory.CreateDirectory(modelFolder);
                var downloaded = client.DownloadFile(file, project, modelFolder).Result;
                Assert.Equal("second", File.ReadAllText(downloaded.Item1));
                Assert.Equal("2", downloaded.Item2);
            }
        }

        [Fact]
        public void WithoutAnAccessTokenLoginFailsAndNoProjectsAreListed()
        {
            using (var server = StartServer())
            {
                server.AddProject("Ring road", "europe");
                var dataService = new BrimetoDataService(server.Address);
                Assert.Null(dataService.LoginAsync(SignedIn("")).Result);
                Assert.Empty(dataService.GetProjects().Result);
            }
        }
    }
}
