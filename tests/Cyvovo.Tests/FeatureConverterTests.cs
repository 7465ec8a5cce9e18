/*
 * Exercises conversion rule files and the converter that applies them. The first two tests write
 * rule XML into m_Folder, then find files by source and destination format, read and save their
 * catalogue properties, rename a file after its name and save a copy. The rest each create two
 * local models from one written registry, fill the source, convert into the destination with a
 * rule file, and check the destination and what is left in the source. Between them they cover
 * type mapping, value mapping, inactive rules, a default conversion, a selection, attribute
 * conditions, names, geometry and same-type matching. Each converter test disposes both models at
 * its end.
 */
using System;
using System.IO;
using System.Threading;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Conversion rules: the rule files a conversion finds by its formats, and a model's features converted into
    /// another model by a rule file.
    /// </summary>
    public class FeatureConverterTests : ModelTestBase
    {
        /// <summary>
        /// Three feature types: Road with string attribute 101, Street with string attribute 201,
        /// and Fence with no attributes; the owner and producer are the ones the first test sets as
        /// its destination catalogue.
        /// </summary>
        private const string Registry =
            "<TypeRegistry id=\"7\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"FeatureConverterTests\">" +
            "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"101\" name=\"Number\" valueType=\"VALUE_STRING_T\" /></FeatureType>" +
            "<FeatureType id=\"2\" name=\"Street\"><AttributeType id=\"201\" name=\"Label\" valueType=\"VALUE_STRING_T\" /></FeatureType>" +
            "<FeatureType id=\"3\" name=\"Fence\" />" +
            "</TypeRegistry>";

        // Roads become streets, their number mapped to a label; a rule of another type that is not active.
        private const string Rules =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
            "<ConversionFile name=\"Roads to streets\" sourceFormat=\"SOSI\" destinationFormat=\"QuadriModel\">\n" +
            "  <Feature2FeatureTable>\n" +
            "    <F2FTableEntry desFeatureTypeId=\"2\"><SourceFeatureTypeId>1</SourceFeatureTypeId></F2FTableEntry>\n" +
            "    <F2FTableEntry desFeatureTypeId=\"2\" active=\"false\"><SourceFeatureTypeId>3</SourceFeatureTypeId></F2FTableEntry>\n" +
            "  </Feature2FeatureTable>\n" +
            "  <FeatureAttribute2FeatureAttributeTable>\n" +
            "    <FA2FATableEntry>\n" +
            "      <SourceFeatureTypeId>1</SourceFeatureTypeId>\n" +
            "      <SourceFeatureAttributeTypeId typeID=\"101\" />\n" +
            "      <DestinationFeatureTypeId>2</DestinationFeatureTypeId>\n" +
            "      <DestinationFeatureAttributeTypeId typeID=\"201\" />\n" +
            "      <MappingValues><MappValueEntry src=\"ST42\" des=\"Main street\" /></MappingValues>\n" +
            "    </FA2FATableEntry>\n" +
            "  </FeatureAttribute2FeatureAttributeTable>\n" +
            "</ConversionFile>\n";

        [Fact]
        public void AConversionFindsTheRuleFilesOfItsFormatsInTheRuleFolders()
        {
            // Two rule files go in the folder: this SOSI one and a bare DWG one, both with
            // QuadriModel as destination.
            File.WriteAllText(Path.Combine(m_Folder, "Roads.xml"), Rules);
            File.WriteAllText(Path.Combine(m_Folder, "Dwg.xml"), "<ConversionFile sourceFormat=\"DWG\" destinationFormat=\"QuadriModel\" />");
            // A project-rule filter with no formats, version or other criteria counts both files.
            var projectRules = new ConversionFileFilter(null, null, null, null, ConversionFileFilter.ConversionRuleCategoryEnum.ProjectRule);
            Assert.Equal(2, NovapointConfiguration.GetConversionFiles(projectRules, new[] { m_Folder }).Count);

            // The lowercase "sosi" still matches the file's "SOSI", and the version 4.5, which the
            // file does not state, does not exclude it, so only Roads.xml is expected.
            var sosiRules = new ConversionFileFilter("sosi", "QuadriModel", "4.5", null, ConversionFileFilter.ConversionRuleCategoryEnum.ProjectRule);
            Assert.Equal(new[] { Path.Combine(m_Folder, "Roads.xml") }, NovapointConfiguration.GetConversionFiles(sosiRules, new[] { m_Folder }));

            var info = new ConversionFileInfo(Path.Combine(m_Folder, "Roads.xml"));
            // The name comes from the root element's name attribute; the file carries no catalogue
            // properties yet, and IsPropertiesSet is expected false.
            Assert.Equal("Roads to streets", info.Name);
            Assert.False(info.IsPropertiesSet);
            // The source catalogue is set by the registry id 7 and the destination by owner and
            // producer; after saving, a fresh read of the same file returns the source catalogue
            // as the string "7".
            info.SourceFeatureCatalogPid = 7;
            info.SetDynamicDestinationFeatureCatalogue("Qg4", "FeatureConverterTests");
            info.SaveConversionFileInfo();
            var saved = new ConversionFileInfo(info.FullFilename);
            Assert.True(saved.IsPropertiesSet);
            Assert.Equal("7", saved.SourceFeatureCatalog);
            Assert.Equal("Qg4", saved.DestinationOwner);
        }

        [Fact]
        public void ARuleFileRenamedAfterItsNameMovesAndACopyTakesTheNameSuggestedForIt()
        {
            string file = Path.Combine(m_Folder, "Roads.xml");
            File.WriteAllText(file, Rules);
            // The new name "Streets" differs from the file name "Roads", so a rename is both
            // wanted and possible.
            var info = new ConversionFileInfo(file) { Name = "Streets" };
            Assert.True(info.ShouldChangeFilename);
            Assert.True(info.CanChangeFilename);
            // The file moves to the suggested name, Streets.xml, and the old path is gone.
            info.RenameFileToSuggestion();
            Assert.Equal(Path.Combine(m_Folder, "Streets.xml"), info.FullFilename);
            Assert.False(File.Exists(file));

            // A new rule file built from the folder, formats SOSI to QuadriModel and version 4.5;
            // its name "Streets copy" decides its file name once saved.
            var copy = new ConversionFileInfo(m_Folder, "SOSI", "4.5", "QuadriModel", null, string.Empty) { Name = "Streets copy" };
            info.Copy(copy);
            copy.SaveConversionFileInfo();
            // The result is keyed by full path, so the two files are Streets.xml and Streets
            // copy.xml, and the copy keeps the 4.5 version it was constructed with.
            var files = ConversionFileInfo.GetConversionFiles(ConversionFileFilter.ConversionRuleCategoryEnum.ProjectRule, "SOSI", "QuadriModel", null, null, new[] { m_Folder });
            Assert.Equal(2, files.Count);
            Assert.Equal("Streets copy", files[Path.Combine(m_Folder, "Streets copy.xml")].Name);
            Assert.Equal("4.5", files[Path.Combine(m_Folder, "Streets copy.xml")].SourceVersion);
        }

        [Fact]
        public void AModelsFeaturesAreConvertedByTheRulesOfTheirTypeAndTheConvertedOnesLeaveTheSource()
        {
            // The registry and the rule file share m_Folder under different names; both models are
            // created from the same registry.
            string registryFile = Path.Combine(m_Folder, "Roads.xml");
            File.WriteAllText(registryFile, Registry);
            string ruleFile = Path.Combine(m_Folder, "Rules.xml");
            File.WriteAllText(ruleFile, Rules);
            QuadriModel source = QuadriModel.CreateNew(Path.Combine(m_Folder, "Source" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
            QuadriModel destination = QuadriModel.CreateNew(Path.Combine(m_Folder, "Destination" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
            QuadriFeatureSet features = source.Project.GetEmptyFeatureSet();
            QuadriFeatureItem road = features.CreateNewFeature(1);
            road.Name = "E6";
            // The road's number ST42 has a mapping entry, so it should arrive as "Main street" in
            // the street's attribute 201.
            road.Attributes.CreateNewAttribute(101).SetValue("ST42");
            // A fence, whose only rule is marked inactive, so it should not be converted.
            features.CreateNewFeature(3);

            // The second argument is true here, and the test expects every converted feature
            // removed from the source.
            new QuadriConverter().Convert(source, destination, new QuadriConverterArgs(ruleFile, true));

            QuadriFeatureSet converted = destination.Project.GetCompleteFeatureSet();
            // Only the road is converted, taking its name E6 along; the fence is the one feature
            // left in the source.
            Assert.Equal(1, converted.Count);
            QuadriFeatureItem street = converted.GetItemFromIndex(0);
            Assert.Equal(2, street.FeatureTypeId);
            Assert.Equal("E6", street.Name);
            Assert.Equal("Main street", street.Attributes.GetAttribute(201).GetValue());
            QuadriFeatureSet left = source.Project.GetCompleteFeatureSet();
            Assert.Equal(1, left.Count);
            Assert.Equal(3, left.GetItemFromIndex(0).FeatureTypeId);
            source.Dispose();
            destination.Dispose();
        }

        // Roads numbered ST1 become streets; every other feature goes by the default conversion, which keeps attributes.
        private const string RulesWithDefault =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
            "<ConversionFile name=\"Roads by number\">\n" +
            "  <Feature2FeatureTable>\n" +
            "    <F2FTableEntry desFeatureTypeId=\"2\"><SourceFeatureTypeId>1</SourceFeatureTypeId>" +
            "<SourceShapeAttributeValue attributeName=\"Number\" value=\"ST1\" /></F2FTableEntry>\n" +
            "  </Feature2FeatureTable>\n" +
            "  <DefaultFeatureConversion featureTypeId=\"1\" keepAttributes=\"true\" />\n" +
            "</ConversionFile>\n";

        [Fact]
        public void AFeatureNoRuleTakesGoesByTheDefaultConversionKeepingItsAttributes()
        {
            string registryFile = Path.Combine(m_Folder, "Roads.xml");
            File.WriteAllText(registryFile, Registry);
            string ruleFile = Path.Combine(m_Folder, "Rules.xml");
            File.WriteAllText(ruleFile, RulesWithDefault);
            QuadriModel source = QuadriModel.CreateNew(Path.Combine(m_Folder, "Source" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
            QuadriModel destination = QuadriModel.CreateNew(Path.Combine(m_Folder, "Destination" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
            QuadriFeatureSet features = source.Project.GetEmptyFeatureSet();
            // Two roads: ST1 meets the rule's condition, ST2 does not and falls to the default
            // conversion.
            features.CreateNewFeature(1).Attributes.CreateNewAttribute(101).SetValue("ST1");
            features.CreateNewFeature(1).Attributes.CreateNewAttribute(101).SetValue("ST2");

            new QuadriConverter().Convert(source, destination, new QuadriConverterArgs(ruleFile, false));

            QuadriFeatureSet converted = destination.Project.GetCompleteFeatureSet();
            Assert.Equal(2, converted.Count);
            // The test relies on the order: the street from the rule comes first, then the road
            // kept by the default conversion with its number ST2.
            Assert.Equal(2, converted.GetItemFromIndex(0).FeatureTypeId);
            QuadriFeatureItem kept = converted.GetItemFromIndex(1);
            Assert.Equal(1, kept.FeatureTypeId);
            Assert.Equal("ST2", kept.Attributes.GetAttribute(101).GetValue());
            // Not asked to delete: the source keeps its features.
            Assert.Equal(2, source.Project.GetCompleteFeatureSet().Count);
            source.Dispose();
            destination.Dispose();
        }

        [Fact]
        public void ASelectionIsConvertedAloneAndTheSourceFeaturesItTookAreFoundAgain()
        {
            string registryFile = Path.Combine(m_Folder, "Roads.xml");
            File.WriteAllText(registryFile, Registry);
            string ruleFile = Path.Combine(m_Folder, "Rules.xml");
            File.WriteAllText(ruleFile, Rules);
            QuadriModel source = QuadriModel.CreateNew(Path.Combine(m_Folder, "Source" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
            QuadriModel destination = QuadriModel.CreateNew(Path.Combine(m_Folder, "Destination" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
            // Two roads exist in the source, but the selection holds only E18.
            QuadriFeatureSet features = source.Project.GetEmptyFeatureSet();
            features.CreateNewFeature(1).Name = "E6";
            QuadriFeatureItem selected = features.CreateNewFeature(1);
            selected.Name = "E18";
            QuadriFeatureSet selection = source.Project.GetEmptyFeatureSet();
            selection.AddItem(selected);

            var converter = new QuadriConverter(true);
            // The overload takes the selection alongside the source model, so only the selected
            // road is converted.
            converter.Convert(source, selection, destination, new QuadriConverterArgs(ruleFile, false, false, true));

            QuadriFeatureSet converted = destination.Project.GetCompleteFeatureSet();
            Assert.Equal(1, converted.Count);
            Assert.Equal("E18", converted.GetItemFromIndex(0).Name);
            // The converter's source-features query, run against the source model, finds exactly
            // the road it took.
            var taken = (QuadriFeatureSet)source.RunQueryInMemory(converter.getSourceFeaturesResultQuery());
            Assert.Equal(1, taken.Count);
            Assert.Equal("E18", taken.GetItemFromIndex(0).Name);
            source.Dispose();
            destination.Dispose();
        }

        // Roads whose number starts with ST become streets, their number mapped by an expression; a road of another number stays.
        private const string RulesWithConditions =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
            "<ConversionFile name=\"Streets by number\">\n" +
            "  <Feature2FeatureTable>\n" +
            "    <F2FTableEntry desFeatureTypeId=\"2\"><SourceFeatureTypeId>1</SourceFeatureTypeId>" +
            "<SourceFeatureAttributeTypeId typeID=\"101\" value=\"/^st/i\" /></F2FTableEntry>\n" +
            "  </Feature2FeatureTable>\n" +
            "  <FeatureAttribute2FeatureAttributeTable>\n" +
            "    <FA2FATableEntry><SourceFeatureTypeId>1</SourceFeatureTypeId><SourceFeatureAttributeTypeId typeID=\"101\" />" +
            "<DestinationFeatureTypeId>2</DestinationFeatureTypeId><DestinationFeatureAttributeTypeId typeID=\"201\" />" +
            "<MappingValues><MappValueEntry src=\"/4[0-9]$/\" des=\"Forties\" /></MappingValues></FA2FATableEntry>\n" +
            "  </FeatureAttribute2FeatureAttributeTable>\n" +
            "</ConversionFile>\n";

        [Fact]
        public void ARuleTakesOnlyTheFeaturesWhoseAttributesMeetItsConditionsAndMapsValuesByExpression()
        {
            string registryFile = Path.Combine(m_Folder, "Roads.xml");
            File.WriteAllText(registryFile, Registry);
            string ruleFile = Path.Combine(m_Folder, "Rules.xml");
            File.WriteAllText(ruleFile, RulesWithConditions);
            QuadriModel source = QuadriModel.CreateNew(Path.Combine(m_Folder, "Source" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
            QuadriModel destination = QuadriModel.CreateNew(Path.Combine(m_Folder, "Destination" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
            QuadriFeatureSet features = source.Project.GetEmptyFeatureSet();
            // ST42 meets the condition and ends in 42, so it becomes a street labelled Forties.
            features.CreateNewFeature(1).Attributes.CreateNewAttribute(101).SetValue("ST42");
            // E6 fails the condition, and the next road has no attribute 101 at all; neither is
            // converted.
            features.CreateNewFeature(1).Attributes.CreateNewAttribute(101).SetValue("E6");
            features.CreateNewFeature(1);

            new QuadriConverter().Convert(source, destination, new QuadriConverterArgs(ruleFile, true));

            QuadriFeatureSet converted = destination.Project.GetCompleteFeatureSet();
            Assert.Equal(1, converted.Count);
            Assert.Equal("Forties", converted.GetItemFromIndex(0).Attributes.GetAttribute(201).GetValue());
            // Deletion is asked for, yet the two roads no rule took stay, so the source still
            // counts 2.
            Assert.Equal(2, source.Project.GetCompleteFeatureSet().Count);
            source.Dispose();
            destination.Dispose();
        }

        // A road's number becomes the street's name, and its name the street's label.
        private const string RulesWithNames =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
            "<ConversionFile name=\"Names\">\n" +
            "  <Feature2FeatureTable><F2FTableEntry desFeatureTypeId=\"2\"><SourceFeatureTypeId>1</SourceFeatureTypeId></F2FTableEntry></Feature2FeatureTable>\n" +
            "  <FeatureAttribute2FeatureAttributeTable>\n" +
            "    <FA2FATableEntry destinationType=\"featureName\"><SourceFeatureTypeId>1</SourceFeatureTypeId><SourceFeatureAttributeTypeId typeID=\"101\" /></FA2FATableEntry>\n" +
            "    <FA2FATableEntry sourceType=\"featureName\"><SourceFeatureAttributeTypeId typeID=\"0\" />" +
            "<DestinationFeatureTypeId>2</DestinationFeatureTypeId><DestinationFeatureAttributeTypeId typeID=\"201\" /></FA2FATableEntry>\n" +
            "  </FeatureAttribute2FeatureAttributeTable>\n" +
            "</ConversionFile>\n";

        [Fact]
        public void ARuleWritesAnAttributeAsTheConvertedFeaturesNameAndTheNameAsAnAttribute()
        {
            string registryFile = Path.Combine(m_Folder, "Roads.xml");
            File.WriteAllText(registryFile, Registry);
            string ruleFile = Path.Combine(m_Folder, "Rules.xml");
            File.WriteAllText(ruleFile, RulesWithNames);
            QuadriModel source = QuadriModel.CreateNew(Path.Combine(m_Folder, "Source" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
            QuadriModel destination = QuadriModel.CreateNew(Path.Combine(m_Folder, "Destination" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
            QuadriFeatureItem road = source.Project.GetEmptyFeatureSet().CreateNewFeature(1);
            road.Name = "E6";
            road.Attributes.CreateNewAttribute(101).SetValue("ST42");

            new QuadriConverter().Convert(source, destination, new QuadriConverterArgs(ruleFile, false));

            // Road E6 numbered ST42 becomes a street named ST42 and labelled E6: the two values
            // swap places.
            QuadriFeatureItem street = destination.Project.GetCompleteFeatureSet().GetItemFromIndex(0);
            Assert.Equal("ST42", street.Name);
            Assert.Equal("E6", street.Attributes.GetAttribute(201).GetValue());
            source.Dispose();
            destination.Dispose();
        }

        [Fact]
        public void ASpatialAttributeRuleMovesTheGeometryToTheDestinationTypesSpatialAttribute()
        {
            string registryFile = Path.Combine(m_Folder, "Lines.xml");
            // A separate registry in which both types carry one spatial attribute: 102 on Pole and
            // 202 on Mast.
            File.WriteAllText(registryFile,
                "<TypeRegistry id=\"8\" name=\"Lines\" standard=\"Test\" owner=\"Qg4\" producer=\"FeatureConverterTests\">" +
                "<FeatureType id=\"1\" name=\"Pole\"><AttributeType id=\"102\" name=\"Position\" spatialType=\"1\" /></FeatureType>" +
                "<FeatureType id=\"2\" name=\"Mast\"><AttributeType id=\"202\" name=\"Foot\" spatialType=\"1\" /></FeatureType>" +
                "</TypeRegistry>");
            string ruleFile = Path.Combine(m_Folder, "Rules.xml");
            // The SA2SA entry sends the pole's geometry in 102 to the mast's 202.
            File.WriteAllText(ruleFile,
                "<ConversionFile name=\"Poles to masts\"><Feature2FeatureTable><F2FTableEntry desFeatureTypeId=\"2\"><SourceFeatureTypeId>1</SourceFeatureTypeId></F2FTableEntry></Feature2FeatureTable>" +
                "<SpatialAttribute2SpatialAttributeTable><SA2SATableEntry><SourceFeatureTypeId>1</SourceFeatureTypeId><SourceSpatialAttributeTypeId>102</SourceSpatialAttributeTypeId>" +
                "<DestinationFeatureTypeId>2</DestinationFeatureTypeId><DestinationSpatialAttributeTypeId>202</DestinationSpatialAttributeTypeId></SA2SATableEntry></SpatialAttribute2SpatialAttributeTable>" +
                "</ConversionFile>");
            QuadriModel source = QuadriModel.CreateNew(Path.Combine(m_Folder, "Source" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
            QuadriModel destination = QuadriModel.CreateNew(Path.Combine(m_Folder, "Destination" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
            QuadriFeatureItem pole = source.Project.GetEmptyFeatureSet().CreateNewFeature(1);
            new ApplyPointGeometryCommand(pole, pole.FeatureType.SpatialAttributeTypes[0], new Cyvovo.Core.Math.Point3D(10, 20, 3)).Execute();

            new QuadriConverter().Convert(source, destination, new QuadriConverterArgs(ruleFile, false));

            QuadriFeatureItem mast = destination.Project.GetCompleteFeatureSet().GetItemFromIndex(0);
            // The mast has exactly one spatial attribute, and it is 202, the destination type's
            // own.
            Assert.Equal(1, mast.SpatialAttributes.Count);
            Assert.Equal(202, mast.SpatialAttributes.GetAttributeAt(0).AttributeTypeId);
            Assert.True(mast.SpatialAttributes.TryGetAttribute(202, out _));
            source.Dispose();
            destination.Dispose();
        }

        [Fact]
        public void AFeatureNoRuleTakesKeepsItsTypeWhenTheRulesMatchSameTypes()
        {
            string registryFile = Path.Combine(m_Folder, "Roads.xml");
            File.WriteAllText(registryFile, Registry);
            string ruleFile = Path.Combine(m_Folder, "Rules.xml");
            // The root element gains matchSameTypeId and deleteSourceIfMatchSameTypeId; neither
            // rule takes a street (type 2) as source.
            File.WriteAllText(ruleFile, Rules.Replace("<ConversionFile name=", "<ConversionFile matchSameTypeId=\"true\" deleteSourceIfMatchSameTypeId=\"true\" name="));
            QuadriModel source = QuadriModel.CreateNew(Path.Combine(m_Folder, "Source" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
            QuadriModel destination = QuadriModel.CreateNew(Path.Combine(m_Folder, "Destination" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
            // The street's type has no rule of its own, so it relies on same-type matching.
            QuadriFeatureItem street = source.Project.GetEmptyFeatureSet().CreateNewFeature(2);
            street.Name = "Main street";
            street.Attributes.CreateNewAttribute(201).SetValue("A1");

            new QuadriConverter().Convert(source, destination, new QuadriConverterArgs(ruleFile, false));

            QuadriFeatureItem kept = destination.Project.GetCompleteFeatureSet().GetItemFromIndex(0);
            Assert.Equal(2, kept.FeatureTypeId);
            Assert.Equal("Main street", kept.Name);
            Assert.Equal("A1", kept.Attributes.GetAttribute(201).GetValue());
            // The street arrives as type 2 with its name and attribute 201, and the source ends up
            // empty although the converter arguments do not ask for deletion.
            Assert.Equal(0, source.Project.GetCompleteFeatureSet().Count);
            source.Dispose();
            destination.Dispose();
        }
    }
}
