/*
 * Checks that a binder file brings back the models saved with it. Each test writes a one-type
 * registry into its own temporary folder, creates a local model from it, adds the model to a
 * binder as the active model, and saves the binder. A second Binder on the same path then loads
 * it, and the test inspects what came back. The constructor configures the shared QuadriModel
 * state only when nothing has configured it yet, and Dispose undoes only that. Each test deletes
 * its folder in finally, even when an assertion fails.
 */
using System;
using System.IO;
using System.Threading;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.IO;
using Cyvovo.Novapoint.Core;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// A binder keeps the models opened together: saved with a model, it opens that model again when it is loaded,
    /// as its active model and with the features put in it.
    /// </summary>
    public class BinderTests : IDisposable
    {
        /// <summary>
        /// True only when this instance did the configuration, so Dispose never unconfigures a
        /// setup that something else made.
        /// </summary>
        private readonly bool m_Configured;

        public BinderTests()
        {
            if (!QuadriModel.IsConfigured)
            {
                // The data manager, with the Quadri model factory registered, goes into the
                // configuration below together with the current thread as the main thread.
                DataManager dataManager = new DataManager();
                dataManager.RegisterModelFactory(new QuadriModelFactory());
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "BinderTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry(), DataManager = dataManager, UserLoggerProvider = new EmptyUserLogProvider() });
                m_Configured = true;
            }
        }

        public void Dispose()
        {
            if (m_Configured)
            {
                QuadriModel.Unconfigure();
            }
        }

        /// <summary>
        /// The smallest registry the tests need: feature type 1 with one string attribute, 101,
        /// which the tests create and fill.
        /// </summary>
        private const string Registry =
            "<TypeRegistry id=\"9\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"BinderTests\">" +
            "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"101\" name=\"Number\" valueType=\"VALUE_STRING_T\" /></FeatureType>" +
            "</TypeRegistry>";

        [Fact]
        public void ABinderSavedWithAModelOpensItAgainWithItsFeatures()
        {
            // A folder named by a fresh GUID keeps runs apart; every file the test writes goes
            // inside it, so one recursive delete clears them all.
            string folder = Path.Combine(Path.GetTempPath(), "BinderTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string registryFile = Path.Combine(folder, "Catalogue.xml");
            File.WriteAllText(registryFile, Registry);
            string binderFile = Path.Combine(folder, "Project" + Binder.FileExtension);
            Guid modelId;
            try
            {
                using (Binder binder = new Binder(binderFile))
                {
                    // The feature gets its value before model.Save, so the model file already
                    // holds it before the binder is saved.
                    QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
                    model.Project.GetEmptyFeatureSet().CreateNewFeature(1).Attributes.CreateNewAttribute(101).SetValue("ST42");
                    model.Save();
                    binder.Models.Add(model);
                    binder.ActiveModel = model;
                    modelId = model.ModelId;
                    // Save returns true on success; the binder is disposed at the end of the block
                    // before the file is read again by a new instance.
                    Assert.True(binder.Save(null));
                }

                using (Binder binder = new Binder(binderFile))
                {
                    // A new Binder on the same path starts empty; only Load fills Models and
                    // ActiveModel from the saved file.
                    binder.Load(null, null);
                    // Exactly one model must come back. It must be findable by the id taken before
                    // saving and be the same instance as ActiveModel, which shows that the active
                    // choice was saved as well.
                    QuadriModel model = Assert.IsType<QuadriModel>(Assert.Single(binder.Models));
                    Assert.Same(model, binder.FindModel(modelId));
                    Assert.Same(model, binder.ActiveModel);
                    QuadriFeatureSet features = model.Project.GetCompleteFeatureSet();
                    Assert.Equal(1, features.Count);
                    // Attribute 101 still reads ST42, so the feature's content was read back from
                    // disk.
                    Assert.Equal("ST42", features.GetItemFromIndex(0).Attributes.GetAttribute(101).GetValue());
                }
            }
            finally
            {
                // Runs even when an assertion failed, removing the registry, model and binder
                // files.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AFeatureAddedAfterTheModelWasSavedIsSavedWithTheBinder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "BinderTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string registryFile = Path.Combine(folder, "Catalogue.xml");
            File.WriteAllText(registryFile, Registry);
            string binderFile = Path.Combine(folder, "Project" + Binder.FileExtension);
            try
            {
                using (Binder binder = new Binder(binderFile))
                {
                    QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
                    // The model is saved while still empty, and the feature is created after that
                    // save. The later check passes only if saving the binder also writes that
                    // unsaved change.
                    model.Save();
                    binder.Models.Add(model);
                    binder.ActiveModel = model;
                    model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                    Assert.True(binder.Save(null));
                }

                using (Binder binder = new Binder(binderFile))
                {
                    binder.Load(null, null);
                    QuadriModel model = Assert.IsType<QuadriModel>(Assert.Single(binder.Models));
                    // A count of 1 shows that the feature added after model.Save survived the
                    // round trip.
                    Assert.Equal(1, model.Project.GetCompleteFeatureSet().Count);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
