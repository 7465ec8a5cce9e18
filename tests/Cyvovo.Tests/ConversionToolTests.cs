/*
 * Converts one road into one street with the export conversion tool, end to end through temporary
 * files. The test writes a two-type registry and a rule file into a fresh temp folder, then builds
 * a source model holding one road and an empty result model. It runs the tool with the shipped KOF
 * adapter and checks the result model. The application singleton and the data manager's current
 * model set are shared with other tests, so the model set is put back and the folder deleted in
 * the finally block.
 */
using System;
using System.IO;
using System.Linq;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The conversion tool: a model's features converted by a rule file into the result model of an export.
    /// </summary>
    public class ConversionToolTests
    {
        /// <summary>
        /// Type 1 (Road, string attribute 101) and type 2 (Street, string attribute 201); both
        /// models are created from this one registry, so the ids in Rules and in the assertions
        /// must exist here.
        /// </summary>
        private const string Registry =
            "<TypeRegistry id=\"7\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"ConversionToolTests\">" +
            "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"101\" name=\"Number\" valueType=\"VALUE_STRING_T\" /></FeatureType>" +
            "<FeatureType id=\"2\" name=\"Street\"><AttributeType id=\"201\" name=\"Label\" valueType=\"VALUE_STRING_T\" /></FeatureType>" +
            "</TypeRegistry>";

        // Roads become streets, their number the street's label.
        private const string Rules =
            "<ConversionFile name=\"Roads to streets\" sourceFormat=\"QuadriModel\" destinationFormat=\"KOF\">" +
            "<Feature2FeatureTable><F2FTableEntry desFeatureTypeId=\"2\"><SourceFeatureTypeId>1</SourceFeatureTypeId></F2FTableEntry></Feature2FeatureTable>" +
            "<FeatureAttribute2FeatureAttributeTable><FA2FATableEntry><SourceFeatureTypeId>1</SourceFeatureTypeId><SourceFeatureAttributeTypeId typeID=\"101\" />" +
            "<DestinationFeatureTypeId>2</DestinationFeatureTypeId><DestinationFeatureAttributeTypeId typeID=\"201\" /></FA2FATableEntry></FeatureAttribute2FeatureAttributeTable>" +
            "</ConversionFile>";

        [Fact]
        public void TheExportsConversionToolConvertsTheSelectedFeaturesByTheRuleFileIntoTheResultModel()
        {
            // Reuses a running application only when it already has a UI; otherwise a test
            // application is started, and the test fails if Start reports false.
            ApplicationBase application = ApplicationBase.Instance;
            if (application?.UI == null)
            {
                application = new RibbonConfigurationTests.TestApplication();
                Assert.True(application.Start(new string[0]));
            }
            // A GUID in the folder name keeps repeated or parallel runs from sharing files.
            string folder = Path.Combine(Path.GetTempPath(), "ConversionToolTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string registry = Path.Combine(folder, "Roads.xml");
            File.WriteAllText(registry, Registry);
            string rules = Path.Combine(folder, "Rules.xml");
            File.WriteAllText(rules, Rules);
            // The adapters come from KOFConfig.xml under Plugins/ImportExport beside the test
            // binaries, so that file must be deployed with the tests.
            var kof = new ImExAdapterManager();
            foreach (object adapter in new ImExSectionHandler().Read(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins", "ImportExport", "KOFConfig.xml")))
            {
                kof.RegisterAdapter(adapter as ImExFormatAdapterBase);
            }
            // Saved because the tool reads the data manager's current model set, which is replaced
            // below and must be restored for later tests.
            ModelSet previous = ApplicationBase.DataManager.CurrentModelSet;
            try
            {
                // The configured model scope and both models are disposed before the finally block
                // restores the model set and deletes their files.
                using (RibbonConfigurationTests.TestApplication.ConfigureModel(application))
                using (QuadriModel source = QuadriModel.CreateNew(Path.Combine(folder, "Source" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registry }, QuadriModelCategory.Local))
                using (QuadriModel result = QuadriModel.CreateNew(Path.Combine(folder, "Result" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registry }, QuadriModelCategory.Local))
                {
                    // One feature of type 1 named "E6" with attribute 101 set to "ST42"; the rule
                    // file maps 101 to attribute 201 of type 2.
                    QuadriFeatureItem road = source.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                    road.Name = "E6";
                    road.Attributes.CreateNewAttribute(101).SetValue("ST42");
                    // The source is both a member and the active model of the set that becomes
                    // current.
                    var models = new ModelSet();
                    models.Models.Add(source);
                    models.ActiveModel = source;
                    ApplicationBase.DataManager.CurrentModelSet = models;

                    var tool = new ConvertExportModelTool();
                    // The complete feature set of the source, here just the one road.
                    tool.Options.SelectedQuadriFeatures = source.Project.GetCompleteFeatureSet();
                    tool.Options.SelectedConversionFiles.Add(rules);
                    tool.Options.ResultModel = result;
                    // Assert.Single fails unless the config yields exactly one adapter for ".kof";
                    // that adapter is then cast to the Novapoint base type the options require.
                    tool.Options.Adapter = (ImExNovapointFormatAdapterBase)Assert.Single(kof.FindAdaptersForExtension(".kof"));
                    tool.Options.ToCrs = new CrsData(25832, 5941, 0, "EPSG");

                    // doConvert reports success, and the options record separately whether any
                    // feature was produced.
                    Assert.True(tool.doConvert());
                    Assert.True(tool.Options.DidLastConversionProdAnyFeatures);
                    QuadriFeatureSet converted = result.Project.GetCompleteFeatureSet();
                    // Exactly one feature in the result: the road arrives as a street and is not
                    // copied a second time as a road.
                    Assert.Equal(1, converted.Count);
                    QuadriFeatureItem street = converted.GetItemFromIndex(0);
                    Assert.Equal(2, street.FeatureTypeId);
                    // The name is not in the rule's attribute table, yet the street still carries
                    // "E6".
                    Assert.Equal("E6", street.Name);
                    Assert.Equal("ST42", street.Attributes.GetAttribute(201).GetValue());
                }
            }
            finally
            {
                // Runs even when an assertion fails, so the swapped model set never leaks into
                // other tests.
                ApplicationBase.DataManager.CurrentModelSet = previous;
                Directory.Delete(folder, true);
            }
        }
    }
}
