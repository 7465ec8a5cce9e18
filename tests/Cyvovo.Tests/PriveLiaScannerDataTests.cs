/*
 * Tests scanner data from the point file to the surface file. Format scripts are written by one
 * FormatCommandManager and read by a second one on the same ScriptsRoot, so a script that is read
 * back must have been saved to disk. TriangulateScannerData.doTriangulate reads each of a
 * scanner's input files through the script it names and writes the surface to ResultFileName. Here
 * it returns 8, the triangle count, for a good file, and negative codes for the failures shown.
 * Other tests check which surface files DeleteMarkedFiles removes, and what CheckRefLineIntegrity
 * reports as the line's chainages move. The tests that use files work in a fresh temporary folder
 * that finally removes.
 */
using System.Collections.Generic;
using System.IO;
using PriveLiaClassLibrary;
using PriveLiaClassLibrary.PointCloudImport;
using structure;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Scanner data: the text format scripts that turn a point file into columns, saved and read
    /// back by the format manager the tunnel designer configures; a scanner's point files
    /// triangulated into its surface; the surface file of a scanner added in an edit deleted or kept as
    /// the edit ends; a scanner whose points no longer lie on its line found when the tunnel is loaded.
    /// </summary>
    public class PriveLiaScannerDataTests
    {
        [Fact]
        public void SavedScriptIsReadBackAndSplitsAPointFileIntoColumns()
        {
            // A GUID in the folder name keeps separate runs from sharing scripts.
            string root = Path.Combine(Path.GetTempPath(), "PriveLiaScripts" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            try
            {
                FormatCommandManager writer = new FormatCommandManager();
                writer.ScriptsRoot = root;
                // Each manager is configured as the tunnel designer configures it before it writes
                // or reads.
                TunnelFormatManagerConfigurator.InitManager(writer);
                FormatScript script = new FormatScript("Scanner");
                // The script drops one leading line, the header, and splits the rest on
                // semicolons.
                script.Commands.Add(new RemoveLeadingLinesCommand(1));
                script.Commands.Add(new DelimitedSeparatorCommand(SeparatorType.Semicolon, ';'));
                writer.WriteScript(script);

                // A fresh manager on the same root can only find the script in the saved file.
                FormatCommandManager reader = new FormatCommandManager();
                reader.ScriptsRoot = root;
                TunnelFormatManagerConfigurator.InitManager(reader);
                FormatScript read = reader.FindScriptByName("Scanner");
                Assert.NotNull(read);
                Assert.Equal(2, read.Commands.Count);
                // The second command, the separator, resolves to its editor control.
                Assert.IsType<DelimitedSeparatorCommandControl>(reader.FindControlForCommand(read.Commands[1]));

                // Three lines go in and the header is dropped, leaving 2 rows; the first row
                // splits into three strings, kept as text.
                FileContent points = read.Execute(new FileContent(new List<string> { "x;y;z", "10.5;20;3.25", "11;21;3.5" }));
                Assert.Equal(2, points.Count);
                Assert.Equal(new List<string> { "10.5", "20", "3.25" }, points[0].Result);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void PointFileIsTriangulatedIntoTheScannersSurfaceAndSaved()
        {
            string root = Path.Combine(Path.GetTempPath(), "PriveLiaScan" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            try
            {
                // A 3 by 3 grid: x 100–102, y 0–2, z = 5 + 0.1·i·j (i=2, j=2 gives 5.4); any
                // triangulation of 9 points with 8 on the boundary has 2·9−2−8 = 8 triangles.
                List<string> lines = new List<string> { "x;y;z" };
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                        lines.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0};{1};{2}", 100 + i, j, 5 + 0.1 * i * j));
                File.WriteAllLines(Path.Combine(root, "points.txt"), lines);
                // Two points, too few for a surface.
                File.WriteAllLines(Path.Combine(root, "two.txt"), new[] { "x;y;z", "1;2;3", "2;2;3" });
                FormatCommandManager manager = ScannerScripts(root);

                ScannedData scanner = new ScannedData();
                scanner.ResultFileName = Path.Combine(root, "scanner.d3d");
                scanner.AddInputFile(new structure.FileScriptPair { FileName = Path.Combine(root, "points.txt"), ScriptName = "Scanner" });
                Assert.Equal(8, TriangulateScannerData.doTriangulate(scanner, manager));
                Assert.True(scanner.TriangulationPerformed);

                ScannedData read = new ScannedData();
                // A fresh object loading the file proves the surface was written, not only held in
                // memory.
                Assert.True(read.LoadTIN(scanner.ResultFileName));
                Assert.Equal(8, read.NumTriangles);

                // Too few points for a surface: nothing is written.
                ScannedData few = new ScannedData();
                few.ResultFileName = Path.Combine(root, "few.d3d");
                few.AddInputFile(new structure.FileScriptPair { FileName = Path.Combine(root, "two.txt"), ScriptName = "Scanner" });
                // Too few points returns -10, and no result file appears.
                Assert.Equal(-10, TriangulateScannerData.doTriangulate(few, manager));
                Assert.False(File.Exists(few.ResultFileName));

                // No input files, or a result folder that is not there.
                ScannedData empty = new ScannedData();
                empty.ResultFileName = Path.Combine(root, "empty.d3d");
                // A scanner with no input files returns -4.
                Assert.Equal(-4, TriangulateScannerData.doTriangulate(empty, manager));
                scanner.ResultFileName = Path.Combine(root, "missing", "scanner.d3d");
                // The scanner keeps its valid input here, so the missing result folder alone gives
                // -3.
                Assert.Equal(-3, TriangulateScannerData.doTriangulate(scanner, manager));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// Repeats the first test's write-then-read, so the returned manager reads the script from
        /// disk.
        /// </summary>
        private static FormatCommandManager ScannerScripts(string root)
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
            return reader;
        }

        [Fact]
        public void ASurfaceFileOfAScannerAddedInADroppedEditIsDeletedAndKeptWhenSaved()
        {
            // GetTempFileName creates both files, so each exists before the test.
            string dropped = Path.GetTempFileName(), saved = Path.GetTempFileName();
            RefLine line = new RefLine(1);
            ScannedData scanner = new ScannedData();
            scanner.ResultFileName = dropped;
            line.AddScannedData(scanner);
            // The surface file of a scanner added to the line is removed by DELETE_THEM, as when
            // an edit is dropped.
            line.DeleteMarkedFiles(SCANDAT_GEOM_DEL.DELETE_THEM);
            Assert.False(File.Exists(dropped));

            scanner.ResultFileName = saved;
            // The same scanner object is added again, now naming the second file.
            line.AddScannedData(scanner);
            line.DeleteMarkedFiles(SCANDAT_GEOM_DEL.SAVE_THEM);
            // Because SAVE_THEM ran first, the later DELETE_THEM leaves the file in place.
            line.DeleteMarkedFiles(SCANDAT_GEOM_DEL.DELETE_THEM);
            Assert.True(File.Exists(saved));
            // Only the kept file needs removing; the other one is already gone.
            File.Delete(saved);
        }

        [Fact]
        public void ScannerWhosePointsReachPastItsLineIsReportedAtLoad()
        {
            RefLine line = new RefLine(1);
            line.SetFromChainage(90);
            line.SetToChainage(110);
            ScannedData scanner = new ScannedData();
            scanner.ScannerName = "Scan 1";
            // Three points with x 100–102 all lie inside the line's 90–110; SetScannedPoints
            // returns 0.
            Assert.Equal(0, scanner.SetScannedPoints(new List<CVector3d> { new CVector3d(100, 0, 5), new CVector3d(101, 1, 5), new CVector3d(102, 0, 6) }));
            line.AddScannedData(scanner);
            // With every point inside the line, the check returns the scanner's name and 1.
            Assert.Equal(System.Tuple.Create("Scan 1", 1), line.GetAllScannedData(true)[0].CheckRefLineIntegrity());

            // The line now ends at 101, so the point at 102 lies past it and the check gives 0.
            line.SetToChainage(101);
            Assert.Equal(0, line.GetAllScannedData(true)[0].CheckRefLineIntegrity().Item2);
            line.SetFromChainage(50);
            line.SetToChainage(60);
            // At 50–60 no point lies on the line, and the check gives -1.
            Assert.Equal(-1, line.GetAllScannedData(true)[0].CheckRefLineIntegrity().Item2);
        }
    }
}
