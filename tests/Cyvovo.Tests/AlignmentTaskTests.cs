/*
 * Checks that AlignmentHelper.CreateAlignmentTask adds a task under the given Guid to the active
 * model's task tree. The task is named from the alignment's group and name, placed in the given
 * folder and dated today, and its last execution's result query holds the alignment feature.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Alignment tasks made for imported alignments (AlignmentHelper).
    /// </summary>
    public class AlignmentTaskTests
    {
        [Fact]
        public void AnAlignmentTaskIsMadeForTheAlignmentFeatureWithTheGivenGuid()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Road", "<FeatureType id=\"1002001\" name=\"Alignment\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>", (model, folder) =>
            {
                // The alignment task type, as the configuration's task serializer list registers it.
                ((TaskPerformerRegistry)QuadriModel.ConfigurationParams.TaskPerformerRegistry).Register(new Cyvovo.Novapoint.Core.IO.AlignmentTaskSerializer().Definition);
                QuadriFeatureItem alignment = model.Project.GetEmptyFeatureSet().CreateNewFeature(AlignmentHelper.AlignmentTypeId);
                new ApplyLineGeometryCommand(alignment, alignment.FeatureType.SpatialAttributeTypes[0], new LineString3D(new[] { new Point3D(0, 0, 0), new Point3D(100, 0, 0) })).Execute();
                Guid guid = Guid.NewGuid();

                AlignmentHelper.CreateAlignmentTask(model, new AlignmentInfo("Road.xml", "Roads", "Main road"), "Alignments", alignment.FeatureId, guid);

                // The task is looked up by the Guid passed in, so the test fails if the helper
                // makes its own.
                QuadriTaskDefinition task = model.TaskTree.TaskIndex.FindTaskDefinition(guid);
                Assert.NotNull(task);
                // The name joins the AlignmentInfo's second and third values with a slash; the
                // file name is not part of it.
                Assert.Equal("Roads/Main road", task.Name);
                Assert.Equal("Alignments", task.ParentFolder.Name);
                Assert.Equal(DateTime.Today, task.Date);
                // The result query lists exactly the one alignment feature, found by the alignment
                // type id.
                Assert.Equal(new[] { alignment.FeatureId }, ((QuadriFeatureQuery)task.LastExecution.ResultQuery).FindListOfFeatureInstancesByType(AlignmentHelper.AlignmentTypeId));
            });
        }
    }
}
