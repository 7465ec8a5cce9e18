using System.Linq;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The import's coordinate system check: a KOF file (which names no coordinate system) opened by the Import button's
    /// Open file step into a model that has one asks in the new CRS validation dialog, whose Read more button opens the
    /// read more form on that dialog's variant.
    /// </summary>
    public class CrsValidationReadMoreTests
    {
        [Fact]
        public void TheReadMoreButtonOfTheImportsCrsValidationDialogOpensTheReadMoreFormOfItsVariant()
        {
            ImportExportProcessTests.OnKofSurvey("TasksImportButton", (application, tool, model, folder, input) =>
            {
                model.Project.CRS.SetEqual(new CrsData { ProjectedCrsId = 25832, VerticalCrsId = 5941, Library = "EPSG" });
                UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
                string more = null;
                bool asked = false;
                var timer = new Timer { Interval = 50 };
                timer.Tick += (sender, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (dialog is ReadMoreForm)
                    {
                        more = dialog.Controls.Find("m_MoreTextBox", true).Single().Text;
                        dialog.Close();
                    }
                    else if (dialog is NewCrsValidationForm && !asked)
                    {
                        // Clicked once this tick has returned: the read more form's own loop then runs the next ticks.
                        asked = true;
                        var readMore = dialog.Controls.Find("m_ReadMoreButton", true).OfType<Button>().FirstOrDefault();
                        if (readMore != null)
                            dialog.BeginInvoke((MethodInvoker)readMore.PerformClick);
                        else
                            dialog.Close();
                    }
                    else if (dialog != null && (more != null || !(dialog is NewCrsValidationForm)))
                    {
                        // The validation dialog once read more was seen, or any other form (a message, failing the test).
                        timer.Stop();
                        dialog.Close();
                    }
                };
                try
                {
                    FinishChunkTests.Run(tasks, "TasksImportButton");
                    var openFile = ImportExportProcessTests.ControlOf<OpenFileToolOptionsRibbonControl>(tasks, "OpenFilesButton");
                    var options = (OpenFileToolOptions)((OpenFileTool)openFile.Tool).Options;
                    options.DestinationModel = model;
                    options.Adapter = (Cyvovo.Novapoint.ImExNovapoint.ImExNovapointFormatAdapterBase)ImportExportProcessTests.ShippedAdapters().FindAdapterWithSupportedFormatName("KOF");
                    timer.Start();
                    openFile.EvaluateReadAndPreviewFiles(new System.Collections.ObjectModel.Collection<string> { input }, options.Adapter);
                }
                finally
                {
                    timer.Dispose();
                    application.ToolManager.CancelActiveTool();
                }

                Assert.Equal("Description for dialog D is not implemented.", more);
            });
        }
    }
}
