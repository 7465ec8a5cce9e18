using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The design tools of the shipped Tasks tab's Design chunk, started from their buttons and confirmed with the finish
    /// chunk's Finish: each adds its task to the model.
    /// </summary>
    public class DesignToolsFinishTests
    {
        /// <summary>
        /// Starts the button's tool on a new model of a road, runs <paramref name="whileActive"/> on the Tasks tab, finishes
        /// the tool and hands the model to <paramref name="afterFinish"/>; gives back the tasks of the model's tree.
        /// </summary>
        private static string[] TasksAfterFinish(string buttonId, Action<UiRibbonTab> whileActive = null, Action<QuadriModel> afterFinish = null)
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
            string[] result = null;
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, buttonId, "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>", (model, folder) =>
            {
                model.Project.GetEmptyFeatureSet().CreateNewFeature(1).Name = "Main road";
                FinishChunkTests.Run(tasks, buttonId);
                Assert.NotNull(application.ToolManager.ActiveComprehensiveTool);
                whileActive?.Invoke(tasks);
                try
                {
                    FinishChunkTests.Click(tasks, "FinishRibbonButton");
                }
                catch (NullReferenceException)
                {
                    // The design tools' confirm ends with its usage report, which asks the viewer application (a test
                    // application is not): the task is made and stored before.
                }
                result = model.TaskTree.GetAllTaskDefinitions().Select(t => t.Name + ":" + t.TaskTypeTag).ToArray();
                afterFinish?.Invoke(model);
                // The model is let go: the features a tool selected in it (Volume selects its calculation basis) too.
                SelectManager.Instance.ClearCurrentSelection();
            });
            return result;
        }

        [Fact]
        public void TheWatershedButtonsToolAddsAWatershedTaskOnFinish()
        {
            Assert.Equal(new[] { "Watershed:WatershedDesign" }, TasksAfterFinish("TasksWatershedButton"));
        }

        [Fact]
        public void TheNoiseButtonsToolAddsItsDesignTaskWithTheCalculationBasisChosenInItsFeaturesSelectorOnFinish()
        {
            // The path of the tools with a calculation basis and a design project file (district heating, landscape,
            // markings, road sign, intersection).
            QuadriSelection calculationBasis = null;
            Assert.Equal(new[] { "Noise:Noise" }, TasksAfterFinish("TasksNoiseButton", tasks =>
            {
                UiRibbonChunkItem selector = FinishChunkTests.Item(tasks, "FeaturesSelectorButton");
                Assert.Equal("Features selector (0)", selector.Text);
                ExportSelectionTests.ChooseFeatures(tasks, dialog => ImportExportProcessTests.Controls(dialog).OfType<CheckBox>().Single(c => c.Name == "checkBoxSelectAll").Checked = true);
                Assert.Equal("Features selector (1)", selector.Text);
            }, model =>
            {
                var serializer = new NoiseTaskSerializer();
                serializer.Initialize(model.TaskTree.GetAllTaskDefinitions().Single());
                calculationBasis = serializer.CalculationBasisSelection;
            }));
            Assert.True(calculationBasis.FeatureQuery.SelectAll);
        }

        [Fact]
        public void TheWaterSewerGeneralDesignAndAlignmentButtonsToolsTakeTheirDefaultTaskTemplatesAndAddTheirTasksOnFinish()
        {
            // The default task templates shipped in the configuration's TaskTemplates: the water and sewer project file
            // (its project info from the design program), the general design's external system, the alignment's mode
            // and feature type (a new line of the road type).
            string projectFile = null;
            Assert.Equal(new[] { "Water and sewer:WaterSewerDesign" }, TasksAfterFinish("TasksWaterSewerButton", afterFinish: model =>
            {
                var serializer = new Cyvovo.Beldalio.Core.IO.WaterSewerTaskSerializer();
                serializer.Initialize(model.TaskTree.GetAllTaskDefinitions().Single());
                projectFile = System.IO.Path.GetFileName(serializer.MainProjectFile);
            }));
            Assert.Equal("Water and sewer.wsp", projectFile);
            Assert.Equal(new[] { "General design:GeneralDesign" }, TasksAfterFinish("TasksGeneralDesignButton"));
            Assert.Equal(new[] { "Alignment:AlignmentDesign" }, TasksAfterFinish("TasksAlignmentButton"));
        }

        [Fact]
        public void TheTerrainDefinitionButtonsToolAddsItsTaskOnFinish()
        {
            // The path of the tools with a calculation basis only (slope surface).
            Assert.Equal(new[] { "Terrain definition:TerrainDefinitionDesign" }, TasksAfterFinish("TasksTerrainDefinitionButton"));
        }
    }
}
