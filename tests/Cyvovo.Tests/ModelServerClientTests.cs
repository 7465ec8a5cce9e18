using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Cyvovo.Novapoint.Core.Server.UI;
using QuadriBIMClientAPI.Model;
using QuadriBIMClientAPI.Server;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The model server client: it logs on to the model server stand-in through a server connection file and lists
    /// the server's models and their projects; a transaction with the server leaves a file beside the model while it
    /// runs, so that an interrupted share can be recovered at the next start.
    /// </summary>
    public class ModelServerClientTests
    {
        [Fact]
        public void TransactionFileIsReadBackAsWrittenAndDeletedWithTheModelsTrsFile()
        {
            string model = Path.Combine(Path.GetTempPath(), "TransactionTest" + Guid.NewGuid().ToString("N") + ".qmm");
            string trs = Path.ChangeExtension(model, "trs");
            File.WriteAllText(trs, "");

            new TransactionMetaData(model, ServerOperationEnum.Share, 12, 300, 7)
                .CreateTransactionFile(TransactionMetaData.TransactionStageEnum.LocalSaveCompleted);
            var read = new TransactionMetaData(model);
            read.ReadTransactionFile();

            Assert.Equal(ServerOperationEnum.Share, read.ServerOperationType);
            Assert.Equal(12, read.TransactionTaskId);
            Assert.Equal(300, read.TransactionTimeout);
            Assert.Equal(7, read.TransactionId);
            Assert.Equal(TransactionMetaData.TransactionStageEnum.LocalSaveCompleted, read.TransactionStage);

            read.DeleteTransactionFiles();
            Assert.False(File.Exists(Path.ChangeExtension(model, "InTransaction")));
            Assert.False(File.Exists(trs));
            Assert.Equal(TransactionMetaData.TransactionStageEnum.None, read.TransactionStage);
        }

        private static QuadriServer StartedServer(out string connectionFile)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var server = new QuadriServer(port, "qmm");
            server.AddSchema("Road", "Road model", 25832, "Roads of the region");
            server.AddProject("Road", "Project B", "");
            server.AddProject("Road", "Project A", "");
            server.AddProject("Rail", "Other schema's project", "");
            server.Start();

            Directory.CreateDirectory(Utilities.ServerConnectionsFolder);
            connectionFile = Path.Combine(Utilities.ServerConnectionsFolder, "Test" + Guid.NewGuid().ToString("N") + ".Server.xml");
            File.WriteAllText(connectionFile, "<Servers><Server><Alias>Test</Alias><ServerName>127.0.0.1</ServerName><Port>" + port +
                "</Port><QMMName>qmm</QMMName></Server></Servers>");
            return server;
        }

        [Fact]
        public void ServerModelOfAConnectionLogsOnAndListsTheProjectsOfItsSchema()
        {
            string connectionFile;
            using (StartedServer(out connectionFile))
            {
                ServerModelManager manager = ServerModelManager.Instance;
                try
                {
                    manager.UpdateServersFromLocalCache();
                    ServerModel serverModel = manager.FindModelFromFileName(new Utilities.FileProperties(connectionFile));
                    Assert.NotNull(serverModel);

                    Assert.True(serverModel.LogOn("surveyor", "secret"));
                    manager.ExpandServer(serverModel);

                    Assert.Equal("Road", serverModel.SchemaName);
                    Assert.Equal("Road model", serverModel.ModelName);
                    Assert.Equal("Roads of the region", serverModel.ModelSchemaComments);
                    Assert.True(serverModel.IsLoggedOn);
                    Assert.Same(serverModel, manager.ActiveServerModelModel);
                    Assert.Equal(new[] { "Project A", "Project B" }, serverModel.ServerProjects.Select(project => project.TaskType.Name).ToArray());
                    Assert.Equal(25832, ServerManagerFactory.Instance().getArchive().CRS.CoordSys);

                    serverModel.LogOff(true);
                    Assert.False(serverModel.IsLoggedOn);
                    Assert.Empty(serverModel.ServerProjects);
                    Assert.True(serverModel.HasBeenLoggedOnSuccessfullyInThisSession);
                }
                finally
                {
                    manager.ClearServers();
                    File.Delete(connectionFile);
                }
            }
        }

        [Fact]
        public void LogOnWithoutAUserNameIsRefusedAndListsNothing()
        {
            string connectionFile;
            using (StartedServer(out connectionFile))
            {
                try
                {
                    var serverModel = new ServerModel(new Utilities.FileProperties(connectionFile));
                    Assert.False(serverModel.LogOn("", ""));
                    Assert.False(serverModel.IsLoggedOn);
                    Assert.False(serverModel.HasBeenLoggedOnSuccessfullyInThisSession);
                    Assert.Empty(serverModel.ServerProjects);
                    Assert.Null(ServerModelManager.Instance.GetModelSchemaInfos("", "", serverModel.ServerProperties));
                }
                finally
                {
                    File.Delete(connectionFile);
                }
            }
        }
    }
}
