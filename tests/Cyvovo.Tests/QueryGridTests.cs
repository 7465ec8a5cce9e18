using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The query grids: the task grid lists the live tasks of a model on its task page, and the
    /// text typed in its search box hides the tasks it does not find.
    /// </summary>
    public class QueryGridTests : IDisposable
    {
        private static readonly TaskTypeDefinition Trench = new TaskTypeDefinition("QueryGridTestTrench", "Trench", "Trench of the test", new TaskPropertyDefinition[0]);

        private const string Registry =
            "<TypeRegistry id=\"8\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"QueryGridTests\">" +
            "<FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>";

        private readonly bool m_Configured;
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "QueryGridTests_" + Guid.NewGuid().ToString("N"));

        public QueryGridTests()
        {
            if (!QuadriModel.IsConfigured)
            {
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "QueryGridTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry() });
                m_Configured = true;
            }
            Directory.CreateDirectory(m_Folder);
        }

        public void Dispose()
        {
            if (m_Configured)
            {
                QuadriModel.Unconfigure();
            }
            Directory.Delete(m_Folder, true);
        }

        [Fact]
        public void TheTaskGridListsTheLiveTasksOfAModelAndItsSearchTextHidesTheOthers()
        {
            string registryFile = Path.Combine(m_Folder, "Roads.xml");
            File.WriteAllText(registryFile, Registry);
            using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
            using (var taskGrid = new TaskGrid())
            {
                ITaskFolder design = model.TaskRoot.CreateTaskFolder("Design");
                design.CreateTaskDefinition(Trench, "Trench 2");
                design.CreateTaskDefinition(Trench, "Trench 10");
                design.CreateTaskDefinition(Trench, "Old trench").Delete();

                taskGrid.Initialize(model);
                Assert.Equal(new[] { "Trench 10", "Trench 2" }, taskGrid.VisibleTaskDefinitions.Select(t => t.Name).OrderBy(n => n));

                var search = (TextBox)taskGrid.Controls.Find("textBoxSearch", true).Single();
                search.Text = "trench 1";
                Assert.Equal(new[] { "Trench 10" }, taskGrid.VisibleTaskDefinitions.Select(t => t.Name));
                search.Text = "";
                Assert.Equal(2, taskGrid.VisibleTaskDefinitions.Count());
            }
        }
    }
}
