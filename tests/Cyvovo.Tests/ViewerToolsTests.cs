/*
 * Runs four independent checks on the program's tools and dialogs. Field code sets are written as
 * small text files and read into task trees, then shown in the classes properties form and filled
 * from a saved template. Two test extensions go through the shared extension manager and its form.
 * The View tab's capture chunk is checked against the active window. The link connector's modal
 * links form is driven by a timer that ticks while the form is open. Any test that changes a
 * shared registry or the temporary folder undoes the change in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Novapoint.Tools.FillClasses;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The application's own tools and their dialogs (064): the field code set tool's classes
    /// properties form lists each code of a set with its quantity type, offers the quantity types a
    /// code can take and takes a template's types where they differ; the extension manager lists
    /// the program's extensions and switches one on by its check box; the window capture actions of
    /// the View tab wait for a graphical window; the link connector's Set Link edits its links.
    /// </summary>
    public class ViewerToolsTests
    {
        /// <summary>A field code set read from a field code file of the given lines into a new task tree.</summary>
        private static QuadriCompositeTaskDefinition ReadSet(QuadriTaskTree tree, string folder, params string[] lines)
        {
            // Each call gets a fresh file name, so the template's codes and the tree's codes can
            // share one folder without overwriting each other.
            string codeFile = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".txt");
            // The header names the four columns, and each given line is one code. For example,
            // "1000;Earthworks;MEASURE_VOLUME;m3" is code 1000 with a volume measure and the unit
            // m3.
            File.WriteAllLines(codeFile, new[] { "Code;Description;Measure;Unit" }.Concat(lines));
            // The set is created under the tree's root before it is filled, so the applier has a
            // definition to write the codes into.
            QuadriCompositeTaskDefinition set = tree.Root.CreateCompositeTaskDefinition(new FieldCodeSetTaskSerializer().Definition, "Road codes");
            var creator = new FieldCodeTests.SetCreator { TemplateTaskDefinition = set };
            // NumColumn = 4 matches the header's four columns; the applier writes the file's codes
            // into the set through the creator.
            new FieldCodeSetFromTextFileApplier().Apply(new FieldCodeTextFileInfo(new FileInfo(codeFile)) { NumColumn = 4 }, creator);
            return set;
        }

        /// <summary>
        /// Counts its activations so the test can tell that checking a row activated the extension
        /// exactly once; deactivation does nothing.
        /// </summary>
        private class Extension : ExtensionBase
        {
            public int Activations;

            public override void OnActivate() { Activations++; }

            public override void OnDeactivate() { }
        }

        [Fact]
        public void TheExtensionManagerListsTheExtensionsAndSwitchesOneOnByItsCheckBox()
        {
            // Only roads is activated, so the grid should show one checked row and one unchecked
            // row.
            var roads = new Extension { Name = "Roads" };
            var bridges = new Extension { Name = "Bridges" };
            ExtensionManager.Instance.Register(roads);
            ExtensionManager.Instance.Register(bridges);
            ExtensionManager.Instance.Activate(roads);
            try
            {
                using (var form = new ExtensionManagerForm())
                {
                    // The form is shown before its grid is read.
                    form.Show();
                    var grid = (Divelements.SandGrid.SandGrid)form.Controls.Find("sandGrid1", true).Single();
                    // The manager is a shared singleton that may hold other extensions, so rows
                    // are picked by name instead of counting every row.
                    var rows = grid.Rows.Cast<Divelements.SandGrid.GridRow>().Where(r => r.Cells[0].Text == "Roads" || r.Cells[0].Text == "Bridges").ToList();
                    Assert.Equal(2, rows.Count);
                    Assert.True(rows.Single(r => r.Cells[0].Text == "Roads").Checked);
                    var bridgesRow = rows.Single(r => r.Cells[0].Text == "Bridges");
                    Assert.False(bridgesRow.Checked);

                    // Setting the row's check is the only action taken; the asserts that follow
                    // expect the form to have activated the extension in response.
                    bridgesRow.Checked = true;
                    Assert.True(bridges.IsActive);
                    Assert.Equal(1, bridges.Activations);
                    Assert.Contains(bridges, ExtensionManager.Instance.Extensions);
                    form.Close();
                }
            }
            finally
            {
                // Undone in a finally block, so a failed assert still leaves the shared manager
                // without these two extensions.
                ExtensionManager.Instance.Deactivate(roads);
                ExtensionManager.Instance.Deactivate(bridges);
                ExtensionManager.Instance.Unregister(roads);
                ExtensionManager.Instance.Unregister(bridges);
            }
        }

        [Fact]
        public void TheWindowCaptureActionsOfTheViewTabWaitForAGraphicalWindow()
        {
            ApplicationBase application = ApplicationBase.Instance;
            // Reuses an application that is already running with a UI, since it may have been
            // started earlier; otherwise the ribbon test application is started.
            if (application?.UI == null)
            {
                application = new RibbonConfigurationTests.TestApplication();
                Assert.True(application.Start(new string[0]));
            }
            // The viewer configuration is loaded only when the capture action is not yet
            // registered.
            if (application.ActionManager.Find("Cyvovo.Novapoint.Tools.WindowCaptureAction") == null)
            {
                Assert.True(RibbonConfigurationTests.TestApplication.LoadViewerConfiguration(application));
            }
            // Each main window another test shows reads the configuration again: the chunk's buttons may stand more than once.
            var capture = application.UI.RibbonManager.FindRibbon("QuadriViewerRibbon").FindRibbonTab("ViewTab").RibbonChunks.First(c => c.ID == "ViewCaptureChunk");
            // Distinct collapses the buttons repeated by earlier loads. What remains must be
            // exactly the capture action followed by its settings action.
            Assert.Equal(new[] { "Cyvovo.Novapoint.Tools.WindowCaptureAction", "Cyvovo.Novapoint.Tools.WindowCaptureSettingsAction" }, capture.RibbonChunkItems.Select(b => b.Action.Id).Distinct());
            // The capture and its settings run only while a graphical window is active (here none is).
            bool graphical = application.UI.WindowManager.FindActiveWindow() is Cyvovo.Core.UI.GraphicalWindow;
            // The expected value follows the window that is actually active, not a fixed false, so
            // the check holds whichever window is active when it runs.
            Assert.All(capture.RibbonChunkItems, b => Assert.Equal(graphical, b.Action.IsAllowedToRun()));
        }

        [Fact]
        public void TheLinkConnectorsSetLinkButtonAddsAndRemovesLinksAndACancelKeepsThem()
        {
            // The options start with one link. The first edit replaces it, and the second edit's
            // removal is cancelled.
            var options = new LinkConnectorToolOptions { Links = new List<string> { "Drawings/Bridge.pdf" } };
            // The Options setter is not public, so reflection sets it in place of the tool's
            // activation.
            var control = new LinkConnectorRibbonToolOptionsControl();
            // The options its tool would show it with (the tool's activation sets them).
            typeof(Cyvovo.Core.UI.RibbonToolOptionsControl).GetProperty("Options").GetSetMethod(true).Invoke(control, new object[] { options });
            // Single fails unless the tool's chunk holds exactly one button, Set Link.
            var setLink = control.RibbonChunkItem.RibbonChunkItems.OfType<Cyvovo.Core.UI.UiRibbonButton>().Single();

            // The timer is started before the click, because the click shows the links form
            // modally and returns only once the form closes. The timer ticks inside that modal
            // loop, finds the form, stops and disposes itself, and runs the edit. The edit must
            // close the form with OK or Cancel.
            Action<Action<LinksForm>> whenShown = edit =>
            {
                var timer = new Timer { Interval = 50 };
                timer.Tick += (sender, e) =>
                {
                    LinksForm form = Application.OpenForms.OfType<LinksForm>().FirstOrDefault();
                    if (form == null)
                        return;
                    timer.Stop();
                    timer.Dispose();
                    edit(form);
                };
                timer.Start();
                setLink.PerformClick();
            };
            // Finds a button by its control name, searching nested controls; Single fails if the
            // name is missing or repeated.
            Func<LinksForm, string, Button> button = (form, name) => (Button)form.Controls.Find(name, true).Single();

            // The list starts with the old link. Adding the new text gives two entries, removing
            // index 0 drops the old link, and OK stores only the new one.
            whenShown(form =>
            {
                form.Controls.Find("m_LinkText", true).Single().Text = "https://example.org/road.pdf";
                button(form, "m_AddButton").PerformClick();
                ((ListBox)form.Controls.Find("m_LinksList", true).Single()).SelectedIndex = 0;
                button(form, "m_RemoveButton").PerformClick();
                button(form, "m_OkButton").PerformClick();
            });
            Assert.Equal(new[] { "https://example.org/road.pdf" }, options.Links);

            // Removing index 0 empties the list, but Cancel leaves the options holding the new
            // link.
            whenShown(form =>
            {
                ((ListBox)form.Controls.Find("m_LinksList", true).Single()).SelectedIndex = 0;
                button(form, "m_RemoveButton").PerformClick();
                button(form, "m_CancelButton").PerformClick();
            });
            Assert.Equal(new[] { "https://example.org/road.pdf" }, options.Links);
        }

        [Fact]
        public void TheClassesPropertiesFormListsTheCodesQuantityTypesAndTakesATemplatesOtherTypes()
        {
            // A unique folder holds the code files and the template and is deleted at the end.
            string folder = Path.Combine(Path.GetTempPath(), "ViewerToolsTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string templateFile = Path.Combine(folder, "Template" + QuadriTaskTree.FileExtensionXml);
            try
            {
                using (QuadriTaskTree template = QuadriTaskTree.CreateNew(templateFile))
                {
                    // The template gives codes 2000 and 3000 the measures 3d-Area and Count, with
                    // the unit pcs for 3000.
                    ReadSet(template, folder, "1000;Earthworks;MEASURE_VOLUME;m3", "2000;Pavement;MEASURE_AREA_3D;m2", "3000;Signs;MEASURE_COUNT;pcs");
                    template.Save();
                }

                using (QuadriTaskTree tree = QuadriTaskTree.CreateNew(Path.Combine(folder, "Tasks" + QuadriTaskTree.FileExtensionXml)))
                {
                    // These codes differ from the template's at 2000 (a 2D area) and 3000 (no
                    // measure and an empty unit).
                    QuadriCompositeTaskDefinition set = ReadSet(tree, folder, "1000;Earthworks;MEASURE_VOLUME;m3", "2000;Pavement;MEASURE_AREA_2D;m2", "3000;Signs;MEASURE_NULL;");
                    using (var form = new FillClassesPropertiesForm(new FieldCodeSetToolOptions { CurrentCompositeTaskDefinition = set }))
                    {
                        var grid = (DataGridView)form.Controls.Find("classesDataGridView", true).Single();
                        var types = (string[])((DataGridViewComboBoxColumn)grid.Columns["QuantityTypeColumn"]).DataSource;
                        // The quantity type column offers this fixed list of names, in this order.
                        Assert.Equal(new[] { "Null", "2d-Length", "3d-Length", "2d-Area", "3d-Area", "Volume", "Count", "Amount of monetary" }, types);

                        Func<ClassProperties[]> rows = () => ((BindingSource)grid.DataSource).Cast<ClassProperties>().ToArray();
                        Assert.Equal(new[] { "1000", "2000", "3000" }, rows().Select(r => r.Code));
                        // The measures appear by their display names, for example MEASURE_AREA_2D
                        // is shown as 2d-Area.
                        Assert.Equal(new[] { "Volume", "2d-Area", "Null" }, rows().Select(r => r.MeasureType));

                        // A length or area type chosen for a code fills in its unit.
                        form.Show();
                        // The form is shown and the cell made current so the value goes through
                        // the grid as a user edit would. Column 3 is the quantity type of code
                        // 1000.
                        grid.CurrentCell = grid[3, 0];
                        grid[3, 0].Value = "2d-Length";
                        Assert.NotEmpty(rows()[0].Unit);
                        Assert.Equal(new Units().Distance.GetUnitText(DistanceType.Default), rows()[0].Unit);
                        Assert.Equal("Modified", rows()[0].Status);

                        // The template changes 1000 back from 2d-Length to Volume, and its status
                        // returns to empty. Codes 2000 and 3000 take 3d-Area and Count and are
                        // marked Modified, and 3000 takes the template's unit pcs.
                        form.AutoFillFromTemplate(new FileInfo(templateFile));
                        Assert.Equal(new[] { "Volume", "3d-Area", "Count" }, rows().Select(r => r.MeasureType));
                        Assert.Equal(new[] { "", "Modified", "Modified" }, rows().Select(r => r.Status));
                        Assert.Equal("pcs", rows()[2].Unit);
                    }
                }
            }
            finally
            {
                // Deleting recursively removes the code files and both task tree files.
                Directory.Delete(folder, true);
            }
        }
    }
}
