/*
 * Builds design tasks from templates inside the base class's m_Folder. Each test creates a model
 * from a one-type registry and makes task definitions under its task tree. It then applies a
 * template through an applier and a FieldCodeTests.SetCreator that points at the task. The result
 * is read back by initializing a fresh serializer on that same task definition, so the appliers
 * write into the task and the serializers see only what was stored there.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Templates;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// A design task made from a project template: the template's design project file becomes the task's main
    /// project file, with the files beside it of the same name and a required or optional extension as its other
    /// project files, and the task is named after it; a task type no design module opens is refused.
    /// </summary>
    public class DesignTemplateTests : ModelTestBase
    {
        /// <summary>
        /// Creates a file whose content is its own name and returns its full path; only the name
        /// and existence matter to the appliers.
        /// </summary>
        private string Write(string name)
        {
            string file = Path.Combine(m_Folder, name);
            File.WriteAllText(file, name);
            return file;
        }

        [Fact]
        public void ARoadDesignTaskTakesTheTemplatesProjectFileAndItsCompanions()
        {
            // The main file and two companions that should be taken. Road1_old.abc shows that a
            // name merely starting with the main file's name still counts when its extension is
            // listed.
            string main = Write("Road1.vips"), dat = Write("Road1.dat"), old = Write("Road1_old.abc");
            // Road1.tmp has an unlisted extension and Road2.dat has another name; neither may
            // appear among the misc project files.
            Write("Road1.tmp");
            Write("Road2.dat");
            TaskTypeDefinition definition = new RoadTaskSerializer().Definition;
            string registryFile = Write("Roads.xml");
            // Replaces the placeholder content with a registry declaring only feature type 1.
            File.WriteAllText(registryFile, "<TypeRegistry id=\"7\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"DesignTemplateTests\"><FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>");
            using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
            {
                QuadriTaskDefinition task = model.TaskTree.Root.CreateTaskDefinition(definition, "Road");
                var creator = new FieldCodeTests.SetCreator { TemplateTaskDefinition = task, TaskTypeDefinition = definition };
                // ".dat" is given as required and ".abc" as optional; the applier writes the files
                // into the task through the creator.
                new DesignProjectFileApplier().Apply(new DesignProjectFileInfo(main) { RequiredFileExtensions = ".dat", OptionalFileExtensions = ".abc" }, creator);

                var serializer = new RoadTaskSerializer();
                serializer.Initialize(task);
                Assert.Equal(main, serializer.MainProjectFile);
                // Both sides are sorted, so the order in which companions are found does not
                // matter.
                Assert.Equal(new[] { dat, old }.OrderBy(f => f), serializer.MiscProjectFiles.OrderBy(f => f));
                // The task name is the main file's name without its extension.
                Assert.Equal("Road1", creator.TaskName);

                var volume = new FieldCodeTests.SetCreator { TemplateTaskDefinition = task, TaskTypeDefinition = new VolumeTaskSerializer().Definition };
                // A volume task type is refused with ArgumentException, because no design module
                // opens it.
                Assert.Throws<ArgumentException>(() => new DesignProjectFileApplier().Apply(new DesignProjectFileInfo(main), volume));
            }
        }
    

        [Fact]
        public void AVolumeTaskTemplateGivesTheTaskItsDefinitionFileGridAndSegmentsAndTheInputTasksFeatures()
        {
            // The definition file needs the extension VolumeDefinitionFileUtil expects.
            string definitionFile = Write("Road" + VolumeDefinitionFileUtil.FileExtension);
            string registryFile = Write("Roads.xml");
            File.WriteAllText(registryFile, "<TypeRegistry id=\"7\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"DesignTemplateTests\"><FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>");
            using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
            {
                QuadriTaskDefinition road = model.TaskTree.Root.CreateTaskDefinition(new RoadTaskSerializer().Definition, "Road");
                TaskTypeDefinition definition = new VolumeTaskSerializer().Definition;
                QuadriTaskDefinition task = model.TaskTree.Root.CreateTaskDefinition(definition, "Volume");
                // The calculation basis selects every feature of the model.
                var basis = new QuadriSelection(model.ModelId);
                basis.FeatureQuery.SelectAll = true;
                // GridSize is set to 2.9, but the check below expects 2, so the stored grid size
                // loses its fraction.
                var info = new VolumeTaskInfo
                {
                    InputTaskDefinition = road, CalculationBasis = basis, AlignmentTaskId = road.TaskTypeID, Start = 10, End = 90,
                    GridSize = 2.9, Step = 20, SegmentType = SegmentationType.Step, CalculationMethod = SurfaceGeometryType.Grid,
                    VolumeDefinition = definitionFile, VolumeDefGroupName = "Road"
                };
                var creator = new FieldCodeTests.SetCreator { TemplateTaskDefinition = task, TaskTypeDefinition = definition };
                new VolumeTaskApplier().Apply(info, creator);

                var serializer = new VolumeTaskSerializer();
                serializer.Initialize(task);
                Assert.Equal(definitionFile, serializer.DefinitionFile);
                Assert.Equal(2, serializer.GridSize);
                Assert.Equal(SurfaceGeometryType.Grid, serializer.SurfaceGeometryType);
                Assert.Equal(20.0, serializer.SegmentationStep);
                // The input road task's id must reach the serializer's chosen task definition ids.
                Assert.Contains(road.TaskTypeID, serializer.FeatureSelection.ChoosenTaskDefinitionIds);
                // This name is fixed text from the applier, not taken from the definition file's
                // name as in the road case.
                Assert.Equal("Volume Task from Template", creator.TaskName);
            }
        }
}
}
