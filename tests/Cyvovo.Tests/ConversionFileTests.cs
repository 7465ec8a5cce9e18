using System.IO;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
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
    }
}
