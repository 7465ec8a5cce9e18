using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.PresentAs;
using Cyvovo.Novapoint.Core.UI.OSG;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The present as KML tool of the shipped Tools section, performing a KML task of a model made here.
    /// </summary>
    public class PresentAsKmlToolTests
    {
        [Theory]
        [InlineData("Active view", "", false)]
        [InlineData("Plan 1", "Plan 1", true)]
        public void AKmlTaskOpensWithItsPlanViewAndOutputFile(string storedPlanView, string planView, bool hasStoredPlanView)
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            var tool = (KMLTool)application.ToolManager.Get(typeof(KMLTool).FullName);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Roads", "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>", (model, folder) =>
            {
                QuadriTaskDefinition task = model.TaskTree.Root.CreateTaskDefinition(new KMLTaskSerializer().Definition, "Roads as KML");
                var stored = new KMLTaskSerializer();
                stored.Initialize(task);
                stored.PlanView = storedPlanView;
                stored.OutputKmlFile = Path.Combine(folder, "Roads.kml");

                tool.PerformTask(task);
                Assert.Same(tool, application.ToolManager.ActiveTool);
                // "Active view" is no stored plan view: the tool asks for one before it writes the file.
                Assert.Equal(planView, tool.Options.SelectedPlanView);
                Assert.Equal(hasStoredPlanView, tool.Options.HasStoredPlanWindowTask);
                Assert.Equal(Path.Combine(folder, "Roads.kml"), tool.Options.SaveFileName);
                Assert.Same(model, tool.Options.CurrentModel);
            });
        }

        /// <summary>
        /// Once the viewer's main window is shown: a model of a KOF point and line, its plan window opened from the View tab, Present
        /// as KML started from its Tasks button and finished by the finish chunk's Finish, its save dialog answered.
        /// </summary>
        public class PresentAsKmlJob : ViewerJob
        {
            protected override void Run()
            {
                OnModel(ShippedCatalogue("KOF"), "Points", model =>
                {
                    model.Project.CRS.SetEqual(new CrsData(25832, 5941, 0, "EPSG"));
                    string kof = Path.Combine(Folder, "points.kof");
                    File.WriteAllLines(kof, new[] { " 05 P1         2000     6650050.000  600050.000   123.000", " 09_91", " 05 L1         3100     6650000.000  600000.000   123.400", " 05 L2         3100     6650100.000  600100.000   124.400", " 09_99" });
                    ImExFormatAdapterBase kofAdapter = ((ImExAdapterManager)ApplicationBase.Instance.GetService(typeof(ImExAdapterManager))).FindAdaptersForExtension(".kof").Single();
                    ImExFormatReaderBase reader = kofAdapter.CreateReader();
                    reader.Model = model;
                    ImExFormatAdapterOptionsBase readOptions = kofAdapter.CreateReaderOptions();
                    readOptions.FileInfo = new FileInfo(kof);
                    reader.Read(readOptions);

                    // The plan view: View > Plan, its tab chosen.
                    ModelWindowTests.ModelWindowJob.Click("ViewTab", "ViewNewPlanWindowButton");
                    Window2D plan = ApplicationBase.Instance.UI.WindowManager.Windows.OfType<Window2D>().Single();
                    var page = (TabPage)plan.Parent;
                    ((TabControl)page.Parent).SelectedTab = page;
                    Application.DoEvents();

                    string output = Path.Combine(Folder, "Points.kml");
                    ToolBase tool = null;
                    string shown = AnsweringFileDialog(output, "Save", () =>
                    {
                        ModelWindowTests.ModelWindowJob.Click("TasksTab", "TasksPresentAsKmlButton");
                        tool = ApplicationBase.Instance.ToolManager.ActiveTool;
                        // The finish chunk's Finish: the tool confirms asynchronously, on the window thread.
                        ApplicationBase.Instance.UI.RibbonManager.FindRibbon("QuadriViewerRibbon").FindRibbonTab("TasksTab")
                            .RibbonChunks.OfType<FinishChunk>().First().FinishButton.PerformClick();
                        DateTime end = DateTime.Now.AddSeconds(30);
                        while (tool.IsActive && DateTime.Now < end)
                            Application.DoEvents();
                    });

                    var saved = new KMLTaskSerializer();
                    saved.Initialize(model.TaskTree.TaskIndex.All.OfType<QuadriTaskDefinition>().Single());
                    var document = new XmlDocument();
                    document.Load(output);
                    var kml = new XmlNamespaceManager(document.NameTable);
                    kml.AddNamespace("k", "http://www.opengis.net/kml/2.2");
                    Result = new[] { tool.GetType().Name, shown, tool.IsActive.ToString(), saved.OutputKmlFile == output ? "kept" : saved.OutputKmlFile, saved.PlanView,
                        document.SelectSingleNode("//k:Placemark/k:LineString/k:coordinates", kml).InnerText.Trim(),
                        document.SelectSingleNode("//k:Placemark[k:name='P1']/k:Point/k:coordinates", kml)?.InnerText.Trim() };
                });
            }
        }

        [Fact]
        public void ThePresentAsKmlButtonWritesTheActivePlanWindowIntoTheFileSavedOnFinish()
        {
            using (var viewer = new ViewerDomain())
            {
                var job = viewer.Create<PresentAsKmlJob>();
                job.RunWhenShown();
                viewer.Run();

                Assert.True(job.Error == null, job.Error);
                Assert.Equal(new[] { "KMLTool", null, "False", "kept", "Active view" }, job.Result.Take(5));
                // The line read, drawn as a placemark along its points in longitude, latitude and height.
                double[][] coordinates = job.Result[5].Split(new[] { ' ', '\n', '\r', '\t' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(',').Select(c => double.Parse(c, System.Globalization.CultureInfo.InvariantCulture)).ToArray()).ToArray();
                Assert.Equal(2, coordinates.Length);
                Assert.All(coordinates, c => Assert.Equal(3, c.Length));
                Assert.InRange(coordinates[0][0], 10.7, 10.9);
                Assert.InRange(coordinates[0][1], 59.9, 60.1);
                Assert.True(coordinates[1][1] > coordinates[0][1]);
                // The point, drawn by the rule's point handler (the line handler, drawn first, leaves it): a placemark at its place.
                double[] point = job.Result[6].Split(',').Select(c => double.Parse(c, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                Assert.Equal(3, point.Length);
                Assert.InRange(point[1], coordinates[0][1], coordinates[1][1]);
            }
        }
    }
}
