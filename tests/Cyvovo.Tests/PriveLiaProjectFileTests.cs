/*
 * One test of the project file and the lookups built on it. Two sets of structure paths are
 * recorded and the project is saved, with the unsaved-changes flag checked before and after. The
 * project handler and the static Structure lookup must then both report the newer set's files.
 * Loading the saved file shows both sets, with the newer at index 0, and loading a missing file
 * gives null.
 */
using System;
using System.IO;
using PriveLiaClassLibrary.Source;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The tunnel designer's project file: the structure paths saved and read back, the most
    /// recently used project and its most recent structure's files found again.
    /// </summary>
    public class PriveLiaProjectFileTests
    {
        [Fact]
        public void AProjectIsSavedReadBackAndOfferedAsTheMostRecentlyUsed()
        {
            string folder = Path.Combine(Path.GetTempPath(), "tunnel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string projectFile = Path.Combine(folder, "E6.tunnelproject");

            structure.ProjectFile project = structure.ProjectFile.CreateNew(projectFile);
            project.SetMostRecentlyUsedStructurePaths(new structure.StructurePaths(Path.Combine(folder, "old.xml"), "", "", "", false));
            // The newer set, with a road model and the terrain flag on; the assertions below
            // expect it at index 0, ahead of the earlier set.
            project.SetMostRecentlyUsedStructurePaths(new structure.StructurePaths(Path.Combine(folder, "tunnel.xml"), Path.Combine(folder, "road.prj"), "", "", true));
            // Recording paths marks the project as changed; Save clears the mark.
            Assert.True(project.HasUnsavedChanges());
            Assert.True(project.Save());
            Assert.False(project.HasUnsavedChanges());

            var handler = new CPriveLiaProjectHandler(4, "Project");
            handler.SetRecentlyUsedProjectFile(projectFile);
            Assert.Equal(projectFile, handler.GetMostRecentlyUsedProjectFile());
            Assert.Equal(Path.Combine(folder, "road.prj"), handler.GetMostRecentlyUsedRoadModelFile());
            string mruProject, geometry, road, terrain, shiftLog;
            // Structure's static lookup reads the same most-recently-used project set through the
            // handler just above.
            Assert.True(structure.Structure.GetMostRecentlyUsedFileNames(out mruProject, out geometry, out road, out terrain, out shiftLog));
            Assert.Equal((projectFile, Path.Combine(folder, "tunnel.xml"), Path.Combine(folder, "road.prj")), (mruProject, geometry, road));

            structure.ProjectFile read = structure.ProjectFile.Load(projectFile);
            Assert.Equal(2, read.GetNumberOfStructurePaths());
            Assert.Equal(Path.Combine(folder, "tunnel.xml"), read.GetStructurePathsAtIndex(0).GetTunnelGeometryPath());
            Assert.True(read.GetStructurePathsAtIndex(0).GetUseTerrainModel());
            // A missing project file gives null rather than throwing.
            Assert.Null(structure.ProjectFile.Load(Path.Combine(folder, "missing.tunnelproject")));
            Directory.Delete(folder, true);
        }
    }
}
