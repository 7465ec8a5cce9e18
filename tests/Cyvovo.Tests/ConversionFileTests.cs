using System.IO;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The conversion-rule file: loaded, a mapping edited, saved and loaded again.
    /// </summary>
    public class ConversionFileTests
    {
        private const string RuleFile =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
            "<ConversionFile name=\"Roads\">\n" +
            "  <FeatureAttribute2FeatureAttributeTable>\n" +
            "    <FA2FATableEntry sourceType=\"fieldCode3\">\n" +
            "      <SourceFeatureTypeId>10</SourceFeatureTypeId>\n" +
            "      <SourceFeatureAttributeTypeId typeID=\"101\" />\n" +
            "      <DestinationFeatureTypeId>20</DestinationFeatureTypeId>\n" +
            "      <MappingValues>\n" +
            "        <MappValueEntry src=\"A\" des=\"1\" />\n" +
            "      </MappingValues>\n" +
            "    </FA2FATableEntry>\n" +
            "  </FeatureAttribute2FeatureAttributeTable>\n" +
            "</ConversionFile>\n";

        [Fact]
        public void MappingEditedInALoadedFileIsReadBackAfterSaving()
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, RuleFile);
                ConversionFile file = new ConversionFile();
                Assert.True(file.Load(path));
                Assert.Equal("Roads", file.Name);

                FA2FATableEntry entry = (FA2FATableEntry)file.FeatureAttribute2FeatureAttributeTable.getEntry(0);
                // A user field code is kept as "fieldCode" and its number.
                Assert.Equal(SourceValueType.fieldCode + 3, entry.SourceType);
                Assert.Equal(101, entry.SourceFeatureAttributeTypeId.TypeID);
                MappingValueTable mapping = entry.MappingValueTable;
                mapping.Entries[0].DestinationValue = "2";
                mapping.AddEntry("B", "3");
                entry.SourceType = SourceValueType.fieldCode + 5;
                file.Save(path);

                ConversionFile reloaded = new ConversionFile();
                Assert.True(reloaded.Load(path));
                FA2FATableEntry saved = (FA2FATableEntry)reloaded.FeatureAttribute2FeatureAttributeTable.getEntry(0);
                Assert.Equal(SourceValueType.fieldCode + 5, saved.SourceType);
                Assert.Equal(10, saved.SourceFeatureTypeId);
                Assert.Equal(20, saved.DestinationFeatureTypeId);
                Assert.Equal(2, saved.MappingValueTable.Entries.Count);
                Assert.Equal("2", saved.MappingValueTable.Entries[0].DestinationValue);
                Assert.Equal("B", saved.MappingValueTable.Entries[1].SourceValue);
                Assert.Equal("3", saved.MappingValueTable.Entries[1].DestinationValue);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TheEditorsRuleSetWritesAnEditedMappingANewRuleAndADeletedOneIntoTheFile()
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, RuleFile.Replace("<FeatureAttribute2FeatureAttributeTable>",
                    "<Feature2FeatureTable><F2FTableEntry desFeatureTypeId=\"20\"><SourceFeatureTypeId>10</SourceFeatureTypeId>" +
                    "<SourceFeatureAttributeTypeId typeID=\"101\" value=\"A\" /></F2FTableEntry></Feature2FeatureTable>" +
                    "<FeatureAttribute2FeatureAttributeTable>"));
                var info = new ConversionFileInfo(path);
                var catalog = new FeatureCatalog();
                catalog.FeatureTypes.AddFeatureTypesRow(10, "Road");
                var file = new ConversionFile();
                Assert.True(file.Load(path));
                ConversionSet set = ConversionSetAdapter.PopulateDataSet(file, info, catalog, new FeatureCatalog());

                ConversionSet.F2FRow feature = set.F2F.FindByF2FId(0);
                Assert.Equal("Road", feature.SourceFeatureTypeSort);
                Assert.Equal(new[] { 101 }, feature.GetF2FSourceRows()[0].AttributeTypeIds);
                Assert.Equal("A", feature.GetF2FSourceRows()[0].AttributeValue);
                ConversionSet.FA2FAsRow attribute = set.FA2FAs.FindByFa2faId(0);
                Assert.Equal("1", attribute.MappingValues[0].DestinationValue);
                Assert.False(set.HasChanges());

                // The mapping edited as the mapping dialog leaves it, the feature rule deleted, a new one added.
                attribute.MappingValues.Clear();
                attribute.MappingValues.Add(new MappingValue("B", "3"));
                attribute.SetModified();
                feature.Delete();
                ConversionSet.F2FRow added = set.F2F.NewF2FRow();
                added.F2FId = 1;
                added.SourceFeatureTypeId = 11;
                added.DestinationFeatureTypeId = 21;
                set.F2F.AddF2FRow(added);
                Assert.True(set.HasChanges());
                ConversionSetAdapter.SaveDataSet(set, file, info, new FeatureCatalog(), false);
                file.Save(path);

                var reloaded = new ConversionFile();
                Assert.True(reloaded.Load(path));
                Assert.Equal(1, reloaded.Feature2FeatureTable.Count);
                var rule = (F2FTableEntry)reloaded.Feature2FeatureTable.getEntry(0);
                Assert.Equal(11, rule.SourceFeatureTypeId);
                Assert.Equal(21, rule.DesFeatureTypeId);
                var mapping = ((FA2FATableEntry)reloaded.FeatureAttribute2FeatureAttributeTable.getEntry(0)).MappingValueTable.Entries;
                Assert.Single(mapping);
                Assert.Equal("B", mapping[0].SourceValue);
                Assert.Equal("3", mapping[0].DestinationValue);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
