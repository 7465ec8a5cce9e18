using System.Linq;
using Cyvovo.Core.UI;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Export's Save format chosen for a model that has a coordinate reference system: a format whose adapter lets the
    /// system be changed hands the export's CRS step the system to export to.
    /// </summary>
    public class ExportFormatWithCrsTests
    {
        [Fact]
        public void AGeopackageChosenInExportsSaveFormatForAModelWithACrsCanBeChosenAndCancelled()
        {
            ImportExportProcessTests.OnKofSurvey("TasksExportButton", (application, toolBase, model, folder, input) =>
            {
                ImportExportProcessTests.Read(model, input);
                model.Project.CRS.ProjectedCrsId = 25832;
                UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
                try
                {
                    FinishChunkTests.Run(tasks, "TasksExportButton");
                    var formats = (UiRibbonComboBox)FinishChunkTests.Item(tasks, "FormatList");
                    formats.SelectedItem = formats.RibbonChunkItems.Single(item => item.Text == "Geopackage");
                    Assert.Same(toolBase, application.ToolManager.ActiveTool);

                    FinishChunkTests.Click(tasks, "CancelRibbonButton");
                    Assert.Null(application.ToolManager.ActiveTool);
                }
                finally
                {
                    application.ToolManager.CancelActiveTool();
                }
            });
        }
    }
}
