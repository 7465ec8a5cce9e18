/*
 * The shipped import and export process tools are driven on the KOF format, much as the viewer
 * runs them: an export task, an import with conversion rules, a cancelled import, the
 * export-to-model action, a stake-out copy and a copy with doublets. ShippedAdapters fetches or
 * registers the service's adapter manager and tops it up from every shipped "*Config.xml".
 * OnKofSurvey builds the shared setup: a temporary folder with a small KOF survey, a binder whose
 * active model becomes the current model set, and the tool behind a named Tasks button. It clears
 * the model set and deletes the folder afterwards. Read and Controls help several tests, and every
 * test cancels whatever tool it started.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BindingFlags = System.Reflection.BindingFlags;
using System.Xml;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.DoubletChecker;
using Cyvovo.Beldalio.DoubletChecker;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The import and export process tools of the shipped configuration with the KOF format of the shipped
    /// import/export configuration.
    /// </summary>
    public class ImportExportProcessTests
    {
        /// <summary>
        /// Joins the test binaries' base directory with the given parts, e.g. ("Plugins",
        /// "ImportExport") gives that folder under the base directory.
        /// </summary>
        private static string Shipped(params string[] path)
        {
            return Path.Combine(new[] { AppDomain.CurrentDomain.BaseDirectory }.Concat(path).ToArray());
        }

        /// <summary>The import/export service's adapters, with those of the shipped configurations (Plugins/ImportExport).</summary>
        internal static ImExAdapterManager ShippedAdapters()
        {
            // The manager already registered as a service is reused, so tools and tests see the
            // same adapters. One is created and registered only when none exists.
            var manager = ServiceManager.Instance.GetService(typeof(ImExAdapterManager)) as ImExAdapterManager;
            if (manager == null)
            {
                manager = new ImExAdapterManager();
                ServiceManager.Instance.AddService(typeof(ImExAdapterManager), manager);
            }
            // Every file matching "*Config.xml" in the shipped import/export folder is read, in
            // the order the file system lists them.
            foreach (string config in Directory.GetFiles(Shipped("Plugins", "ImportExport"), "*Config.xml"))
            {
                foreach (ImExFormatAdapterBase adapter in new ImExSectionHandler().Read(config))
                {
                    // A format name that is already registered is skipped. The first adapter for a
                    // name wins, and calling this method again adds no duplicates.
                    if (manager.FindAdapterWithSupportedFormatName(adapter.SupportedFormatName) == null)
                        manager.RegisterAdapter(adapter);
                }
            }
            return manager;
        }

        internal static List<QuadriFeatureItem> Read(QuadriModel model, string file)
        {
            // The KOF adapter is looked up by format name. A new reader gets the model before
            // Read, the options carry the file, and the returned set is flattened into a list.
            ImExFormatAdapterBase adapter = ShippedAdapters().FindAdapterWithSupportedFormatName("KOF");
            ImExFormatReaderBase reader = adapter.CreateReader();
            reader.Model = model;
            ImExFormatAdapterOptionsBase options = adapter.CreateReaderOptions();
            options.FileInfo = new FileInfo(file);
            return ImportFileTaskAndFeatureToolkit.FeatureSetToList((QuadriFeatureSet)reader.Read(options));
        }

        /// <summary>
        /// Runs <paramref name="test"/> with the shipped tools, the tool of the Tasks tab button named, and the active model (of
        /// the shipped KOF catalogue) of a temporary folder that holds a small KOF survey file.
        /// </summary>
        internal static void OnKofSurvey(string buttonId, Action<ApplicationBase, ToolBase, QuadriModel, string, string> test)
        {
            // The application with the shipped tools, plus the configuration XML used below to
            // find the button.
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            // A GUID in "N" form gives each run its own folder, so parallel or leftover runs never
            // clash.
            string folder = Path.Combine(Path.GetTempPath(), "ImportExportProcessTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (RibbonConfigurationTests.TestApplication.ConfigureModel(application))
                // The model opened in a binder, as the viewer opens it.
                using (var models = new Cyvovo.Novapoint.Core.Binder(Path.Combine(folder, "Project" + Cyvovo.Novapoint.Core.Binder.FileExtension)))
                {
                    // The shipped catalogues are installed, as the viewer does at its start: a file is read into a model of its own.
                    QuadriModel.InstallTypeRegistry(Shipped("Configuration", "Default", "FeatureCatalogs", "KOF.xml"), "Qg4", "Novapoint", false, false);
                    // Single fails if the button ID is missing or appears more than once in the
                    // configuration.
                    XmlElement button = configuration.GetElementsByTagName("RibbonButton").OfType<XmlElement>().Single(b => b.GetAttribute("ID") == buttonId);
                    string input = Path.Combine(folder, "Survey.kof");
                    // The survey holds point P1, then line L1 with two vertices between 09_91 and
                    // 09_99.
                    File.WriteAllLines(input, new[]
                    {
                        " 05 P1         2000     6649000.125  599000.250   12.500",
                        " 09_91",
                        " 05 L1         3100     6649010.000  599010.000   10.000",
                        " 05 L2         3100     6649020.000  599015.000   11.000",
                        " 09_99",
                    });
                    // The model is disposed when this block ends, before the binder and the
                    // configuration scope are.
                    using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Survey" + QuadriModel.FileExtension),
                        new QuadriProjectCreateArgs { TypeRegistryFileName = Shipped("Configuration", "Default", "FeatureCatalogs", "KOF.xml") }, QuadriModelCategory.Local))
                    {
                        // The model is added to the binder, made active, and the binder becomes
                        // the current model set, so tools started by the test find this model.
                        models.Models.Add(model);
                        models.ActiveModel = model;
                        ApplicationBase.DataManager.CurrentModelSet = models;
                        // The tool is looked up by the button's ActionID, the same way the
                        // button's action finds it.
                        test(application, application.ToolManager.Get(button.GetAttribute("ActionID")), model, folder, input);
                    }
                }
            }
            finally
            {
                // Runs even when the test fails, so later tests never see a disposed model as
                // current. The folder and all its files go with it.
                ApplicationBase.DataManager.CurrentModelSet = null;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AnExportTaskOfTheExportButtonsToolWritesTheModelAsKofThatReadsBack()
        {
            OnKofSurvey("TasksExportButton", (application, toolBase, model, folder, input) =>
            {
                var tool = (ExportProcessComprehensiveTool)toolBase;
                List<QuadriFeatureItem> read = Read(model, input);

                // A task definition is made at the root of the model's task tree from the export
                // serializer's definition. The serializer is bound to it before its format, file
                // and select-all selection are set.
                QuadriTaskDefinition task = model.TaskTree.Root.CreateTaskDefinition(new ExportProcessTaskSerializer().Definition, "Survey as KOF");
                var stored = new ExportProcessTaskSerializer();
                stored.Initialize(task);
                stored.Format = "KOF";
                stored.FileName = Path.Combine(folder, "Exported.kof");
                stored.SelectionQuery = new QuadriSelection { FeatureQuery = new QuadriFeatureQuery { SelectAll = true } };
                // The execution stores the serializer's settings on the task, and PerformTask
                // reads them back from there.
                task.CreateTaskExecution(stored);

                UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
                try
                {
                    tool.PerformTask(task);
                    Assert.Same(tool, application.ToolManager.ActiveTool);
                    // The save step's format list, shown with the tool, hands the stored format's adapter to the step.
                    var save = (SaveFileTool)tool.FindToolOfType(typeof(SaveFileTool));
                    Assert.Equal("KOF", save.Options.SelectedAdapter.SupportedFormatName);
                    // The stored file name is written to without the save dialog, as in a console session.
                    save.Options.AutomaticSaveFileDialog = false;

                    // The export confirms asynchronously, on the window thread: its messages are handled while it runs.
                    FinishChunkTests.Click(tasks, "FinishRibbonButton");
                    // A 30-second deadline. DoEvents pumps window messages so the asynchronous
                    // confirmation can run, and the loop stops as soon as the tool is inactive or
                    // time runs out.
                    DateTime end = DateTime.Now.AddSeconds(30);
                    while (tool.IsActive && DateTime.Now < end)
                        System.Windows.Forms.Application.DoEvents();
                    Assert.False(tool.IsActive);
                }
                finally
                {
                    // Cancelling in finally means a failed assertion never leaves the export tool
                    // active for the next test.
                    application.ToolManager.CancelActiveTool();
                }

                // The exported file is read into a new model of the same catalogue, and its point
                // and line must equal those read from the input.
                using (QuadriModel again = QuadriModel.CreateNew(Path.Combine(folder, "Again" + QuadriModel.FileExtension),
                    new QuadriProjectCreateArgs { TypeRegistryFileName = Shipped("Configuration", "Default", "FeatureCatalogs", "KOF.xml") }, QuadriModelCategory.Local))
                {
                    List<QuadriFeatureItem> back = Read(again, Path.Combine(folder, "Exported.kof"));
                    Assert.Equal(new[] { "P1", "L1" }, back.Select(f => f.Name));
                    Assert.Equal(read[0].GetPoint3DFromSpatialAttribute(102), back[0].GetPoint3DFromSpatialAttribute(102));
                    Assert.Equal(read[1].GetCurve3DFromSpatialAttribute(202), back[1].GetCurve3DFromSpatialAttribute(202));
                }
            });
        }
    

        /// <summary>The options control a ribbon button of a tool's options belongs to (its click handler's).</summary>
        internal static T ControlOf<T>(UiRibbonTab tab, string buttonId) where T : RibbonToolOptionsControl
        {
            // Reads UiToolstripItem's private "Click" delegate from the button and returns the
            // first handler target of type T. First throws if no handler belongs to such a
            // control.
            var click = typeof(UiToolstripItem).GetField("Click", BindingFlags.NonPublic | BindingFlags.Instance);
            return ((Delegate)click.GetValue(FinishChunkTests.Item(tab, buttonId))).GetInvocationList().Select(d => d.Target).OfType<T>().First();
        }

        [Fact]
        public void TheImportButtonReadsAKofFileByItsStepsAndItsRulesIntoTheModelOnFinish()
        {
            OnKofSurvey("TasksImportButton", (application, tool, model, folder, input) =>
            {
                UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
                // The rules file goes in the user conversion folder, where the rule chooser lists
                // it. A GUID keeps its name unique, and the folder is created if absent.
                string rules = Path.Combine(NovapointConfiguration.GetUserConversionFolder(), "KofToKof_" + Guid.NewGuid().ToString("N") + ".xml");
                Directory.CreateDirectory(Path.GetDirectoryName(rules));
                // The rules map feature type 1 to 1 and type 2 to 2, KOF to KOF.
                File.WriteAllText(rules, "<ConversionFile name=\"KOF to KOF\" sourceFormat=\"KOF\" destinationFormat=\"KOF\"><Feature2FeatureTable>" +
                    "<F2FTableEntry desFeatureTypeId=\"1\"><SourceFeatureTypeId>1</SourceFeatureTypeId></F2FTableEntry>" +
                    "<F2FTableEntry desFeatureTypeId=\"2\"><SourceFeatureTypeId>2</SourceFeatureTypeId></F2FTableEntry>" +
                    "</Feature2FeatureTable></ConversionFile>");
                try
                {
                    FinishChunkTests.Run(tasks, "TasksImportButton");
                    Assert.Same(tool, application.ToolManager.ActiveTool);

                    // Open file: what its button does once its dialog gave the file, of the KOF type chosen there.
                    var openFile = ControlOf<OpenFileToolOptionsRibbonControl>(tasks, "OpenFilesButton");
                    var options = (OpenFileToolOptions)((OpenFileTool)openFile.Tool).Options;
                    // The destination model and the KOF adapter are set first, because
                    // EvaluateReadAndPreviewFiles reads and previews the files with them.
                    options.DestinationModel = model;
                    options.Adapter = (ImExNovapointFormatAdapterBase)ShippedAdapters().FindAdapterWithSupportedFormatName("KOF");
                    openFile.EvaluateReadAndPreviewFiles(new System.Collections.ObjectModel.Collection<string> { input }, options.Adapter);
                    // With the file read but no rules chosen yet, the comprehensive tool cannot be
                    // confirmed.
                    Assert.False(application.ToolManager.CanConfirmActiveComprehensiveTool());

                    // The rules: the rule chooser the conversion step's button opens, its rule moved to the chosen ones, OK.
                    FinishChunkTests.Item(tasks, "SelectConversionFilesButton").PerformClick();
                    ConversionFilesForm chooser = System.Windows.Forms.Application.OpenForms.OfType<ConversionFilesForm>().Single();
                    // Controls walks the form depth-first, so lists[0] is the first list box
                    // found, which holds the available rules.
                    var lists = Controls(chooser).OfType<System.Windows.Forms.ListBox>().ToList();
                    // The rule is picked by its full file name, which must occur exactly once.
                    lists[0].SelectedItem = lists[0].Items.Cast<ConversionFileInfo>().Single(r => r.FullFilename == rules);
                    Controls(chooser).OfType<System.Windows.Forms.Button>().Single(b => b.Text == ">").PerformClick();
                    Controls(chooser).OfType<System.Windows.Forms.Button>().Single(b => b.Text == "OK").PerformClick();

                    // Finish confirms the import, which ends the tool and leaves no active tool.
                    FinishChunkTests.Click(tasks, "FinishRibbonButton");

                    Assert.Null(application.ToolManager.ActiveTool);
                    List<QuadriFeatureItem> imported = ImportFileTaskAndFeatureToolkit.FeatureSetToList(model.Project.GetCompleteFeatureSet());
                    Assert.Equal(new[] { "P1", "L1" }, imported.Select(f => f.Name));
                    // The point's north and east are swapped into Y and X, as in the file.
                    Assert.Equal(new Point3D(599000.250, 6649000.125, 12.5), imported[0].GetPoint3DFromSpatialAttribute(102));
                }
                finally
                {
                    application.ToolManager.CancelActiveTool();
                    // The rules file is removed even on failure, so other tests' choosers never
                    // list it.
                    File.Delete(rules);
                }
            });
        }

        [Fact]
        public void TheFinishChunksCancelOfAnImportWithItsFileReadLeavesTheModelAsItWas()
        {
            OnKofSurvey("TasksImportButton", (application, tool, model, folder, input) =>
            {
                UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
                FinishChunkTests.Run(tasks, "TasksImportButton");
                var openFile = ControlOf<OpenFileToolOptionsRibbonControl>(tasks, "OpenFilesButton");
                var options = (OpenFileToolOptions)((OpenFileTool)openFile.Tool).Options;
                options.DestinationModel = model;
                options.Adapter = (ImExNovapointFormatAdapterBase)ShippedAdapters().FindAdapterWithSupportedFormatName("KOF");
                openFile.EvaluateReadAndPreviewFiles(new System.Collections.ObjectModel.Collection<string> { input }, options.Adapter);
                // The file is read into the options' own model (P1 and L1, two features), not into
                // the active model.
                Assert.Equal(2, ((QuadriModel)options.Model).Project.GetFeatureCount());

                // Cancel ends the tool with the active model still empty.
                FinishChunkTests.Click(tasks, "CancelRibbonButton");

                Assert.False(tool.IsActive);
                Assert.Equal(0, model.Project.GetFeatureCount());
                // The model the file was read into is let go.
                Assert.Same(model, Assert.Single(ApplicationBase.DataManager.CurrentModelSet.Models));
            });
        }

        /// <summary>
        /// Every descendant of a control in pre-order: each child, then that child's descendants,
        /// recursively.
        /// </summary>
        internal static IEnumerable<System.Windows.Forms.Control> Controls(System.Windows.Forms.Control control)
        {
            return control.Controls.Cast<System.Windows.Forms.Control>().SelectMany(child => new[] { child }.Concat(Controls(child)));
        }
    

        [Fact]
        public void TheExportToModelFileButtonStartsItsToolOnTheActiveModel()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            // The action is found by the button's ActionID, and the tool it should start is looked
            // up by its type's full name.
            XmlElement button = configuration.GetElementsByTagName("RibbonButton").OfType<XmlElement>().Single(b => b.GetAttribute("ID") == "TasksExportToQuadriButton");
            ActionBase action = application.ActionManager.Find(button.GetAttribute("ActionID"));
            ToolBase tool = application.ToolManager.Get(typeof(ExportToQuadriProcessComprehensiveTool).FullName);
            string folder = Path.Combine(Path.GetTempPath(), "ImportExportProcessTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (RibbonConfigurationTests.TestApplication.ConfigureModel(application))
                using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Survey" + QuadriModel.FileExtension),
                    new QuadriProjectCreateArgs { TypeRegistryFileName = Shipped("Configuration", "Default", "FeatureCatalogs", "KOF.xml") }, QuadriModelCategory.Local))
                {
                    // A plain ModelSet here, not a binder, with the new model as its active model.
                    var models = new ModelSet();
                    models.Models.Add(model);
                    models.ActiveModel = model;
                    ApplicationBase.DataManager.CurrentModelSet = models;
                    try
                    {
                        action.Execute();
                        Assert.Same(tool, application.ToolManager.ActiveTool);
                    }
                    finally
                    {
                        // Cancelled and cleared in finally, so neither the tool nor the model set
                        // outlives the test.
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
    

        [Fact]
        public void AStakeOutExportCopiesTheLocatedStretchWithItsFeaturesCutAtTheStretchEnds()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            // The catalogue has roads with a line in 104, kerbs with a line in 204 and a
            // line-extent location in 201, and a net element type and reference link part type for
            // the link.
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Roads", "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>" +
                "<FeatureType id=\"2\" name=\"Kerb\"><AttributeType id=\"204\" name=\"Line\" spatialType=\"3\" /><LocationalAttributeType id=\"201\" name=\"Location\" extent=\"Line\" /></FeatureType>" +
                "<NetElementType id=\"1\" name=\"Reference link\" /><RefLinkPartType id=\"5\" name=\"Main part\" kind=\"1\" />", (model, folder) =>
            {
                QuadriFeatureItem road = model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                // The road runs from x 0 to 100, and the reference link is created from it with
                // net element type 1.
                new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0], new LineString3D(new[] { new Point3D(0, 0, 0), new Point3D(100, 0, 0) })).Execute();
                QuadriRefLink link = (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);
                QuadriFeatureItem kerb = model.Project.GetEmptyFeatureSet().CreateNewFeature(2);
                // The kerb runs from (0, 5, 0) to (100, 5, 10) and is located on the link from 0
                // to 1.
                new ApplyLineGeometryCommand(kerb, kerb.FeatureType.SpatialAttributeTypes[0], new LineString3D(new[] { new Point3D(0, 5, 0), new Point3D(100, 5, 10) })).Execute();
                var location = (QuadriLineExtentAttribute)kerb.LocationalAttributes.CreateNewLocationalAttribute(201);
                location.RefLink = link;
                location.Start = 0;
                location.End = 1;
                QuadriFeatureSet selected = model.Project.GetEmptyFeatureSet();
                selected.AddItem(kerb);
                var stretch = new QuadriSelection();
                // The stretch covers positions 0.25 to 0.75 of the link, which is 100 long: x from
                // 25 to 75.
                stretch.NetElementQuery.LocationShapes.Add(new QuadriLocationRefLinkSection { NetElementId = link.NetElementId, StartPosition = 0.25, EndPosition = 0.75 });
                var options = new ConvertModelToolOptions { Model = model, SelectedLocation = stretch, SelectedQuadriFeatures = selected };

                // Only the kerb is passed as selected. The options carry the model, the stretch
                // and the selection in, and the stake-out model out.
                Assert.True(ConvertHelper.GetStakeOutModel(ref options));

                QuadriModel stakeout = options.StakeoutModel;
                QuadriFeatureItem cut = Assert.Single(ImportFileTaskAndFeatureToolkit.FeatureSetToList(stakeout.Project.GetCompleteFeatureSet()));
                // The kerb is cut at x 25 and 75. Its height climbs 10 over 100, so the cut ends
                // have heights 2.5 and 7.5.
                Assert.Equal(new[] { new Point3D(25, 5, 2.5), new Point3D(75, 5, 7.5) }, cut.GetCurve3DFromSpatialAttribute(204));
                var moved = (QuadriLineExtentAttribute)cut.LocationalAttributes.GetLocationalAttribute(201);
                // The kerb lies on the stake-out model's copy of the link.
                Assert.Same(stakeout.Project, moved.RefLink.Project);
                // The copied link keeps the full length of 100, not only the stretch.
                Assert.Equal(100.0, moved.RefLink.Length, 9);
                // The stake-out model is taken out of the current model set and disposed before
                // the test ends.
                ApplicationBase.DataManager.CurrentModelSet.Models.Remove(stakeout);
                stakeout.Dispose();
            });
        }
    

        [Fact]
        public void TheCopyOfAnImportWithDoubletsRemovesTheReplacedExistingFeaturesButKeepsTheOnesMergedInto()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            string folder = Path.Combine(Path.GetTempPath(), "ImportExportProcessTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "Points.kof");
            // The same file is read into both models, so existing[i] and imported[i] are the same
            // points P1 and P2.
            File.WriteAllLines(file, new[] { " 05 P1         2000     0.000        0.000        0.000", " 05 P2         2000     1.000        1.000        0.000" });
            try
            {
                using (RibbonConfigurationTests.TestApplication.ConfigureModel(application))
                using (QuadriModel existingModel = QuadriModel.CreateNew(Path.Combine(folder, "Existing" + QuadriModel.FileExtension),
                    new QuadriProjectCreateArgs { TypeRegistryFileName = Shipped("Configuration", "Default", "FeatureCatalogs", "KOF.xml") }, QuadriModelCategory.Local))
                using (QuadriModel importModel = QuadriModel.CreateNew(Path.Combine(folder, "Import" + QuadriModel.FileExtension),
                    new QuadriProjectCreateArgs { TypeRegistryFileName = Shipped("Configuration", "Default", "FeatureCatalogs", "KOF.xml") }, QuadriModelCategory.Local))
                {
                    List<QuadriFeatureItem> existing = Read(existingModel, file);
                    List<QuadriFeatureItem> imported = Read(importModel, file);
                    var doublets = new DoubletFeatures();
                    // Inside a progress run with NoUpdate, the doublet environment gets the
                    // progress item before the doublets are added, and the callback returns true.
                    application.ProgressManager.StartProgress(Cyvovo.Core.UI.Progress.ProgressFlags.NoUpdate, item =>
                    {
                        DoubletEnvironment.Instance.ProgressItem = item;
                        // P1: the imported point is added and the existing one deleted. P2: the
                        // imported point is merged into the existing one, which is also marked for
                        // deletion.
                        doublets.Add(new DoubletFeature(imported[0], existing[0]) { Selected = true, ImportAction = DoubletAction.ADD, ExistingAction = DoubletAction.DELETE });
                        doublets.Add(new DoubletFeature(imported[1], existing[1]) { Selected = true, ImportAction = DoubletAction.Merge, ExistingAction = DoubletAction.DELETE });
                        return true;
                    });
                    // The doublets are registered under the existing features' type in the global
                    // register, which the copy reads.
                    DoubletRegister.Register.DoubletsByType[existing[0].FeatureTypeId] = doublets;
                    try
                    {
                        // The copy is made with fresh open-file options and a null second
                        // argument. PreCopyProcess works from the registered doublets.
                        var copy = new CopyProcessGenericDoublets(new OpenFileToolOptions(), null);

                        Assert.True(copy.PreCopyProcess());

                        // Only P1's existing feature is to be removed. P2's existing feature is
                        // kept as the merge target even though it is marked DELETE, and the merge
                        // pairs the imported id with the existing id.
                        Assert.Equal(new List<int> { existing[0].FeatureId }, copy.PrePostCopyProperties.FeaturesToRemove);
                        Assert.Equal(new[] { new KeyValuePair<int, int>(imported[1].FeatureId, existing[1].FeatureId) }, copy.PrePostCopyProperties.FeaturesToMerge);
                    }
                    finally
                    {
                        // The register is global, so it is cleared in finally to keep these
                        // doublets out of other tests.
                        DoubletRegister.Register.DoubletsByType.Clear();
                    }
                }
            }
            finally
            {
                // Deletes the folder with the KOF file and both models' files, even when the test
                // fails.
                Directory.Delete(folder, true);
            }
        }
    }
}
