/*
 * Tests the conversion-rule editing pieces, from single controls up to the ribbon button. These
 * are the expression control that tests a value pattern against samples, the GUID format dialog,
 * the feature catalog built from a type registry, and the value-mapping dialog. They also cover
 * reading and extending a rule file's data set, making a new rule file through the rule list, and
 * the type filters of the rules grid. Tests that read a registry configure QuadriModel only when
 * it is not configured yet, and unconfigure it in finally only in that case. Modal dialogs are
 * driven from Application.Idle handlers that find the visible form and click its buttons.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Cyvovo.Novapoint.Core.IO.ConversionFileUI;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The conversion-file editor: testing a value expression against sample values.
    /// </summary>
    public class ConversionFileEditorTests
    {
        /// <summary>
        /// Searches the children in order, each child either being the ListView or holding one
        /// deeper down, and returns the first found. It returns null when the whole tree holds
        /// none.
        /// </summary>
        private static ListView Results(Control control)
        {
            return control.Controls.Cast<Control>()
                .Select(c => c as ListView ?? Results(c))
                .FirstOrDefault(l => l != null);
        }

        [Fact]
        public void AnExpressionMarksTheMatchingSampleValuesAndShowsWhatItExtracts()
        {
            using (RegularExpControl editor = new RegularExpControl())
            {
                // Two samples: the first has four "-" fields, the second only two.
                editor.TestValues = new List<string> { "a-b-c-d", "a-b" };
                // The third field of a "-" delimited value, as the select sub element method writes it.
                editor.Value = new AttributeValue("/^(?:[^-]+[-]){2}([^-]+)/");
                // Fills the result list: sub-item 1 says whether the sample matched, and sub-item
                // 2 holds what the expression captured.
                editor.ShowTestResult();

                ListView results = Results(editor);
                // Traced on "a-b-c-d": the group repeated twice consumes "a-b-", and the capture
                // takes "c". On "a-b" the second repetition finds no "-" after "b", so the row
                // reads False.
                Assert.Equal("True", results.Items[0].SubItems[1].Text);
                Assert.Equal("c", results.Items[0].SubItems[2].Text);
                Assert.Equal("False", results.Items[1].SubItems[1].Text);
                Assert.True(editor.Value.IsExpression);
                // IsValid returns null for a valid value and a non-null message otherwise, as the
                // broken expression further down shows.
                Assert.Null(editor.IsValid());
            }
        }

        [Fact]
        public void APlainValueIsComparedAsTextAndABrokenExpressionIsReported()
        {
            using (RegularExpControl editor = new RegularExpControl())
            {
                editor.TestValues = new List<string> { "a.c", "abc" };
                // Without the surrounding slashes the value is not an expression, so the dot is
                // literal: "a.c" matches and "abc" does not.
                editor.Value = new AttributeValue("a.c");
                editor.ShowTestResult();

                ListView results = Results(editor);
                Assert.Equal("True", results.Items[0].SubItems[1].Text);
                Assert.Equal("False", results.Items[1].SubItems[1].Text);
                Assert.False(editor.Value.IsExpression);

                // The slash-delimited value with the i flag has an unclosed group, so IsValid
                // reports it.
                editor.Value = new AttributeValue("/AB(/i");
                Assert.NotNull(editor.IsValid());
            }
        }
        [Fact]
        public void AFeatureGuidIsWrittenIn32DigitsOfTheQuadriNamespaceKeepingPrefixAndSuffix()
        {
            // The format string has six |-separated fields. Opened for an attribute source and a
            // feature GUID destination, the form on accept keeps the first four (guid, uuid,
            // prefix A-, suffix -B) and replaces the last two with quadri and 32digits.
            using (GUIDFormatForm form = new GUIDFormatForm(DestinationValueType.attribute, DestinationValueType.featureGUID, "guid|uuid|A-|-B|dns|base64"))
            {
                form.Show();
                // Processes the shown form's pending messages before its accept button is clicked.
                Application.DoEvents();
                ((Button)form.AcceptButton).PerformClick();

                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("guid|uuid|A-|-B|quadri|32digits", form.Format);
            }
        }

        [Fact]
        public void TheEditorsFeatureCatalogListsTheTypesOfARegistryWithTheLegalValuesOfItsEnumeratedAttributes()
        {
            // True when this test does the configuration; only then does the finally block undo
            // it.
            bool configured = !QuadriModel.IsConfigured;
            if (configured)
            {
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "ConversionFileEditorTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry() });
            }

            string registry = Path.Combine(Path.GetTempPath(), "ConversionFileEditorTests_" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(registry,
                "<TypeRegistry id=\"9\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"ConversionFileEditorTests\">" +
                "<FeatureType id=\"1\" name=\"Road\">" +
                "<AttributeType id=\"101\" name=\"Surface\" valueType=\"VALUE_ENUM_T\"><LegalValue id=\"11\">Asphalt</LegalValue><LegalValue id=\"12\">Gravel</LegalValue></AttributeType>" +
                "<AttributeType id=\"102\" name=\"Width\" valueType=\"VALUE_DOUBLE_T\" />" +
                "</FeatureType>" +
                "<FeatureType id=\"2\" name=\"Bridge\"><AttributeType id=\"102\" name=\"Width\" valueType=\"VALUE_DOUBLE_T\" /></FeatureType>" +
                "</TypeRegistry>");
            try
            {
                // The catalog is filled from a meta model read from the registry file just
                // written.
                FeatureCatalog catalog = FeatureCatalog.PopulateFeatureCatalog(new QuadriMetaModel(registry));

                Assert.Equal("Road", catalog.FeatureTypes.FindByFeatureTypePid(1).FeatureTypeName);
                // Two attribute rows, although Width is declared in both feature types: attribute
                // types are kept once per id, so 101 and 102 give two rows.
                Assert.Equal(2, catalog.AttributeTypes.Rows.Count);
                FeatureCatalog.AttributeTypesRow surface = catalog.AttributeTypes.FindByAttributeTypePid(101);
                Assert.Equal(FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Enumeration, surface.AttributeTypeEnum);
                Assert.Equal(new[] { "Asphalt", "Gravel" }, surface.GetEnumsRows().Select(e => e.Value).ToArray());
                // Enum rows are looked up by the legal value id as a string: "12" gives Gravel.
                Assert.Equal("Gravel", catalog.Enums.FindByEnumPid("12").Value);
                Assert.Equal(FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Real, catalog.AttributeTypes.FindByAttributeTypePid(102).AttributeTypeEnum);
                // Bridge is linked only to attribute 102 through its feature-attribute rows.
                Assert.Equal(new[] { 102 }, catalog.FeatureTypes.FindByFeatureTypePid(2).GetFeatureAttributeTypesRows().Select(r => r.AttributeTypesRow.AttributeTypePid).ToArray());
            }
            finally
            {
                File.Delete(registry);
                if (configured)
                {
                    QuadriModel.Unconfigure();
                }
            }
        }

        [Fact]
        public void TheMappingDialogEditsAPairAndHandsItBackOnOk()
        {
            // One existing pair, A to 1. The source choices A/B and the destination choices 1/2
            // are what the grid may offer.
            var mapValues = new System.ComponentModel.BindingList<MapValue> { new MapValue("A", "1") };
            var sources = new System.ComponentModel.BindingList<object> { "A", "B" };
            var destinations = new System.ComponentModel.BindingList<object> { "1", "2" };
            using (var dialog = new MapValueToEnum(mapValues, sources, destinations))
            {
                DataGridView grid = dialog.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<DataGridView>().Single();
                // Mono's grid opens the new row's combo editor when the form shows (edit on enter) and then
                // fails to clear the column's items: the cells are edited here without an editor.
                grid.EditMode = DataGridViewEditMode.EditProgrammatically;
                // EditMode is set before Show, so no cell editor opens when the form appears.
                dialog.Show();
                Assert.Equal(2, grid.Columns.Count);
                Assert.Equal("1", grid.Rows[0].Cells[1].Value);

                // The cell is set directly, since the grid no longer edits on user input.
                grid.Rows[0].Cells[1].Value = "2";
                ((Button)dialog.AcceptButton).PerformClick();

                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                // On OK the grid's value is written back into the same MapValue object, and that
                // object is flagged as changed.
                Assert.Equal("2", mapValues[0].DestinationValue);
                Assert.True(mapValues[0].Changed);
            }
        }
        [Fact]
        public void AnAttributeTypeOffersInEachFeatureTypeOnlyTheLegalValuesItHasThere()
        {
            bool configured = !QuadriModel.IsConfigured;
            if (configured)
            {
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "ConversionFileEditorTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry() });
            }
            string registry = Path.Combine(Path.GetTempPath(), "ConversionFileEditorTests_" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(registry,
                "<TypeRegistry id=\"9\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"ConversionFileEditorTests\">" +
                "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"101\" name=\"Surface\" valueType=\"VALUE_ENUM_T\"><LegalValue id=\"11\">Asphalt</LegalValue><LegalValue id=\"12\">Gravel</LegalValue></AttributeType></FeatureType>" +
                "<FeatureType id=\"2\" name=\"Bridge\"><AttributeType id=\"101\" name=\"Surface\" valueType=\"VALUE_ENUM_T\"><LegalValue id=\"12\">Gravel</LegalValue><LegalValue id=\"13\">Concrete</LegalValue></AttributeType></FeatureType>" +
                "</TypeRegistry>");
            try
            {
                FeatureCatalog catalog = FeatureCatalog.PopulateFeatureCatalog(new QuadriMetaModel(registry));

                // On the attribute type itself the legal values of both feature types are merged,
                // with the shared Gravel once: three values.
                Assert.Equal(new[] { "Asphalt", "Concrete", "Gravel" }, catalog.AttributeTypes.FindByAttributeTypePid(101).GetEnumsRows().Select(e => e.Value).OrderBy(v => v).ToArray());
                FeatureCatalog.AttributeTypesRow onBridge = catalog.FeatureTypes.FindByFeatureTypePid(2).GetFeatureAttributeTypesRows().Single().AttributeTypesRow;
                // The constraint taken from the row reached through Bridge lets only Bridge's
                // values pass IsValid, which leaves Concrete and Gravel.
                EnumAttributeTypeConstrain allowed = onBridge.FindConstrainActiveFeatureType();
                Assert.Equal(new[] { "Concrete", "Gravel" }, onBridge.GetEnumsRows().Where(allowed.IsValid).Select(e => e.Value).OrderBy(v => v).ToArray());
            }
            finally
            {
                File.Delete(registry);
                if (configured)
                {
                    QuadriModel.Unconfigure();
                }
            }
        }

        [Fact]
        public void AListReadAsNameValuePairsIsKnownByItsTypeAndGivesItsValueAttributeAndARuleAddedTheNextNumber()
        {
            // A temporary file is created empty and overwritten with the rule XML below; finally
            // deletes it.
            string path = Path.GetTempFileName();
            try
            {
                // One FA2FA rule whose source attribute is a name-value pair. Its
                // attributeForNameValue is Width, and its attributeForValue names attribute
                // 1900004.
                File.WriteAllText(path,
                    "<ConversionFile name=\"Volumes\"><FeatureAttribute2FeatureAttributeTable><FA2FATableEntry>" +
                    "<SourceFeatureTypeId>10</SourceFeatureTypeId><SourceFeatureAttributeTypeId typeID=\"1900006\">" +
                    "<NameValuePair typeID=\"1900006\" attributeForName=\"1900003\" attributeForNameValue=\"Width\" attributeForValue=\"1900004\" />" +
                    "</SourceFeatureAttributeTypeId><DestinationFeatureTypeId>20</DestinationFeatureTypeId></FA2FATableEntry>" +
                    "</FeatureAttribute2FeatureAttributeTable></ConversionFile>");
                var file = new ConversionFile();
                Assert.True(file.Load(path));
                // Empty catalogs on both sides are enough here, since the checked name comes from
                // the file itself.
                ConversionSet set = ConversionSetAdapter.PopulateDataSet(file, new Cyvovo.Novapoint.Core.IO.ConversionFileInfo(path), new FeatureCatalog(), new FeatureCatalog());

                // The first rule read gets id 0, and its source attribute name is taken from the
                // pair's attributeForNameValue.
                Assert.Equal("Width", set.FA2FAs.FindByFa2faId(0).SourceAttributeName);
                // 1900006 is known as a name-value list and gives its value attribute 1900004. An
                // id that is not a list, such as 1900004, is not a list and gives itself back.
                Assert.True(ConversionSetAdapter.IsAttributeNameValueList(1900006));
                Assert.Equal(1900004, ConversionSetAdapter.GetAttributeValue(1900006));
                Assert.False(ConversionSetAdapter.IsAttributeNameValueList(1900004));
                Assert.Equal(1900004, ConversionSetAdapter.GetAttributeValue(1900004));

                // A rule the editor's grid adds (its number left empty) gets the number after those read.
                System.Data.DataRow added = set.FA2FAs.NewRow();
                // Only id 0 was read, so the row added with its number empty gets 1 when it is
                // added.
                set.FA2FAs.Rows.Add(added);
                Assert.Equal(1, added["Fa2faId"]);
            }
            finally
            {
                File.Delete(path);
            }
        }
        /// <summary>
        /// Finds the action behind the conversion rules button on the viewer ribbon. It starts a
        /// test application and loads the viewer configuration only when they are missing, so
        /// repeated calls reuse what is already there.
        /// </summary>
        private static Cyvovo.Core.Actions.ActionBase ConversionRulesAction()
        {
            Cyvovo.Core.Application.ApplicationBase application = Cyvovo.Core.Application.ApplicationBase.Instance;
            // The null-conditional covers both a missing application and one without a UI; either
            // case leads to a freshly started one.
            if (application?.UI == null)
            {
                application = new RibbonConfigurationTests.TestApplication();
                Assert.True(application.Start(new string[0]));
            }
            var ribbon = application.UI.RibbonManager.FindRibbon("QuadriViewerRibbon");
            if (ribbon == null)
            {
                Assert.True(RibbonConfigurationTests.TestApplication.LoadViewerConfiguration(application));
                ribbon = application.UI.RibbonManager.FindRibbon("QuadriViewerRibbon");
            }
            // First throws when the tab lacks the chunk or the button, which fails the calling
            // test.
            var conversion = ribbon.FindRibbonTab("TasksTab").RibbonChunks.First(c => c.ID == "TasksConversionChunk");
            return conversion.RibbonChunkItems.First(i => i.ID == "TasksConversionRulesButton").Action;
        }

        [Fact]
        public void ANewRuleToTheDefaultCatalogueIsMadeOnOkAndIsOneImportOffers()
        {
            // Runs the real action. An Idle handler clicks New in the rule list and fills and
            // confirms the info dialog; the test then looks for the single new file in the user
            // conversion folder.
            Cyvovo.Core.Actions.ActionBase action = ConversionRulesAction();
            string folder = Cyvovo.Novapoint.Core.NovapointConfiguration.GetUserConversionFolder();
            Directory.CreateDirectory(folder);
            // The files already there are noted, so that only the one the action writes is checked
            // and deleted.
            string[] before = Directory.GetFiles(folder);
            // An exception inside the Idle handler would surface on the message loop, not in the
            // test. It is kept here and asserted after Execute returns.
            Exception failed = null;
            bool newClicked = false;
            EventHandler fill = null;
            // Runs on every idle pass while the action's forms are up, and acts only on whichever
            // of the two forms is visible.
            fill = (s, e) =>
            {
                ConversionFileInfoForm info = Application.OpenForms.OfType<ConversionFileInfoForm>().FirstOrDefault(f => f.Visible);
                ConversionFiles list = Application.OpenForms.OfType<ConversionFiles>().FirstOrDefault(f => f.Visible);
                if (info != null)
                {
                    try
                    {
                        // The DWG catalogue as the source and the default one as the destination, as the user does; OK.
                        info.Controls.Find("cmbFCSource", true).OfType<ComboBox>().Single().SelectedValue = 9005;
                        // The destination catalogue is chosen by value as well, and then OK is
                        // clicked.
                        info.Controls.Find("cmbFCDest", true).OfType<ComboBox>().Single().SelectedValue = 1;
                        info.Controls.Find("btnOK", true).OfType<Button>().Single().PerformClick();
                    }
                    catch (Exception exc)
                    {
                        failed = exc;
                        // Cancelling closes the dialog, so Execute can return and the stored
                        // failure is reported.
                        info.DialogResult = DialogResult.Cancel;
                    }
                }
                else if (list != null && !newClicked)
                {
                    // newClicked is set before the click. If the click shows the info dialog
                    // modally, that dialog's loop raises Idle again while this handler is still
                    // attached. The handler is detached only after the click returns, and closing
                    // the list then lets Execute return.
                    newClicked = true;
                    list.Controls.Find("btnNew", true).OfType<Button>().Single().PerformClick();
                    Application.Idle -= fill;
                    list.Close();
                }
            };
            // Attached before Execute, because the action's forms run their own loops inside that
            // call.
            Application.Idle += fill;
            // Stays empty until Execute returns, so the finally loop deletes nothing if the action
            // throws.
            string[] made = new string[0];
            try
            {
                action.Execute();
                // Except against the earlier listing leaves only the files the action wrote.
                made = Directory.GetFiles(folder).Except(before).ToArray();

                Assert.Null(failed);
                // Single fails unless exactly one file was made.
                var rule = new Cyvovo.Novapoint.Core.IO.ConversionFileInfo(made.Single());
                Assert.Equal(Cyvovo.Novapoint.Core.IO.ConversionFileInfo.CompatibilityEnum.Write, rule.SourceCompatibility);
                // With no format filter chosen a new rule reads Dwg; Import's rule step asks for rules to the
                // standard of the model's catalogue.
                Assert.True(new ConversionFileFilter("Dwg", "Default", null, null).Matches(rule), rule.SourceFormat + " to " + rule.DestinationFormat);
            }
            finally
            {
                // Detached again in case the handler never reached the list branch.
                Application.Idle -= fill;
                foreach (string file in made)
                    File.Delete(file);
            }
        }

        [Fact]
        public void TheConversionRulesButtonHasItsActionAndTheListOfRuleFilesOpensWithItsFilters()
        {
            Assert.NotNull(ConversionRulesAction());

            using (var list = new ConversionFiles())
            {
                // Show creates the handles and runs the layout, so bounds and visibility are real.
                list.Show();
                DataGridView grid = list.Controls.Find("gridConversionFiles", true).OfType<DataGridView>().Single();
                Assert.True(grid.Visible);
                Assert.Equal(new[] { "Source format", "Destination format", "Name" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray());
                Assert.NotEmpty(list.Controls.Find("cmbSource", true).OfType<ComboBox>().Single().Items);
                // The list of rule files and its buttons lie whole inside the panels that hold them.
                foreach (Control shown in new Control[] { grid, list.Controls.Find("btnDelete", true).Single() })
                {
                    // Walks from each control up to the form, requiring every level to lie fully
                    // within its parent's client area.
                    for (Control c = shown; c.Parent != null; c = c.Parent)
                        Assert.True(c.Parent.ClientRectangle.Contains(c.Bounds), c.Name + " " + c.Bounds + " outside " + c.Parent.Name);
                    // Also more than 20 pixels tall, so a control squeezed flat fails.
                    Assert.True(shown.Height > 20, shown.Name);
                }
            }
        }
    

        [Fact]
        public void TheEditorsAttributeRulesMapTheLegalValuesOfTheSourceToThoseOfTheDestinationAndSaveTheMapping()
        {
            bool configured = !QuadriModel.IsConfigured;
            if (configured)
            {
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "ConversionFileEditorTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry() });
            }
            string folder = Path.Combine(Path.GetTempPath(), "ConversionFileEditorTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string registry = Path.Combine(folder, "Registry.xml");
            File.WriteAllText(registry,
                "<TypeRegistry id=\"9\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"ConversionFileEditorTests\">" +
                "<FeatureType id=\"10\" name=\"Road\"><AttributeType id=\"101\" name=\"Code\" valueType=\"VALUE_ENUM_T\"><LegalValue id=\"1\">A</LegalValue><LegalValue id=\"2\">B</LegalValue></AttributeType></FeatureType>" +
                "<FeatureType id=\"20\" name=\"Street\"><AttributeType id=\"201\" name=\"Surface\" valueType=\"VALUE_ENUM_T\"><LegalValue id=\"11\">Asphalt</LegalValue><LegalValue id=\"12\">Gravel</LegalValue></AttributeType></FeatureType>" +
                "</TypeRegistry>");
            string rules = Path.Combine(folder, "Rules.xml");
            File.WriteAllText(rules,
                "<ConversionFile name=\"Surfaces\"><FeatureAttribute2FeatureAttributeTable><FA2FATableEntry>" +
                "<SourceFeatureTypeId>10</SourceFeatureTypeId><SourceFeatureAttributeTypeId typeID=\"101\" />" +
                "<DestinationFeatureTypeId>20</DestinationFeatureTypeId><DestinationFeatureAttributeTypeId typeID=\"201\" />" +
                "<MappingValues><MappValueEntry src=\"A\" des=\"Asphalt\" /></MappingValues></FA2FATableEntry></FeatureAttribute2FeatureAttributeTable></ConversionFile>");
            // Two Road features carrying Code values "1" and "2", the legal value ids of A and B.
            // The editor gets this model as its source model.
            QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Source" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registry }, QuadriModelCategory.Local);
            QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
            features.CreateNewFeature(10).Attributes.CreateNewAttribute(101).SetValue("1");
            features.CreateNewFeature(10).Attributes.CreateNewAttribute(101).SetValue("2");
            EventHandler mapInDialog = null;
            // Waits for the mapping dialog and detaches itself as soon as one is visible, so it
            // acts on the first one only.
            mapInDialog = (s, e) =>
            {
                MapValueToEnum dialog = Application.OpenForms.OfType<MapValueToEnum>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                Application.Idle -= mapInDialog;
                DataGridView grid = dialog.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<DataGridView>().Single();
                grid.EditMode = DataGridViewEditMode.EditProgrammatically;
                // A row by each legal value of the source: A to Asphalt (as saved), and B, which now becomes Gravel.
                Assert.Equal(new object[] { "1", "11", "2", "" }, new[] { grid.Rows[0].Cells[0].Value, grid.Rows[0].Cells[1].Value, grid.Rows[1].Cells[0].Value, grid.Rows[1].Cells[1].Value });
                // 12 is Gravel's id, so B is mapped to Gravel before OK.
                grid.Rows[1].Cells[1].Value = "12";
                ((Button)dialog.AcceptButton).PerformClick();
            };
            try
            {
                FeatureCatalog catalog = FeatureCatalog.PopulateFeatureCatalog(new QuadriMetaModel(registry));
                var info = new Cyvovo.Novapoint.Core.IO.ConversionFileInfo(rules);
                var file = new ConversionFile();
                Assert.True(file.Load(rules));
                // The same catalog serves both sides, since one registry holds both the source and
                // the destination types.
                ConversionSet set = ConversionSetAdapter.PopulateDataSet(file, info, catalog, catalog);
                using (var editor = new ConversionRulesForm(new Conversion(set, catalog, catalog, info) { SourceModel = model }))
                {
                    editor.Show();
                    var rulesGrid = (DataGridView)editor.Controls.Find("gridFA2FAs", true).Single();
                    Control pages = rulesGrid;
                    // Climbs from the rules grid to the enclosing TabControl, whose page at index
                    // 1 is then selected.
                    while (!(pages is TabControl))
                        pages = pages.Parent;
                    ((TabControl)pages).SelectedIndex = 1;
                    Assert.Equal("Code", rulesGrid.Rows[0].Cells["SourceAttributeType"].Value);
                    // The rule's mapping cell clicked, as the user does.
                    DataGridViewColumn mappingColumn = rulesGrid.Columns["ColMapping"];
                    // The current cell is set first, as a user's click would set it. The handler
                    // is attached just before the click, so it is ready for the dialog that the
                    // click opens.
                    rulesGrid.CurrentCell = rulesGrid.Rows[0].Cells[mappingColumn.Index];
                    Application.Idle += mapInDialog;
                    // OnCellClick is protected, so it is invoked by reflection with the mapping
                    // column and row 0.
                    typeof(DataGridView).GetMethod("OnCellClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(rulesGrid, new object[] { new DataGridViewCellEventArgs(mappingColumn.Index, 0) });
                    ((Button)editor.AcceptButton).PerformClick();
                }

                // Reading the rule file back from disk shows that OK on the editor saved it:
                // 1=Asphalt is kept and 2=Gravel is added.
                var reloaded = new ConversionFile();
                Assert.True(reloaded.Load(rules));
                var mapping = ((FA2FATableEntry)reloaded.FeatureAttribute2FeatureAttributeTable.getEntry(0)).MappingValueTable.Entries;
                Assert.Equal(new[] { "1=Asphalt", "2=Gravel" }, mapping.Select(m => m.SourceValue + "=" + m.DestinationValue).OrderBy(m => m).ToArray());
            }
            finally
            {
                Application.Idle -= mapInDialog;
                // The model is disposed before the folder is deleted, since its file lies in that
                // folder.
                model.Dispose();
                Directory.Delete(folder, true);
                if (configured)
                {
                    QuadriModel.Unconfigure();
                }
            }
        }
    

        [Fact]
        public void ARuleColumnsFilterOffersTheTypesCheckedAndThoseOfTheGroupsChecked()
        {
            bool configured = !QuadriModel.IsConfigured;
            if (configured)
            {
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "ConversionFileEditorTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry() });
            }
            string registry = Path.Combine(Path.GetTempPath(), "ConversionFileEditorTests_" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(registry,
                "<TypeRegistry id=\"9\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"ConversionFileEditorTests\">" +
                "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"101\" name=\"Width\" valueType=\"VALUE_DOUBLE_T\" /><AttributeType id=\"102\" name=\"Axis\" spatialType=\"3\" /></FeatureType>" +
                "<FeatureType id=\"2\" name=\"Bridge\" /><FeatureType id=\"3\" name=\"Tunnel\" /><FeatureType id=\"4\" name=\"Sign\" />" +
                "<FeatureTypeGroup id=\"50\" name=\"Structures\"><Member id=\"2\" /><Member id=\"3\" /></FeatureTypeGroup>" +
                "</TypeRegistry>");
            try
            {
                FeatureCatalog catalog = FeatureCatalog.PopulateFeatureCatalog(new QuadriMetaModel(registry));
                var set = new ConversionSet();
                // The setting row for the source feature type column of the FA2FA rules. Its
                // GroupType and ColumnKey tie the filter rows below to that column.
                ConversionSet.GridSettingsRow setting = set.GridSettings.GetGridSetting(ConversionSet.GroupTypeEnum.FA2FAs, "SourceFeatureTypeId");

                // No type checked: every type, the empty entry listed once.
                var types = new List<FeatureCatalog.FeatureTypesRow> { catalog.FeatureTypes.FindByFeatureTypePid(-1) };
                // The list starts with the empty entry (pid -1), and the dictionary already holds
                // -1, so the call does not add it again. With no filter the four types follow,
                // sorted by name: Bridge 2, Road 1, Sign 4, Tunnel 3.
                var pids = new Dictionary<int, int> { { -1, -1 } };
                ConversionSetAdapter.AddDefaultFeatureTypes(setting, catalog, types, pids);
                Assert.Equal(new[] { -1, 2, 1, 4, 3 }, types.Select(t => t.FeatureTypePid).ToArray());

                // Sign checked and the group of bridges and tunnels.
                ConversionSet.FilterTypePidsRow sign = set.FilterTypePids.NewFilterTypePidsRow();
                // Sign (4) is checked as a single type for this column.
                sign.GroupType = setting.GroupType;
                sign.ColumnKey = setting.ColumnKey;
                sign.TypePid = 4;
                set.FilterTypePids.AddFilterTypePidsRow(sign);
                ConversionSet.FilterTypeGroupPidsRow structures = set.FilterTypeGroupPids.NewFilterTypeGroupPidsRow();
                structures.GroupType = setting.GroupType;
                structures.ColumnKey = setting.ColumnKey;
                // Group 50 holds Bridge and Tunnel.
                structures.TypeGroupPid = 50;
                set.FilterTypeGroupPids.AddFilterTypeGroupPidsRow(structures);
                types = new List<FeatureCatalog.FeatureTypesRow>();
                pids = new Dictionary<int, int>();
                // Sign from the type filter plus Bridge and Tunnel from the group, sorted by name;
                // Road is in neither and is left out.
                ConversionSetAdapter.AddDefaultFeatureTypes(setting, catalog, types, pids);
                Assert.Equal(new[] { "Bridge", "Sign", "Tunnel" }, types.Select(t => t.FeatureTypeName).ToArray());

                // A road's attribute types: the plain ones, or the spatial ones.
                Assert.Equal(new[] { "Width" }, ConversionSetAdapter.GetAttributeComboItems(1, -1, null, catalog, false, false).Select(a => a.AttributeFullName).ToArray());
                // For Road, the fifth argument false gives only the plain attribute Width, and
                // true gives only 102, the one with a spatialType.
                Assert.Equal(new[] { 102 }, ConversionSetAdapter.GetAttributeComboItems(1, -1, null, catalog, true, false).Select(a => a.Id).ToArray());
            }
            finally
            {
                File.Delete(registry);
                if (configured)
                {
                    QuadriModel.Unconfigure();
                }
            }
        }
    }
}
