using System;
using System.IO;
using System.Linq;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The DGN format: offered by the shipped import/export configuration, its import reaches the native DGN import
    /// library (a stand-in that reads no elements).
    /// </summary>
    public class ImportExportDgnTests
    {
        [Fact]
        public void AStoredDgnImportTaskOfTheImportButtonsToolReadsTheFileThroughTheDgnImporterOnFinish()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Plan",
                "<FeatureType id=\"1\" name=\"Line\"><AttributeType id=\"102\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>", (model, folder) =>
            {
                ImportTasks.InBinder(model, folder, "Plan");
                // The shipped catalogues are installed, as the viewer does at its start: a file is read into a model of its own.
                QuadriModel.InstallTypeRegistry(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Default", "FeatureCatalogs", "DGN.xml"), "Qg4", "Novapoint", false, false);
                string file = Path.Combine(folder, "Plan.dgn");
                File.WriteAllBytes(file, new byte[] { 8, 9, 0xFE, 2 });
                string rules = Path.Combine(folder, "DgnToPlan.xml");
                File.WriteAllText(rules, "<ConversionFile name=\"DGN to plan\"><Feature2FeatureTable><F2FTableEntry desFeatureTypeId=\"1\"><SourceFeatureTypeId>1</SourceFeatureTypeId></F2FTableEntry></Feature2FeatureTable></ConversionFile>");
                ImportTasks.RunStored(application, tasks, model, "DGN", file, rules);

                Assert.Equal(0, model.Project.GetCompleteFeatureSet().Count);
            });
        }
    }
}
