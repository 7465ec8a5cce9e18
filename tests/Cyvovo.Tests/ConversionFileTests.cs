/*
 * Checks that conversion-rule files survive a round trip. Each test writes XML to a temporary
 * file, loads it into a ConversionFile and edits it, either directly or through the ConversionSet
 * that ConversionSetAdapter fills. Edits made in a ConversionSet go back through SaveDataSet, so
 * that call must come before Save. Each test then reloads the file into a fresh ConversionFile so
 * that the assertions read what was written to disk. The last test drives the rules editor form
 * instead and relies on its OK button to do the saving.
 */
using System.Linq;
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
        /// <summary>
        /// Holds one attribute rule: feature type 10, attribute 101 mapped to feature type 20, with
        /// source type "fieldCode3" and a single value pair A→1. Other tests splice a
        /// Feature2FeatureTable in front of it by replacing its opening tag.
        /// </summary>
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

        /// <summary>
        /// Edits go directly to the ConversionFile entries, with no ConversionSet in between.
        /// </summary>
        [Fact]
        public void MappingEditedInALoadedFileIsReadBackAfterSaving()
        {
            // GetTempFileName creates an empty file and returns its path, which is then
            // overwritten with the rule XML.
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, RuleFile);
                ConversionFile file = new ConversionFile();
                // Load reports success as a bool, so a parse failure fails the test here rather
                // than later on a null entry.
                Assert.True(file.Load(path));
                Assert.Equal("Roads", file.Name);

                FA2FATableEntry entry = (FA2FATableEntry)file.FeatureAttribute2FeatureAttributeTable.getEntry(0);
                // A user field code is kept as "fieldCode" and its number.
                Assert.Equal(SourceValueType.fieldCode + 3, entry.SourceType);
                // The typeID attribute of SourceFeatureAttributeTypeId is read into TypeID.
                Assert.Equal(101, entry.SourceFeatureAttributeTypeId.TypeID);
                MappingValueTable mapping = entry.MappingValueTable;
                // Changes the existing pair from A→1 to A→2 in place; a second pair is appended
                // below.
                mapping.Entries[0].DestinationValue = "2";
                mapping.AddEntry("B", "3");
                // Moves the field code number from 3 to 5, so the saved text must differ from what
                // was loaded.
                entry.SourceType = SourceValueType.fieldCode + 5;
                file.Save(path);

                // A fresh instance is used so that nothing kept in memory from the first load can
                // satisfy the assertions.
                ConversionFile reloaded = new ConversionFile();
                Assert.True(reloaded.Load(path));
                FA2FATableEntry saved = (FA2FATableEntry)reloaded.FeatureAttribute2FeatureAttributeTable.getEntry(0);
                Assert.Equal(SourceValueType.fieldCode + 5, saved.SourceType);
                Assert.Equal(10, saved.SourceFeatureTypeId);
                Assert.Equal(20, saved.DestinationFeatureTypeId);
                // Two pairs: the edited original first, then the added one, so the order is kept.
                Assert.Equal(2, saved.MappingValueTable.Entries.Count);
                Assert.Equal("2", saved.MappingValueTable.Entries[0].DestinationValue);
                Assert.Equal("B", saved.MappingValueTable.Entries[1].SourceValue);
                Assert.Equal("3", saved.MappingValueTable.Entries[1].DestinationValue);
            }
            finally
            {
                // Runs even when an assertion throws, so no temporary file is left behind.
                File.Delete(path);
            }
        }

        /// <summary>
        /// Edits go through the ConversionSet rows that the editor binds to, and SaveDataSet writes
        /// them back.
        /// </summary>
        [Fact]
        public void TheEditorsRuleSetWritesAnEditedMappingANewRuleAndADeletedOneIntoTheFile()
        {
            string path = Path.GetTempFileName();
            try
            {
                // Adds one feature rule, 10→20, whose condition tests attribute 101 for the value
                // A.
                File.WriteAllText(path, RuleFile.Replace("<FeatureAttribute2FeatureAttributeTable>",
                    "<Feature2FeatureTable><F2FTableEntry desFeatureTypeId=\"20\"><SourceFeatureTypeId>10</SourceFeatureTypeId>" +
                    "<SourceFeatureAttributeTypeId typeID=\"101\" value=\"A\" /></F2FTableEntry></Feature2FeatureTable>" +
                    "<FeatureAttribute2FeatureAttributeTable>"));
                var info = new ConversionFileInfo(path);
                var catalog = new FeatureCatalog();
                // Only the source catalogue names type 10, so SourceFeatureTypeSort can be checked
                // against "Road".
                catalog.FeatureTypes.AddFeatureTypesRow(10, "Road");
                var file = new ConversionFile();
                Assert.True(file.Load(path));
                // Rows are numbered from 0 in file order, which is why the lookups below use id 0.
                ConversionSet set = ConversionSetAdapter.PopulateDataSet(file, info, catalog, new FeatureCatalog());

                ConversionSet.F2FRow feature = set.F2F.FindByF2FId(0);
                Assert.Equal("Road", feature.SourceFeatureTypeSort);
                Assert.Equal(new[] { 101 }, feature.GetF2FSourceRows()[0].AttributeTypeIds);
                Assert.Equal("A", feature.GetF2FSourceRows()[0].AttributeValue);
                ConversionSet.FA2FAsRow attribute = set.FA2FAs.FindByFa2faId(0);
                Assert.Equal("1", attribute.MappingValues[0].DestinationValue);
                // A freshly filled set has no pending changes, so the true result at the later
                // check comes only from the edits below.
                Assert.False(set.HasChanges());

                // The mapping edited as the mapping dialog leaves it, the feature rule deleted, a new one added.
                attribute.MappingValues.Clear();
                attribute.MappingValues.Add(new MappingValue("B", "3"));
                // The mapping list is changed in place without touching a column, so the row is
                // marked modified by hand.
                attribute.SetModified();
                // Delete only marks the row as deleted; the check after reloading shows that
                // SaveDataSet removes the rule from the file.
                feature.Delete();
                // Id 1 is free because the only existing rule holds id 0.
                ConversionSet.F2FRow added = set.F2F.NewF2FRow();
                added.F2FId = 1;
                added.SourceFeatureTypeId = 11;
                added.DestinationFeatureTypeId = 21;
                set.F2F.AddF2FRow(added);
                Assert.True(set.HasChanges());
                // false is passed here; the reorder test is the one that passes true.
                ConversionSetAdapter.SaveDataSet(set, file, info, new FeatureCatalog(), false);
                file.Save(path);

                var reloaded = new ConversionFile();
                Assert.True(reloaded.Load(path));
                // The count of one shows that the deleted rule 10→20 is gone and only the added
                // rule 11→21 is left.
                Assert.Equal(1, reloaded.Feature2FeatureTable.Count);
                var rule = (F2FTableEntry)reloaded.Feature2FeatureTable.getEntry(0);
                Assert.Equal(11, rule.SourceFeatureTypeId);
                Assert.Equal(21, rule.DesFeatureTypeId);
                // The original A→1 pair must be gone, replaced by the single B→3 pair.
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

        /// <summary>
        /// Swaps two rules by copying their contents between rows, and also turns a plain condition
        /// into an expression on a struct member.
        /// </summary>
        [Fact]
        public void ReorderedFeatureRulesAreSavedInTheirNewOrderWithTheirNestedConditions()
        {
            string path = Path.GetTempFileName();
            try
            {
                // Two rules are written: 10→20 with no condition, and 11→21 with the condition
                // attribute 5 = "old".
                File.WriteAllText(path,
                    "<ConversionFile name=\"Order\"><Feature2FeatureTable>" +
                    "<F2FTableEntry desFeatureTypeId=\"20\"><SourceFeatureTypeId>10</SourceFeatureTypeId></F2FTableEntry>" +
                    "<F2FTableEntry desFeatureTypeId=\"21\"><SourceFeatureTypeId>11</SourceFeatureTypeId>" +
                    "<SourceFeatureAttributeTypeId typeID=\"5\" value=\"old\" /></F2FTableEntry>" +
                    "</Feature2FeatureTable></ConversionFile>");
                var info = new ConversionFileInfo(path);
                var file = new ConversionFile();
                Assert.True(file.Load(path));
                ConversionSet set = ConversionSetAdapter.PopulateDataSet(file, info, new FeatureCatalog(), new FeatureCatalog());

                // The second rule moves first (as the grid's reorder mode leaves the rows) and tests a member of a struct attribute by an expression.
                ConversionSet.F2FRow second = set.F2F.FindByF2FId(1);
                // The second rule has exactly one condition, the attribute 5 test.
                ConversionSet.F2FSourceRow condition = second.GetF2FSourceRows()[0];
                Assert.False(condition.IsExpression);
                // Sets a member id in AttributeType2Id alongside the attribute id; after reloading
                // this shows up as HasMember with Member.TypeID 61.
                condition.AttributeTypeId = 6;
                condition.AttributeType2Id = 61;
                condition.AttributeValue = "/^E1/";
                // The row reports an expression once its value is wrapped in slashes, as it is
                // here.
                Assert.True(condition.IsExpression);
                // Marks the rule as changed, since only its child condition row was edited.
                second.SetModified();
                // The rules swap their contents, ids and all, parked on free ids first (as the grid's move does).
                ConversionSet.F2FRow upperCopy = set.F2F.NewF2FRow();
                upperCopy.CopyEverythingFrom(set.F2F[0]);
                ConversionSet.F2FRow lowerCopy = set.F2F.NewF2FRow();
                lowerCopy.CopyEverythingFrom(set.F2F[1]);
                // F2FId is the key that FindByF2FId searches. Without moving to 100 and 101 first,
                // copying id 1 into row 0 would clash with row 1, which still holds 1.
                set.F2F[0].F2FId = 100;
                set.F2F[1].F2FId = 101;
                set.F2F[0].CopyEverythingFrom(lowerCopy);
                set.F2F[1].CopyEverythingFrom(upperCopy);
                // The condition itself never moved. It is now found under row 0 because that row
                // took over id 1, the id the condition's relation follows.
                Assert.Same(condition, set.F2F[0].GetF2FSourceRows().Single());
                // This is the only test that passes true, after rows have been reordered.
                ConversionSetAdapter.SaveDataSet(set, file, info, new FeatureCatalog(), true);
                file.Save(path);

                var reloaded = new ConversionFile();
                Assert.True(reloaded.Load(path));
                var first = (F2FTableEntry)reloaded.Feature2FeatureTable.getEntry(0);
                Assert.Equal(11, first.SourceFeatureTypeId);
                // File order now follows row order: rule 11 first, rule 10 second.
                Assert.Equal(10, ((F2FTableEntry)reloaded.Feature2FeatureTable.getEntry(1)).SourceFeatureTypeId);
                FeatureAttributeTypeID saved = first.SourceFeatureAttributeTypeIds.GetItem(0);
                Assert.Equal(1, first.SourceFeatureAttributeTypeIds.Count);
                Assert.Equal(6, saved.TypeID);
                // The member edit is saved as a nested member of the condition, not as a separate
                // condition.
                Assert.True(saved.HasMember);
                Assert.Equal(61, saved.Member.TypeID);
                Assert.Equal("/^E1/", saved.Value);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Edits one condition and deletes the other, and checks that a NameValuePair the grid does
        /// not expose survives the save.
        /// </summary>
        [Fact]
        public void AConditionEditedAloneIsSavedKeepingWhatTheEditorDoesNotShow()
        {
            string path = Path.GetTempFileName();
            try
            {
                // The first condition has a NameValuePair whose attributeForNameValue is "Owner";
                // the second is a plain test of attribute 8.
                File.WriteAllText(path,
                    "<ConversionFile name=\"Codes\"><Feature2FeatureTable><F2FTableEntry desFeatureTypeId=\"20\"><SourceFeatureTypeId>10</SourceFeatureTypeId>" +
                    "<SourceFeatureAttributeTypeId typeID=\"7\" value=\"1\"><NameValuePair typeID=\"7\" attributeForName=\"71\" attributeForValue=\"72\" attributeForNameValue=\"Owner\" /></SourceFeatureAttributeTypeId>" +
                    "<SourceFeatureAttributeTypeId typeID=\"8\" value=\"x\" /></F2FTableEntry></Feature2FeatureTable></ConversionFile>");
                var info = new ConversionFileInfo(path);
                var file = new ConversionFile();
                Assert.True(file.Load(path));
                ConversionSet set = ConversionSetAdapter.PopulateDataSet(file, info, new FeatureCatalog(), new FeatureCatalog());
                ConversionSet.F2FSourceRow[] conditions = set.F2F.FindByF2FId(0).GetF2FSourceRows();
                // The editor shows the pair's name value as the condition's AttributeName.
                Assert.Equal("Owner", conditions[0].AttributeName);

                conditions[0].AttributeValue = "2";
                conditions[1].Delete();
                // Only the rule's conditions changed, not the rule row, and these edits are still
                // written.
                ConversionSetAdapter.SaveDataSet(set, file, info, new FeatureCatalog(), false);
                file.Save(path);

                var reloaded = new ConversionFile();
                Assert.True(reloaded.Load(path));
                FeatureAttributeTypeIdCollection saved = ((F2FTableEntry)reloaded.Feature2FeatureTable.getEntry(0)).SourceFeatureAttributeTypeIds;
                // One condition is left because the deleted attribute 8 test was removed.
                Assert.Equal(1, saved.Count);
                Assert.Equal("2", saved.GetItem(0).Value);
                // The NameValuePair is still there after only the value was edited.
                Assert.Equal("Owner", saved.GetItem(0).NameValuePair.AttributeForNameValue);
            }
            finally
            {
                File.Delete(path);
            }
        }
        /// <summary>
        /// Runs the real ConversionRulesForm; clicking its accept button is the only thing that
        /// saves before the reload.
        /// </summary>
        [Fact]
        public void TheRulesEditorSavesAnEditedRuleIntoTheFileOnOk()
        {
            string path = Path.GetTempFileName();
            try
            {
                // A single feature rule, 10→20, is placed ahead of the RuleFile attribute rule.
                File.WriteAllText(path, RuleFile.Replace("<FeatureAttribute2FeatureAttributeTable>",
                    "<Feature2FeatureTable><F2FTableEntry desFeatureTypeId=\"20\"><SourceFeatureTypeId>10</SourceFeatureTypeId></F2FTableEntry></Feature2FeatureTable>" +
                    "<FeatureAttribute2FeatureAttributeTable>"));
                var info = new ConversionFileInfo(path);
                var file = new ConversionFile();
                Assert.True(file.Load(path));
                // The catalogues name the feature types the rules name.
                var catalog = new FeatureCatalog();
                // The same catalogue serves as both source and destination, so both types have
                // names when the form binds.
                catalog.FeatureTypes.AddFeatureTypesRow(10, "Road");
                catalog.FeatureTypes.AddFeatureTypesRow(20, "Street");
                ConversionSet set = ConversionSetAdapter.PopulateDataSet(file, info, catalog, catalog);
                // The using block disposes the form even if the click throws.
                using (var editor = new Cyvovo.Novapoint.Core.IO.ConversionFileUI.ConversionRulesForm(new Conversion(set, catalog, catalog, info)))
                {
                    // The form is shown before the lookup so that its controls, and the bound grid
                    // rows, exist.
                    editor.Show();
                    var grid = editor.Controls.Find("F2F", true).OfType<System.Windows.Forms.DataGridView>().Single();
                    // Edited as the grid's cell edits it: through the row it shows, the edit still open when OK is pressed.
                    var shown = (System.Data.DataRowView)grid.Rows[0].DataBoundItem;
                    // BeginEdit leaves the change uncommitted, so clicking OK must end the pending
                    // edit before it saves.
                    shown.BeginEdit();
                    shown["DestinationFeatureTypeId"] = 21;
                    ((System.Windows.Forms.Button)editor.AcceptButton).PerformClick();
                }

                var reloaded = new ConversionFile();
                Assert.True(reloaded.Load(path));
                // Seeing 21 after the reload proves that OK committed the open edit and wrote the
                // file.
                Assert.Equal(21, ((F2FTableEntry)reloaded.Feature2FeatureTable.getEntry(0)).DesFeatureTypeId);
                // The attribute rule was not touched in the form and keeps its A→1 pair through
                // the form's save.
                Assert.Equal("1", ((FA2FATableEntry)reloaded.FeatureAttribute2FeatureAttributeTable.getEntry(0)).MappingValueTable.Entries[0].DestinationValue);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
