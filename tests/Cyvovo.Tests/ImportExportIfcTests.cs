using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Beldalio.ImportExport.IFC;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.OSG;
using Cyvovo.Novapoint.ImportExport.IFC;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The IFC format: offered by the shipped import/export configuration, its export writes through the native IFC
    /// exporter and its import reads through the native IFC importer (stand-ins that write and read the features as
    /// building element proxies, without shape).
    /// </summary>
    public class ImportExportIfcTests
    {
        [Fact]
        public void TheExportAndImportButtonsFinishCarryAModelsFeaturesThroughAnIfcFileIntoAnotherModel()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
            const string catalogue = "<FeatureType id=\"1\" name=\"Building\"><AttributeType id=\"101\" name=\"Kind\" valueType=\"VALUE_STRING_T\" /></FeatureType>";
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Site", catalogue, (model, folder) =>
            {
                Binder binder = ImportTasks.InBinder(model, folder, "Site");
                QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
                foreach (var building in new[] { Tuple.Create("Hall", "Office"), Tuple.Create("Depot 'B'", "Storage") })
                {
                    QuadriFeatureItem feature = features.CreateNewFeature(1);
                    feature.Name = building.Item1;
                    feature.Attributes.CreateNewAttribute(101).SetValue(building.Item2);
                }

                // The shipped IFC catalogue installed, as the viewer does at its start: the export converts into it and the import reads into it.
                QuadriModel.InstallTypeRegistry(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Default", "FeatureCatalogs", "IFC.xml"), "Qg4", "Novapoint", false, false);
                string rules = Path.Combine(folder, "SiteToIfc.xml");
                File.WriteAllText(rules, Rules("Site to IFC", ""));
                string file = Path.Combine(folder, "Site.ifc");
                ImportTasks.RunStoredExport(application, configuration, model, "IFC", file, rules, null);
                Assert.Contains("FILE_SCHEMA(('IFC2X3'));", File.ReadAllLines(file));

                string back = Path.Combine(folder, "IfcToSite.xml");
                File.WriteAllText(back, Rules("IFC to site", " sourceFormat=\"IFC\" destinationFormat=\"IFC\""));
                ImportTasks.InAnotherModel(application, binder, Path.Combine(folder, "Site.xml"), again =>
                {
                    ImportTasks.RunStored(application, tasks, again, "IFC", file, back);
                    var imported = ImportFileTaskAndFeatureToolkit.FeatureSetToList(again.Project.GetCompleteFeatureSet());
                    Assert.Equal(new[] { "Hall", "Depot 'B'" }, imported.Select(f => f.Name));
                    Assert.Equal("Storage", imported[1].Attributes.GetAttribute(101).GetValue());
                });
            });
        }

        [Fact]
        public void TheGlobalCoordinatesPagesPickInThePlanWindowTakesThePointAndNorthOfTwoClicks()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Site", "", (model, folder) =>
            {
                string file = Path.Combine(folder, "Hall.ifc");
                File.WriteAllText(file, "DATA;\n#1=IFCBUILDINGELEMENTPROXY('0a1b',$,'Hall',$,'Office',$,$,$,$);\nENDSEC;\n");
                var import = (ImportProcessComprehensiveTool)application.ToolManager.Get(typeof(ImportProcessComprehensiveTool).FullName);
                application.ToolManager.Activate(import);
                // The reader settings of an IFC file, as its first read opens them; the pick moves the file to the picked point.
                using (var editor = (Form)Activator.CreateInstance(typeof(ReadOptions).Assembly.GetType("Cyvovo.Novapoint.ImportExport.IFC.IFCReaderSettingsEditor"),
                    new ReadOptions(), ImportFactory.GetFileInfo(file, ImporterType.RDF), null))
                {
                    editor.Show();
                    T Find<T>(string name) where T : Control => (T)editor.Controls.Find(name, true).Single();
                    Find<RadioButton>("m_radMoveTo").Checked = true;
                    // The page's button clicked (not on the page shown first, so PerformClick would not click it).
                    typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Find<Button>("m_btnSelectInPlanWinndow"), new object[] { EventArgs.Empty });
                    Assert.False(editor.Visible);

                    // The insertion point at the first click, north towards the second (north-east: 45 degrees); a third click takes them.
                    FiniteStateMachine pick = application.FsmManager.Current;
                    Assert.True(pick.Consume("Mouse1Released", new OSGParamArgs { MouseWorldCoords = new Point3D(100, 200, 5) }));
                    Assert.True(pick.Consume("MouseMove", new OSGParamArgs { MouseWorldCoords = new Point3D(110, 210, 5) }));
                    Assert.True(pick.Consume("Mouse1Released", new OSGParamArgs { MouseWorldCoords = new Point3D(110, 210, 5) }));
                    Assert.True(pick.Consume("Mouse1Released", new OSGParamArgs { MouseWorldCoords = new Point3D(110, 210, 5) }));

                    Assert.Same(import, application.ToolManager.ActiveTool);
                    Assert.True(editor.Visible);
                    Assert.Equal(new[] { "100", "200", "0", "45" }, new[] { "m_txtDx", "m_txtDy", "m_txtDz", "m_txtTrueNorth" }.Select(box => Find<TextBox>(box).Text));
                    editor.Close();
                }
            });
        }

        /// <summary>
        /// In the viewer: a plan window, Export with IFC chosen in its Save format list, its Settings' insertion point page's
        /// Pick; three clicks in the plan window (the point, north towards the north-east, take them), OK on the settings
        /// shown again. Notes whether the plan window takes input while the pick runs, and the point and north kept.
        /// </summary>
        public class ExportPickJob : ViewerJob
        {
            protected override void Run()
            {
                OnModel(ShippedCatalogue("KOF"), "Site", model =>
                {
                    ModelWindowTests.ModelWindowJob.Click("ViewTab", "ViewNewPlanWindowButton");
                    Window2D plan = ApplicationBase.Instance.UI.WindowManager.Windows.OfType<Window2D>().Single();
                    ModelWindowTests.ModelWindowJob.Click("TasksTab", "TasksExportButton");
                    UiRibbonTab tasks = ApplicationBase.Instance.UI.RibbonManager.FindRibbon("QuadriViewerRibbon").FindRibbonTab("TasksTab");
                    var formats = (UiRibbonComboBox)FinishChunkTests.Item(tasks, "FormatList");
                    formats.SelectedItem = formats.RibbonChunkItems.Single(item => item.Text == "IFC");

                    // The settings, once shown: the insertion point page's Pick (not on the page shown first); shown again: OK.
                    int shown = 0;
                    var timer = new Timer { Interval = 100 };
                    timer.Tick += (sender, e) =>
                    {
                        Form editor = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                        if (editor == null || ++shown > 2)
                            return;
                        if (shown == 1)
                        {
                            // The point and north of an earlier run's stored settings cleared first.
                            foreach (string box in new[] { "m_txtGX", "m_txtTrueNorth" })
                                editor.Controls.Find(box, true).Single().Text = "0";
                            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(editor.Controls.Find("btSelectInPlanWindow", true).Single(), new object[] { EventArgs.Empty });
                        }
                        else
                            ((Button)typeof(ImExSettingsEditor).GetField("m_buttonSavetoTask", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(editor)).PerformClick();
                    };
                    timer.Start();
                    FinishChunkTests.Item(tasks, "ExportSettingsButton").PerformClick();
                    bool takesInput = plan.Enabled;
                    foreach (var at in new[] { new System.Drawing.Point(100, 150), new System.Drawing.Point(200, 50), new System.Drawing.Point(200, 50) })
                    {
                        typeof(Control).GetMethod("OnMouseMove", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(plan, new object[] { new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, 0) });
                        typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(plan, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) });
                    }
                    timer.Dispose();
                    var export = (ExportProcessComprehensiveTool)ApplicationBase.Instance.ToolManager.ActiveComprehensiveTool;
                    var options = (WriteOptions)((SaveFileTool)export.FindToolOfType(typeof(SaveFileTool))).Options.WriterOptions;
                    Result = new[] { takesInput.ToString(), shown.ToString(), options.IfcExportOptions.RefLocX == 0 ? "no point" : "point", options.IfcExportOptions.TrueNorth.ToString("F1") };
                });
            }
        }

        [Fact]
        public void TheExportSettingsInsertionPointPickTakesThePointAndNorthOfClicksInThePlanWindow()
        {
            using (var viewer = new ViewerDomain())
            {
                var job = viewer.Create<ExportPickJob>();
                job.RunWhenShown();
                viewer.Run();
                Assert.Null(job.Error);
                Assert.Equal(new[] { "True", "2", "point", "45.0" }, job.Result);
            }
        }

        /// <summary>Conversion rules of the buildings and their kind between the test catalogue and the IFC catalogue (the same ids).</summary>
        private static string Rules(string name, string formats)
        {
            return "<ConversionFile name=\"" + name + "\"" + formats + "><Feature2FeatureTable>" +
                "<F2FTableEntry desFeatureTypeId=\"1\"><SourceFeatureTypeId>1</SourceFeatureTypeId></F2FTableEntry></Feature2FeatureTable>" +
                "<FeatureAttribute2FeatureAttributeTable>" + ImportTasks.AttributeRule(1, 101, 101) + "</FeatureAttribute2FeatureAttributeTable></ConversionFile>";
        }
    }
}
