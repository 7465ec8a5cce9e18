/*
 * Makes one pavement on each side of the road through the pavement dialog, then checks what the
 * line stores. It also checks how the line validates a further pavement that overlaps the first.
 * The side is passed as the third argument of CreateNewElement: "lp" for the left side and "rp"
 * for the right.
 */
using PriveLia.Forms;
using PriveLiaClassLibrary.Forms;
using PriveLiaClassLibrary.Interfaces;
using structure;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Pavements on a reference line, as the pavement dialog makes them on either side of the road.
    /// </summary>
    public class PriveLiaPavementTests
    {
        [Fact]
        public void ThePavementDialogPutsAPavementOnEachSideOverTheInnerProfile()
        {
            Structure tunnel = new Structure();
            RefLine line = new RefLine(1);
            line.SetFromChainage(0.0);
            line.SetToChainage(500.0);
            line.AddDummyRoadProfile();
            // The inner profile spans 20 to 400, and the pavements are expected to take this range
            // rather than the line's 0 to 500.
            line.AddInnerTunnelProfile(CStructureElementFactoryWrapper.GetInstance().CreateInnerTunnelProfile("A", 20.0, 400.0));
            tunnel.AddRefLine(line, 1);

            foreach (string side in new[] { "lp", "rp" })
                using (PavementForm dialog = new PavementForm())
                {
                    var refLineElement = new CManagedStructuredElement(tunnel.GetRefLinePtr(1), "E6", "CBaseRefLine", 0.0, 500.0, 1, 0.0, 0, "", "", 0);
                    Assert.True(dialog.CreateNewElement(refLineElement, tunnel, side));
                    dialog.GeometricElement.Name = side;
                    dialog.DialogState = CGeometricElementBaseForm.DialogState_e.APPLY;
                    Assert.True(dialog.ApplyElementChanges());
                }

            // GetPavement's bool picks the side: true gives the left pavement, false the right.
            BasePavement left = tunnel.GetRefLinePtr(1).GetPavement(200.0, true), right = tunnel.GetRefLinePtr(1).GetPavement(200.0, false);
            // The road connection surface numbers mirror each other, -2.01 on the left and 2.01 on
            // the right.
            Assert.Equal(("lp", -2.01, 20.0, 400.0), (left.GetName(), left.GetRoadConnectionSurfaceNo(), left.GetFromChainage(), left.GetToChainage()));
            Assert.Equal(("rp", 2.01), (right.GetName(), right.GetRoadConnectionSurfaceNo()));
            Assert.Equal(new[] { 100.0, 100.0 }, left.GetShape().ToArray(typeof(double)));

            // Another pavement on the left over part of the first is refused; one beyond it is kept.
            BasePavement more = left.CloneElement();
            // A start of 300 falls inside the first pavement's 20 to 400, so validation refuses
            // it. Moved to 400, it only touches that pavement's end and is accepted.
            more.SetFromChainage(300.0);
            more.SetToChainage(450.0);
            string message = "";
            Assert.False(tunnel.GetRefLinePtr(1).ValidatePavementProperties(more, ref message));
            more.SetFromChainage(400.0);
            Assert.True(tunnel.GetRefLinePtr(1).ValidatePavementProperties(more, ref message));
        }
    }
}
