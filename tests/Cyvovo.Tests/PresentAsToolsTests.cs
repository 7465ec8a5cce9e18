using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Beldalio.Core.PresentAs;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Core.PresentAs;
using Cyvovo.Novapoint.Core.PresentAs.Dgn;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The present-as tools of the Tasks tab, each started by its button on a plan presentation task of a model made
    /// here and finished by the finish chunk: the file saved holds the task's features as the tool's writer drew them.
    /// </summary>
    public class PresentAsToolsTests
    {
        private const string Roads = "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>" +
            "<FeatureType id=\"2\" name=\"Area\"><AttributeType id=\"204\" name=\"Outline\" spatialType=\"5\" /></FeatureType>";

        [Fact]
        public void TheDwgButtonWritesTheChosenPlanTaskAsItsPresentersDrawItOnFinish()
        {
            string[] written = PresentPlanTask("TasksPresentAsDwgButton", typeof(DwgTool), "Roads.dwg", "<RenderHandler Type=\"Point\" /><RenderHandler Type=\"Line\" /><RenderHandler Type=\"Surface\" />",
                (tool, plan) => ((SelectPlanViewOptionsTool)tool.FindToolOfType(typeof(SelectPlanViewOptionsTool))).Options.TaskTypeID = plan.TaskTypeID);

            Assert.Equal("dwg-text 1", written[0]);
            Assert.Contains("LAYER Roads", written);
            // The road's centre line, on the layer of its rule node, as the line presenter draws it, and the area's
            // outline as the surface presenter draws it (the point presenter draws neither).
            Assert.Single(written, line => line.StartsWith("POLYLINE Roads ") && line.EndsWith(" 2 0,0,0 1000,1000,5"));
            Assert.Single(written, line => line.StartsWith("POLYGON Roads ") && line.Contains(" 0,0,0 100,0,0 0,100,0"));
            Assert.DoesNotContain(written, line => line.StartsWith("POINT "));
        }

        [Fact]
        public void TheDwgToolsLayerStandardNamesTheLayersAsTheSchemaMadeInItsMappingEditorOnFinish()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument _);
            UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
            // The plan task names no rule: the user's own plan rule draws it, whose layer table the settings keep in the
            // user's present-as folder.
            string rule = Path.Combine(NovapointConfiguration.UserConfigurationFolder, "DrawingRules", "Plan", "Roads.xml");
            string table = Path.Combine(FilePathHelper.PathPresentAsUserDefined(), "DWG", "Roads.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(rule));
            File.WriteAllText(rule, "<RuleTree><RuleNode ClassID=\"Cyvovo.Core.UI.ObjectRenderSystem.DrawingRuleTreeNode, Cyvovo.Novapoint\" Text=\"Roads\">" +
                "<RenderHandler Type=\"Line\" /><RenderHandler Type=\"Surface\" /></RuleNode></RuleTree>");
            try
            {
                string[] layers = null;
                string shown = null;
                string[] written = PresentPlanTask("TasksPresentAsDwgButton", typeof(DwgTool), "Mapped.dwg", null, (tool, plan) =>
                {
                    ((SelectPlanViewOptionsTool)tool.FindToolOfType(typeof(SelectPlanViewOptionsTool))).Options.TaskTypeID = plan.TaskTypeID;

                    // The settings' layer standard button opens the mapping editor over the rule's layers: a new name
                    // schema names the line layer, OK saves it (any other form, a message, is closed, failing the test).
                    var timer = new Timer { Interval = 50 };
                    timer.Tick += (sender, e) =>
                    {
                        Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                        if (dialog == null)
                            return;
                        timer.Stop();
                        Control[] controls = ImportExportProcessTests.Controls(dialog).ToArray();
                        if (!(dialog is LayerMappingEditor))
                        {
                            shown = string.Join(" ", controls.Select(c => c.Text));
                            dialog.Close();
                            return;
                        }
                        controls.OfType<Button>().Single(b => b.Text == "New Name Schema").PerformClick();
                        var rows = controls.OfType<Divelements.SandGrid.SandGrid>().Single().Rows.Cast<Divelements.SandGrid.GridRow>().ToArray();
                        layers = rows.Select(r => r.Cells[0].Text).ToArray();
                        rows.Single(r => r.Cells[0].Text == "Roads_Line").Cells[1].Text = "C-ROAD";
                        controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    };
                    timer.Start();
                    FinishChunkTests.Item(tasks, "LayerMapping").PerformClick();
                    timer.Dispose();

                    // The schema is chosen in the settings' Select box.
                    var schemas = (UiRibbonComboBox)FinishChunkTests.Item(tasks, "LayerNameSchema");
                    schemas.SelectedItem = schemas.RibbonChunkItems.Single(item => item.Text == "NewNameScheme 1");
                });

                Assert.Null(shown);
                Assert.Equal(new[] { "Roads_Line", "Roads_Surface" }, layers);
                // The line is on its layer of the schema; the area's outline, which the schema names not, on its rule node's.
                Assert.Contains("LAYER C-ROAD", written);
                Assert.Single(written, line => line.StartsWith("POLYLINE C-ROAD ") && line.EndsWith(" 2 0,0,0 1000,1000,5"));
                Assert.Single(written, line => line.StartsWith("POLYGON Roads ") && line.Contains(" 0,0,0 100,0,0 0,100,0"));
            }
            finally
            {
                File.Delete(rule);
                File.Delete(table);
            }
        }

        [Fact]
        public void TheDgnButtonWritesTheChosenPlanTaskAsItsRenderHandlersDrawItOnFinish()
        {
            string[] written = PresentPlanTask("TasksPresentAsDgnButton", typeof(DgnTool), "Roads.dgn", "<RenderHandler Type=\"Line\" /><RenderHandler Type=\"Surface\" />",
                (tool, plan) => ((SelectViewOptionsTool)tool.FindToolOfType(typeof(SelectViewOptionsTool))).Options.TaskTypeId = plan.TaskTypeID);

            Assert.Equal("dgn-text 1", written[0]);
            // A plan task draws a 2D model: the line's height is dropped.
            Assert.Equal("MODEL 2D", string.Join(" ", written[1].Split(' ').Take(2)));
            string[] levels = written.Where(line => line.StartsWith("LEVEL ")).Select(line => line.Substring(6)).ToArray();
            Assert.Equal(2, levels.Length);
            Assert.All(levels, level => Assert.StartsWith("Roads_", level));
            Assert.Single(written, line => line.StartsWith("LINE " + levels[0] + " ") && line.EndsWith(" 0,0,0 1000,1000,0"));
            // The area's outline, on the surface handler's level (its polygon reaches the handler through the polygon visitor).
            Assert.Single(written, line => line.StartsWith("SHAPE " + levels[1] + " ") && line.Contains(" 0,0,0 100,0,0 0,100,0"));
        }

        [Fact]
        public void EveryToolOptionsPanelThatTheShippedRibbonPutsOnATabIsAChunkOfItsOwn()
        {
            // The ribbon's reader puts a panel on a tab only as a chunk: a strip of items (the DWG tool's task chooser)
            // shows only inside a chunk, and on a tab would never be seen.
            RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            XmlElement[] panels = configuration.GetElementsByTagName("RibbonToolOptionsControl").OfType<XmlElement>().Where(p => p.ParentNode.Name == "RibbonTab").ToArray();
            Assert.NotEmpty(panels);
            Assert.All(panels, panel => Assert.IsAssignableFrom<UiRibbonChunk>(
                ((RibbonToolOptionsControl)Activator.CreateInstance(Type.GetType(panel.GetAttribute("ClassID"), true), true)).RibbonChunkItem));
        }

        /// <summary>
        /// Starts the tool by its button on a model holding a road and a plan presentation task of a line rule, lets
        /// <paramref name="choose"/> pick the task in the tool's step, finishes it through the finish chunk, saving as
        /// <paramref name="fileName"/> in the save dialog, and gives the lines of the file written. The rule's node draws
        /// with the <paramref name="handlers"/> (with none, the task names no rule: the first shipped plan rule draws it).
        /// </summary>
        private static string[] PresentPlanTask(string buttonId, Type toolType, string fileName, string handlers, Action<ComprehensiveTool, QuadriTaskDefinition> choose)
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            XmlElement button = configuration.GetElementsByTagName("RibbonButton").OfType<XmlElement>().Single(b => b.GetAttribute("ID") == buttonId);
            var tool = (ComprehensiveTool)application.ToolManager.Get(toolType.FullName);
            string[] written = null;
            // The render plugins of the shipped configuration's render manager section, in its order: a handler type's
            // default drawing attributes come from the first plugin of the type.
            Type[] added = new[] { typeof(Cyvovo.Novapoint.Core.UI.RenderPlugin), typeof(DgnRenderPlugin) }.Where(p => !RenderManager.RenderPluginTypes.Contains(p)).ToArray();
            RenderManager.RenderPluginTypes.AddRange(added);
            try
            {
                RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Roads", Roads, (model, folder) =>
                {
                    QuadriFeatureItem road = model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                    new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0],
                        new LineString3D(new[] { new Point3D(0, 0, 0), new Point3D(1000, 1000, 5) })).Execute();
                    QuadriFeatureItem area = model.Project.GetEmptyFeatureSet().CreateNewFeature(2);
                    new ApplyPolygonGeometryCommand(area, area.FeatureType.SpatialAttributeTypes[0],
                        new Polygon3D { new Point3D(0, 0, 0), new Point3D(100, 0, 0), new Point3D(0, 100, 0) }).Execute();
                    // Its type registered as the viewer's task serializers section does (the DWG settings read it by its type).
                    QuadriModel.ConfigurationParams.TaskPerformerRegistry.Register(new PlanPresentationTaskSerializer().Definition);
                    QuadriTaskDefinition plan = model.TaskTree.Root.CreateTaskDefinition(new PlanPresentationTaskSerializer().Definition, "Plan");
                    QuadriSelection selection = plan.Properties.EnsureSelection("SELECTION");
                    selection.FeatureQuery.SelectAll = true;
                    var planSerializer = new PlanPresentationTaskSerializer();
                    planSerializer.Initialize(plan);
                    planSerializer.SaveWholeDrawingRule = handlers != null;
                    if (handlers != null)
                        planSerializer.DrawingRule = "<RuleTree><RuleNode ClassID=\"Cyvovo.Core.UI.ObjectRenderSystem.DrawingRuleTreeNode, Cyvovo.Novapoint\" Text=\"Roads\">" +
                            handlers + "</RuleNode></RuleTree>";

                    application.ActionManager.Find(button.GetAttribute("ActionID")).Execute();
                    Assert.Same(tool, application.ToolManager.ActiveTool);
                    choose(tool, plan);

                    string output = Path.Combine(folder, fileName);
                    // The finish chunk's Finish (its button's action).
                    Assert.True(UiRibbonToolManager.FinishComprehensiveAction.IsAllowedToRun());
                    string shown = ViewerJob.AnsweringFileDialog(output, "Save", () => UiRibbonToolManager.FinishComprehensiveAction.Execute());
                    Assert.Null(shown);

                    Assert.Null(application.ToolManager.ActiveTool);
                    written = File.ReadAllLines(output);
                });
            }
            finally
            {
                foreach (Type plugin in added)
                    RenderManager.RenderPluginTypes.Remove(plugin);
            }
            return written;
        }
    }
}
