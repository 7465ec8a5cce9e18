using System.Collections.Generic;
using System.IO;
using Cyvovo.Core.IO;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The delimited-text import: a text file read into lines, and the preview of its first and last lines;
    /// a format script that splits the lines into columns, removes one and swaps two.
    /// </summary>
    public class DelimitedTextImportTests
    {
        [Fact]
        public void ReadsFileIntoContentAndPreviewsTopAndBottomLines()
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllLines(path, new[] { "id;x;y", "1;10.5;20.5", "2;11.5;21.5", "3;12.5;22.5", "4;13.5;23.5" });
                FileReader reader = new FileReader();
                Assert.True(reader.Open(path));
                List<string> lines = reader.Read();
                reader.Close();

                FileContent content = new FileContent(lines);
                Assert.Equal(5, content.Count);
                Assert.Equal(1, content.FindMaxColumns());

                FileContent preview = content.CloneForPreview(2, 1);
                Assert.Equal(new[] { "id;x;y", "1;10.5;20.5", "4;13.5;23.5" }, preview.ConvertAll(l => l.Text));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ScriptSplitsLinesIntoColumnsThenRemovesAndSwapsColumns()
        {
            var script = new FormatScript("points");
            int changes = 0;
            script.Changed += (sender, e) => changes++;
            script.Commands.Add(new DelimitedSeparatorCommand(SeparatorType.Semicolon, ' '));
            script.Commands.Add(new RemoveColumnCommand(0));
            script.Commands.Add(new SwapColumnsCommand(0, 1));
            Assert.Equal(3, changes);
            Assert.Same(script, script.Commands[2].Script);
            Assert.Equal("Swap columns 1 and 2", script.Commands[2].ToString());

            // Doubled separators count as one; a line with too few columns is not swapped.
            var content = new FileContent(new List<string> { "1;10.5;20.5", "2;;11.5;21.5", "3;12.5" });
            FileContent result = script.Execute(content);

            Assert.Equal(new[] { "20.5", "10.5" }, result[0].Result);
            Assert.Equal(new[] { "21.5", "11.5" }, result[1].Result);
            Assert.Equal(new[] { "12.5" }, result[2].Result);
            // The script works on a copy: the content it was given keeps its lines whole.
            Assert.Equal(new[] { "1;10.5;20.5" }, content[0].Result);
        }
    }
}
