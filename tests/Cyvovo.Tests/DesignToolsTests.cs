/*
 * Tests that drive design tools taken from the shipped ribbon configuration against models built
 * for each test. Most tests find a tool through the ActionID of a RibbonButton element in the
 * configuration returned by RibbonToolsTests.ShippedTools. They then work inside
 * RibbonConfigurationTests.TestApplication.OnActiveModel, which hands the callback an active model
 * and a working folder. Where a tool's confirm would reach the viewer application, the non-public
 * Helper property and StoreOptions method are called by reflection instead. A fresh task
 * serializer's Initialize then reads back what was stored in the task. Descendants flattens a
 * form's control tree so settings controls can be found by type or text.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;
using Cyvovo.Novapoint.Extensions.Design.Templates;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Novapoint.Extensions.Design.Tools.UI;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The design tools of the shipped Tools section, each performing its design task on a model made here.
    /// </summary>
    public class DesignToolsTests
    {
        /// <summary>
        /// Before any settings are chosen the tool's phase is "Undefined"; after the settings form
        /// saves "Construction", both the tool's options and the task hold it.
        /// </summary>
        [Fact]
        public void TheIntersectionToolKeepsThePhaseChosenInItsSettingsInItsTask()
        {
            // The configuration is not used here: the tool is fetched by its full type name, which
            // the ToolManager accepts as the key.
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            var tool = (IntersectionTool)application.ToolManager.Get(typeof(IntersectionTool).FullName);
            // The catalogue holds a single feature type with one attribute, so the model has no
            // features, only the type the task is defined against.
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Roads", "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>", (model, folder) =>
            {
                // A composite task under the task tree's root, built from the serializer's own
                // Definition rather than from the tool.
                QuadriTaskDefinition task = model.TaskTree.Root.CreateCompositeTaskDefinition(new IntersectionTaskSerializer().Definition, "Crossing");
                // Performing the task makes this tool the ToolManager's active tool, which the
                // next assertion checks.
                tool.PerformTask(task);
                Assert.Same(tool, application.ToolManager.ActiveTool);
                Assert.Equal("Undefined", tool.Options.Phase);

                // The settings page offers the phases; the one chosen is the tool's once saved.
                var timer = new Timer { Interval = 50 };
                // A Windows Forms timer only ticks while messages are pumped, so this handler runs
                // while SelectSettings is showing its form; ticks that come before the form is
                // open simply return.
                timer.Tick += (sender, e) =>
                {
                    SettingsMainForm form = Application.OpenForms.OfType<SettingsMainForm>().FirstOrDefault();
                    if (form == null)
                        return;
                    // Stopped and disposed first, so the form is driven exactly once even if later
                    // ticks would still find it.
                    timer.Stop();
                    timer.Dispose();
                    // Single fails the test unless the page has exactly one ComboBox, the phase
                    // list.
                    var phases = Descendants(form).OfType<ComboBox>().Single();
                    phases.SelectedItem = "Construction";
                    // The button is found by its caption; saving is what copies the chosen phase
                    // into the tool's options.
                    Descendants(form).OfType<Button>().Single(b => b.Text == "Save to task").PerformClick();
                };
                timer.Start();
                // The call returns only after the handler above has saved, so the assertion after
                // it sees the saved phase.
                tool.SelectSettings();
                Assert.Equal("Construction", tool.Options.Phase);

                // What the tool's confirm stores in its task (the confirm's usage report asks the viewer
                // application, which a test application is not).
                var helper = (TaskPerformerHelper)typeof(TaskPerformerComprehensiveTool).GetProperty("Helper", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tool);
                // Passing the parameter type array selects the StoreOptions overload taking a
                // DesignTaskSerializerBase; it receives the same serializer the tool's helper
                // holds for the task.
                typeof(IntersectionTool).GetMethod("StoreOptions", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(DesignTaskSerializerBase) }, null)
                    .Invoke(tool, new object[] { helper.TaskSerializer });
                // A new serializer initialised from the task shows what StoreOptions wrote,
                // independent of the tool's in-memory options.
                var serializer = new IntersectionTaskSerializer();
                serializer.Initialize(task);
                Assert.Equal("Construction", serializer.Phase);
            });
        }

        /// <summary>
        /// The tool behind the surface intersection line button performs a task made from its own
        /// definition.
        /// </summary>
        [Fact]
        public void TheSurfaceIntersectionLineButtonsToolPerformsItsTaskOnAModel()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            // Single throws, failing the test, if the configuration has no button with this ID or
            // more than one.
            string actionID = configuration.GetElementsByTagName("RibbonButton").OfType<XmlElement>().Single(b => b.GetAttribute("ID") == "TasksSurfaceIntersectionLineButton").GetAttribute("ActionID");
            var tool = (CalculateSurfaceIntersectionLineTool)application.ToolManager.Get(actionID);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Surfaces", "<FeatureType id=\"1\" name=\"Terrain\" />", (model, folder) =>
            {
                QuadriTaskDefinition task = model.TaskTree.Root.CreateCompositeTaskDefinition(tool.Definition, "Intersection line");
                // The task's type tag must match the tag of the surface intersection line
                // serializer's definition.
                Assert.Equal(new CalculateSurfaceIntersectionLineTaskSerializer().Definition.Tag, task.TaskTypeTag);
                tool.PerformTask(task);
                Assert.Same(tool, application.ToolManager.ActiveTool);
                // Opening the task verified both inputs and ordered their priority pages.
                Assert.NotNull(tool.Options.FirstInputPriorityControl);
                Assert.NotNull(tool.Options.SecondInputPriorityControl);
            });
        }

        /// <summary>
        /// The volume surface button's action activates its tool, which then holds the active
        /// model, and cancelling leaves it inactive.
        /// </summary>
        [Fact]
        public void TheVolumeSurfaceButtonsToolIsEnteredAndLeftOnAModel()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            // The action is found by the button's ActionID and executed, rather than activating
            // the tool directly.
            ActionBase action = application.ActionManager.Find(configuration.GetElementsByTagName("RibbonButton").OfType<XmlElement>().Single(b => b.GetAttribute("ID") == "TasksVolumeSurfaceButton").GetAttribute("ActionID"));
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Surfaces", "<FeatureType id=\"1\" name=\"Terrain\" />", (model, folder) =>
            {
                // Entering sets the boundaries' model, whose change verifies the boundaries on the tool's model;
                // leaving resets the boundaries' query, which verifies them again.
                action.Execute();
                // The tool is read back from the ToolManager, because executing the action is what
                // made it active.
                var tool = (VolumeSurfaceTool)application.ToolManager.ActiveTool;
                Assert.Same(model, tool.Options.CurrentModel);
                application.ToolManager.CancelActiveTool();
                Assert.False(tool.IsActive);
            });
        }

        /// <summary>
        /// Each of five buttons must map to a tool whose tag is its serializer's tag and which can
        /// perform a task made from its own definition.
        /// </summary>
        [Fact]
        public void TheRoadRailwayWaterwayWaterSewerAndTrenchButtonsToolsMakeTheirDesignTasksOnAModel()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Roads", "<FeatureType id=\"1\" name=\"Road\" />", (model, folder) =>
            {
                // Each serializer instance only supplies the Definition.Tag the matching tool is
                // expected to carry.
                foreach (var button in new[] { Tuple.Create("TasksRoadButton", (TaskSerializerBase)new RoadTaskSerializer()),
                    Tuple.Create("TasksRailwayButton", (TaskSerializerBase)new RailwayTaskSerializer()), Tuple.Create("TasksWaterwayButton", (TaskSerializerBase)new WaterwayTaskSerializer()),
                    Tuple.Create("TasksWaterSewerButton", (TaskSerializerBase)new WaterSewerTaskSerializer()), Tuple.Create("TasksTrenchButton", (TaskSerializerBase)new TrenchTaskSerializer()) })
                {
                    string actionID = configuration.GetElementsByTagName("RibbonButton").OfType<XmlElement>().Single(b => b.GetAttribute("ID") == button.Item1).GetAttribute("ActionID");
                    // The common base type is used because the five tools are of different
                    // classes.
                    var tool = (TaskPerformerComprehensiveTool)application.ToolManager.Get(actionID);
                    Assert.Equal(button.Item2.Definition.Tag, tool.Tag);
                    // All five tasks are created under the same root of one model, each named
                    // after its button ID.
                    QuadriTaskDefinition task = model.TaskTree.Root.CreateCompositeTaskDefinition(tool.Definition, button.Item1);
                    Assert.Equal(tool.Tag, task.TaskTypeTag);
                    // The ActionID is the assertion's message, naming the tool that failed.
                    Assert.True(tool.CanPerformTask(task), actionID);
                }
            });
        }

        /// <summary>
        /// This test builds its own model from a plan catalogue instead of using OnActiveModel,
        /// because the plan id attribute must exist in the model.
        /// </summary>
        [Fact]
        public void TheLandUsePlanningButtonsToolMakesItsTaskOnAModelAndKeepsThePlanIdOfItsCalculationBasisInIt()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            string actionID = configuration.GetElementsByTagName("RibbonButton").OfType<XmlElement>().Single(b => b.GetAttribute("ID") == "TasksLandUsePlanningButton").GetAttribute("ActionID");
            var tool = (LandUsePlanningTool)application.ToolManager.Get(actionID);
            // A GUID-named temporary folder keeps runs apart; the outer finally deletes it with
            // everything in it.
            string folder = Path.Combine(Path.GetTempPath(), "DesignToolsTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string registryFile = Path.Combine(folder, "Plans.xml");
            // Feature type 2100112 and its string attribute 2100067 are the ids used below to
            // create the plan feature.
            File.WriteAllText(registryFile, "<TypeRegistry id=\"7\" name=\"Plans\" standard=\"Test\" owner=\"Qg4\" producer=\"DesignToolsTests\"><FeatureType id=\"2100112\" name=\"Area\"><AttributeType id=\"2100067\" name=\"Plan id\" valueType=\"VALUE_STRING_T\" /></FeatureType></TypeRegistry>");
            var models = new ModelSet();
            try
            {
                // The configuration scope is opened before the model and so disposed after it.
                using (RibbonConfigurationTests.TestApplication.ConfigureModel(application))
                using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Plans" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                {
                    models.Models.Add(model);
                    models.ActiveModel = model;
                    // DataManager.CurrentModelSet is static; the inner finally resets it to null
                    // so later tests do not see this model set.
                    ApplicationBase.DataManager.CurrentModelSet = models;
                    try
                    {
                        QuadriTaskDefinition task = model.TaskTree.Root.CreateTaskDefinition(tool.Definition, "Zoning plan");
                        Assert.Equal(LandUsePlanningTaskSerializer.TAG, task.TaskTypeTag);
                        // One area feature carries the plan id that the tool is expected to read
                        // and store in its task.
                        model.Project.GetEmptyFeatureSet().CreateNewFeature(2100112).Attributes.CreateNewAttribute(2100067).SetValue("2024001");
                        tool.PerformTask(task);
                        Assert.Same(tool, application.ToolManager.ActiveTool);

                        // All features chosen as the calculation basis: the tool reads their plan id.
                        var selection = new QuadriSelection(model.ModelId);
                        selection.FeatureQuery.SelectAll = true;
                        // The selection is handed to the first FeatureQueryTool among the tool's
                        // sub-tools, which holds the calculation basis.
                        tool.Tools.OfType<Cyvovo.Novapoint.Core.Tools.FeatureQueryTool>().First().Options.SelectionQuery = selection;

                        // What the tool's confirm stores in its task: the plan id read from its calculation basis.
                        var helper = (TaskPerformerHelper)typeof(TaskPerformerComprehensiveTool).GetProperty("Helper", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tool);
                        typeof(LandUsePlanningTool).GetMethod("StoreOptions", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(DesignTaskSerializerBase) }, null)
                            .Invoke(tool, new object[] { helper.TaskSerializer });
                        var serializer = new LandUsePlanningTaskSerializer();
                        serializer.Initialize(task);
                        // The plan id read from the single selected feature ends up in the task as
                        // AllInstancesPlanId.
                        Assert.Equal("2024001", serializer.AllInstancesPlanId);
                    }
                    finally
                    {
                        // The tool is cancelled before the model set is cleared, while its model
                        // is still current.
                        application.ToolManager.CancelActiveTool();
                        ApplicationBase.DataManager.CurrentModelSet = null;
                    }
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The alignment tool, confirmed with a template that fixes the feature type, creates both
        /// the task and one new line feature.
        /// </summary>
        [Fact]
        public void TheAlignmentButtonsToolMakesAnAlignmentTaskWithANewLineOfTheChosenFeatureType()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Roads", "<FeatureType id=\"1\" name=\"Road\" />", (model, folder) =>
            {
                string actionID = configuration.GetElementsByTagName("RibbonButton").OfType<XmlElement>().Single(b => b.GetAttribute("ID") == "TasksAlignmentButton").GetAttribute("ActionID");
                var tool = (Cyvovo.Beldalio.Extensions.Design.Tools.AlignmentTool)application.ToolManager.Get(actionID);
                // A template that lets the user choose the line's feature type; the road type is chosen.
                QuadriTaskDefinition template = model.TaskTree.Root.CreateCompositeTaskDefinition(tool.Definition, "Template");
                // Template settings go through the serializer, and CreateTaskExecution writes them
                // into the template task.
                var stored = new AlignmentTaskSerializer();
                stored.Initialize(template);
                stored.CreationMode = AlignmentTaskSerializer.CreationModes.SelectedFeatureType;
                // Feature type 1, the catalogue's only type, is both the only choice offered and
                // the chosen output type.
                stored.PossibleFeatureTypeIds = new System.Collections.Generic.List<int> { 1 };
                stored.OutputFeatureTypeId = 1;
                template.CreateTaskExecution(stored);

                // The tool must be active before its ITaskCreator members are set, since
                // confirming acts on the active comprehensive tool.
                application.ToolManager.Activate(tool, tool.CreateActivationArgs(model));
                ((ITaskCreator)tool).TemplateTaskDefinition = template;
                ((ITaskCreator)tool).ApplyTemplate(folder);
                ((ITaskCreator)tool).TaskName = "Main line";
                // Checked first, so a refusal to confirm fails here rather than inside the
                // confirm.
                Assert.True(application.ToolManager.CanConfirmActiveComprehensiveTool());
                try
                {
                    // Only NullReferenceException is caught; any other exception from the confirm
                    // fails the test.
                    application.ToolManager.ConfirmActiveComprehensiveTool();
                }
                catch (NullReferenceException)
                {
                    // The confirm's usage report, after the tool's work, asks the viewer application, which a test
                    // application is not.
                }

                // The created task is found by the name set on the tool, and its type tag must be
                // the alignment design tag.
                Assert.Equal("AlignmentDesign", model.TaskTree.GetAllTaskDefinitions().Single(t => t.Name == "Main line").TaskTypeTag);
                // The model started without features, so the single feature found afterwards is
                // the line the confirm created.
                var features = (QuadriFeatureSet)model.RunQuery(new QuadriSelection(model.ModelId) { FeatureQuery = { SelectAll = true } });
                QuadriFeatureItem line = features.Cast<QuadriFeatureItem>().Single();
                Assert.Equal("Main line", line.Name);
                Assert.Equal(1, line.FeatureTypeId);
            });
        }

        /// <summary>
        /// The trench helper finds the trench tasks under a water and sewer task and reads their
        /// sections from the volume file.
        /// </summary>
        [Fact]
        public void TheTrenchQuantityReportTakesTheTrenchesOfAWaterAndSewerTaskAndTheirSegmentsFromTheVolumeFile()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Pipes", "<FeatureType id=\"1\" name=\"Pipe\" />", (model, folder) =>
            {
                // The trench task is a child of the water and sewer composite task, which is how
                // GetTrenches finds it.
                Cyvovo.Beldalio.Core.QuadriCompositeTaskDefinition waterSewer = model.TaskTree.Root.CreateCompositeTaskDefinition(new WaterSewerTaskSerializer().Definition, "Water and sewer");
                QuadriTaskDefinition trench = waterSewer.CreateTaskDefinition(new TrenchTaskSerializer().Definition, "Trench 1");
                var helper = new WSQuantityHelper { Model = model };
                // GetTrenches takes the parent task's GUID in its string form and yields the child
                // trench tasks.
                Assert.Equal(new[] { "Trench 1" }, helper.GetTrenches(waterSewer.GUID.ToString()).Select(t => t.Name));

                // The water and sewer program names the trench by the Base64 text of its GUID's bytes; a section of no length is dropped.
                helper.VolumeFilePath = Path.Combine(folder, "Volumes.xml");
                // The first section has a volume of 12.5 and cut percentages of 40 and 60; the
                // second spans 50 to 50.00005 and is expected to be dropped.
                File.WriteAllText(helper.VolumeFilePath, "<PipeVolumeInTrenches><Trenches><Trench TrenchTaskGUID=\"" + Convert.ToBase64String(trench.GUID.ToByteArray()) + "\"><Sections>" +
                    "<Section SectionName=\"0-50\" Start=\"0\" End=\"50\" Volume=\"12.5\" PctCutInFill=\"40\" PctCutInSoil=\"60\" />" +
                    "<Section SectionName=\"50\" Start=\"50\" End=\"50.00005\" Volume=\"0\" /></Sections></Trench></Trenches></PipeVolumeInTrenches>");
                // GenerateSegments takes the GUID string, not its Base64 form, and yields exactly
                // one segment.
                var segment = Assert.Single(helper.GenerateSegments(trench.GUID.ToString()));
                // Attributes map by position: SectionName, Start to From, End to To, Volume,
                // PctCutInFill and PctCutInSoil.
                Assert.Equal(new object[] { "0-50", 0.0, 50.0, 12.5, 40.0, 60.0 },
                    new object[] { segment.SectionName, segment.From, segment.To, segment.Volume, segment.PercentageCutInFill, segment.PercentageCutInSoil });
            });
        }

        /// <summary>
        /// Applying a water and sewer project file fills the tool's project info and writes the
        /// file's path into the template task.
        /// </summary>
        [Fact]
        public void AWaterAndSewerProjectTemplateGivesTheToolTheProjectInfoOfTheWaterAndSewerProgram()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Pipes", "<FeatureType id=\"1\" name=\"Pipe\" />", (model, folder) =>
            {
                // The project file is placed in the callback's folder, which the project info is
                // expected to name as its source directory.
                string project = Path.Combine(folder, "Pipes.wsp");
                File.WriteAllText(project, "Pipes");
                var tool = (WaterSewerTool)application.ToolManager.Get(typeof(WaterSewerTool).FullName);
                QuadriTaskDefinition template = model.TaskTree.Root.CreateCompositeTaskDefinition(tool.Definition, "Template");
                // The tool is activated and given its template before the applier runs, since the
                // applier writes into that template.
                application.ToolManager.Activate(tool, tool.CreateActivationArgs(model));
                ((ITaskCreator)tool).TemplateTaskDefinition = template;
                new WaterSewerProjectFileApplier().Apply(new DesignProjectFileInfo(project), tool);

                // The water and sewer program's project info names the project's folder as its source.
                Assert.Equal(folder, tool.Options.ExistingWsProjectInfo.DocumentElement.GetAttribute("sourcedirectorypath"));
                var serializer = new WaterSewerTaskSerializer();
                serializer.Initialize(template);
                // The template task, read back through a new serializer, holds the full path of
                // the applied project file.
                Assert.Equal(project, serializer.MainProjectFile);
            });
        }

        /// <summary>
        /// Yields a control's children depth-first, each child followed by all of its own
        /// descendants, lazily and without the control itself.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }
}
