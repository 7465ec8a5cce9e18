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
    /// The Design chunk's Volume button in the viewer: with the volume definition file shipped in the default
    /// configuration and the surfaces chosen in its features selector, Finish makes its task and writes the fill and cut
    /// to its report, which a message names where no program opens it.
    /// </summary>
    public class VolumeToolTests
    {
        /// <summary>
        /// Once the viewer's main window is shown: makes a model of the shipped default catalogue holding a design surface
        /// and the terrain, chooses the shipped file and both surfaces, finishes and notes the tasks, the message and the report.
        /// </summary>
        public class VolumeJob : ViewerJob
        {
            protected override void Run()
            {
                OnDefaultCatalogueModel("Terrain", model =>
                {
                    var timer = new Timer { Interval = 50 };
                    try
                    {
                        // The design surface flat at 10.5 over 0..10 and the terrain z = 10 + x / 10: fill where x < 5, cut where x > 5.
                        foreach (var surface in new[] { Tuple.Create(5, 0.0, 10.0, 10.5, 10.5), Tuple.Create(4, -5.0, 15.0, 9.5, 11.5) })
                        {
                            QuadriFeatureItem feature = model.Project.GetEmptyFeatureSet().CreateNewFeature(surface.Item1);
                            double from = surface.Item2, to = surface.Item3, low = surface.Item4, high = surface.Item5;
                            var polygon = new Polygon3D();
                            polygon.AddRange(new[] { new Point3D(from, from, low), new Point3D(to, from, high), new Point3D(to, to, high), new Point3D(from, to, low), new Point3D(from, from, low) });
                            new ApplyPolygonGeometryCommand(feature, feature.FeatureType.SpatialAttributeTypes[0], polygon).Execute();
                        }
                        UiRibbonTab tasks = ApplicationBase.Instance.UI.RibbonManager.FindRibbon("QuadriViewerRibbon").FindRibbonTab("TasksTab");
                        FinishChunkTests.Run(tasks, "TasksVolumeButton");
                        // The definition file combo of the tool's panel offers the shipped file.
                        UiRibbonSearchableCombo files = tasks.RibbonChunks.SelectMany(FinishChunkTests.Items).OfType<UiRibbonSearchableCombo>()
                            .Single(combo => combo.Visible && combo.ParentItem.Visible && combo.DropDownItems.Any(item => item.Text == "Fill and cut"));
                        files.SelectedItem = files.DropDownItems.Single(item => item.Text == "Fill and cut");
                        ExportSelectionTests.ChooseFeatures(tasks, dialog => ImportExportProcessTests.Controls(dialog).OfType<CheckBox>().Single(c => c.Name == "checkBoxSelectAll").Checked = true);

                        // No program opens the report here (Mono starts a document as a program: "Access denied"): a message names it.
                        string message = null;
                        timer.Tick += (sender, e) =>
                        {
                            Form box = Application.OpenForms.OfType<Form>().FirstOrDefault(form => form.Visible && form.Text == "Volume");
                            if (box == null)
                                return;
                            timer.Stop();
                            message = box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box).ToString();
                            box.Close();
                        };
                        timer.Start();
                        FinishChunkTests.Click(tasks, "FinishRibbonButton");

                        string[] named = message.Split('\'');
                        Result = model.TaskTree.GetAllTaskDefinitions().Select(t => t.Name).Concat(new[] { named[0] }).Concat(File.ReadAllLines(named[1])).ToArray();
                    }
                    finally
                    {
                        timer.Dispose();
                    }
                });
            }
        }

        [Fact]
        public void TheVolumeButtonsToolWritesTheFillAndCutOfTheShippedVolumeDefinitionFileToItsReportOnFinish()
        {
            using (var viewer = new ViewerDomain())
            {
                var job = viewer.Create<VolumeJob>();
                job.RunWhenShown();
                viewer.Run();

                Assert.True(job.Error == null, job.Error);
                Assert.Equal(new[] { "Volume", "The volume report is written to ", "Segment;Start;End;Fill;Cut;Total", "1;;;12.500;12.500;25.000" }, job.Result);
            }
        }
    }
}
