/*
 * Tests the Attach Files tool started from the Tasks tab, on a model whose Road type has a Links
 * list attribute (2001762) of string Link values. The first test chooses all features and sets a
 * link through the links dialog, then checks after Finish that the road's list holds the file
 * path. The second checks that the feature editor makes no column for that list. Ribbon items are
 * found by walking the tab's chunk tree with the two Items helpers.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Attach Files from its Tasks tab button: the features chosen in its features selector get the links set in
    /// its links dialog on Finish.
    /// </summary>
    public class AttachFilesTests
    {
        private const string Roads = "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"2001762\" name=\"Links\" list=\"true\">" +
            "<AttributeType id=\"1\" name=\"Link\" valueType=\"VALUE_STRING_T\" /></AttributeType></FeatureType>";

        [Fact]
        public void TheLinkSetInTheAttachFilesToolIsOnTheFeaturesChosenAfterFinish()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Roads", Roads, (model, folder) =>
            {
                QuadriFeatureItem road = model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                string report = Path.Combine(folder, "Report.txt");
                File.WriteAllText(report, "Inspection");
                FinishChunkTests.Run(tasks, "TasksAttachFilesButton");

                ExportSelectionTests.ChooseFeatures(tasks, dialog => ImportExportProcessTests.Controls(dialog).OfType<CheckBox>().Single(c => c.Name == "checkBoxSelectAll").Checked = true);

                // Set link: the link typed in the links dialog, added, OK.
                var timer = new Timer { Interval = 50 };
                // The links dialog is filled in by this timer while the Set link click below is
                // still running. It ticks every 50 ms on the UI thread and stops once the dialog
                // is visible.
                timer.Tick += (sender, e) =>
                {
                    LinksForm links = Application.OpenForms.OfType<LinksForm>().FirstOrDefault(f => f.Visible);
                    if (links == null)
                        return;
                    timer.Stop();
                    var controls = ImportExportProcessTests.Controls(links).ToList();
                    // The dialog's only text box takes the report's path, Add puts it in the list
                    // and OK closes the dialog.
                    controls.OfType<TextBox>().Single().Text = report;
                    controls.OfType<Button>().Single(b => b.Name == "m_AddButton").PerformClick();
                    controls.OfType<Button>().Single(b => b.Name == "m_OkButton").PerformClick();
                };
                timer.Start();
                // Takes the last visible Set link item among all items under the tab's chunks,
                // nested ones included.
                Items(tasks).OfType<UiRibbonButton>().Last(item => item.Text == "Set link" && item.Visible).PerformClick();
                // Disposed once the click has returned, whether or not the timer has already
                // stopped itself.
                timer.Dispose();

                FinishChunkTests.Click(tasks, "FinishRibbonButton");
                // After Finish the tool is no longer the active one.
                Assert.False(application.ToolManager.ActiveTool is AttachFilesTool);

                var list = (QuadriListAttribute)road.Attributes.GetAttribute(2001762);
                // The first entry of the Links list holds the full path typed into the dialog.
                Assert.Equal(report, list.List.GetAttributeAt(0).GetValue());
            });
        }

        [Fact]
        public void TheLinkListIsNoColumnOfTheFeatureEditor()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Roads", Roads, (model, folder) =>
            {
                QuadriFeatureItem road = model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                // A list attribute, which the feature editor shows no column of (it would find no attribute group for it).
                Assert.False(Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor.FeatureEditorSettings.IsAtypeIncludedByValueType(road.FeatureType.AttributeTypes[0]));
            });
        }

        /// <summary>
        /// The tab's items, depth first; the chunks themselves are left out and only what lies
        /// under them is returned.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<UiRibbonChunkItem> Items(UiRibbonTab tab)
        {
            return tab.RibbonChunks.SelectMany(Items);
        }

        private static System.Collections.Generic.IEnumerable<UiRibbonChunkItem> Items(UiRibbonChunkItem item)
        {
            // Each child comes before its own descendants, found recursively, and an item without
            // children adds nothing.
            return item.RibbonChunkItems.SelectMany(child => new[] { child }.Concat(Items(child)));
        }
    }
}
