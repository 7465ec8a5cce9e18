using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.NetworkTools.AssignHeight;
using Cyvovo.Novapoint.Core.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The Tasks tab's Assign Height button: the selected ref link's points without a height get the height of the
    /// surface under them, the surfaces chosen in its Features selector.
    /// </summary>
    public class AssignHeightToolTests
    {
        [Fact]
        public void TheSelectedLinksPointsWithoutAHeightGetTheHeightOfTheSurfaceUnderThem()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            UiRibbonTab tasks = FinishChunkTests.TasksTab(application);

            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Roads", "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>" +
                "<FeatureType id=\"2\" name=\"Terrain\"><AttributeType id=\"105\" name=\"Surface\" spatialType=\"5\" /></FeatureType>" +
                "<NetElementType id=\"1\" name=\"Reference link\" /><RefLinkPartType id=\"5\" name=\"Main part\" kind=\"1\" />", (model, folder) =>
            {
                // A sloping triangle whose height is its x, and a link over it with no height at its start.
                QuadriFeatureItem terrain = model.Project.GetEmptyFeatureSet().CreateNewFeature(2);
                new ApplyPolygonGeometryCommand(terrain, terrain.FeatureType.SpatialAttributeTypes[0], new Polygon3D { new Point3D(0, 0, 0), new Point3D(100, 0, 100), new Point3D(0, 100, 0) }).Execute();
                QuadriFeatureItem road = model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0], new LineString3D(new[] { new Point3D(30, 10, double.NaN), new Point3D(40, 10, 5) })).Execute();
                var link = (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);
                try
                {
                    // The button starts the tool; its surface step's Features selector chooses the surfaces (all
                    // features here), the link is selected, and Finish.
                    FinishChunkTests.Run(tasks, "TasksAssignHeightButton");
                    Assert.True(application.ToolManager.ActiveComprehensiveTool is AssignHeightTool);
                    ExportSelectionTests.ChooseFeatures(tasks, dialog => ImportExportProcessTests.Controls(dialog).OfType<CheckBox>().Single(c => c.Name == "checkBoxSelectAll").Checked = true);
                    SelectManager.Instance.ItemChosen(link, ItemCombinationMethod.Replace);
                    FinishChunkTests.Click(tasks, "FinishRibbonButton");
                }
                finally
                {
                    application.ToolManager.CancelActiveTool();
                    SelectManager.Instance.ClearCurrentSelection();
                }
                Assert.Equal(30.0, link.GetPointAt(0.0).Value.Z, 6);
                Assert.Equal(5.0, link.GetPointAt(1.0).Value.Z, 6);
            });
        }
    }
}
