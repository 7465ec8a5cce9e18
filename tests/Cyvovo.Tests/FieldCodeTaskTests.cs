/*
 * Drives the field code tool end to end through the shipped ribbon. It loads the tools and the
 * Tasks tab, makes a field code set in an active model and chooses it, then runs the tool's
 * button. It types a code and description into the code chunk's combo boxes, picks a measure and
 * clicks Finish. It then reads the new task back through a field code serializer. Items and Boxes
 * walk the ribbon's item tree to reach the combo boxes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The Field Code button's tool on a field code set chosen: its measure panel offers every measure by its name; the
    /// code, description and measure typed and picked in its panels make, on Finish, a field code task below the set, named by its code and description.
    /// </summary>
    public class FieldCodeTaskTests
    {
        /// <summary>
        /// Flattens depth first: each child comes before all of its descendants, and the item
        /// itself is left out.
        /// </summary>
        private static IEnumerable<UiRibbonChunkItem> Items(UiRibbonChunkItem item)
        {
            return item.RibbonChunkItems.SelectMany(child => new[] { child }.Concat(Items(child)));
        }

        private static List<UiRibbonComboBox> Boxes(UiRibbonTab tasks, string chunkText)
        {
            // Last takes the most recently added visible chunk where several share the text; the
            // test relies on the code chunk's first box being the code and its second the
            // description.
            return Items(tasks.RibbonChunks.Last(chunk => chunk.Visible && chunk.Text == chunkText)).OfType<UiRibbonComboBox>().ToList();
        }

        [Fact]
        public void FieldCodeOnAChosenSetMakesACodeBelowItWithTheCodeDescriptionAndMeasureGiven()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Codes", "<FeatureType id=\"1\" name=\"Point\" />", (model, folder) =>
            {
                QuadriCompositeTaskDefinition set = model.TaskTree.Root.CreateCompositeTaskDefinition(new FieldCodeSetTaskSerializer().Definition, "Road codes");
                // Replace leaves the set as the only chosen item, which the tool's button then
                // acts on.
                SelectManager.Instance.ItemChosen(set, ItemCombinationMethod.Replace);
                try
                {
                    FinishChunkTests.Run(tasks, "TasksFieldCodeButton");
                    List<UiRibbonComboBox> code = Boxes(tasks, ConfigurationResources.FieldCodeRibbonControl_Code_Chunk_Text);
                    code[0].Text = "1000";
                    code[1].Text = "Earthworks";
                    UiRibbonComboBox measure = Boxes(tasks, ConfigurationResources.FieldCodeMeasureRibbonControl_Chunk_Text).First();
                    // every measure offered by its name
                    List<string> measures = measure.RibbonChunkItems.Select(item => item.Text).ToList();
                    Assert.Equal(new[] { "Not defined", "Projected area", "Length" }, measures.Take(3));
                    Assert.Contains("Sloping", measures);
                    Assert.DoesNotContain(measures, string.IsNullOrEmpty);
                    // Single throws if no measure, or more than one, carries the name.
                    measure.SelectedItem = measure.RibbonChunkItems.Single(item => item.Text == "Length");

                    FinishChunkTests.Click(tasks, "FinishRibbonButton");

                    // Single also checks that Finish made exactly one task below the set.
                    var task = (QuadriTaskDefinition)set.SubTaskTypes.Single();
                    // The name joins code and description with a space: "1000" and "Earthworks"
                    // give "1000 Earthworks".
                    Assert.Equal("1000 Earthworks", task.Name);
                    var serializer = new FieldCodeTaskSerializer();
                    serializer.Initialize(task);
                    Assert.Equal("1000", serializer.Code);
                    Assert.Equal("Earthworks", serializer.CodeDescription);
                    // What is stored is the measure's TypeName, not the display name picked in the
                    // box.
                    Assert.Equal(MeasureUnitConfig.Instance.AvailableMeasures.Single(m => m.Name == "Length").TypeName, serializer.QuantityType);
                    serializer.Uninitialize();
                }
                finally
                {
                    // Runs even when an assertion fails, so later tests start with nothing chosen.
                    SelectManager.Instance.ClearCurrentSelection();
                }
            });
        }
    }
}
