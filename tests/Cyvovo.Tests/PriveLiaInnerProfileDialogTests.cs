using System.Reflection;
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
    /// Inner tunnel profiles on a reference line, as the inner profile dialog makes them, the checks
    /// a profile's values pass, and the perimeters that follow the kind of profile under them.
    /// </summary>
    public class PriveLiaInnerProfileDialogTests
    {
        [Fact]
        public void TheInnerProfileDialogPutsAProfileTurningAboutTheLinesRoadPointOnTheLine()
        {
            Structure tunnel = new Structure();
            RefLine line = new RefLine(1);
            line.SetFromChainage(0.0);
            line.SetToChainage(500.0);
            line.AddDummyRoadProfile();
            tunnel.AddRefLine(line, 1);

            using (InnerTunnelProfileForm dialog = new InnerTunnelProfileForm())
            {
                var refLineElement = new CManagedStructuredElement(line, "E6", "CBaseRefLine", 0.0, 500.0, 1, 0.0, 0, "", "", 0);
                Assert.True(dialog.CreateNewElement(refLineElement, tunnel, ""));
                // The sides meet the road at its outer points, as chosen in the dialog.
                var edited = (IBaseInnerTunnelProfileWrapper)typeof(InnerTunnelProfileForm).GetProperty("MyCopyInnerTunnelProfile", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                edited.RoadConnectionLeftPoint = -1.0;
                edited.RoadConnectionRightPoint = 1.0;
                dialog.DialogState = CGeometricElementBaseForm.DialogState_e.ciDS_ChangeSinceApplyMade;
                Assert.True(dialog.ApplyElementChanges());
            }

            IBaseInnerTunnelProfileWrapper profile = tunnel.GetRefLinePtr(1).GetInnerTunnelProfilePtr(250.0);
            Assert.Equal((0.0, 500.0), (profile.FromChainage, profile.ToChainage));
            Assert.Equal((0.0, -1.0, 1.0), (profile.NeutralContractionPoint, profile.RoadConnectionLeftPoint, profile.RoadConnectionRightPoint));

            string message = "";
            IBaseInnerTunnelProfileWrapper freeForm = CStructureElementFactoryWrapper.GetInstance().CreateInnerTunnelProfile("F", 0.0, 100.0);
            freeForm.ProfileType = ProfileTypes_e.ciProfileTypeFreeForm;
            RefLine empty = new RefLine(2);
            Assert.Equal(0, empty.ValidateInnerProfileProperties(freeForm, ref message));
            ((BaseInnerTunnelProfile)freeForm).ProfileProperName = "Horseshoe";
            Assert.Equal(1, empty.ValidateInnerProfileProperties(freeForm, ref message));

            // A parametric perimeter over a profile whose sides turn each on its own becomes a
            // left/right perimeter.
            IBasePerimeterWrapper perimeter = CStructureElementFactoryWrapper.GetInstance().CreatePerimeter("P", 100.0, 200.0);
            perimeter.PerimeterType = PerimeterTypes_e.perimeterParam;
            perimeter.ProfileType = ProfileTypes_e.ProfileTypePerimeterParam;
            Assert.Equal(1, tunnel.GetRefLinePtr(1).AddPerimeter(perimeter, true));
            profile.ProfileType = ProfileTypes_e.ciProfileTypeCurvedWalls;
            Assert.Equal(1, tunnel.GetRefLinePtr(1).SyncPerimeterTypesWithInnerProfileTypes());
            Assert.Equal(ProfileTypes_e.ProfileTypePerimeterParamLeftRight, tunnel.GetRefLinePtr(1).GetPerimeter(150.0).ProfileType);
        }
    }
}
