using System.Collections.Generic;
using System.IO;
using PriveLiaClassLibrary.PointCloudImport;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Scanner data: the text format scripts that turn a point file into columns, saved and read
    /// back by the format manager the tunnel designer configures.
    /// </summary>
    public class PriveLiaScannerDataTests
    {
        [Fact]
        public void SavedScriptIsReadBackAndSplitsAPointFileIntoColumns()
        {
            string root = Path.Combine(Path.GetTempPath(), "PriveLiaScripts" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            try
            {
                FormatCommandManager writer = new FormatCommandManager();
                writer.ScriptsRoot = root;
                TunnelFormatManagerConfigurator.InitManager(writer);
                FormatScript script = new FormatScript("Scanner");
                script.Commands.Add(new RemoveLeadingLinesCommand(1));
                script.Commands.Add(new DelimitedSeparatorCommand(SeparatorType.Semicolon, ';'));
                writer.WriteScript(script);

                FormatCommandManager reader = new FormatCommandManager();
                reader.ScriptsRoot = root;
                TunnelFormatManagerConfigurator.InitManager(reader);
                FormatScript read = reader.FindScriptByName("Scanner");
                Assert.NotNull(read);
                Assert.Equal(2, read.Commands.Count);
                Assert.IsType<DelimitedSeparatorCommandControl>(reader.FindControlForCommand(read.Commands[1]));

                FileContent points = read.Execute(new FileContent(new List<string> { "x;y;z", "10.5;20;3.25", "11;21;3.5" }));
                Assert.Equal(2, points.Count);
                Assert.Equal(new List<string> { "10.5", "20", "3.25" }, points[0].Result);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
