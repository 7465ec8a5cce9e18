/*
 * Runs the designer as a separate process with the command line "Versioning guid version" against
 * a task folder built on disk. It then checks that the task file's version was rewritten and that
 * the structure still loads with its reference line. A registry value under the current user
 * points the process at a temporary model folder. The finally block removes that value and the
 * folder whether or not the run passed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;
using Microsoft.Win32;
using PriveLia.Forms;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The designer's command line "Versioning task version": a task written by an older version is
    /// upgraded to the version given, its structure written again.
    /// </summary>
    public class PriveLiaVersioningTests
    {
        [Fact]
        public void VersioningUpgradesATaskOfAnOlderVersion()
        {
            // The key whose CurrentModelPath value the test sets before the run and deletes
            // afterwards.
            const string key = @"Software\Brimeto\Novapoint\0.0\Tunnel";
            string model = Path.Combine(Path.GetTempPath(), "model-" + Guid.NewGuid().ToString("N"));
            string guid = Guid.NewGuid().ToString();
            // The task folder is named by the braced guid, and the same guid is passed on the
            // command line and to LoadStructure.
            string folder = Path.Combine(model, "{" + guid + "}");
            Directory.CreateDirectory(folder);
            // The task is marked as version 2.5, older than the 3.5 requested on the command line.
            new XElement("Task", new XAttribute("Name", "E6 Tunnel A"), new XAttribute("Category", (int)structure.Structure.ApplicationModes.DESIGN_TUNNEL),
                new XAttribute("Version", "2.5"), new XAttribute("LockedBy", "")).Save(Path.Combine(folder, "task.xml"));
            // Writes one reference line running from chainage 1000 to 1500, so that its end of
            // 1500 can be checked after the upgrade.
            using (var tunnel = new structure.Structure())
            {
                var line = new structure.RefLine(1);
                line.SetFromChainage(1000);
                line.SetToChainage(1500);
                tunnel.AddRefLine(line, 1);
                Assert.True(tunnel.WriteXML(Path.Combine(folder, "structure.xml")));
            }
            using (RegistryKey settings = Registry.CurrentUser.CreateSubKey(key))
                settings.SetValue("CurrentModelPath", model);
            try
            {
                // The assembly path is quoted so a path with spaces stays one argument, and
                // UseShellExecute is false so the program is started directly.
                var start = new ProcessStartInfo("mono", "\"" + typeof(TunnelProfileGeometry).Assembly.Location + "\" Versioning " + guid + " 3.5") { UseShellExecute = false };
                using (Process program = Process.Start(start))
                {
                    // Waits at most 120000 ms (two minutes); a timeout fails the test instead of
                    // hanging it.
                    Assert.True(program.WaitForExit(120000));
                    Assert.Equal(0, program.ExitCode);
                }

                Assert.Equal("3.05", (string)XElement.Load(Path.Combine(folder, "task.xml")).Attribute("Version"));
                var upgraded = new structure.Structure();
                string message = "";
                int status;
                Assert.True(upgraded.LoadStructure(guid, new System.Collections.ArrayList(), ref message, out status, null, 0));
                Assert.Equal(1, status);
                Assert.Equal(1500.0, upgraded.GetRefLinePtr(1).GetToChainage());
            }
            finally
            {
                // DeleteValue with false does not throw if the value is already gone, so cleanup
                // works even when setup stopped early.
                using (RegistryKey settings = Registry.CurrentUser.CreateSubKey(key))
                    settings.DeleteValue("CurrentModelPath", false);
                Directory.Delete(model, true);
            }
        }
    }
}
