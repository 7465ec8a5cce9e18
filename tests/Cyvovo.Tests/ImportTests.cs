/*
 * Tests the import toolkit against throwaway local models, with no window. Each test instance gets
 * its own temporary folder, and NewModel writes a one-type registry there and creates a uniquely
 * named model from it. The constructor configures QuadriModel only when nothing has configured it
 * yet, and it records that it did. Dispose uses that record so it unconfigures only what this
 * instance set up, then deletes the folder and every file written to it. Each test that creates a
 * model disposes it before Dispose removes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Importing files into a model: the tasks a read makes for its files, the files read before, and what a re-run
    /// of an import deletes from the destination model.
    /// </summary>
    public class ImportTests : IDisposable
    {
        /// <summary>
        /// The tests create every feature with CreateNewFeature(1), so they depend on this feature
        /// type id of 1.
        /// </summary>
        private const string Registry =
            "<TypeRegistry id=\"11\" name=\"Survey\" standard=\"Test\" owner=\"Qg4\" producer=\"ImportTests\">" +
            "<FeatureType id=\"1\" name=\"Point\" />" +
            "</TypeRegistry>";

        /// <summary>
        /// True only when this instance called QuadriModel.Configure, so Unconfigure in Dispose is
        /// paired with it and leaves a configuration made elsewhere in place.
        /// </summary>
        private readonly bool m_Configured;
        /// <summary>
        /// Passed to QuadriModel.Configure only when this instance configures it, but NewModel adds
        /// models to its current model set either way.
        /// </summary>
        private readonly DataManager m_DataManager = new DataManager();
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, so each instance (xUnit builds one
        /// per test) has a folder of its own.
        /// </summary>
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "ImportTests_" + Guid.NewGuid().ToString("N"));

        public ImportTests()
        {
            if (!QuadriModel.IsConfigured)
            {
                m_DataManager.RegisterModelFactory(new QuadriModelFactory());
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "ImportTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry(), DataManager = m_DataManager, UserLoggerProvider = new EmptyUserLogProvider() });
                m_Configured = true;
            }
            // Set before any model is created, because NewModel adds each new model to this set.
            m_DataManager.CurrentModelSet = new ModelSet();
            Directory.CreateDirectory(m_Folder);
        }

        public void Dispose()
        {
            if (m_Configured)
            {
                QuadriModel.Unconfigure();
            }
            // The recursive delete removes the registry and the model files together with the
            // folder.
            Directory.Delete(m_Folder, true);
        }

        private QuadriModel NewModel()
        {
            // Rewritten with the same content on every call, while the GUID in the model's file
            // name keeps two models in one folder from colliding.
            string registryFile = Path.Combine(m_Folder, "Survey.xml");
            File.WriteAllText(registryFile, Registry);
            QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Survey" + Guid.NewGuid().ToString("N") + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
            m_DataManager.CurrentModelSet.Models.Add(model);
            return model;
        }

        [Fact]
        public void AFileTaskMakesItsFileReadBeforeByNameWhateverItsFolder()
        {
            QuadriModel model = NewModel();
            // The task is created for Road.kof in the test folder, and its stored FileNames list
            // Road.kof and Rail.kof.
            QuadriTaskDefinition task = ImportFileTaskAndFeatureToolkit.CreateEmptyTaskForFile(model, Path.Combine(m_Folder, "Road.kof"));
            var serializer = new ImportProcessTaskSerializer();
            serializer.InitializeNormal(task);
            serializer.FileNames = Path.Combine(m_Folder, "Road.kof") + ";" + Path.Combine(m_Folder, "Rail.kof");

            // Road.kof sits in another folder than the stored one, and River.kof was never listed,
            // so the two cases differ only by name.
            var files = new[] { Path.Combine("elsewhere", "Road.kof"), Path.Combine(m_Folder, "River.kof") };
            Assert.Equal("Road.kof", task.Name);
            // Road.kof counts as read before although its folder differs, so the match is by file
            // name.
            Assert.Equal(new List<string> { files[0] }, ImportFileTaskAndFeatureToolkit.GetPreviouslyReadFiles(files, model));
            Assert.Equal(new[] { files[1] }, ImportFileTaskAndFeatureToolkit.GetFilesNotImportedBefore(files, model));
            // The properties found carry the stored folder, not the "elsewhere" folder the query
            // named.
            Assert.Equal(m_Folder, ImportFileTaskAndFeatureToolkit.GetFilePropertiesFromTask(model.TaskRoot, files[0]).FilePath);
            Assert.Null(ImportFileTaskAndFeatureToolkit.GetFilePropertiesFromTask(model.TaskRoot, files[1]));
            model.Dispose();
        }

        [Fact]
        public void AReRunDeletesWhatThePreviousImportGaveButTheReadOnlyObjects()
        {
            QuadriModel model = NewModel();
            QuadriFeatureSet writable = model.Project.GetEmptyFeatureSet();
            QuadriFeatureItem kept = writable.CreateNewFeature(1);
            QuadriFeatureSet readOnly = model.Project.GetEmptyFeatureSet();
            QuadriFeatureItem locked = readOnly.CreateNewFeature(1);
            // Created in the writable set, so the previous result holds one deletable item and one
            // that will be read-only.
            QuadriFeatureItem deleted = writable.CreateNewFeature(1);
            QuadriFeatureQuery previousResult = QuadriFeatureQuery.CreateInstanceQuery(new[] { deleted, locked });
            // Saved before the delete, since the item itself is removed from the project.
            int deletedId = deleted.FeatureId;
            // Set after both features exist, so the lock applies to features already in the set.
            readOnly.DebugSetReadOnly(true);

            // One read-only feature in the result is enough to make the check false, yet the
            // delete below still goes ahead.
            Assert.False(ImportFileTaskAndFeatureToolkit.CanDeletePreviousImportedFeatures(previousResult));
            // Returns true because at least one feature (deleted) could be removed; locked stays
            // behind.
            Assert.True(ImportFileTaskAndFeatureToolkit.DeletePreviousImportedFeatures(previousResult));
            List<int> left = model.Project.GetCompleteFeatureSet().GetFeaturesIdList();
            Assert.Contains(kept.FeatureId, left);
            Assert.Contains(locked.FeatureId, left);
            Assert.DoesNotContain(deletedId, left);
            // Only the read-only feature is left in the result, so a second run deletes nothing
            // and returns false.
            Assert.False(ImportFileTaskAndFeatureToolkit.DeletePreviousImportedFeatures(previousResult));
            model.Dispose();
        }

        [Fact]
        public void AReadAllReRunDeletesTheResultsOfTheTaskAndItsFileTasksAChangedFileOnlyItsOwn()
        {
            QuadriModel model = NewModel();
            QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
            QuadriFeatureItem ofImport = features.CreateNewFeature(1);
            QuadriFeatureItem ofRoad = features.CreateNewFeature(1);
            QuadriFeatureItem ofRail = features.CreateNewFeature(1);
            int importId = ofImport.FeatureId, roadId = ofRoad.FeatureId, railId = ofRail.FeatureId;
            // The composite task's own result is ofImport, and its two child file tasks each own
            // one feature.
            var import = ImportFileTaskAndFeatureToolkit.CreateEmptyCompositeTaskForFile(model, "Survey.kof");
            import.LastExecution.ResultQuery = QuadriFeatureQuery.CreateInstanceQuery(new[] { ofImport });
            QuadriTaskDefinition road = import.CreateTaskDefinition(new ImportProcessTaskSerializer().Definition, "Road.kof");
            road.CreateNewExecution("road").ResultQuery = QuadriFeatureQuery.CreateInstanceQuery(new[] { ofRoad });
            QuadriTaskDefinition rail = import.CreateTaskDefinition(new ImportProcessTaskSerializer().Definition, "Rail.kof");
            rail.CreateNewExecution("rail").ResultQuery = QuadriFeatureQuery.CreateInstanceQuery(new[] { ofRail });

            var deleted = new List<int>();
            // The sub-level delete given only the road task's TaskTypeID removes just roadId and
            // leaves the parent's and rail's results.
            Assert.True(new DeleteObjectsSubLevel().DeleteFeaturesFromTasks(import, new List<int> { road.TaskTypeID }, ref deleted));
            Assert.Equal(new List<int> { roadId }, deleted);
            Assert.Equal(new List<int> { importId, railId }, model.Project.GetCompleteFeatureSet().GetFeaturesIdList());

            deleted.Clear();
            // The top-level delete covers the task and its children, and roadId is already gone,
            // so it reports importId before railId and empties the project.
            Assert.True(new DeleteObjectsTopLevel().DeleteFeaturesFromTasks(import, new List<int> { import.TaskTypeID }, ref deleted));
            Assert.Equal(new List<int> { importId, railId }, deleted);
            Assert.Empty(model.Project.GetCompleteFeatureSet().GetFeaturesIdList());
            model.Dispose();
        }

        [Fact]
        public void TheLifeCyclePageWritesThePhaseAndEndDateChosenIntoTheReaderOptions()
        {
            // The starting phase is PhasePIDs[0], which the page shows as the Design radio button
            // being checked.
            var options = new LifeCycleStateOptions { PhaseValueList = new List<string> { "Design", "Existing" }, Phase = LifeCycleStateControl.PhasePIDs[0] };
            using (var page = new LifeCycleStateControl(options))
            {
                var controls = new List<System.Windows.Forms.Control>();
                // A stack-based walk collects controls at any depth, so buttons nested inside
                // containers are found by their text.
                var pending = new Stack<System.Windows.Forms.Control>(new[] { (System.Windows.Forms.Control)page });
                while (pending.Count > 0)
                {
                    foreach (System.Windows.Forms.Control child in pending.Pop().Controls)
                    {
                        controls.Add(child);
                        pending.Push(child);
                    }
                }
                var existing = (System.Windows.Forms.RadioButton)controls.Find(c => c is System.Windows.Forms.RadioButton && c.Text == "Existing");
                var until = (System.Windows.Forms.CheckBox)controls.Find(c => c is System.Windows.Forms.CheckBox && c.Text == "Valid until");
                Assert.True(((System.Windows.Forms.RadioButton)controls.Find(c => c.Text == "Design")).Checked);

                // Checking the controls is enough; the asserts show the page writes into options
                // at once, with no confirm step.
                existing.Checked = true;
                until.Checked = true;

                Assert.Equal(LifeCycleStateControl.PhasePIDs[1], options.Phase);
                Assert.True(options.IsEndDateSet);
            }
        }

        [Fact]
        public void ReaderSettingsReadAnUnsetReImportMethodAsAPartialUpdateAndKeepAStoredOne()
        {
            // Unset, as on a first start: the settings a run before saved may hold this test's own values.
            Cyvovo.Novapoint.Properties.Settings.Default.ReaderSettings_DWG_ReImportFileFeaturesMethod = "";
            Cyvovo.Novapoint.Properties.Settings.Default.ReaderSettings_DWG_ReImportExistingAttributeMergeMethod = "";
            var options = new ReadOptionsBase();
            // With both settings empty, reading falls back to ReadUpdatedAndNewFiles and
            // DeleteExisting, as the next two asserts check.
            options.GetLastReaderSettings("DWG");
            Assert.Equal(ImportProcessTaskSerializer.ReImportReadMethod.ReadUpdatedAndNewFiles, options.ReImportOption.ReImportMethod);
            Assert.Equal(ImportProcessTaskSerializer.MergeAttributeMethod.DeleteExisting, options.ReImportOption.MergeAttributeMethod);

            options.ReImportOption.ReImportMethod = ImportProcessTaskSerializer.ReImportReadMethod.ReadAllUpdatedAndNewAndDeleteIfFileNoLongerPresent;
            options.ReImportOption.MergeAttributeMethod = ImportProcessTaskSerializer.MergeAttributeMethod.KeepExisting;
            // Stored under the same "DWG" key, so the fresh instance below reads back the
            // non-default values.
            options.StoreReaderSettings("DWG");
            var again = new ReadOptionsBase();
            again.GetLastReaderSettings("DWG");
            Assert.Equal(ImportProcessTaskSerializer.ReImportReadMethod.ReadAllUpdatedAndNewAndDeleteIfFileNoLongerPresent, again.ReImportOption.ReImportMethod);
            Assert.Equal(ImportProcessTaskSerializer.MergeAttributeMethod.KeepExisting, again.ReImportOption.MergeAttributeMethod);
        }
    }
}
