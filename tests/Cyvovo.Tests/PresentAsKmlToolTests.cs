using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.PresentAs.KMLRenderPlugin;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.PresentAs;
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

        [Fact]
        public void TheConfirmRendersTheChosenRuleIntoTheFileSavedAndKeepsItInTheTask()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            var tool = (KMLTool)application.ToolManager.Get(typeof(KMLTool).FullName);
            Cyvovo.Core.UI.UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
            string folder = Path.Combine(Path.GetTempPath(), "PresentAsKmlToolTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string shipped = AppDomain.CurrentDomain.BaseDirectory;
            bool plugin = !RenderManager.RenderPluginTypes.Contains(typeof(KMLPlugin));
            if (plugin)
                RenderManager.RenderPluginTypes.Add(typeof(KMLPlugin));
            var models = new ModelSet();
            try
            {
                using (RibbonConfigurationTests.TestApplication.ConfigureModel(application))
                using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Points" + QuadriModel.FileExtension),
                    new QuadriProjectCreateArgs { TypeRegistryFileName = Path.Combine(shipped, "Configuration", "Default", "FeatureCatalogs", "KOF.xml") }, QuadriModelCategory.Local))
                {
                    models.Models.Add(model);
                    models.ActiveModel = model;
                    ApplicationBase.DataManager.CurrentModelSet = models;
                    model.Project.CRS.SetEqual(new CrsData(25832, 5941, 0, "EPSG"));
                    string kof = Path.Combine(folder, "points.kof");
                    File.WriteAllLines(kof, new[] { " 05 P1         2000     6650000.000  600000.000   123.400" });
                    var manager = new ImExAdapterManager();
                    foreach (object adapter in new ImExSectionHandler().Read(Path.Combine(shipped, "Plugins", "ImportExport", "KOFConfig.xml")))
                        manager.RegisterAdapter(adapter as ImExFormatAdapterBase);
                    ImExFormatAdapterBase kofAdapter = manager.FindAdaptersForExtension(".kof").Single();
                    ImExFormatReaderBase reader = kofAdapter.CreateReader();
                    reader.Model = model;
                    ImExFormatAdapterOptionsBase readOptions = kofAdapter.CreateReaderOptions();
                    readOptions.FileInfo = new FileInfo(kof);
                    var points = (QuadriFeatureSet)reader.Read(readOptions);
                    string rule = Path.Combine(folder, "Points.xml");
                    File.WriteAllText(rule, "<RuleTree><RuleNode ClassID=\"Cyvovo.Core.UI.ObjectRenderSystem.DrawingRuleTreeNode, Cyvovo.Novapoint\" Text=\"Points\">" +
                        "<RenderHandler Type=\"Point\"><Color A=\"255\" R=\"10\" G=\"20\" B=\"30\" /></RenderHandler></RuleNode></RuleTree>");
                    try
                    {
                        QuadriTaskDefinition task = model.TaskTree.Root.CreateTaskDefinition(new KMLTaskSerializer().Definition, "Points as KML");
                        var stored = new KMLTaskSerializer();
                        stored.Initialize(task);
                        stored.PlanView = "Plan 1";
                        tool.PerformTask(task);
                        // What the plan view and rule chosen in the tool's options give.
                        tool.Options.XMLFileDrawingRulePath = rule;
                        tool.Options.PresentationTaskFeatures = points;

                        string output = Path.Combine(folder, "Points.kml");
                        string shown = null;
                        var timer = new Timer { Interval = 50 };
                        timer.Tick += (sender, e) =>
                        {
                            // The save dialog (a form of Mono's file dialog); any other form (a message) is closed, failing the test.
                            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                            if (dialog == null)
                                return;
                            timer.Stop();
                            if (dialog.GetType().Name != "DialogForm")
                            {
                                shown = dialog.Text + ": " + string.Join(" ", dialog.Controls.Cast<Control>().Select(c => c.Text));
                                dialog.Close();
                                return;
                            }
                            Control[] all = dialog.Controls.Cast<Control>().ToArray();
                            all.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = output;
                            all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
                        };
                        timer.Start();
                        // The file dialog moves the current folder to the file's: the runner's relative paths need it back.
                        string current = Environment.CurrentDirectory;
                        // The finish chunk's Finish: the tool confirms asynchronously, on the window thread.
                        FinishChunkTests.Click(tasks, "FinishRibbonButton");
                        DateTime end = DateTime.Now.AddSeconds(30);
                        while (tool.IsActive && DateTime.Now < end)
                            Application.DoEvents();
                        Environment.CurrentDirectory = current;
                        timer.Dispose();
                        Assert.Null(shown);

                        Assert.NotSame(tool, application.ToolManager.ActiveTool);
                        var saved = new KMLTaskSerializer();
                        saved.Initialize(task);
                        Assert.Equal(output, saved.OutputKmlFile);
                        var document = new XmlDocument();
                        document.Load(output);
                        var kml = new XmlNamespaceManager(document.NameTable);
                        kml.AddNamespace("k", "http://www.opengis.net/kml/2.2");
                        // The file of the rule's render target, in the plan view the task keeps.
                        Assert.NotNull(document.SelectSingleNode("/k:kml/k:Document/k:Folder", kml));
                        // The point read is drawn as a placemark at its place in longitude, latitude and height.
                        string[] coordinates = document.SelectSingleNode("//k:Placemark/k:Point/k:coordinates", kml).InnerText.Trim().Split(',');
                        Assert.Equal(3, coordinates.Length);
                        Assert.InRange(double.Parse(coordinates[0], System.Globalization.CultureInfo.InvariantCulture), 10.7, 10.9);
                        Assert.InRange(double.Parse(coordinates[1], System.Globalization.CultureInfo.InvariantCulture), 59.9, 60.1);
                        Assert.Equal("Plan 1", saved.PlanView);
                    }
                    finally
                    {
                        application.ToolManager.CancelActiveTool();
                        ApplicationBase.DataManager.CurrentModelSet = null;
                    }
                }
            }
            finally
            {
                if (plugin)
                    RenderManager.RenderPluginTypes.Remove(typeof(KMLPlugin));
                Directory.Delete(folder, true);
            }
        }
    }
}
