using System.Linq;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The Field Code Set button's tool: a new set takes the standard of its type's default task template (shipped in
    /// the configuration's TaskTemplates/FieldCodeSet), shown in its Standard box, and Finish puts the set in the model.
    /// </summary>
    public class FieldCodeSetTests
    {
        [Fact]
        public void ANewFieldCodeSetTakesTheStandardOfItsDefaultTemplateAndFinishMakesIt()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Codes", "<FeatureType id=\"1\" name=\"Point\" />", (model, folder) =>
            {
                FinishChunkTests.Run(tasks, "TasksFieldCodeSetButton");
                UiRibbonChunk panel = tasks.RibbonChunks.Last(chunk => chunk.Visible && chunk.Text == ConfigurationResources.FieldCodeStandardRibbonControl_ChunkText);
                Assert.Equal("Field codes", panel.RibbonChunkItems.OfType<UiRibbonComboBox>().Single().Text);

                FinishChunkTests.Click(tasks, "FinishRibbonButton");

                Assert.Null(application.ToolManager.ActiveTool);
                QuadriTaskDefinition set = model.TaskRoot.SubTaskTypes.OfType<QuadriTaskDefinition>().Single(task => task.TaskTypeTag == FieldCodeSetTaskSerializer.TAG);
                var serializer = new FieldCodeSetTaskSerializer();
                serializer.Initialize(set);
                Assert.Equal("Field codes", serializer.Standard);
                serializer.Uninitialize();
            });
        }
    }
}
