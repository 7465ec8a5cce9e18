/*
 * Writes a GeoPackage by hand with SQLite and runs it through the shipped Import tool. The open
 * file step is given the active model and the GeoPackage adapter, and reading is then started.
 * While EvaluateReadAndPreviewFiles runs, a WinForms timer polls every 100 ms for the visible
 * reader settings editor. It clicks each page button in order, records its text and presses Read
 * files. Any exception inside the timer is kept and the editor closed, and the assertions check
 * the recorded pages and the model's feature count afterwards.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Beldalio.Core.IO.Geopackage;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Tools;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The reader settings of an import's first read: the Import button's open file step, given a GeoPackage file,
    /// shows them with every page and reads the file on Read files.
    /// </summary>
    public class ReaderSettingsTests
    {
        /// <summary>A GeoPackage of one point table holding two points, as another program writes one.</summary>
        private static void WriteGeopackage(string file)
        {
            InitLibrary.EnsureInit();
            // Pooling is off so that disposing the connection releases the file instead of leaving
            // it with a pooled connection.
            using (var connection = new SqliteConnection("Data Source=" + file + ";Pooling=False"))
            {
                connection.Open();
                // Creates the spatial reference, contents and geometry column tables. It registers
                // table wells as features with a point column geom in srs -1, then creates wells
                // itself.
                foreach (string sql in new[]
                {
                    "CREATE TABLE gpkg_spatial_ref_sys (srs_name TEXT, srs_id INTEGER PRIMARY KEY, organization TEXT, organization_coordsys_id INTEGER, definition TEXT, description TEXT)",
                    "INSERT INTO gpkg_spatial_ref_sys VALUES ('Undefined cartesian', -1, 'NONE', -1, 'undefined', NULL)",
                    "CREATE TABLE gpkg_contents (table_name TEXT PRIMARY KEY, data_type TEXT, identifier TEXT, description TEXT, last_change DATETIME, min_x DOUBLE, min_y DOUBLE, max_x DOUBLE, max_y DOUBLE, srs_id INTEGER)",
                    "INSERT INTO gpkg_contents VALUES ('wells', 'features', 'wells', '', '2026-01-01T00:00:00Z', 100, 200, 110, 230, -1)",
                    "CREATE TABLE gpkg_geometry_columns (table_name TEXT, column_name TEXT, geometry_type_name TEXT, srs_id INTEGER, z TINYINT, m TINYINT)",
                    "INSERT INTO gpkg_geometry_columns VALUES ('wells', 'geom', 'POINT', -1, 1, 0)",
                    "CREATE TABLE wells (fid INTEGER PRIMARY KEY AUTOINCREMENT, geom BLOB, name TEXT)",
                })
                {
                    new SqliteCommand(sql, connection).ExecuteNonQuery();
                }
                // Each array holds x, y and z. The z value also names the well, giving W10 and
                // W11.
                foreach (double[] point in new[] { new[] { 100.0, 200, 10 }, new[] { 110.0, 230, 11 } })
                {
                    // The GeoPackage header (no envelope, little endian, srs -1), then the point's WKB (Point Z).
                    var blob = new List<byte> { (byte)'G', (byte)'P', 0, 1, 0xff, 0xff, 0xff, 0xff, 1, 0xe9, 0x03, 0, 0 };
                    // The three coordinates follow as 8-byte doubles, in the machine's byte order
                    // as BitConverter gives them.
                    blob.AddRange(point.SelectMany(System.BitConverter.GetBytes));
                    var insert = new SqliteCommand("INSERT INTO wells (geom, name) VALUES (@geom, @name)", connection);
                    insert.Parameters.AddWithValue("@geom", blob.ToArray());
                    insert.Parameters.AddWithValue("@name", "W" + point[2]);
                    insert.ExecuteNonQuery();
                }
            }
        }

        [Fact]
        public void TheImportsOpenFileStepShowsTheGeopackageReaderSettingsWithEveryPageAndReadsTheFileOnReadFiles()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Wells", "<FeatureType id=\"1\" name=\"Point\" />", (model, folder) =>
            {
                // The model open in a binder, as in the window.
                var binder = new Binder(Path.Combine(folder, "Wells" + Binder.FileExtension));
                binder.Models.Add(model);
                binder.ActiveModel = model;
                ApplicationBase.DataManager.CurrentModelSet = binder;
                string file = Path.Combine(folder, "Wells.gpkg");
                WriteGeopackage(file);

                FinishChunkTests.Run(tasks, "TasksImportButton");
                var openFile = ImportExportProcessTests.ControlOf<OpenFileToolOptionsRibbonControl>(tasks, "OpenFilesButton");
                var options = (OpenFileToolOptions)((OpenFileTool)openFile.Tool).Options;
                options.DestinationModel = model;
                // The adapter is picked by its supported format name from the shipped adapters.
                options.Adapter = (ImExNovapointFormatAdapterBase)ImportExportProcessTests.ShippedAdapters().FindAdapterWithSupportedFormatName("Geopackage");

                // The settings, once shown: each page button clicked and its page seen, then Read files.
                var pages = new List<string>();
                System.Exception failure = null;
                var timer = new Timer { Interval = 100 };
                // Ticks return until a visible editor exists. The timer is then stopped first, so
                // the clicks run only once.
                timer.Tick += (sender, e) =>
                {
                    ReaderSettingsEditor editor = Application.OpenForms.OfType<ReaderSettingsEditor>().FirstOrDefault(f => f.Visible);
                    if (editor == null)
                        return;
                    timer.Stop();
                    try
                    {
                        // OnMouseClick is protected on Control, so it is called by reflection to
                        // click each page button. The page at the same index must then be visible.
                        var onMouseClick = typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                        for (int i = 0; i < editor.TaskSettingButtons.Count; i++)
                        {
                            onMouseClick.Invoke(editor.TaskSettingButtons[i], new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                            Control page = editor.TaskSettingPages[i];
                            Assert.True(page.Visible);
                            pages.Add(editor.TaskSettingButtons[i].ButtonText.Text);
                        }
                        ImportExportProcessTests.Controls(editor).OfType<Button>().Single(b => b.Text == "Read files").PerformClick();
                    }
                    catch (System.Exception ex)
                    {
                        // The exception is kept for the assertion after the read, and the editor
                        // is closed.
                        failure = ex;
                        editor.Close();
                    }
                };
                timer.Start();
                try
                {
                    openFile.EvaluateReadAndPreviewFiles(new Collection<string> { file }, options.Adapter);
                }
                finally
                {
                    // Stopped in finally so the timer does not keep ticking if the editor never
                    // appeared.
                    timer.Stop();
                }

                Assert.Null(failure);
                // The page buttons' texts in their order in the editor.
                Assert.Equal(new[] { "Life cycle", "Elevation", "Format settings", "Re-import", "Feature settings" }, pages);
                // The two points written above are expected to become two features.
                Assert.Equal(2, ((QuadriModel)options.Model).Project.GetFeatureCount());
            });
        }
    }
}
