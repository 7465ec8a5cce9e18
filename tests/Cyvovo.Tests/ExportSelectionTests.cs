using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The features an export writes, chosen in its features selector step as the window does: the step's button
    /// opens the query dialog, whose query the export takes.
    /// </summary>
    public class ExportSelectionTests
    {
        /// <summary>
        /// Clicks the ribbon button (the last shown, or the first with <paramref name="first"/>: a tool with two queries),
        /// answering the query dialog it opens by <paramref name="answer"/> and closing it.
        /// </summary>
        internal static void ChooseFeatures(UiRibbonTab tasks, Action<Control> answer, bool first = false)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                FeatureQueryForm dialog = Application.OpenForms.OfType<FeatureQueryForm>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                timer.Stop();
                answer(dialog);
                ImportExportProcessTests.Controls(dialog).OfType<Button>().Single(b => b.Name == "buttonClose").PerformClick();
            };
            timer.Start();
            try
            {
                (first ? FinishChunkTests.Items(tasks, "FeaturesSelectorButton").First() : FinishChunkTests.Item(tasks, "FeaturesSelectorButton")).PerformClick();
            }
            finally
            {
                timer.Dispose();
            }
        }

        [Fact]
        public void TheFeaturesChosenInTheExportsSelectorAreWhatItsFinishWrites()
        {
            ImportExportProcessTests.OnKofSurvey("TasksExportButton", (application, toolBase, model, folder, input) =>
            {
                var tool = (ExportProcessComprehensiveTool)toolBase;
                ImportExportProcessTests.Read(model, input);
                UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
                FinishChunkTests.Run(tasks, "TasksExportButton");

                var formats = (UiRibbonComboBox)FinishChunkTests.Item(tasks, "FormatList");
                formats.SelectedItem = formats.RibbonChunkItems.Single(item => item.Text == "KOF");
                UiRibbonChunkItem selector = FinishChunkTests.Item(tasks, "FeaturesSelectorButton");
                Assert.Equal("Features selector (0)", selector.Text);

                // The dialog's feature type page: the type rows are chosen by their check boxes.
                bool checkBoxes = false;
                ChooseFeatures(tasks, dialog =>
                {
                    ImportExportProcessTests.Controls(dialog).OfType<FeatureQueryControl>().Single().ActivePage = QueryControlBase.TabPages.FeatureTypes;
                    var grid = ImportExportProcessTests.Controls(dialog).OfType<Divelements.SandGrid.SandGrid>().Single(g => g.Name == "gridSelection");
                    checkBoxes = grid.CheckBoxes;
                    grid.Rows.Cast<Divelements.SandGrid.GridRow>().Single(r => (r.GetType().GetProperty("FeatureType")?.GetValue(r) as QuadriFeatureTypeItem)?.Name == "Point").Checked = true;
                });
                Assert.True(checkBoxes);
                Assert.Equal("Features selector (1)", selector.Text);

                // The file the save dialog would give.
                var save = (SaveFileTool)tool.FindToolOfType(typeof(SaveFileTool));
                string output = Path.Combine(folder, "Chosen.kof");
                save.Options.AutomaticSaveFileDialog = false;
                save.Options.SaveFileName.Add(output);
                FinishChunkTests.Click(tasks, "FinishRibbonButton");
                DateTime end = DateTime.Now.AddSeconds(30);
                while (tool.IsActive && DateTime.Now < end)
                    Application.DoEvents();
                Assert.False(tool.IsActive);

                Assert.Equal(new[] { "P1" }, ImportExportProcessTests.Read(model, output).Select(f => f.Name));
            });
        }
    }
}
