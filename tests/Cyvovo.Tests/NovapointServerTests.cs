/*
 * Runs the server in process with the configuration shipped next to the test binaries, and talks
 * to it over loopback TCP as a client does. Each connection first sends a ConnectedClient with
 * BinaryFormatter, then command objects, and reads back the same command type with its Result
 * filled. StartedServer picks a free port and keeps the test thread's synchronization context away
 * from the server. Tests that need a model build a binder in a temporary folder, make it the data
 * manager's current model set and put the previous set back. The map strategy is called directly
 * inside a separate viewer domain, not through the socket.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Communication;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.Communication;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The Novapoint server: a client on this machine connects, introduces itself and sends
    /// commands; each is executed by the strategy the shipped Server.xml registers for it (on the
    /// active model of the current binder, for a model's command) and comes back with its result.
    /// </summary>
    public class NovapointServerTests
    {
        /// <summary>
        /// Read from the test output folder at run time; the commands below are answered by
        /// whatever strategies this file registers for them.
        /// </summary>
        private static readonly string ServerConfig =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Default", "Server.xml");

        /// <summary>
        /// Tries the ports FindAvailablePorts offers, in turn. Start returns false on a port it
        /// cannot take, so the loop moves on, and the exception is thrown only after every offered
        /// port has failed.
        /// </summary>
        private static NovapointServer StartedServer()
        {
            // The server executes its commands on the synchronization context it is started on; the test thread
            // waits for the answers, so it is started on none (a form made by an earlier test leaves one).
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                var server = new NovapointServer();
                foreach (int port in NovapointServer.FindAvailablePorts())
                {
                    if (server.Start(ServerConfig, port))
                    {
                        return server;
                    }
                }
                throw new InvalidOperationException("no free port");
            }
            finally
            {
                // Put back whatever happens, so later code on this thread sees its own context
                // again.
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        [Fact]
        public void ClientCommandIsExecutedByItsStrategyAndAnswered()
        {
            using (var server = StartedServer())
            {
                // Filled from the event handler and read on the test thread after the wait, hence
                // the lock while it is written.
                var statuses = new List<ConnectedClient.ClientConnectionStatus>();
                // Set when the client's disconnection is reported, so the test can wait for the
                // server to notice the closed socket.
                var left = new ManualResetEventSlim();
                server.ClientConnectionChanged += (sender, e) =>
                {
                    var args = (NovapointServer.ClientConnectionEventArgs)e;
                    lock (statuses)
                    {
                        statuses.Add(args.Status);
                    }
                    if (args.Status == ConnectedClient.ClientConnectionStatus.Disconnected)
                    {
                        left.Set();
                    }
                };

                var formatter = new BinaryFormatter();
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, server.Port);
                    NetworkStream stream = client.GetStream();
                    // The first object on the connection introduces the client with its two
                    // values; the commands follow it on the same stream.
                    formatter.Serialize(stream, new ConnectedClient(4711, "acad"));

                    formatter.Serialize(stream, new GetTerrainModelCommand());
                    // The server sends the command object back, and its Result carries the
                    // strategy's answer.
                    var answer = (GetTerrainModelCommand)formatter.Deserialize(stream);
                    var result = (GetTerrainModelCommandResult)answer.Result;
                    Assert.Equal("TestTerrain", result.TerrainModelPath);
                    Assert.Equal(1, result.ErrorCode);
                    // While this connection is open, it is the only client the server counts.
                    Assert.Equal(1, server.NumberOfConnectedClients);

                    // the strategy registered for it is not in this build, or executes nothing
                    formatter.Serialize(stream, new NovapointBaseCmdCommand { CmdParams = "*" });
                    var notImplemented = (NovapointBaseCmdCommand)formatter.Deserialize(stream);
                    Assert.Equal((int)ErrorCodes.CommandNotImplemented, notImplemented.Result.ErrorCode);
                }

                // Leaving the inner using closes the socket. The server reports the disconnection
                // on its own schedule, so the test waits up to 10 seconds before counting clients
                // again.
                Assert.True(left.Wait(TimeSpan.FromSeconds(10)));
                Assert.Equal(0, server.NumberOfConnectedClients);
                // Exactly one Connected and then one Disconnected for the one client, in that
                // order.
                Assert.Equal(new[] { ConnectedClient.ClientConnectionStatus.Connected, ConnectedClient.ClientConnectionStatus.Disconnected }, statuses.ToArray());
            }
        }

        [Fact]
        public void MapRequestIsAnsweredByTheWmsStrategyAndRefusedWithoutTheNovapointProgram()
        {
            using (var server = StartedServer())
            using (var client = new TcpClient())
            {
                var formatter = new BinaryFormatter();
                client.Connect(IPAddress.Loopback, server.Port);
                NetworkStream stream = client.GetStream();
                formatter.Serialize(stream, new ConnectedClient(4714, "wms"));

                // Sent through the socket, the map request is handled by the server's own
                // strategy, outside the viewer that MapJob runs in.
                formatter.Serialize(stream, new GetMapCommand { TaskName = "Plan", ImgWidth = 8, ImgHeight = 8 });
                var answer = (GetMapCommandResult)((GetMapCommand)formatter.Deserialize(stream)).Result;
                // An error code of -1 and no image: the request is refused, not drawn.
                Assert.Equal(-1, answer.ErrorCode);
                Assert.Null(answer.Image);
            }
        }

        /// <summary>
        /// Asks the viewer, started in an application domain of its own (the Novapoint program the map
        /// strategy works in), for WMS maps of a plan presentation task of its current binder's model, once its
        /// main window is shown; each answer comes back as text.
        /// </summary>
        public class MapJob : ViewerJob
        {
            /// <summary>
            /// Builds, inside the viewer domain, a binder with one model. The model holds a road
            /// line from (0,0,0) to (1000,1000,0) and a plan presentation task named Plan that
            /// selects everything and draws through an empty rule file. The job makes that binder
            /// current and records the text of four map requests in Result.
            /// </summary>
            protected override void Run()
            {
                // The rule file goes where the task's rule setting, which gives only a file name,
                // is looked up; the finally deletes it so the user configuration folder keeps no
                // test file.
                string rule = Path.Combine(Cyvovo.Novapoint.Core.NovapointConfiguration.UserConfigurationFolder, "DrawingRules", "GraphicalWindow", "NovapointServerTests_Plan.xml");
                try
                {
                    Directory.CreateDirectory(Folder);
                    Directory.CreateDirectory(Path.GetDirectoryName(rule));
                    File.WriteAllText(rule, "<RuleTree />");
                    string registryFile = Path.Combine(Folder, "Catalogue.xml");
                    File.WriteAllText(registryFile, "<TypeRegistry id=\"9\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"NovapointServerTests\"><FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType></TypeRegistry>");
                    using (var binder = new Binder(Path.Combine(Folder, "Project" + Binder.FileExtension)))
                    {
                        QuadriModel model = QuadriModel.CreateNew(Path.Combine(Folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
                        // Feature type 1 is the catalogue's Road; its only spatial attribute type,
                        // Centre line, receives the line.
                        QuadriFeatureItem road = model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                        new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0],
                            new LineString3D(new[] { new Point3D(0, 0, 0), new Point3D(1000, 1000, 0) })).Execute();
                        QuadriTaskDefinition plan = model.TaskTree.Root.CreateTaskDefinition(new PlanPresentationTaskSerializer().Definition, "Plan");
                        QuadriSelection selection = plan.Properties.EnsureSelection("SELECTION");
                        // Selecting all features in all locations puts the road among what the
                        // task draws.
                        selection.FeatureQuery.SelectAll = true;
                        selection.FeatureQuery.SelectAllLocations = true;
                        plan.Properties.set_StringProperties("Input.DrawingRuleFile.GraphicalWindow", "NovapointServerTests_Plan.xml");
                        // The map requests name the task Plan, the name given to both the
                        // definition and this execution.
                        plan.CreateNewExecution("Plan");
                        binder.Models.Add(model);
                        binder.ActiveModel = model;
                        // The strategy works on the current model set, so the binder is made
                        // current and the previous set is kept so it can be put back after the
                        // maps.
                        ModelSet previous = ApplicationBase.DataManager.CurrentModelSet;
                        ApplicationBase.DataManager.CurrentModelSet = binder;

                        // Every request uses the model's own projected CRS id, except the third,
                        // which asks for one more so that it is refused.
                        int crs = model.Project.CRS.ProjectedCrsId;
                        // Expected in order: "0 4x3 ffff0000" for the area 2000 to 2100, away from
                        // the road, where pixel (1,1) is the red background; "0 4x3 00000000"
                        // within the road's extent with Transparent set, so the pixel is fully
                        // clear; "-5" for a CRS that is not the model's; "-6" for a task name the
                        // model lacks.
                        Result = new[]
                        {
                            // an area beside the features: the background
                            Map(new GetMapCommand { TaskName = "Plan", CrsId = crs, MinX = 2000, MinY = 2000, MaxX = 2100, MaxY = 2100, ImgWidth = 4, ImgHeight = 3, BgColor = Color.Red }),
                            // a small area within them, drawn through the task's rule by the plan renderer (a stand-in: it draws nothing)
                            Map(new GetMapCommand { TaskName = "Plan", CrsId = crs, MinX = 10, MinY = 10, MaxX = 10.5, MaxY = 10.5, ImgWidth = 4, ImgHeight = 3, BgColor = Color.Red, Transparent = true }),
                            Map(new GetMapCommand { TaskName = "Plan", CrsId = crs + 1, ImgWidth = 4, ImgHeight = 3 }),
                            Map(new GetMapCommand { TaskName = "Other", CrsId = crs, ImgWidth = 4, ImgHeight = 3 }),
                        };
                        ApplicationBase.DataManager.CurrentModelSet = previous;
                    }
                }
                finally
                {
                    File.Delete(rule);
                }
            }

            /// <summary>
            /// Calls the strategy directly and turns its result into text that can cross the domain
            /// boundary. With no image, the text is just the error code; otherwise it is the code,
            /// the size and the ARGB of pixel (1,1) in eight hex digits, so opaque red gives
            /// ffff0000.
            /// </summary>
            private static string Map(GetMapCommand command)
            {
                new Cyvovo.Novapoint.Service.Quadri.WMS.GetMapCommandStrategy().ExecuteCommand(command);
                var result = (GetMapCommandResult)command.Result;
                if (result.Image == null)
                    return result.ErrorCode.ToString();
                return string.Format("{0} {1}x{2} {3:x8}", result.ErrorCode, result.Image.Width, result.Image.Height, result.Image.GetPixel(1, 1).ToArgb());
            }
        }

        [Fact]
        public void MapOfAPlanPresentationTaskIsItsBackgroundBesideItsFeaturesAndDrawnByThePlanRendererWithin()
        {
            // RunWhenShown queues the job to run once the viewer's main window is shown, and the
            // job's Error and Result are read after Run returns.
            using (var viewer = new ViewerDomain())
            {
                var job = viewer.Create<MapJob>();
                job.RunWhenShown();
                viewer.Run();

                // Error is passed as the message, so a failure inside the domain shows its text.
                Assert.True(job.Error == null, job.Error);
                Assert.Equal(new[] { "0 4x3 ffff0000", "0 4x3 00000000", "-5", "-6" }, job.Result);
            }
        }

        [Fact]
        public void StartOnATakenPortFailsSoTheNextPortIsTried()
        {
            // The second server is asked for the very port the first one holds.
            using (var first = StartedServer())
            using (var second = new NovapointServer())
            {
                // This is the overload without a configuration file; both its false result and
                // ServerStarted report the failure.
                Assert.False(second.Start(first.Port));
                Assert.False(second.ServerStarted);
                // A port in use is not offered, which is why StartedServer moves on to the next
                // one.
                Assert.DoesNotContain(first.Port, NovapointServer.FindAvailablePorts());
            }
        }

        [Fact]
        public void ModelGuidCommandIsExecutedOnTheActiveModelOfTheCurrentBinder()
        {
            // A throwaway application is built only when no instance exists, so the test has one
            // when ApplicationBase.DataManager is read below.
            if (ApplicationBase.Instance == null)
            {
                new RibbonConfigurationTests.TestApplication();
            }
            bool configured = false;
            // Configured here only if no earlier test has done it, and the flag makes the finally
            // unconfigure only what this test configured.
            if (!QuadriModel.IsConfigured)
            {
                var modelDataManager = new DataManager();
                modelDataManager.RegisterModelFactory(new QuadriModelFactory());
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "NovapointServerTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry(), DataManager = modelDataManager, UserLoggerProvider = new EmptyUserLogProvider() });
                configured = true;
            }
            string folder = Path.Combine(Path.GetTempPath(), "NovapointServerTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string registryFile = Path.Combine(folder, "Catalogue.xml");
            File.WriteAllText(registryFile, "<TypeRegistry id=\"9\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"NovapointServerTests\"><FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>");
            IDataManager dataManager = ApplicationBase.DataManager;
            // The current model set is replaced during the test and restored in finally, so later
            // tests find it as it was.
            ModelSet previous = dataManager.CurrentModelSet;
            var formatter = new BinaryFormatter();
            try
            {
                using (var server = StartedServer())
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, server.Port);
                    NetworkStream stream = client.GetStream();
                    formatter.Serialize(stream, new ConnectedClient(4712, "acad"));

                    // a model set that is no binder: no model to answer for
                    dataManager.CurrentModelSet = new ModelSet();
                    formatter.Serialize(stream, new GetQuadriModelGuidCommand());
                    var noBinder = (GetQuadriModelGuidCommand)formatter.Deserialize(stream);
                    // A plain model set has no active model, so the answer is NoProjectLoaded.
                    Assert.Equal((int)Errors.NoProjectLoaded, noBinder.Result.ErrorCode);

                    using (var binder = new Binder(Path.Combine(folder, "Project" + Binder.FileExtension)))
                    {
                        QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
                        model.Save();
                        binder.Models.Add(model);
                        // The command is answered from the binder's active model, so this is the
                        // model whose id must come back.
                        binder.ActiveModel = model;
                        dataManager.CurrentModelSet = binder;

                        formatter.Serialize(stream, new GetQuadriModelGuidCommand());
                        var answer = (GetQuadriModelGuidCommand)formatter.Deserialize(stream);
                        Assert.Equal((int)Errors.NoErrors, answer.Result.ErrorCode);
                        // The guid comes back as text and is compared with the ToString form of
                        // ModelId.
                        Assert.Equal(model.ModelId.ToString(), ((GetQuadriModelGuidCommandResult)answer.Result).QuadriModelGuid);
                        // Restored before the binder is disposed at the end of this block, so the
                        // data manager is not left holding it; the finally does the same when an
                        // assertion fails first.
                        dataManager.CurrentModelSet = previous;
                    }
                }
            }
            finally
            {
                dataManager.CurrentModelSet = previous;
                if (configured)
                {
                    QuadriModel.Unconfigure();
                }
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TaskAttachmentCommandsAnswerTheFileOfATaskAndTheTasksOfAFileAsAskedFor()
        {
            // As in the guid test, the application and the model configuration are set up only
            // when missing, and undone only by the test that set them up.
            if (ApplicationBase.Instance == null)
            {
                new RibbonConfigurationTests.TestApplication();
            }
            bool configured = false;
            if (!QuadriModel.IsConfigured)
            {
                var modelDataManager = new DataManager();
                modelDataManager.RegisterModelFactory(new QuadriModelFactory());
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "NovapointServerTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry(), DataManager = modelDataManager, UserLoggerProvider = new EmptyUserLogProvider() });
                configured = true;
            }
            string folder = Path.Combine(Path.GetTempPath(), "NovapointServerTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string registryFile = Path.Combine(folder, "Catalogue.xml");
            File.WriteAllText(registryFile, "<TypeRegistry id=\"9\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"NovapointServerTests\"><FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>");
            // The attachment file; its name is what the commands below report and search for.
            string soilFile = Path.Combine(folder, "Layers.snd");
            File.WriteAllText(soilFile, "soil layers");
            IDataManager dataManager = ApplicationBase.DataManager;
            ModelSet previous = dataManager.CurrentModelSet;
            var formatter = new BinaryFormatter();
            try
            {
                using (var server = StartedServer())
                using (var client = new TcpClient())
                using (var binder = new Binder(Path.Combine(folder, "Project" + Binder.FileExtension)))
                {
                    QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
                    QuadriTaskDefinition soil = model.TaskTree.Root.CreateTaskDefinition(new SoilDataInterpretationTaskSerializer().Definition, "Soil");
                    var serializer = new SoilDataInterpretationTaskSerializer();
                    // The Soil task gets an execution whose main project file is the Layers.snd
                    // written above; the No file task gets an execution without one.
                    serializer.Initialize(soil.CreateNewExecution("Interpretation"));
                    serializer.ApplyMainProjectFile(soilFile);
                    QuadriTaskDefinition noFile = model.TaskTree.Root.CreateTaskDefinition(new SoilDataInterpretationTaskSerializer().Definition, "No file");
                    noFile.CreateNewExecution("Interpretation");
                    model.Save();
                    binder.Models.Add(model);
                    binder.ActiveModel = model;
                    dataManager.CurrentModelSet = binder;

                    // The client connects only after the binder is current, so every command below
                    // is answered from this model.
                    client.Connect(IPAddress.Loopback, server.Port);
                    NetworkStream stream = client.GetStream();
                    formatter.Serialize(stream, new ConnectedClient(4713, "acad"));

                    // PathWithExtension gives the full path of the attachment, and that file must
                    // exist on disk.
                    formatter.Serialize(stream, new GetTaskAttachmentCommand { TaskGUID = soil.GUID, PathAndExtensionFlag = GetTaskAttachmentCommand.PathWithExtension });
                    var path = (GetTaskAttachmentCommandResult)((GetTaskAttachmentCommand)formatter.Deserialize(stream)).Result;
                    Assert.Equal(0, path.ErrorCode);
                    Assert.Equal("Layers.snd", Path.GetFileName(path.AttachmentFile));
                    Assert.True(File.Exists(path.AttachmentFile));

                    formatter.Serialize(stream, new GetTaskAttachmentCommand { TaskGUID = soil.GUID, PathAndExtensionFlag = GetTaskAttachmentCommand.PathWithoutExtension });
                    var withoutExtension = (GetTaskAttachmentCommandResult)((GetTaskAttachmentCommand)formatter.Deserialize(stream)).Result;
                    // PathWithoutExtension removes only the extension from the same path.
                    Assert.Equal(Path.ChangeExtension(path.AttachmentFile, null), withoutExtension.AttachmentFile);

                    formatter.Serialize(stream, new GetTaskAttachmentCommand { TaskGUID = soil.GUID, PathAndExtensionFlag = GetTaskAttachmentCommand.FilenameWithoutExtension });
                    // FilenameWithoutExtension leaves just the name, Layers.
                    Assert.Equal("Layers", ((GetTaskAttachmentCommandResult)((GetTaskAttachmentCommand)formatter.Deserialize(stream)).Result).AttachmentFile);

                    // a task without the file, and no task: told apart by their codes, with no file
                    formatter.Serialize(stream, new GetTaskAttachmentCommand { TaskGUID = noFile.GUID });
                    var notFound = (GetTaskAttachmentCommandResult)((GetTaskAttachmentCommand)formatter.Deserialize(stream)).Result;
                    // A task without the attachment gives -1100 and an empty file; a GUID that no
                    // task has gives -1200.
                    Assert.Equal(-1100, notFound.ErrorCode);
                    Assert.Equal("", notFound.AttachmentFile);
                    formatter.Serialize(stream, new GetTaskAttachmentCommand { TaskGUID = Guid.NewGuid() });
                    Assert.Equal(-1200, ((GetTaskAttachmentCommand)formatter.Deserialize(stream)).Result.ErrorCode);

                    // the tasks of a file, searched through the task tree: by name, whatever its folder and extension
                    formatter.Serialize(stream, new FindTasksOfAttachmentCommand { File = @"D:\Other\layers.xml", PathAndExtensionFlag = (long)FindTasksOfAttachmentCommand.PathAndExtensionCompareModes.FileNameNoExtension });
                    var found = (FindTasksOfAttachmentCommandResult)((FindTasksOfAttachmentCommand)formatter.Deserialize(stream)).Result;
                    Assert.Equal(0, found.ErrorCode);
                    // layers.xml, in another folder, matches Layers.snd when only the name without
                    // extension is compared, and the case of the name does not matter; the task's
                    // GUID comes back upper-cased.
                    Assert.Equal(new[] { soil.GUID.ToString().ToUpper() }, found.TaskGUIDList.ToArray());
                    formatter.Serialize(stream, new FindTasksOfAttachmentCommand { File = @"D:\Other\layers.xml", PathAndExtensionFlag = (long)FindTasksOfAttachmentCommand.PathAndExtensionCompareModes.FullPathAndExtension });
                    // Compared by full path and extension, the same file matches no task.
                    Assert.Empty(((FindTasksOfAttachmentCommandResult)((FindTasksOfAttachmentCommand)formatter.Deserialize(stream)).Result).TaskGUIDList);
                    // Restored before the binder closes, as in the guid test.
                    dataManager.CurrentModelSet = previous;
                }
            }
            finally
            {
                dataManager.CurrentModelSet = previous;
                if (configured)
                {
                    QuadriModel.Unconfigure();
                }
                Directory.Delete(folder, true);
            }
        }
    }
}
