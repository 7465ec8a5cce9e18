using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using PriveLia.Forms;
using PriveLiaClassLibrary;
using PriveLiaClassLibrary.PointCloudImport;
using structure;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The designer's command line "ImportScannerData task file": a tunnel file naming a scanner's
    /// verified point files and its result surface makes a scanner data task of the tunnel task, its
    /// files copied into the task's folder; "ScannerData task" then makes the scanner's surface.
    /// </summary>
    public class PriveLiaScannerDataImportTests
    {
        [Fact]
        public void ImportScannerDataMakesAScannerTaskFromATunnelFileAndScannerDataItsSurface()
        {
            const string key = @"Software\Brimeto\Novapoint\0.0\Tunnel";
            string model = Path.Combine(Path.GetTempPath(), "model-" + Guid.NewGuid().ToString("N"));
            string data = Path.Combine(Path.GetTempPath(), "scans-" + Guid.NewGuid().ToString("N"));
            string guid = Guid.NewGuid().ToString();
            Directory.CreateDirectory(Path.Combine(model, "{" + guid + "}"));
            Directory.CreateDirectory(data);
            new XElement("Task", new XAttribute("Name", "E6 Tunnel A"), new XAttribute("Category", (int)Structure.ApplicationModes.DESIGN_TUNNEL),
                new XAttribute("Version", "3.1"), new XAttribute("LockedBy", "")).Save(Path.Combine(model, "{" + guid + "}", "task.xml"));

            // A scanner's points along the line (x its chainage), read by its format script, and its surface.
            var lines = new List<string> { "x;y;z" };
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    lines.Add(string.Format(CultureInfo.InvariantCulture, "{0};{1};{2}", 1010 + i, j, 5 + 0.1 * i * j));
            File.WriteAllLines(Path.Combine(data, "points.txt"), lines);
            var scripts = new FormatCommandManager { ScriptsRoot = data };
            TunnelFormatManagerConfigurator.InitManager(scripts);
            var script = new FormatScript("Scanner");
            script.Commands.Add(new RemoveLeadingLinesCommand(1));
            script.Commands.Add(new DelimitedSeparatorCommand(SeparatorType.Semicolon, ';'));
            scripts.WriteScript(script);
            var reader = new FormatCommandManager { ScriptsRoot = data };
            TunnelFormatManagerConfigurator.InitManager(reader);
            string tunnelFile = Path.Combine(data, "tunnel.xml");
            using (var tunnel = new Structure())
            {
                var line = new RefLine(1);
                line.SetFromChainage(1000);
                line.SetToChainage(1250);
                var scanner = new ScannedData { ScannerName = "Scan 1", ResultFileName = Path.Combine(data, "scan1.d3d") };
                scanner.AddInputFile(new structure.FileScriptPair { FileName = Path.Combine(data, "points.txt"), ScriptName = "Scanner" });
                Assert.Equal(8, TriangulateScannerData.doTriangulate(scanner, reader));
                line.AddScannedData(scanner);
                tunnel.AddRefLine(line, 1);
                Assert.True(tunnel.WriteXML(tunnelFile));
            }
            using (RegistryKey settings = Registry.CurrentUser.CreateSubKey(key))
                settings.SetValue("CurrentModelPath", model);
            try
            {
                // The tunnel file into the tunnel task, then its scanner data into a task of its own.
                Assert.Equal(0, Run("Import " + guid + " \"" + tunnelFile + "\""));
                Assert.Equal(0, Run("ImportScannerData " + guid + " \"" + tunnelFile + "\""));

                string task = Directory.GetFiles(model, "task.xml", SearchOption.AllDirectories)
                    .Single(file => (int)XElement.Load(file).Attribute("Category") == (int)Structure.ApplicationModes.AUTOTYPESCANNERDATA);
                Assert.Equal("Scan 1", (string)XElement.Load(task).Attribute("Name"));
                string[] copied = Directory.GetFiles(Path.GetDirectoryName(task)).Select(Path.GetFileName).ToArray();
                Assert.Contains("points.txt", copied);
                Assert.Contains("Scanner.xml", copied);

                // ScannerData on the new task makes its surface from the copied points, keeping the task's values.
                File.Delete(Path.Combine(data, "scan1.d3d"));
                string scannerTask = Convert.ToBase64String(Guid.Parse(Path.GetFileName(Path.GetDirectoryName(task)).Trim('{', '}')).ToByteArray());
                Assert.Equal(0, Run("ScannerData " + scannerTask));
                var surface = new ScannedData();
                Assert.True(surface.LoadTIN(Path.Combine(data, "scan1.d3d")));
                Assert.Equal(8, surface.NumTriangles);
                var values = new List<KeyValuePair<string, string>>();
                Structure.GetTaskDefinitionProperties(scannerTask, values);
                Assert.Contains(values, value => value.Key == "InputPointFilesAndScripts");
            }
            finally
            {
                using (RegistryKey settings = Registry.CurrentUser.CreateSubKey(key))
                    settings.DeleteValue("CurrentModelPath", false);
                Directory.Delete(model, true);
                Directory.Delete(data, true);
            }
        }

        /// <summary>The designer run on the command line (as the model's task actions run it); its exit code.</summary>
        private static int Run(string arguments)
        {
            var start = new ProcessStartInfo("mono", "\"" + typeof(TunnelProfileGeometry).Assembly.Location + "\" " + arguments) { UseShellExecute = false };
            using (Process program = Process.Start(start))
            {
                Assert.True(program.WaitForExit(120000));
                return program.ExitCode;
            }
        }
    }
}
