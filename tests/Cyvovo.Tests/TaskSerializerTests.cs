/*
 * Checks that settings made through task serializers survive a round trip through a task tree
 * file. The constructor makes sure an application with an environment exists. It then reads the
 * TaskSerializers section of the default Application.xml, which is where each serializer's task
 * type gets registered. ReadBack creates a task of that type in a new tree, lets the test set
 * properties, and saves. It then reopens the file read-only and binds a fresh serializer to the
 * single task found, which each test inspects.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core.Licensing;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// A task of a serializer family, of the task type the program's configuration registers (its TaskSerializers
    /// section, read by the program's section handler), written to a model's task file keeps the properties its
    /// serializer set.
    /// </summary>
    public class TaskSerializerTests : ModelTestBase
    {
        public TaskSerializerTests()
        {
            ApplicationBase application = ApplicationBase.Instance;
            // A test application is started only when no application with a UI exists yet;
            // otherwise the existing instance is reused.
            if (application?.UI == null)
            {
                application = new RibbonConfigurationTests.TestApplication();
                Assert.True(application.Start(new string[0]));
            }
            if (application.Environment == null)
            {
                application.Environment = new NovapointEnvironment(NovapointLicenseModeEnum.ViewerOnly, "0.0", "ENU", "Norway");
            }
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Default", "Application.xml");
            XmlDocument configuration = new XmlDocument();
            configuration.Load(path);
            // Only the first TaskSerializers element is read, with the configuration's path passed
            // along to the handler.
            new TaskSerializerSectionHandler().Read(configuration.GetElementsByTagName("TaskSerializers")[0], path);
        }

        private static T ReadBack<T>(Func<T> create, Action<T> set) where T : TaskSerializerBase
        {
            // A throwaway serializer supplies the definition's tag. The registered definition
            // found for that tag is the one the task is created with. A null here means the
            // configuration did not register that task type.
            TaskTypeDefinition registered = GenericTaskSerializer.FindTaskTypeDefinition(create().Definition.Tag);
            Assert.NotNull(registered);
            string file = Path.Combine(Path.GetTempPath(), "TaskSerializerTests_" + Guid.NewGuid().ToString("N") + QuadriTaskTree.FileExtensionXml);
            try
            {
                using (QuadriTaskTree tree = QuadriTaskTree.CreateNew(file))
                {
                    T serializer = create();
                    // Initialize binds the serializer to the new task, so the values the setter
                    // assigns land in that task before the tree is saved.
                    serializer.Initialize(tree.Root.CreateTaskDefinition(registered, "Task"));
                    set(serializer);
                    tree.Save();
                }
                using (QuadriTaskTree tree = QuadriTaskTree.CreateFromFile(file, FileAccess.Read))
                {
                    T serializer = create();
                    // Assert.Single fails unless the reopened tree holds exactly the one task
                    // written above.
                    serializer.Initialize(Assert.Single(tree.GetAllTaskDefinitions()));
                    return serializer;
                }
            }
            finally
            {
                // The temporary task file is deleted whether or not the read back succeeds.
                File.Delete(file);
            }
        }

        [Fact]
        public void ABoreholeDiagramTaskKeepsItsScales()
        {
            var serializer = ReadBack(() => new BoreholeDiagramSettingsTaskSerializer(), s => { s.ScaleqTqcMax = 20; s.ScalefTfcStep = 5; });
            Assert.Equal(20, serializer.ScaleqTqcMax);
            Assert.Equal(5, serializer.ScalefTfcStep);
            // ScalefTfcMax was never set and reads back as null, so scale properties that were not
            // set stay empty.
            Assert.Null(serializer.ScalefTfcMax);
        }

        [Fact]
        public void AClassificationTaskKeepsItsCodes()
        {
            var serializer = ReadBack(() => new ClassifyObjectsTaskSerializer(), s => { s.DummyFunctionCode = "F9"; s.LocationFeatureMapping = "1=2"; });
            Assert.Equal("F9", serializer.DummyFunctionCode);
            Assert.Equal("1=2", serializer.LocationFeatureMapping);
        }

        [Fact]
        public void AnImportProcessTaskKeepsItsFilesAndFormat()
        {
            var serializer = ReadBack(() => new ImportProcessTaskSerializer(), s => { s.FileNames = "a.sos"; s.FileFormat = "SOSI"; });
            Assert.Equal("a.sos", serializer.FileNames);
            Assert.Equal("SOSI", serializer.FileFormat);
        }

        [Fact]
        public void AVolumeTaskKeepsItsMediumAndPhase()
        {
            var serializer = ReadBack(() => new VolumeCreatorTaskSerializer(), s => { s.Medium = 3; s.Phase = "Existing"; });
            Assert.Equal(3, serializer.Medium);
            Assert.Equal("Existing", serializer.Phase);
        }

        [Fact]
        public void ATrenchTaskKeepsItsMedium()
        {
            var serializer = ReadBack(() => new TrenchTaskSerializer(), s => { s.Medium = 2; s.MediumText = "Water"; });
            Assert.Equal(2, serializer.Medium);
            Assert.Equal("Water", serializer.MediumText);
        }

        [Fact]
        public void ATunnelTaskKeepsItsProfiles()
        {
            var serializer = ReadBack(() => new TunnelTaskSerializer(), s => { s.FromProfile = 120.5; s.ToProfile = 480; });
            Assert.Equal(120.5, serializer.FromProfile);
            Assert.Equal(480, serializer.ToProfile);
        }

        [Fact]
        public void ATerrainSurfaceTaskKeepsItsCutModelSwitchesAndOrder()
        {
            var serializer = ReadBack(() => new TerrainDefinitionTaskSerializer(), s => { s.HighestSurface = false; s.UserDefinedOrderForOverlappingInstancesBasis = "2;1"; });
            Assert.False(serializer.HighestSurface);
            // Only HighestSurface was set; LowestSurface still reads back as true.
            Assert.True(serializer.LowestSurface);
            Assert.Equal("2;1", serializer.UserDefinedOrderForOverlappingInstancesBasis);
        }
    }
}
