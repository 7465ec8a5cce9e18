using System.Collections.Generic;
using System.IO;
using Cyvovo.Core.IO;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The delimited-text import: a text file read into lines, and the preview of its first and last lines.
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
    }
}
