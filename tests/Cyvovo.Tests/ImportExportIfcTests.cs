using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Beldalio.ImportExport.IFC;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.UI;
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

                QuadriModel again = QuadriModel.CreateNew(Path.Combine(folder, "Again" + QuadriModel.FileExtension),
                    new QuadriProjectCreateArgs { TypeRegistryFileName = Path.Combine(folder, "Site.xml") }, QuadriModelCategory.Local);
                binder.Models.Add(again);
                binder.ActiveModel = again;
                string back = Path.Combine(folder, "IfcToSite.xml");
                File.WriteAllText(back, Rules("IFC to site", " sourceFormat=\"IFC\" destinationFormat=\"IFC\""));
                try
                {
                    ImportTasks.RunStored(application, tasks, again, "IFC", file, back);
                    var imported = ImportFileTaskAndFeatureToolkit.FeatureSetToList(again.Project.GetCompleteFeatureSet());
                    Assert.Equal(new[] { "Hall", "Depot 'B'" }, imported.Select(f => f.Name));
                    Assert.Equal("Storage", imported[1].Attributes.GetAttribute(101).GetValue());
                }
                finally
                {
                    application.ToolManager.CancelActiveTool();
                    again.Dispose();
                }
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

        /// <summary>Conversion rules of the buildings and their kind between the test catalogue and the IFC catalogue (the same ids).</summary>
        private static string Rules(string name, string formats)
        {
            return "<ConversionFile name=\"" + name + "\"" + formats + "><Feature2FeatureTable>" +
                "<F2FTableEntry desFeatureTypeId=\"1\"><SourceFeatureTypeId>1</SourceFeatureTypeId></F2FTableEntry></Feature2FeatureTable>" +
                "<FeatureAttribute2FeatureAttributeTable>" + ImportTasks.AttributeRule(1, 101, 101) + "</FeatureAttribute2FeatureAttributeTable></ConversionFile>";
        }
    }
}
