using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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
    /// a profile's values pass, the perimeters that follow the kind of profile under them, and its walls' rotation.
    /// </summary>
    public class PriveLiaInnerProfileDialogTests
    {
        /// <summary>
        /// Gives the tunnel a 500 m reference line and opens the inner profile dialog making a new profile on it.
        /// </summary>
        private static InnerTunnelProfileForm NewProfileDialog(Structure tunnel, out IBaseInnerTunnelProfileWrapper edited)
        {
            RefLine line = new RefLine(1);
            line.SetFromChainage(0.0);
            line.SetToChainage(500.0);
            line.AddDummyRoadProfile();
            tunnel.AddRefLine(line, 1);
            var dialog = new InnerTunnelProfileForm();
            var refLineElement = new CManagedStructuredElement(line, "E6", "CBaseRefLine", 0.0, 500.0, 1, 0.0, 0, "", "", 0);
            Assert.True(dialog.CreateNewElement(refLineElement, tunnel, ""));
            edited = (IBaseInnerTunnelProfileWrapper)typeof(InnerTunnelProfileForm).GetProperty("MyCopyInnerTunnelProfile", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
            return dialog;
        }

        [Fact]
        public void TheInnerProfileDialogPutsAProfileTurningAboutTheLinesRoadPointOnTheLine()
        {
            Structure tunnel = new Structure();
            using (InnerTunnelProfileForm dialog = NewProfileDialog(tunnel, out IBaseInnerTunnelProfileWrapper edited))
            {
                // The sides meet the road at its outer points, as chosen in the dialog.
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

        /// <summary>
        /// The wall rotation: a parametric profile given curved walls in its parameter grid keeps its type and offers
        /// the left/right independent rotation, whose dialog (Rotation) turns each wall on its own.
        /// </summary>
        [Fact]
        public void ACurvedWallParametricProfileOffersTheIndependentWallRotation()
        {
            using (InnerTunnelProfileForm dialog = NewProfileDialog(new Structure(), out IBaseInnerTunnelProfileWrapper edited))
            using (Timer timer = new Timer { Interval = 50 })
            {
                dialog.Show();

                // The user picks the parametric type, then gives it curved walls in the parameter grid.
                dialog.Controls.Find("m_ctrlProfileType", true)[0].Controls.OfType<ComboBox>().Single().SelectedItem = ProfileTypes_e.TYPE_PROFILE_PARAMETRIC;
                PropertyGrid grid = dialog.Controls.Find("m_ctrlParametricProfile", true)[0].Controls.OfType<PropertyGrid>().Single();
                GridItem curved = grid.SelectedGridItem.Parent.GridItems.Cast<GridItem>().Single(item => item.Label == "CurvedWalls");
                curved.PropertyDescriptor.SetValue(grid.SelectedObject, true);
                typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new PropertyValueChangedEventArgs(curved, false) });
                Assert.Equal(ProfileTypes_e.TYPE_PROFILE_PARAMETRIC, edited.ProfileType);

                ComboBox rotation = (ComboBox)dialog.Controls.Find("comboBoxTunnelRotation", true)[0];
                Assert.Equal(3, rotation.Items.Count);
                rotation.SelectedIndex = 2;

                // Independent wall rotation... opens the Rotation dialog; the user confirms it.
                bool shown = false;
                timer.Tick += delegate
                {
                    Rotation walls = Application.OpenForms.OfType<Rotation>().FirstOrDefault(f => f.Visible);
                    if (walls == null)
                        return;
                    shown = true;
                    walls.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                };
                timer.Start();
                ((Button)dialog.Controls.Find("buttonIndependentWallRotation", true)[0]).PerformClick();
                timer.Stop();
                Assert.True(shown);
                Assert.Equal((2, 2), (edited.LeftWallRotationMode, edited.RightWallRotationMode));
                dialog.Hide();
            }
        }
    }
}
