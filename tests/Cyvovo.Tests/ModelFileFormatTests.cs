/*
 * Drives the shipped import/export configuration's "QuadriModel" format. Two buildings are
 * exported twice into one model file, and the file is checked after each export. That file is then
 * read into another model through the Tasks tab's import and open-file steps and the Finish
 * button. Names lists feature names in feature-set order, so every assertion also checks the order
 * in which objects were written and read.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The model file format ("QuadriModel") of the shipped import/export configuration: Export writes a model's objects
    /// into a model file, Import reads a model file into the active model.
    /// </summary>
    public class ModelFileFormatTests
    {
        /// <summary>
        /// Returns the names of all features of the model, in the order the feature set lists them.
        /// </summary>
        private static string[] Names(QuadriModel model)
        {
            return ImportFileTaskAndFeatureToolkit.FeatureSetToList(model.Project.GetCompleteFeatureSet()).Select(f => f.Name).ToArray();
        }

        [Fact]
        public void TheExportAndImportButtonsFinishCarryAModelsObjectsThroughAModelFileIntoAnotherModel()
        {
            // Loads the application with its shipped tools; the configuration is passed on to the
            // stored export.
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
            const string catalogue = "<FeatureType id=\"1\" name=\"Building\"><AttributeType id=\"101\" name=\"Kind\" valueType=\"VALUE_STRING_T\" /></FeatureType>";
            // The catalogue has one feature type, 1 (Building), with the string attribute 101 that
            // each feature below is given.
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Site", catalogue, (model, folder) =>
            {
                Binder binder = ImportTasks.InBinder(model, folder, "Site");
                QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
                foreach (string name in new[] { "Hall", "Depot" })
                {
                    QuadriFeatureItem feature = features.CreateNewFeature(1);
                    feature.Name = name;
                    feature.Attributes.CreateNewAttribute(101).SetValue(name + " kind");
                }

                // The model file format writes the objects as they stand: no conversion rules.
                string file = Path.Combine(folder, "Exported" + QuadriModel.FileExtension);
                // Exports under the format name "QuadriModel". The file does not exist yet, so it
                // ends up holding just the two features.
                ImportTasks.RunStoredExport(application, configuration, model, "QuadriModel", file, "", null);
                using (QuadriModel written = QuadriModel.CreateFromExisting(file))
                {
                    Assert.Equal(new[] { "Hall", "Depot" }, Names(written));
                }
                // An existing model file chosen is added to.
                ImportTasks.RunStoredExport(application, configuration, model, "QuadriModel", file, "", null);
                using (QuadriModel written = QuadriModel.CreateFromExisting(file))
                {
                    // The second export into the same file leaves the first two features in place
                    // and appends two more, giving four in writing order.
                    Assert.Equal(new[] { "Hall", "Depot", "Hall", "Depot" }, Names(written));
                }

                // The import runs with another model, "again", as its destination; the file
                // written above is the source.
                ImportTasks.InAnotherModel(application, binder, Path.Combine(folder, "Site.xml"), again =>
                {
                    FinishChunkTests.Run(tasks, "TasksImportButton");
                    // Open file: what its button does once its dialog gave the model file, of the model file type chosen there.
                    var openFile = ImportExportProcessTests.ControlOf<OpenFileToolOptionsRibbonControl>(tasks, "OpenFilesButton");
                    // The Open files button's tool options are set directly, taking the place of
                    // the choices its file dialog would make.
                    var options = (OpenFileToolOptions)((OpenFileTool)openFile.Tool).Options;
                    options.DestinationModel = again;
                    options.Adapter = (ImExNovapointFormatAdapterBase)ImportExportProcessTests.ShippedAdapters().FindAdapterWithSupportedFormatName("QuadriModel");
                    // Reads the file with the adapter found under the same format name the export
                    // used, so the file is read in its own format.
                    openFile.EvaluateReadAndPreviewFiles(new Collection<string> { file }, options.Adapter);

                    FinishChunkTests.Click(tasks, "FinishRibbonButton");

                    // After Finish, no tool is left active.
                    Assert.Null(application.ToolManager.ActiveTool);
                    Assert.Equal(new[] { "Hall", "Depot", "Hall", "Depot" }, Names(again));
                    // Index 1 is the first "Depot" read in, and its attribute 101 keeps the value
                    // given before export.
                    Assert.Equal("Depot kind", ImportFileTaskAndFeatureToolkit.FeatureSetToList(again.Project.GetCompleteFeatureSet())[1].Attributes.GetAttribute(101).GetValue());
                });
            });
        }
    }
}
