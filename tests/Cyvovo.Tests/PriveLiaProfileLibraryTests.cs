/*
 * Two tests of the profile library's file round trip. The first adds two profiles under the same
 * name, writes the library to a temporary file and reads it into a new library. The assertions
 * then require one listed name carrying the type of the profile added last, null for an unknown
 * name, and the file at the head of the most-recently-used list. The second drives the library
 * save dialog with an inner tunnel profile and reads the file back to find that profile's shape
 * under the name it was created with.
 */
using System;
using System.IO;
using structure;
using structure.ProfileTypeDefs;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The profile library the designer's library dialog keeps its profiles in: profiles by name,
    /// written to its file and read back, the file listed first among those used last.
    /// </summary>
    public class PriveLiaProfileLibraryTests
    {
        [Fact]
        public void AProfileIsKeptByNameWrittenToTheLibraryFileAndReadBack()
        {
            // A new GUID in the name keeps each run's file apart; the finally block deletes it
            // whatever the asserts do.
            string file = Path.Combine(Path.GetTempPath(), "profiles-" + Guid.NewGuid().ToString("N") + ".xml");
            var library = new ProfileLibrary();
            ILibraryProfileWrapper profile = CStructureElementFactoryWrapper.GetInstance().CreateLibraryProfile("T9 wide");
            profile.ProfileType = ProfileTypes_e.TYPE_PROFILE_T9;
            library.AddProfile(profile);
            // The same name as the first profile is used on purpose: the asserts below expect one
            // listed entry whose type is the later T10, not T9.
            ILibraryProfileWrapper other = CStructureElementFactoryWrapper.GetInstance().CreateLibraryProfile("T9 wide");
            other.ProfileType = ProfileTypes_e.TYPE_PROFILE_T10;
            library.AddProfile(other);
            try
            {
                Assert.True(library.WriteToFile(file));
                // Set after the write, so the file is the entry expected at index 0 of the list
                // read back below.
                ProfileLibrary.SetMostRecentlyUsedFileName(file);

                var read = new ProfileLibrary(file);
                Assert.Equal(new[] { "T9 wide" }, read.GetProfilesInLibrary().ToArray());
                Assert.Equal(ProfileTypes_e.TYPE_PROFILE_T10, read.GetProfile("T9 wide").ProfileType);
                // A name the library does not hold gives null rather than an exception.
                Assert.Null(read.GetProfile("T4"));
                Assert.Equal(file, ProfileLibrary.GetMostRecentlyUsedFileNames()[0]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AnInnerProfileIsSavedInALibraryWithItsShapeUnderTheNameTyped()
        {
            string file = Path.Combine(Path.GetTempPath(), "profiles-" + Guid.NewGuid().ToString("N") + ".xml");
            // An empty library is written first so the dialog is set up on a file that already
            // exists.
            Assert.True(new ProfileLibrary().WriteToFile(file));
            IBaseInnerTunnelProfileWrapper inner = CStructureElementFactoryWrapper.GetInstance().CreateInnerTunnelProfile("E6 A", 1000, 1250);
            inner.ProfileType = ProfileTypes_e.TYPE_PROFILE_PARAMETRIC;
            inner.RoadWidth = 9.5;
            inner.WallHeight = 4.2;
            inner.FlatRoof = true;
            try
            {
                // The save button is found by name anywhere in the dialog's nested controls (the
                // true argument searches children) and clicked as a user would.
                using (var dialog = new PriveLia.Forms.LibrarySave())
                {
                    dialog.Setup(file, inner);
                    dialog.Show();
                    ((System.Windows.Forms.Button)dialog.Controls.Find("buttonSave", true)[0]).PerformClick();
                }

                // A fresh library read from the file, so the values checked come from disk and not
                // from the profile objects in memory.
                ILibraryProfileWrapper saved = new ProfileLibrary(file).GetProfile("E6 A");
                Assert.Equal((ProfileTypes_e.TYPE_PROFILE_PARAMETRIC, 9.5, 4.2, true), (saved.ProfileType, saved.RoadWidth, saved.WallHeight, saved.FlatRoof));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
