using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PriveLia.Forms;
using PriveLiaClassLibrary.Interfaces;
using structure;
using structure.ProfileTypeDefs;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The inner profile dialog's wall rotation: a parametric profile given curved walls in its
    /// parameter grid keeps its type and offers the left/right independent rotation, whose dialog
    /// (Rotation) turns each wall on its own.
    /// </summary>
    public class PriveLiaWallRotationTests
    {
        [Fact]
        public void ACurvedWallParametricProfileOffersTheIndependentWallRotation()
        {
            Structure tunnel = new Structure();
            RefLine line = new RefLine(1);
            line.SetFromChainage(0.0);
            line.SetToChainage(500.0);
            line.AddDummyRoadProfile();
            tunnel.AddRefLine(line, 1);

            using (InnerTunnelProfileForm dialog = new InnerTunnelProfileForm())
            using (Timer timer = new Timer { Interval = 50 })
            {
                var refLineElement = new CManagedStructuredElement(line, "E6", "CBaseRefLine", 0.0, 500.0, 1, 0.0, 0, "", "", 0);
                Assert.True(dialog.CreateNewElement(refLineElement, tunnel, ""));
                dialog.Show();
                var edited = (IBaseInnerTunnelProfileWrapper)typeof(InnerTunnelProfileForm).GetProperty("MyCopyInnerTunnelProfile", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);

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
