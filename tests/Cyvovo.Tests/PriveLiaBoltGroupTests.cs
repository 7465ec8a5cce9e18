/*
 * Builds a tunnel with one reference line from chainage 0 to 500 and an inner tunnel profile from
 * 20 to 400, then runs the bolt dialog twice to add two bolt groups and reads them back at
 * chainage 20. It checks the group numbers, the first bolt, the default rock end surface and
 * distance, the direction check and the group number query, then swaps the end surfaces so that
 * the direction check fails.
 */
using System.Collections;
using PriveLia.Forms;
using PriveLiaClassLibrary.Forms;
using PriveLiaClassLibrary.Interfaces;
using structure;
using Xunit;
using static structure.BoltDefinitionsTypes;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Bolt groups on a reference line, as the bolt dialog makes them: numbered by the first number
    /// the line has free, with a first bolt, their ends measured from the tunnel's surfaces.
    /// </summary>
    public class PriveLiaBoltGroupTests
    {
        [Fact]
        public unsafe void TheBoltDialogPutsNumberedGroupsWithAFirstBoltOnTheLine()
        {
            Structure tunnel = new Structure();
            RefLine line = new RefLine(1);
            line.SetFromChainage(0.0);
            line.SetToChainage(500.0);
            line.AddDummyRoadProfile();
            BaseInnerTunnelProfile profile = new BaseInnerTunnelProfile();
            profile.FromChainage = 20.0;
            profile.ToChainage = 400.0;
            line.AddInnerTunnelProfile(profile);
            tunnel.AddRefLine(line, 1);

            // Each pass opens a fresh dialog on the same tunnel, so the second group has to take
            // the number after the first: 1, then 2.
            for (int i = 0; i < 2; i++)
                using (BoltForm dialog = new BoltForm())
                {
                    var refLineElement = new CManagedStructuredElement(tunnel.GetRefLinePtr(1), "E6", "CBaseRefLine", 0.0, 500.0, 1, 0.0, 0, "", "", 0);
                    Assert.True(dialog.CreateNewElement(refLineElement, tunnel, ""));
                    // The dialog is marked as changed before applying, and ApplyElementChanges is
                    // expected to succeed from this state.
                    dialog.DialogState = CGeometricElementBaseForm.DialogState_e.DS_POSSIBLE_CHANGES;
                    Assert.True(dialog.ApplyElementChanges());
                }

            ArrayList groups = new ArrayList();
            tunnel.GetRefLinePtr(1).GetBoltGroups(20.0, groups);
            Assert.Equal(2, groups.Count);
            BaseBoltGroup first = (BaseBoltGroup)groups[0];
            Assert.Equal((1.0, 2.0), (first.GetGroupNo(), ((BaseBoltGroup)groups[1]).GetGroupNo()));
            Assert.Equal(1, first.GetBoltCount());
            Assert.Equal(1, first.GetBoltNo(0).GetBoltNo());
            // A new group is expected to have its rock end on the bolt perimeter at a distance of
            // 0.5, and with its ends as created, the direction check passes.
            Assert.Equal((BoltEndReferenceSurfaceType_e.IPT_BOLT_PERIMETER, 0.5), (first.GetBoltRockEndReferenceSurface(), first.GetRockEndDistanceFromReferenceSurface()));
            Assert.True(tunnel.GetRefLinePtr(1).CheckBoltDirection(first));

            int firstAvailable, highest;
            // Number 2 is already used, so the query returns false. It fills both results through
            // pointers to locals, which is why the method is declared unsafe: the first free
            // number is 3 and the highest used is 2.
            Assert.False(tunnel.GetRefLinePtr(1).IsAvailableBoltGroupNo(2, &firstAvailable, &highest));
            Assert.Equal((3, 2), (firstAvailable, highest));

            // A rock end on the inner profile, inside a free end on the perimeter, points the bolts inwards.
            first.SetBoltRockEndReferenceSurface(BoltEndReferenceSurfaceType_e.IPT_BOLT_INNERTUNLPROF);
            first.SetBoltFreeEndReferenceSurface(BoltEndReferenceSurfaceType_e.IPT_BOLT_PERIMETER);
            Assert.False(tunnel.GetRefLinePtr(1).CheckBoltDirection(first));
        }
    }
}
