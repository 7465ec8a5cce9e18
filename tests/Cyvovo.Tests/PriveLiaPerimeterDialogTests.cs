/*
 * Builds a line with two inner profiles and a gap between them: a plain one from 20 to 200 and a
 * left/right one from 250 to 400. It then makes a perimeter through the perimeter dialog, checks
 * what the line stores, and checks which perimeter kind the line says each stretch calls for.
 */
using PriveLia.Forms;
using PriveLiaClassLibrary.Forms;
using PriveLiaClassLibrary.Interfaces;
using structure;
using structure.PerimeterTypeDefs;
using structure.ProfileTypeDefs;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Perimeters on a reference line, as the perimeter dialog makes them over the inner tunnel
    /// profiles, and the kind of perimeter those profiles call for.
    /// </summary>
    public class PriveLiaPerimeterDialogTests
    {
        [Fact]
        public void ThePerimeterDialogPutsADistancePerimeterOverTheInnerProfileOnTheLine()
        {
            Structure tunnel = new Structure();
            RefLine line = new RefLine(1);
            line.SetFromChainage(0.0);
            line.SetToChainage(500.0);
            line.AddDummyRoadProfile();
            line.AddInnerTunnelProfile(CStructureElementFactoryWrapper.GetInstance().CreateInnerTunnelProfile("A", 20.0, 200.0));
            // No inner profile covers the stretch from 200 to 250 between this profile and the
            // first.
            IBaseInnerTunnelProfileWrapper turning = CStructureElementFactoryWrapper.GetInstance().CreateInnerTunnelProfile("B", 250.0, 400.0);
            turning.ProfileType = ProfileTypes_e.TYPE_PROFILE_LEFTRIGHT;
            line.AddInnerTunnelProfile(turning);
            tunnel.AddRefLine(line, 1);

            using (PerimeterForm dialog = new PerimeterForm())
            {
                var refLineElement = new CManagedStructuredElement(line, "E6", "CBaseRefLine", 0.0, 500.0, 1, 0.0, 0, "", "", 0);
                Assert.True(dialog.CreateNewElement(refLineElement, tunnel, ""));
                // The new perimeter takes its range from the first inner profile, 20 to 200, not
                // from the line's 0 to 500.
                Assert.Equal((20.0, 200.0), (dialog.GeometricElement.FromChainage, dialog.GeometricElement.ToChainage));
                dialog.DialogState = CGeometricElementBaseForm.DialogState_e.changed;
                Assert.True(dialog.ApplyElementChanges());
            }

            IBasePerimeterWrapper perimeter = tunnel.GetRefLinePtr(1).GetPerimeter(100.0);
            // With no edits made in the dialog, it applies a distance perimeter with distance 0.4.
            Assert.Equal((PerimeterTypes_e.perimeterDistance, 0.4), (perimeter.PerimeterType, perimeter.Distance));
            Assert.Equal((20.0, 200.0), (perimeter.FromChainage, perimeter.ToChainage));

            // Only the turning profile's stretch calls for a left/right perimeter; one across the gap
            // between the profiles cannot be made.
            Assert.Equal(2, tunnel.GetRefLinePtr(1).InnerProfilePerimeterStatus(20.0, 200.0));
            // A range that reaches into the turning profile gives 1, where one lying wholly over
            // the plain profile gave 2.
            Assert.Equal(1, tunnel.GetRefLinePtr(1).InnerProfilePerimeterStatus(150.0, 300.0));
            IBasePerimeterWrapper across = CStructureElementFactoryWrapper.GetInstance().CreatePerimeter("C", 210.0, 400.0);
            across.PerimeterType = PerimeterTypes_e.perimeterParam;
            across.ProfileType = ProfileTypes_e.ProfileTypePerimeterParamLeftRight;
            string message = "";
            // Starting at 210, the left/right perimeter begins in the gap and validation returns
            // 2. Moved to 250, it lies wholly over the turning profile and validation returns 1.
            Assert.Equal(2, tunnel.GetRefLinePtr(1).ValidatePerimeterProperties(across, ref message));
            across.FromChainage = 250.0;
            Assert.Equal(1, tunnel.GetRefLinePtr(1).ValidatePerimeterProperties(across, ref message));
        }
    }
}
