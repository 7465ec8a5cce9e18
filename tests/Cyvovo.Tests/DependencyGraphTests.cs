using System.IO;
using Cyvovo.Novapoint;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The dependency graphs of the model actions: a graph file drawn as a picture by Graphviz dot, the program the
    /// GraphVizDot setting names.
    /// </summary>
    public class DependencyGraphTests
    {
        [Fact]
        public void GraphFileIsDrawnAsPictureByTheDotOfTheSetting()
        {
            string folder = Path.Combine(Path.GetTempPath(), "DependencyGraphTests_" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                string graphFile = Path.Combine(folder, "tasks.gv");
                string pictureFile = Path.Combine(folder, "tasks.svg");
                File.WriteAllText(graphFile, "digraph {\n   T1 [label=\"Road\", shape=box];\n   T2 [label=\"Surface\", shape=box];\n   T2 -> T1;\n}\n");

                Assert.True(GraphViz.GeneratePicture(graphFile, pictureFile));

                string picture = File.ReadAllText(pictureFile);
                Assert.Contains("<svg", picture);
                Assert.Contains("Road", picture);
                Assert.Contains("Surface", picture);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
