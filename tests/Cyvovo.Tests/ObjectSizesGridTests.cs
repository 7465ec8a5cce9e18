/*
 * Creates a local model with one feature in a fresh temp folder and saves it, then opens the
 * object sizes window through its controller and checks that the all-objects radio button fills
 * the grid. QuadriModel is configured only if no earlier test has done so, and is then
 * unconfigured in the finally block. A WinForms timer polls for the visible window, records the
 * grid's row count before and after the radio button is checked, and closes the window. The
 * asserts read those counts once Show has returned.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Forms.ObjectSizeWindow;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The object sizes window, as the model's Show object sizes opens it: switching to all objects lists them in its grid.
    /// </summary>
    public class ObjectSizesGridTests
    {
        [Fact]
        public void AllObjectsShowsTheModelsFeaturesInTheGrid()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ObjectSizesGridTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // True only when this test does the configuring, so the finally block undoes only its
            // own setup and leaves a configuration made elsewhere in place.
            bool configured = !QuadriModel.IsConfigured;
            if (configured)
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "ObjectSizesGridTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry() });
            try
            {
                File.WriteAllText(Path.Combine(folder, "Roads.xml"), "<TypeRegistry id=\"8\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"ObjectSizesGridTests\"><FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>");
                using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = Path.Combine(folder, "Roads.xml") }, QuadriModelCategory.Local))
                {
                    model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                    model.Save(false);
                    // -1 means the tick handler never got to read the grid; either assert would
                    // then fail.
                    int before = -1, after = -1;
                    var timer = new System.Windows.Forms.Timer { Interval = 50 };
                    timer.Tick += (sender, e) =>
                    {
                        // Ticks that come before the window is shown return at once, so the
                        // handler keeps polling every 50 ms until the window appears.
                        ObjectSizeWindow window = Application.OpenForms.OfType<ObjectSizeWindow>().FirstOrDefault(f => f.Visible);
                        if (window == null)
                            return;
                        // Stopped first, so a later tick cannot run the checks again while this
                        // one is working on the window.
                        timer.Stop();
                        var controls = ImportExportProcessTests.Controls(window).ToList();
                        DataGridView grid = controls.OfType<DataGridView>().Single();
                        before = grid.Rows.Count;
                        // The count read on the next line is taken straight after the check, so
                        // the grid must be refilled within the setter's own call chain.
                        controls.OfType<RadioButton>().Single(r => r.Name == "m_AllObjectsRadioButton").Checked = true;
                        after = grid.Rows.Count;
                        window.Close();
                    };
                    timer.Start();
                    new ObjectSizeWindowController(model).Show(null);
                    timer.Dispose();

                    // Nothing was changed since the model was saved; all objects are its feature.
                    Assert.Equal(0, before);
                    Assert.Equal(1, after);
                }
            }
            finally
            {
                if (configured)
                    QuadriModel.Unconfigure();
                // Recursive delete, which also removes the model file and the registry XML.
                Directory.Delete(folder, true);
            }
        }
    }
}
