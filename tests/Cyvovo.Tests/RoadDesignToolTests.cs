using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The Design chunk's Road button in the viewer (the road tool reads the configuration code and starts the design
    /// program stand-in): a new road task on a calculation basis chosen in its features selector is confirmed with
    /// Finish; Bridge and Tunnel are made on it, Railway and Waterway (the same design program) beside it.
    /// </summary>
    public class RoadDesignToolTests
    {
        /// <summary>
        /// Once the viewer's main window is shown: makes a model of a road, starts Road from its button, chooses the
        /// road as calculation basis and finishes; notes the model's tasks and the version the new task holds.
        /// </summary>
        public class RoadJob : ViewerJob
        {
            protected override void Run()
            {
                Directory.CreateDirectory(Folder);
                string registryFile = Path.Combine(Folder, "Roads.xml");
                File.WriteAllText(registryFile, "<TypeRegistry id=\"7\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"RoadDesignToolTests\">" +
                    "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType></TypeRegistry>");
                OnModel(registryFile, "Roads", model =>
                {
                    model.Project.GetEmptyFeatureSet().CreateNewFeature(1).Name = "Main road";
                    UiRibbonTab tasks = ApplicationBase.Instance.UI.RibbonManager.FindRibbon("QuadriViewerRibbon").FindRibbonTab("TasksTab");
                    FinishChunkTests.Run(tasks, "TasksRoadButton");
                    ExportSelectionTests.ChooseFeatures(tasks, dialog => ImportExportProcessTests.Controls(dialog).OfType<CheckBox>().Single(c => c.Name == "checkBoxSelectAll").Checked = true, first: true);
                    FinishChunkTests.Click(tasks, "FinishRibbonButton");
                    QuadriTaskDefinition road = model.TaskTree.GetAllTaskDefinitions().Last();
                    var serializer = new RoadTaskSerializer();
                    serializer.Initialize(road);
                    string version = serializer.Version.ToString();

                    // Bridge and Tunnel on the road task chosen in their Road reference list.
                    foreach (string button in new[] { "TasksBridgeButton", "TasksTunnelButton" })
                    {
                        FinishChunkTests.Run(tasks, button);
                        // The tool's panel stands in the Design chunk and in a Road reference chunk of its own.
                        UiRibbonSearchableCombo roads = tasks.RibbonChunks.SelectMany(Items).OfType<UiRibbonSearchableCombo>()
                            .First(combo => combo.Visible && combo.ParentItem.Visible && combo.DropDownItems.Count > 0);
                        roads.SelectedItem = roads.DropDownItems.Single(item => item.Text == road.Name);
                        FinishChunkTests.Click(tasks, "FinishRibbonButton");
                    }

                    // Railway and Waterway, on the road chosen as their calculation basis, build in a temporary task too.
                    foreach (string button in new[] { "TasksRailwayButton", "TasksWaterwayButton" })
                    {
                        FinishChunkTests.Run(tasks, button);
                        ExportSelectionTests.ChooseFeatures(tasks, dialog => ImportExportProcessTests.Controls(dialog).OfType<CheckBox>().Single(c => c.Name == "checkBoxSelectAll").Checked = true, first: true);
                        FinishChunkTests.Click(tasks, "FinishRibbonButton");
                    }

                    QuadriTaskDefinition[] made = model.TaskTree.GetAllTaskDefinitions().ToArray();
                    Result = made.Select(t => t.Name + ":" + t.TaskTypeTag + (t.Invisible ? " (hidden)" : "")).Concat(new[] { version }).ToArray();
                });
            }
        }

        private static IEnumerable<UiRibbonChunkItem> Items(UiRibbonChunkItem item)
        {
            return item.RibbonChunkItems.SelectMany(child => new[] { child }.Concat(Items(child)));
        }

        [Fact]
        public void TheRoadButtonsToolMakesANewRoadTaskOfTheCurrentVersionOnFinishOnWhichBridgeAndTunnelAreMadeAndRailwayAndWaterwayToo()
        {
            using (var viewer = new ViewerDomain())
            {
                var job = viewer.Create<RoadJob>();
                job.RunWhenShown();
                viewer.Run();

                Assert.True(job.Error == null, job.Error);
                // One task: the temporary task the design program built in is the one kept.
                Assert.Equal(new[] { "Road:" + RoadTaskSerializer.TAG, "Bridge:" + new BridgeTaskSerializer().Definition.Tag, "Tunnel:" + new TunnelTaskSerializer().Definition.Tag,
                    "Railway:" + new RailwayTaskSerializer().Definition.Tag, "Waterway:" + new WaterwayTaskSerializer().Definition.Tag, "2.1" }, job.Result);
            }
        }
    }
}
