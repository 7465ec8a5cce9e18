using System;
using System.IO;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// A tunnel project in a folder of its own, made the designer's most recently used one, so that the main window
    /// started as "Design x" starts it (no task) opens on it.
    /// </summary>
    public static class PriveLiaProject
    {
        /// <summary>
        /// Writes a tunnel geometry file of one reference line from chainage 1000 to 1250 on a road profile, with what
        /// <paramref name="fill"/> adds to it, and a project naming it (and the shift log file of that name, where one
        /// is given, written empty), made the most recently used; the designer then starts as a design of no task.
        /// Returns the folder, which the caller deletes.
        /// </summary>
        public static string MakeMostRecentlyUsed(Action<structure.Structure, structure.RefLine> fill = null, string shiftLog = "")
        {
            string folder = Path.Combine(Path.GetTempPath(), "tunnel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string geometry = Path.Combine(folder, "tunnel.xml"), projectFile = Path.Combine(folder, "E6.tunnelproject");
            using (var tunnel = new structure.Structure())
            {
                var line = new structure.RefLine(1);
                line.SetFromChainage(1000);
                line.SetToChainage(1250);
                line.AddDummyRoadProfile();
                fill?.Invoke(tunnel, line);
                tunnel.AddRefLine(line, 1);
                Assert.True(tunnel.WriteXML(geometry));
            }
            if (shiftLog != "")
                File.WriteAllText(shiftLog = Path.Combine(folder, shiftLog), "<ShiftLog />");
            structure.ProjectFile project = structure.ProjectFile.CreateNew(projectFile);
            project.SetMostRecentlyUsedStructurePaths(new structure.StructurePaths(geometry, "", "", shiftLog, false));
            Assert.True(project.Save());
            structure.ProjectFile.SetMostRecentlyUsedPath(projectFile);
            PriveLiaClassLibrary.Source.GlobalData.GetSingleton().IsDCM = false;
            return folder;
        }
    }
}
