/*
 * Tests free space zones on a reference line in two ways. The first opens the free space dialog on
 * a line whose inner tunnel profile runs from 20 to 400. It expects the new zone to take that
 * range and to be found on the line after applying. The second adds zones directly, finds them by
 * chainage and tests overlap on a cloned line. It then writes an edited copy back through
 * UpdateFreeSpace and removes all zones by type name. Zone builds each test zone from a name, a
 * range and a height.
 */
using System.Collections;
using PriveLia.Forms;
using PriveLiaClassLibrary.Interfaces;
using structure;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Free space zones on a reference line, as the free space dialog edits them: found by chainage,
    /// checked against the other zones of the line, an edited copy written back to the line's zone.
    /// </summary>
    public class PriveLiaFreeSpaceTests
    {
        [Fact]
        public void TheFreeSpaceDialogMakesANewZoneOverTheInnerTunnelProfileAndPutsItOnTheLine()
        {
            Structure tunnel = new Structure();
            RefLine line = new RefLine(1);
            line.SetFromChainage(0.0);
            line.SetToChainage(500.0);
            line.AddDummyRoadProfile();
            BaseInnerTunnelProfile profile = new BaseInnerTunnelProfile();
            profile.FromChainage = 20.0;
            profile.ToChainage = 400.0;
            // The profile lookup finds the profile at 200 but nothing at 450, which lies past its
            // end at 400.
            Assert.Equal(1, line.AddInnerTunnelProfile(profile));
            Assert.Equal(20.0, line.GetInnerTunnelProfilePtr(200.0).FromChainage);
            Assert.Null(line.GetInnerTunnelProfilePtr(450.0));
            tunnel.AddRefLine(line, 1);

            using (FreeSpaceForm dialog = new FreeSpaceForm())
            {
                var refLineElement = new CManagedStructuredElement(line, "E6", "CBaseRefLine", 0.0, 500.0, 1, 0.0, 0, "", "", 0);
                Assert.True(dialog.CreateNewElement(refLineElement, tunnel, ""));
                // A new zone starts with the inner profile's range, 20 to 400, not the line's 0 to
                // 500.
                Assert.Equal((20.0, 400.0), (dialog.GeometricElement.FromChainage, dialog.GeometricElement.ToChainage));

                // The dialog state is set to ChangesNotApplied before applying, and
                // ApplyElementChanges is expected to succeed from it.
                dialog.DialogState = PriveLiaClassLibrary.Forms.CGeometricElementBaseForm.DialogState_e.ChangesNotApplied;
                Assert.True(dialog.ApplyElementChanges());
            }
            ArrayList zones = new ArrayList();
            tunnel.GetRefLinePtr(1).GetFreeSpaces(200.0, zones);
            BaseFreeSpace zone = (BaseFreeSpace)Assert.Single(zones.ToArray());
            Assert.Equal((20.0, 400.0), (zone.GetFromChainage(), zone.GetToChainage()));
        }

        [Fact]
        public void ZonesAreFoundByChainageMayMeetButNotOverlapAndTakeTheirEditedCopy()
        {
            RefLine line = new RefLine(1);
            line.SetFromChainage(0.0);
            line.SetToChainage(500.0);
            BaseFreeSpace first = Zone("A", 0.0, 100.0, 4.6);
            Assert.True(line.AddFreeSpace(first));
            // Zone B starts at 100, where A ends, and the add succeeds, so zones that only touch
            // are accepted.
            Assert.True(line.AddFreeSpace(Zone("B", 100.0, 250.0, 5.0)));

            ArrayList found = new ArrayList();
            line.GetFreeSpaces(150.0, found);
            // Only B covers 150, because A ends at 100.
            Assert.Equal("B", ((BaseFreeSpace)Assert.Single(found.ToArray())).GetName());

            // The dialog edits a copy of the line and checks the edited range against the other zones.
            RefLine copy = line.CloneElement();
            found.Clear();
            copy.GetFreeSpaces(50.0, found);
            // The zone found at 50 belongs to the copy, so editing it leaves A on the original
            // line unchanged, as the check on A's end below shows.
            BaseFreeSpace edited = (BaseFreeSpace)found[0];
            // Over 0 to 100 the copy's own zone is not counted against itself and B only touches
            // it at 100, so there is no overlap. Extending the range to 120 runs 20 into B.
            Assert.False(copy.IsFreeSpaceOverlappingInRange(edited, 0.0, 100.0));
            Assert.True(copy.IsFreeSpaceOverlappingInRange(edited, 0.0, 120.0));

            edited.SetToChainage(90.0);
            edited.SetHeight(4.8);
            Assert.Equal(100.0, first.GetToChainage());
            string error = "";
            // The update copies the edited values onto A, which now ends at 90 with height 4.8.
            Assert.True(line.UpdateFreeSpace(first, edited, ref error));
            Assert.Equal(90.0, first.GetToChainage());
            Assert.Equal(4.8, first.GetHeight());
            // Zone C was never added to the line, so the update fails and error is filled with a
            // message.
            Assert.False(line.UpdateFreeSpace(Zone("C", 300.0, 400.0, 4.6), edited, ref error));
            Assert.NotEqual("", error);

            // Zones are removed by their type name given as text; afterwards a query at 50 finds
            // nothing.
            line.RemoveAllElementsOfType("CBaseFreeSpace", false);
            found.Clear();
            line.GetFreeSpaces(50.0, found);
            Assert.Empty(found);
        }

        private static BaseFreeSpace Zone(string name, double from, double to, double height)
        {
            BaseFreeSpace zone = new BaseFreeSpace();
            zone.SetName(name);
            zone.SetFromChainage(from);
            zone.SetToChainage(to);
            zone.SetHeight(height);
            return zone;
        }
    }
}
