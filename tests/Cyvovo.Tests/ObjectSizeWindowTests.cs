/*
 * Checks ObjectSizeUtilities.GetAllItems, which lists a model's items with the size each takes,
 * both as plain data and as the window shows it in a grid. Each test gets a fresh local model
 * through OnModel. The first test saves, deletes and compares the listed features; the second
 * binds the items to a sortable grid and compares the order of its rows.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Cyvovo.Beldalio.Forms.ObjectSizeWindow;
using Cyvovo.Core.UI.Collections;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Forms.ObjectSizeWindow;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The object size window's list of a model: its features and the features deleted since it was saved, each with
    /// the size it takes in the model's file; a feature deleted before it was ever saved is not listed.
    /// </summary>
    public class ObjectSizeWindowTests : ModelTestBase
    {
        private const string Registry =
            "<TypeRegistry id=\"8\" name=\"Drainage\" standard=\"Test\" owner=\"Qg4\" producer=\"ObjectSizeWindowTests\">" +
            "<FeatureType id=\"1\" name=\"Manhole\" />" +
            "</TypeRegistry>";

        /// <summary>Runs the test on a new local model of the registry, made in a folder of its own (deleted after).</summary>
        private static void OnModel(Action<QuadriModel> test)
        {
            // Each call gets its own folder, named by a new GUID, so runs share no files; the
            // finally removes it even when the test fails.
            string folder = Path.Combine(Path.GetTempPath(), "ObjectSizeWindowTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string registryFile = Path.Combine(folder, "Drainage.xml");
                File.WriteAllText(registryFile, Registry);
                // The using disposes the model before the finally deletes its folder.
                using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Drainage" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                    test(model);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AllItemsListTheSavedFeaturesDeletedSinceWithTheirSizes()
        {
            OnModel(model =>
            {
                QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
                int kept = features.CreateNewFeature(1).FeatureId;
                int deleted = features.CreateNewFeature(1).FeatureId;
                // Saving here puts kept and deleted in the file, while neverSaved, made
                // afterwards, exists only in memory.
                model.Save(false);
                int neverSaved = features.CreateNewFeature(1).FeatureId;
                model.Project.DeleteFeatureById(deleted);
                model.Project.DeleteFeatureById(neverSaved);

                // The list includes deleted, with Deleted status, because the file still holds it;
                // neverSaved was never written, so it is not listed.
                var (totalSize, items) = ObjectSizeUtilities.GetAllItems(model);
                var featureItems = items.Where(item => item.Object is QuadriFeatureItem).ToList();
                // The features appear in the order they were made: kept, then deleted.
                Assert.Equal(new[] { kept, deleted }, featureItems.Select(item => item.Id.Value).ToArray());
                Assert.Equal(QuadriItemServerState.Deleted.ToString(), featureItems[1].Status);
                Assert.True(featureItems.All(item => item.Size.Value > 0));
                // The total counts every item, not only features, so it can exceed the sum of the
                // two.
                Assert.True(totalSize >= featureItems[0].Size.Value + featureItems[1].Size.Value);
            });
        }

        [Fact]
        public void TheRowsOfATaskAndAFeatureAreShownInOneGridSortedBySize()
        {
            OnModel(model =>
            {
                using (var form = new Form())
                {
                    model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                    // A task definition with no properties adds a row that is not a feature.
                    model.TaskRoot.CreateTaskDefinition(new TaskTypeDefinition("ObjectSizeTestPipe", "Pipe", "Pipe of the test", new TaskPropertyDefinition[0]), "Pipe 1");
                    var (_, items) = ObjectSizeUtilities.GetAllItems(model);

                    // Bound as the window binds its rows: each row by the properties of the row interface.
                    var grid = new DataGridView { AutoGenerateColumns = false, Dock = DockStyle.Fill };
                    grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Name" });
                    grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Size" });
                    form.Controls.Add(grid);
                    // SortableBindingList gives the grid the sorting that the Sort call below
                    // needs.
                    grid.DataSource = new SortableBindingList<IObjectSizeItem>(items);
                    // Showing the form creates the grid and builds its rows from the data source
                    // before they are read.
                    form.Show();
                    // Column 1 is bound to Size, so the rows run from the largest item to the
                    // smallest.
                    grid.Sort(grid.Columns[1], ListSortDirection.Descending);

                    string[] names = grid.Rows.Cast<DataGridViewRow>().Select(row => Convert.ToString(row.Cells[0].Value)).ToArray();
                    // The grid's order of names must equal the items ordered by size, largest
                    // first.
                    Assert.Equal(items.OrderByDescending(item => item.Size.Value).Select(item => item.Name), names);
                    Assert.Contains("Pipe 1", names);
                    // Only the one feature created is a feature row; the task's row holds another
                    // kind of object.
                    Assert.True(items.Count(item => item.Object is QuadriFeatureItem) == 1);
                }
            });
        }
    }
}
