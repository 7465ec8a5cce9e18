using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The Design chunk's Quantity Take-off button in the viewer: on the features chosen in its features selector and
    /// the quantity definition file shipped in the default configuration (offered first), Finish fills the file's
    /// quantity cells in its report.
    /// </summary>
    public class QuantityTakeoffToolTests
    {
        /// <summary>
        /// Once the viewer's main window is shown: makes a model of the shipped default catalogue holding a road with
        /// a centre line of 5 m, takes off its quantities from Quantity Take-off's button and notes the report's rows.
        /// </summary>
        public class QuantityJob : ViewerJob
        {
            protected override void Run()
            {
                string report = Path.Combine(Path.GetTempPath(), "_Quantity-report.xlsx");
                File.Delete(report);
                OnDefaultCatalogueModel("Roads", model =>
                {
                    try
                    {
                        QuadriFeatureItem road = model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                        var line = new LineString3D { new Point3D(0, 0, 0), new Point3D(3, 4, 0) };
                        new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0], line).Execute();
                        UiRibbonTab tasks = ApplicationBase.Instance.UI.RibbonManager.FindRibbon("QuadriViewerRibbon").FindRibbonTab("TasksTab");
                        FinishChunkTests.Run(tasks, "TasksQuantityTakeoffButton");
                        ExportSelectionTests.ChooseFeatures(tasks, dialog => ImportExportProcessTests.Controls(dialog).OfType<CheckBox>().Single(c => c.Name == "checkBoxSelectAll").Checked = true);
                        FinishChunkTests.Click(tasks, "FinishRibbonButton");

                        using (var stream = File.OpenRead(report))
                        {
                            var sheet = new NPOI.XSSF.UserModel.XSSFWorkbook(stream).GetSheetAt(0);
                            Result = Enumerable.Range(0, sheet.LastRowNum + 1).Select(r => string.Join(";", sheet.GetRow(r).Cells.Select(c => c.ToString()))).ToArray();
                        }
                    }
                    finally
                    {
                        File.Delete(report);
                    }
                });
            }
        }

        [Fact]
        public void TheQuantityTakeoffButtonsToolFillsTheShippedQuantityDefinitionFileWithTheChosenFeaturesOnFinish()
        {
            using (var viewer = new ViewerDomain())
            {
                var job = viewer.Create<QuantityJob>();
                job.RunWhenShown();
                viewer.Run();

                Assert.True(job.Error == null, job.Error);
                // One segment: one road of 5 m, no survey point.
                Assert.Equal(new[] { "Segment;Roads (count);Road centre lines (m);Survey points (count)", "1;1;5;0" }, job.Result);
            }
        }
    }
}
