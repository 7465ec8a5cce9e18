/*
 * Exercises the model server client against a QuadriServer run in-process on a loopback port.
 * StartedServer creates that server with one Road schema and its projects plus one project of
 * another schema, and writes a matching connection file. The log-on tests read the connection
 * through ServerModelManager or ServerModel. The workset tests connect through the
 * ServerManagerFactory singleton, save a model, and write its workset server file before
 * reserving, sharing or receiving. Shared singletons and the application's command line are put
 * back in finally blocks, so one test's state does not leak into the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Server.UI;
using Cyvovo.Novapoint.Core.Server.UI.SelectTasksToShareDialog;
using Cyvovo.Novapoint.Core.Server.UI.Tools;
using Cyvovo.Core.Model;
using System.Xml;
using QuadriBIMClientAPI.Model;
using QuadriBIMClientAPI.Server;
using Xunit;
using Utilities = Cyvovo.Novapoint.Core.Server.UI.Utilities;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The model server client: it logs on to the model server stand-in through a server connection file and lists
    /// the server's models and their projects; a workset reserves and releases its tasks there, shares
    /// them and receives what is shared to its project; a transaction with the server leaves a file beside the model while it
    /// runs, so that an interrupted share can be recovered at the next start.
    /// </summary>
    public class ModelServerClientTests
    {
        /// <summary>
        /// Shows that a transaction file round-trips all its fields, and that deleting it also
        /// deletes the model's .trs file.
        /// </summary>
        [Fact]
        public void TransactionFileIsReadBackAsWrittenAndDeletedWithTheModelsTrsFile()
        {
            // Only a path is built here; no model file is created, because the transaction files
            // are named from this path alone.
            string model = Path.Combine(Path.GetTempPath(), "TransactionTest" + Guid.NewGuid().ToString("N") + ".qmm");
            string trs = Path.ChangeExtension(model, "trs");
            // An empty .trs file beside the model lets the test prove that DeleteTransactionFiles
            // removes it as well.
            File.WriteAllText(trs, "");

            // The arguments are read back as task id 12, timeout 300 and transaction id 7 by the
            // asserts below.
            new TransactionMetaData(model, ServerOperationEnum.Share, 12, 300, 7)
                .CreateTransactionFile(TransactionMetaData.TransactionStageEnum.LocalSaveCompleted);
            // A separate instance built from the model path alone has to recover every value from
            // the file written above.
            var read = new TransactionMetaData(model);
            read.ReadTransactionFile();

            Assert.Equal(ServerOperationEnum.Share, read.ServerOperationType);
            Assert.Equal(12, read.TransactionTaskId);
            Assert.Equal(300, read.TransactionTimeout);
            Assert.Equal(7, read.TransactionId);
            Assert.Equal(TransactionMetaData.TransactionStageEnum.LocalSaveCompleted, read.TransactionStage);

            read.DeleteTransactionFiles();
            // The transaction file has the model's name with the extension "InTransaction".
            Assert.False(File.Exists(Path.ChangeExtension(model, "InTransaction")));
            Assert.False(File.Exists(trs));
            // Deleting the files also resets the stage in memory to None.
            Assert.Equal(TransactionMetaData.TransactionStageEnum.None, read.TransactionStage);
        }

        /// <summary>
        /// Starts a server and writes a connection file for it. The caller disposes the returned
        /// server and deletes the connection file.
        /// </summary>
        private static QuadriServer StartedServer(out string connectionFile)
        {
            // Listening on port 0 makes the system pick a free port. The listener is stopped again
            // so that the server can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // The "qmm" name given here must match the QMMName written into the connection file
            // below.
            var server = new QuadriServer(port, "qmm");
            server.AddSchema("Road", "Road model", 25832, "Roads of the region");
            // Project B is added before Project A, so the A, B order expected when projects are
            // listed is not the order they were added in.
            server.AddProject("Road", "Project B", "");
            server.AddProject("Road", "Project A", "");
            // A project of another schema, which must not appear among the Road schema's projects.
            server.AddProject("Rail", "Other schema's project", "");
            server.Start();

            Directory.CreateDirectory(Utilities.ServerConnectionsFolder);
            // A GUID in the name keeps this file from clashing with connection files already in
            // the shared connections folder.
            connectionFile = Path.Combine(Utilities.ServerConnectionsFolder, "Test" + Guid.NewGuid().ToString("N") + ".Server.xml");
            // The connection file names the loopback address, the chosen port and the same QMM
            // name the server was given.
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
                    // The manager is a singleton; this loads its servers from the connection
                    // files, including the one just written.
                    manager.UpdateServersFromLocalCache();
                    ServerModel serverModel = manager.FindModelFromFileName(new Utilities.FileProperties(connectionFile));
                    Assert.NotNull(serverModel);

                    Assert.True(serverModel.LogOn("surveyor", "secret"));
                    // Expanding loads the schema details and project list checked below.
                    manager.ExpandServer(serverModel);

                    Assert.Equal("Road", serverModel.SchemaName);
                    Assert.Equal("Road model", serverModel.ModelName);
                    Assert.Equal("Roads of the region", serverModel.ModelSchemaComments);
                    Assert.True(serverModel.IsLoggedOn);
                    // Logging on and expanding makes this server model the manager's active one.
                    Assert.Same(serverModel, manager.ActiveServerModelModel);
                    // Only the Road schema's two projects are listed, and by name, not in the
                    // order they were added.
                    Assert.Equal(new[] { "Project A", "Project B" }, serverModel.ServerProjects.Select(project => project.TaskType.Name).ToArray());
                    // The archive's coordinate system is the one the schema was given in
                    // AddSchema.
                    Assert.Equal(25832, ServerManagerFactory.Instance().getArchive().CRS.CoordSys);

                    serverModel.LogOff(true);
                    Assert.False(serverModel.IsLoggedOn);
                    // Logging off empties the project list, but the flag for a successful log-on
                    // this session stays set.
                    Assert.Empty(serverModel.ServerProjects);
                    Assert.True(serverModel.HasBeenLoggedOnSuccessfullyInThisSession);
                }
                finally
                {
                    // Clears the singleton's servers so later tests do not find this connection.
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
                    // Built straight from the connection file, bypassing the manager, so no
                    // manager state is involved.
                    var serverModel = new ServerModel(new Utilities.FileProperties(connectionFile));
                    Assert.False(serverModel.LogOn("", ""));
                    Assert.False(serverModel.IsLoggedOn);
                    Assert.False(serverModel.HasBeenLoggedOnSuccessfullyInThisSession);
                    Assert.Empty(serverModel.ServerProjects);
                    // Asking for schema information with empty credentials returns null instead of
                    // a list.
                    Assert.Null(ServerModelManager.Instance.GetModelSchemaInfos("", "", serverModel.ServerProperties));
                }
                finally
                {
                    File.Delete(connectionFile);
                }
            }
        }

        [Fact]
        public void ATaskReservedForItsWorksetIsHeldByTheUserAndWritableUntilReleased()
        {
            // The reserve path needs ApplicationBase.Instance, so a test application is made only
            // when none exists.
            if (ApplicationBase.Instance == null)
            {
                new RibbonConfigurationTests.TestApplication();
            }
            // Records whether this test configured QuadriModel, so that finally undoes only a
            // configuration it made itself.
            bool configured = false;
            if (!QuadriModel.IsConfigured)
            {
                var dataManager = new DataManager();
                dataManager.RegisterModelFactory(new QuadriModelFactory());
                // Configures models with a data manager that knows the QuadriModel factory, on the
                // current thread as main thread.
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "ModelServerClientTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry(), DataManager = dataManager, UserLoggerProvider = new EmptyUserLogProvider() });
                configured = true;
            }
            string folder = Path.Combine(Path.GetTempPath(), "ModelServerClientTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string connectionFile;
            try
            {
                using (StartedServer(out connectionFile))
                {
                    ServerProperties server = Utilities.ReadServerPropertiesFromFile(connectionFile);
                    server.ModelSchemaName = "Road";
                    // Schema and project are set on the properties read from the connection file,
                    // which holds neither.
                    server.ProjectId = 2;
                    Assert.True(ServerManagerFactory.Instance().connect("surveyor", "secret", server));
                    // The workset properties take the GUID of the archive that connect opened.
                    server.ModelGuid = ServerManagerFactory.Instance().getArchive().GUID;
                    server.UserName = "surveyor";

                    string registryFile = Path.Combine(folder, "Catalogue.xml");
                    File.WriteAllText(registryFile, "<TypeRegistry id=\"9\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"ModelServerClientTests\"><FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>");
                    using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                    {
                        // The tag ReserveTestTrench becomes the task's type; the lock checks below
                        // look for that type's id.
                        QuadriTaskDefinition task = model.TaskTree.Root.CreateTaskDefinition(new TaskTypeDefinition("ReserveTestTrench", "Trench", "Trench of the test", new TaskPropertyDefinition[0]), "Trench 1");
                        // The model is saved first because the workset server file below is named
                        // from the saved model.
                        model.Save();
                        string worksetName = Utilities.GetQuadriModelNameFromQuadriModel(model);
                        // Writes the workset server file, named from the model plus the server
                        // file extension, that the reserve reads.
                        Utilities.SaveWorksetServerPropertiesToFile(worksetName + QuadriModel.ServerFileExtension, server);

                        Assert.True(Reserve.RunReserve(task, true));
                        Assert.Equal("surveyor", task.LockedByUser);
                        Assert.False(task.ReadOnly);
                        // After the reserve, the workset properties stored under the model's name
                        // hold workset id 1.
                        Assert.Equal(1, Utilities.getWorksetProperties(worksetName).WorksetId);
                        // The server holds one lock entry, and its feature types are exactly this
                        // task's type id.
                        Assert.Equal(new[] { task.TaskTypeID }, ServerManagerFactory.Instance().getListOfLocksIDsOnly().Single().FeatureTypes.Select(held => held.Id).ToArray());

                        Assert.True(Reserve.RunRelease(task, true));
                        Assert.Equal("", task.LockedByUser);
                        Assert.True(task.ReadOnly);
                        // Releasing keeps the single lock entry but leaves it with no feature
                        // types.
                        Assert.Empty(ServerManagerFactory.Instance().getListOfLocksIDsOnly().Single().FeatureTypes);
                    }
                    // The factory instance outlives this test, so its connection is logged out
                    // here.
                    ServerManagerFactory.Instance().logout();
                }
                File.Delete(connectionFile);
            }
            finally
            {
                if (configured)
                {
                    QuadriModel.Unconfigure();
                }
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Two worksets of one project: the objects one shares (all of its workset, from the model's menu) another receives
        /// once, as added, updated and deleted, into its model.
        /// </summary>
        [Fact]
        public void TheObjectsOneWorksetSharesAnotherReceivesOnceAsAddedUpdatedAndDeleted()
        {
            if (ApplicationBase.Instance == null)
            {
                new RibbonConfigurationTests.TestApplication();
            }
            bool configured = false;
            if (!QuadriModel.IsConfigured)
            {
                var dataManager = new DataManager();
                dataManager.RegisterModelFactory(new QuadriModelFactory());
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "ModelServerClientTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry(), DataManager = dataManager, UserLoggerProvider = new EmptyUserLogProvider() });
                configured = true;
            }
            // a share reads the program's command line (whether to save first, to stop on validation errors)
            PropertyInfo commandLine = typeof(ApplicationBase).GetProperty("CommandLine");
            object testCommandLine = commandLine.GetValue(ApplicationBase.Instance);
            commandLine.SetValue(ApplicationBase.Instance, new NovapointCommandLineInterpreter());
            string folder = Path.Combine(Path.GetTempPath(), "ModelServerClientTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string connectionFile;
            try
            {
                using (QuadriServer quadriServer = StartedServer(out connectionFile))
                {
                    // The server's feature catalogue is given id 9 and name Roads, the same as the
                    // local type registry the worksets are made from.
                    quadriServer.SetFeatureCatalogue("Road", 9, "Roads", "Test", "1.0", new DateTime(2026, 1, 1));
                    ServerProperties server = Utilities.ReadServerPropertiesFromFile(connectionFile);
                    server.ModelSchemaName = "Road";
                    server.ProjectId = 2;
                    Assert.True(ServerManagerFactory.Instance().connect("surveyor", "secret", server));
                    server.ModelGuid = ServerManagerFactory.Instance().getArchive().GUID;
                    string registryFile = Path.Combine(folder, "Catalogue.xml");
                    File.WriteAllText(registryFile, "<TypeRegistry id=\"9\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"ModelServerClientTests\"><FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>");
                    var args = new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile };
                    using (QuadriModel designer = QuadriModel.CreateNew(Path.Combine(folder, "Roads" + QuadriModel.FileExtension), args, QuadriModelCategory.Local))
                    using (QuadriModel observer = QuadriModel.CreateNew(Path.Combine(folder, "Observer" + QuadriModel.FileExtension), args, QuadriModelCategory.Local))
                    {
                        foreach (QuadriModel workset in new[] { designer, observer })
                        {
                            // each a workset of its own on the server, as the joins that downloaded them numbered them
                            server.WorksetId++;
                            workset.Save();
                            Utilities.SaveWorksetServerPropertiesToFile(Utilities.GetQuadriModelNameFromQuadriModel(workset) + QuadriModel.ServerFileExtension, server);
                        }
                        // Each call runs a receive into the observer without a preview, then
                        // returns the observer's feature names.
                        Func<string[]> received = () =>
                        {
                            ServerActions.QuadriDCMReceiveActionWithoutPreview(observer);
                            return observer.Project.GetCompleteFeatureSet().Cast<QuadriFeatureItem>().Select(feature => feature.Name).ToArray();
                        };

                        QuadriFeatureItem road = designer.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                        road.Name = "Ring road";
                        ServerActions.ShareSelectedSilentlyAction(designer);
                        Assert.Equal(new[] { "Ring road" }, received());
                        // A second receive adds nothing: change sets already received are not
                        // applied again.
                        Assert.Equal(new[] { "Ring road" }, received());
                        road.Name = "Ring road west";
                        ServerActions.ShareSelectedSilentlyAction(designer);
                        // The rename arrives as an update to the one feature, not as a second
                        // feature.
                        Assert.Equal(new[] { "Ring road west" }, received());
                        road.Delete();
                        ServerActions.ShareSelectedSilentlyAction(designer);
                        // The deletion is received too, leaving the observer with no features.
                        Assert.Empty(received());
                        // a task shared is made in the workset that receives it, with its executions, changed as it changes
                        QuadriTaskDefinition trench = designer.TaskTree.Root.CreateTaskDefinition(new TaskTypeDefinition("ReceiveTestTrench", "Trench", "Trench of the test", new TaskPropertyDefinition[0]), "Trench 1");
                        trench.CreateNewExecution("First");
                        ServerActions.ShareSelectedSilentlyAction(designer);
                        trench.Name = "Trench 1 widened";
                        ServerActions.ShareSelectedSilentlyAction(designer);
                        // A single receive applies both change sets shared since the last one: the
                        // add and the rename.
                        received();
                        // The received task is matched by the designer task's GUID, and Single
                        // requires exactly one such task.
                        QuadriTaskDefinition receivedTrench = observer.TaskTree.Root.SubTaskTypes.OfType<QuadriTaskDefinition>().Single(task => task.GUID == trench.GUID);
                        // Name, type tag and execution count are compared as one array, so a
                        // failure shows all three.
                        Assert.Equal(new object[] { "Trench 1 widened", "ReceiveTestTrench", 1 }, new object[] { receivedTrench.Name, receivedTrench.TaskTypeTag, receivedTrench.Executions.Count });

                        using (var receive = new QuadriDCMReceiveDialog(designer))
                        {
                            // the designer's own change sets are no news to it
                            Assert.True(receive.RunReceiveWithoutPreview());
                            // A receive in the sharing workset itself finds no updates to apply.
                            Assert.True(receive.CurrentServerUpdates.IsEmpty());
                        }
                    }
                    ServerManagerFactory.Instance().logout();
                }
                File.Delete(connectionFile);
            }
            finally
            {
                commandLine.SetValue(ApplicationBase.Instance, testCommandLine);
                if (configured)
                {
                    QuadriModel.Unconfigure();
                }
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AWorksetsNewTaskIsSharedToItsProjectAsAddedOnceChangedAsUpdatedAndFromTheShareDialogOnlyTheTasksCheckedThere()
        {
            if (ApplicationBase.Instance == null)
            {
                new RibbonConfigurationTests.TestApplication();
            }
            bool configured = false;
            if (!QuadriModel.IsConfigured)
            {
                var dataManager = new DataManager();
                dataManager.RegisterModelFactory(new QuadriModelFactory());
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "ModelServerClientTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry(), DataManager = dataManager, UserLoggerProvider = new EmptyUserLogProvider() });
                configured = true;
            }
            // a share reads the program's command line (whether to save first, to stop on validation errors)
            PropertyInfo commandLine = typeof(ApplicationBase).GetProperty("CommandLine");
            object testCommandLine = commandLine.GetValue(ApplicationBase.Instance);
            commandLine.SetValue(ApplicationBase.Instance, new NovapointCommandLineInterpreter());
            string folder = Path.Combine(Path.GetTempPath(), "ModelServerClientTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string connectionFile;
            try
            {
                using (QuadriServer quadriServer = StartedServer(out connectionFile))
                {
                    quadriServer.SetFeatureCatalogue("Road", 9, "Roads", "Test", "1.0", new DateTime(2026, 1, 1));
                    ServerProperties server = Utilities.ReadServerPropertiesFromFile(connectionFile);
                    server.ModelSchemaName = "Road";
                    server.ProjectId = 2;
                    Assert.True(ServerManagerFactory.Instance().connect("surveyor", "secret", server));
                    server.ModelGuid = ServerManagerFactory.Instance().getArchive().GUID;
                    string registryFile = Path.Combine(folder, "Catalogue.xml");
                    File.WriteAllText(registryFile, "<TypeRegistry id=\"9\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"ModelServerClientTests\"><FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>");
                    using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                    {
                        QuadriTaskDefinition task = model.TaskTree.Root.CreateTaskDefinition(new TaskTypeDefinition("ShareTestTrench", "Trench", "Trench of the test", new TaskPropertyDefinition[0]), "Trench 1");
                        model.Save();
                        Utilities.SaveWorksetServerPropertiesToFile(Utilities.GetQuadriModelNameFromQuadriModel(model) + QuadriModel.ServerFileExtension, server);

                        // This overload shares the given task; the first share records it as
                        // added.
                        ServerActions.ShareSelectedSilentlyAction(task);
                        task.Name = "Trench 1 widened";
                        ServerActions.ShareSelectedSilentlyAction(task);
                        // the share dialog shares the tasks checked there only
                        var trenchType = new TaskTypeDefinition("ShareTestTrench", "Trench", "Trench of the test", new TaskPropertyDefinition[0]);
                        // Trench 2 and 3 reuse the type tag of Trench 1, so only the dialog's
                        // check boxes decide what is shared.
                        QuadriTaskDefinition second = model.TaskTree.Root.CreateTaskDefinition(trenchType, "Trench 2");
                        QuadriTaskDefinition third = model.TaskTree.Root.CreateTaskDefinition(trenchType, "Trench 3");
                        using (var dialog = new ShareSelectedTasksDialog(model, new List<QuadriTaskType> { second, third }, false))
                        {
                            // Shown without being modal, so the test can set its controls and
                            // click Share while it stays open.
                            dialog.Show();
                            CheckedListBox tasks = dialog.Controls.OfType<CheckedListBox>().Single();
                            Button share = dialog.Controls.OfType<Button>().Single(button => button.Text == "Share");
                            // Unchecks the second entry, Trench 3, leaving only Trench 2 to be
                            // shared.
                            tasks.SetItemChecked(1, false);
                            dialog.Controls.OfType<TextBox>().Single().Text = "Second trench";
                            // Lets the dialog handle the changes before checking that Share is
                            // enabled.
                            Application.DoEvents();
                            Assert.True(share.Enabled);
                            share.PerformClick();
                            Assert.Equal(DialogResult.OK, dialog.DialogResult);
                        }

                        ServerUpdates shared;
                        // Reads the project's log as a second client, "Observer", with no workset
                        // of its own.
                        var observer = new ServerProperties { ServerName = server.ServerName, Port = server.Port, QMMName = server.QMMName, ProjectId = 2 };
                        Assert.Equal(ServerOperationStatusCodeEnum.SUCCESS, ServerManagerFactory.Instance().getTransactionLog("Observer", observer, out shared));
                        // Three change sets: the add, the rename, and the one from the dialog.
                        Assert.Equal(3, shared.TransactionList.Count);
                        Assert.Equal("surveyor", shared.TransactionList[0].UserName);
                        TaskTypeChange added = Assert.Single(shared.TransactionList[0].TaskTypeList);
                        Assert.Equal("Trench 1", added.Name);
                        Assert.Equal(ChangeTypeEnum.Add, added.ChangeType);
                        TaskTypeChange updated = Assert.Single(shared.TransactionList[1].TaskTypeList);
                        Assert.Equal("Trench 1 widened", updated.Name);
                        Assert.Equal(ChangeTypeEnum.Update, updated.ChangeType);
                        // The dialog's share carries the description typed into its text box.
                        Assert.Equal("Second trench", shared.TransactionList[2].TaskDescription);
                        Assert.Equal("Trench 2", Assert.Single(shared.TransactionList[2].TaskTypeList).Name);
                        // No transaction file remains once the shares are done.
                        Assert.False(File.Exists(Path.ChangeExtension(model.FileName, "InTransaction")));
                    }
                    ServerManagerFactory.Instance().logout();
                }
                File.Delete(connectionFile);
            }
            finally
            {
                commandLine.SetValue(ApplicationBase.Instance, testCommandLine);
                if (configured)
                {
                    QuadriModel.Unconfigure();
                }
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheShareToolSharesTheTasksChosenInItsDialogAsOneChangeSetWithTheDescriptionAskedFor()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            // Takes the share tool instance the shipped configuration registered under its full
            // type name.
            var tool = (ShareToServerComprehensiveTool)application.ToolManager.Get(typeof(ShareToServerComprehensiveTool).FullName);
            PropertyInfo commandLine = typeof(ApplicationBase).GetProperty("CommandLine");
            object testCommandLine = commandLine.GetValue(ApplicationBase.Instance);
            commandLine.SetValue(ApplicationBase.Instance, new NovapointCommandLineInterpreter());
            string folder = Path.Combine(Path.GetTempPath(), "ModelServerClientTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string connectionFile;
            // Filled below with the model and made the current model set while the tool runs, then
            // cleared in finally.
            var models = new ModelSet();
            try
            {
                // Disposing this scope ends the model configuration made for the application.
                using (RibbonConfigurationTests.TestApplication.ConfigureModel(application))
                using (QuadriServer quadriServer = StartedServer(out connectionFile))
                {
                    quadriServer.SetFeatureCatalogue("Road", 9, "Roads", "Test", "1.0", new DateTime(2026, 1, 1));
                    ServerProperties server = Utilities.ReadServerPropertiesFromFile(connectionFile);
                    server.ModelSchemaName = "Road";
                    server.ProjectId = 2;
                    Assert.True(ServerManagerFactory.Instance().connect("surveyor", "secret", server));
                    server.ModelGuid = ServerManagerFactory.Instance().getArchive().GUID;
                    string registryFile = Path.Combine(folder, "Catalogue.xml");
                    File.WriteAllText(registryFile, "<TypeRegistry id=\"9\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"ModelServerClientTests\"><FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>");
                    using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                    {
                        var trenchType = new TaskTypeDefinition("ShareTestTrench", "Trench", "Trench of the test", new TaskPropertyDefinition[0]);
                        model.TaskTree.Root.CreateTaskDefinition(trenchType, "Trench 1");
                        model.TaskTree.Root.CreateTaskDefinition(trenchType, "Trench 2");
                        model.Save();
                        Utilities.SaveWorksetServerPropertiesToFile(Utilities.GetQuadriModelNameFromQuadriModel(model) + QuadriModel.ServerFileExtension, server);
                        models.Models.Add(model);
                        models.ActiveModel = model;
                        ApplicationBase.DataManager.CurrentModelSet = models;
                        try
                        {
                            application.ToolManager.Activate(tool, tool.CreateActivationArgs(model));
                            Assert.Same(tool, application.ToolManager.ActiveTool);
                            var options = (ShareToolOptions)tool.Options;
                            // A newly activated tool shares all tasks until its dialog narrows the
                            // choice.
                            Assert.True(options.ShareAll);

                            // the tool's dialog: the tasks with changes, all checked while the tool shares all
                            using (var dialog = new SelectTasksToShareDialog(options))
                            {
                                dialog.Show();
                                CheckedListBox tasks = dialog.Controls.OfType<CheckedListBox>().Single();
                                // Both tasks are new, so both are listed as changed and both start
                                // checked.
                                Assert.Equal(2, tasks.CheckedItems.Count);
                                // Trench 1 is found by name, so the test does not depend on where
                                // it sits in the list.
                                tasks.SetItemChecked(tasks.Items.Cast<QuadriTaskType>().ToList().FindIndex(task => task.Name == "Trench 1"), false);
                                dialog.Controls.OfType<Button>().Single(button => button.Text == "OK").PerformClick();
                                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                            }
                            // Unchecking a task in the dialog turns ShareAll off and leaves one
                            // task to share.
                            Assert.False(options.ShareAll);
                            Assert.Equal(1, options.TasksToShareCount);

                            // the confirm asks for the change set's description
                            var timer = new System.Windows.Forms.Timer { Interval = 50 };
                            // The confirmation is shown while Finish runs below, blocking this
                            // thread. This timer ticks in that dialog's message loop, finds the
                            // form with a multiline text box, fills in the description and clicks
                            // OK.
                            timer.Tick += (sender, e) =>
                            {
                                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open.Visible && open.Controls.OfType<TextBox>().Any(box => box.Multiline));
                                if (form == null)
                                    return;
                                // Stopped and disposed on the first hit, so the confirmation is
                                // answered only once.
                                timer.Stop();
                                timer.Dispose();
                                form.Controls.OfType<TextBox>().Single().Text = "Second trench only";
                                form.Controls.OfType<Button>().Single(button => button.Text == "OK").PerformClick();
                            };
                            timer.Start();
                            UiRibbonToolManager.FinishComprehensiveAction.Execute();
                            // A share that completes leaves the tool inactive.
                            Assert.False(tool.IsActive);
                        }
                        finally
                        {
                            // Cancels the tool and clears the current model set even if an
                            // assertion above failed while the tool was active.
                            application.ToolManager.CancelActiveTool();
                            ApplicationBase.DataManager.CurrentModelSet = null;
                        }

                        ServerUpdates shared;
                        var observer = new ServerProperties { ServerName = server.ServerName, Port = server.Port, QMMName = server.QMMName, ProjectId = 2 };
                        Assert.Equal(ServerOperationStatusCodeEnum.SUCCESS, ServerManagerFactory.Instance().getTransactionLog("Observer", observer, out shared));
                        // The tool sent everything as one change set, with the typed description
                        // and only Trench 2.
                        Transaction changeSet = Assert.Single(shared.TransactionList);
                        Assert.Equal("Second trench only", changeSet.TaskDescription);
                        Assert.Equal("Trench 2", Assert.Single(changeSet.TaskTypeList).Name);
                    }
                    ServerManagerFactory.Instance().logout();
                }
                File.Delete(connectionFile);
            }
            finally
            {
                commandLine.SetValue(ApplicationBase.Instance, testCommandLine);
                Directory.Delete(folder, true);
            }
        }
    }
}
