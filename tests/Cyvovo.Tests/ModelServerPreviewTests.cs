/*
 * Checks that a preview task copies a server project's objects into a separate model: once with no
 * server version, and once with version 2.0 after a machine registry value names an executable.
 * Both tests go through Preview. Preview writes a one-type registry file to a fresh temporary
 * folder, installs it, and starts a server on a free loopback port that holds one project. A local
 * model with two features is saved, and the text of its GDD file is handed to the server as that
 * project's objects. A task on a second model is pointed at the project and run through the
 * registered result provider, and the test checks the model it produced. The finally block
 * detaches the credentials handler, uninstalls the registry and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;
using Cyvovo.Novapoint.Extensions.EDS.Tools;
using Microsoft.Win32;
using QuadriBIMClientAPI.Model;
using QuadriBIMClientAPI.Server;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// External data sources: a model server preview task logs on to the server its address names (with the user name
    /// and password asked for) and downloads the objects of the project into a model of its own, which gives its result.
    /// </summary>
    public class ModelServerPreviewTests
    {
        [Fact]
        public void APreviewTaskDownloadsTheProjectsObjectsIntoAModelOfItsOwn()
        {
            // Null leaves the serializer's QuadriVersion unset.
            Preview(null);
        }

        /// <summary>A task of server version 2 has the "Quadri API 2.0" program the registry names download them (the stand-in, set on this machine here).</summary>
        [Fact]
        public void APreviewTaskOfServerVersion2HasTheQuadriApiProgramDownloadThem()
        {
            // The path is found by climbing five parent folders from the test assembly's folder.
            // CreateSubKey opens or creates the key under HKLM, so this test needs write access to
            // the machine hive.
            string program = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(ModelServerPreviewTests).Assembly.Location), "..", "..", "..", "..", "..", "stubs", "QuadriAPI20", "bin", "Debug", "net48", "QuadriAPI.exe"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Brimeto\Quadri API\2.0"))
                key.SetValue("ExeFile", program);
            Preview(new Version(2, 0));
        }

        private static void Preview(Version serverVersion)
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out _);
            // A GUID-named folder keeps runs from sharing files, and the finally block deletes it
            // with its contents.
            string folder = Path.Combine(Path.GetTempPath(), "ModelServerPreviewTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string registryFile = Path.Combine(folder, "Roads.xml");
            // The registry has id 7 and owner Qg4, which are the values passed to
            // UninstallTypeRegistry at the end. Its single feature type, id 1, is the one
            // CreateNewFeature(1) uses below.
            File.WriteAllText(registryFile, "<TypeRegistry id=\"7\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"ModelServerPreviewTests\"><FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>");
            // Binding to port 0 lets the operating system pick a free port, and the probe is
            // stopped at once so the server can bind that number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The server's feature catalogue is installed here, as a machine working with the server has it.
            QuadriModel.InstallTypeRegistry(registryFile, "Qg4", "ModelServerPreviewTests", false, false);
            // Answers any credentials prompt with fixed values. It is attached only after the task
            // is set up and is detached in the finally block.
            CredentialsRequiredDelegate surveyor = (ref string user, ref string password) => { user = "surveyor"; password = "secret"; };
            try
            {
                // The server listens under the path segment qmm, which the task URL repeats.
                using (var server = new QuadriServer(port, "qmm"))
                using (RibbonConfigurationTests.TestApplication.ConfigureModel(application))
                {
                    server.AddSchema("Road", "Road model", 25832, "");
                    // The project id returned here becomes the project query value of the task
                    // URL.
                    int project = server.AddProject("Road", "Ring road", "");
                    server.Start();
                    string source = Path.Combine(folder, "Server" + QuadriModel.FileExtension);
                    // This model only supplies object data: two features of type 1, saved so the
                    // GDD file next to it is written.
                    using (QuadriModel model = QuadriModel.CreateNew(source, new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                    {
                        model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                        model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                        model.Save();
                    }
                    // The GDD text becomes the project's objects, so the preview should end up
                    // with exactly two features.
                    server.SetProjectObjects(project, File.ReadAllText(Path.ChangeExtension(source, QuadriModel.GddFileExtension)));

                    using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                    {
                        new QuadriDcmPreviewTool();
                        var serializer = new QuadriDcmPreviewTaskSerializer();
                        // The task definition lives in the second model's task tree. Initialize
                        // binds the serializer to it before any of its properties are set.
                        QuadriTaskDefinition task = model.TaskTree.Root.CreateTaskDefinition(serializer.Definition, "Preview");
                        serializer.Initialize(task);
                        // Points the task at schema Road and the project id on the probed port;
                        // CacheId gets a fresh GUID each run.
                        serializer.Url = "http://127.0.0.1:" + port + "/qmm/?schema=Road&project=" + project;
                        serializer.CacheId = Guid.NewGuid().ToString();
                        serializer.QuadriVersion = serverVersion;
                        ServerManagerFactory.Instance().CredentialsRequired += surveyor;

                        var registry = (TaskPerformerRegistry)ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry));
                        // The result carries only the id of the model the task filled, so the
                        // model itself is looked up among the data manager's models.
                        var result = registry.FindTaskResultProvider("QuadriDcmPreview").GetTaskResult(task);
                        QuadriModel preview = ApplicationBase.DataManager.Models.OfType<QuadriModel>().Single(m => m.ModelId == result.ModelId);
                        try
                        {
                            // The preview must be a different model from the one hosting the task,
                            // and it must hold both downloaded features.
                            Assert.NotSame(model, preview);
                            Assert.Equal(2, preview.Project.GetCompleteFeatureSet().Count);
                        }
                        finally
                        {
                            // Deleting the task in finally runs even when an assertion fails. The
                            // check below shows that deletion also drops the preview model from
                            // the data manager.
                            task.Delete();
                        }
                        Assert.DoesNotContain(preview, ApplicationBase.DataManager.Models);
                    }
                }
            }
            finally
            {
                ServerManagerFactory.Instance().CredentialsRequired -= surveyor;
                QuadriModel.UninstallTypeRegistry(7, "Qg4", "ModelServerPreviewTests");
                Directory.Delete(folder, true);
            }
        }
    }
}
