using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The Field Code button's tool, on a field code set chosen, offers in its measure panel every measure by its name.
    /// </summary>
    public class FieldCodeMeasureTests
    {
        private static IEnumerable<UiRibbonChunkItem> Items(UiRibbonChunkItem item)
        {
            return item.RibbonChunkItems.SelectMany(child => new[] { child }.Concat(Items(child)));
        }

        [Fact]
        public void TheFieldCodeButtonsMeasurePanelOffersEveryMeasureByItsName()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Codes", "<FeatureType id=\"1\" name=\"Point\" />", (model, folder) =>
            {
                QuadriCompositeTaskDefinition set = model.TaskTree.Root.CreateCompositeTaskDefinition(new FieldCodeSetTaskSerializer().Definition, "Road codes");
                SelectManager.Instance.ItemChosen(set, ItemCombinationMethod.Replace);
                try
                {
                    FinishChunkTests.Run(tasks, "TasksFieldCodeButton");

                    UiRibbonChunk panel = tasks.RibbonChunks.Last(chunk => chunk.Visible && chunk.Text == ConfigurationResources.FieldCodeMeasureRibbonControl_Chunk_Text);
                    List<string> measures = Items(panel).OfType<UiRibbonComboBox>().First().RibbonChunkItems.Select(item => item.Text).ToList();
                    Assert.Equal(new[] { "Not defined", "Projected area", "Length" }, measures.Take(3));
                    Assert.Contains("Sloping", measures);
                    Assert.DoesNotContain(measures, string.IsNullOrEmpty);
                }
                finally
                {
                    SelectManager.Instance.ClearCurrentSelection();
                }
            });
        }
    }
}
