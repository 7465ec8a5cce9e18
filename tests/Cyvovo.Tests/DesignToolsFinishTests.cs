using System;
using System.Linq;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The design tools of the shipped Tasks tab's Design chunk, started from their buttons and confirmed with the finish
    /// chunk's Finish: each adds its task to the model.
    /// </summary>
    public class DesignToolsFinishTests
    {
        /// <summary>Starts the button's tool on a new model, finishes it and hands back the tasks of the model's tree.</summary>
        private static string[] TasksAfterFinish(string buttonId)
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
            string[] result = null;
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Roads", "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>", (model, folder) =>
            {
                FinishChunkTests.Run(tasks, buttonId);
                Assert.NotNull(application.ToolManager.ActiveComprehensiveTool);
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
            });
            return result;
        }

        [Fact]
        public void TheWatershedButtonsToolAddsAWatershedTaskOnFinish()
        {
            Assert.Equal(new[] { "Watershed:WatershedDesign" }, TasksAfterFinish("TasksWatershedButton"));
        }

        [Fact]
        public void TheNoiseButtonsToolAddsItsDesignTaskOnFinish()
        {
            // The path of the tools with a calculation basis and a design project file (district heating, landscape,
            // markings, road sign, intersection).
            Assert.Equal(new[] { "Noise:Noise" }, TasksAfterFinish("TasksNoiseButton"));
        }

        [Fact]
        public void TheTerrainDefinitionButtonsToolAddsItsTaskOnFinish()
        {
            // The path of the tools with a calculation basis only (slope surface).
            Assert.Equal(new[] { "Terrain definition:TerrainDefinitionDesign" }, TasksAfterFinish("TasksTerrainDefinitionButton"));
        }
    }
}
