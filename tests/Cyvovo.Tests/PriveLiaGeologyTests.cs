/*
 * Tests three pieces of geology editing: a registration's placement points and whether they are
 * enough for a line location, the object tree's tri-state ticks driven by a draw button name, and
 * the editor's lookup of a backup folder stored in the current user's registry. The registry test
 * writes its value first, then runs the editor. It removes the value in a finally block so later
 * runs start without it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PriveLia.RockSupport;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Geology registration as the geology and rock support form's property grid edits it: the
    /// points a registration is placed by, and whether they place it as its location type needs;
    /// the geology editor's object tree, whose ticks choose what the plan drawing shows.
    /// </summary>
    public class PriveLiaGeologyTests
    {
        [Fact]
        public void ARegistrationKeepsThePointsItIsPlacedByAndKnowsWhenTheyPlaceIt()
        {
            // The crack gets a line location. With one point the test expects the location to be
            // invalid, and with two it expects it valid.
            var crack = new GeologyRegistration(structure.GeologyEntity.eGeoEntityCrack);
            crack.GeoLocationType = structure.GeologyRegistration.eGeoLocationType.eGeoLine;
            crack.GeoPoints = new List<GeoPoint> { new GeoPoint(1200, 30) };
            Assert.False(crack.IsValidGeoLocation);

            crack.GeoPoints = new List<GeoPoint> { new GeoPoint(1200, 30), new GeoPoint(1204.5, 60) };
            Assert.True(crack.IsValidGeoLocation);
            // The points come back in the order assigned, each keeping its own chainage and angle:
            // 1200 with 30, then 1204.5 with 60.
            Assert.Equal(new[] { 1200.0, 1204.5 }, crack.GeoPoints.Select(p => p.ChainageNumber));
            Assert.Equal(new[] { 30.0, 60.0 }, crack.GeoPoints.Select(p => p.Angle));
            Assert.Equal(structure.GeologyEntity.eGeoEntityCrack, crack.Type);
        }

        [Fact]
        public void ADrawButtonTicksItsKindInTheObjectTreeAndItsGroupIsGreyTillAllAreTicked()
        {
            using (var selector = new ObjectTypeSelector())
            {
                selector.Init();
                TreeNode geology = selector.Nodes[0];
                // The crack node is found by the entity kind held in its Tag, not by its label
                // text; Single fails if no child or several children carry that tag.
                TreeNode crack = geology.Nodes.Cast<TreeNode>().Single(n => Equals(n.Tag, structure.GeologyEntity.ge_Crack));

                selector.CheckButtonMappedBox("m_btnDrawCrack");
                Assert.Equal(TriStateTreeView.CheckState.Checked, selector.GetChecked(crack));
                // With only one child ticked, the geology parent reads GreyChecked, the tree's
                // partial state.
                Assert.Equal(TriStateTreeView.CheckState.GreyChecked, selector.GetChecked(geology));

                // Only once every child is ticked does the parent turn fully Checked.
                foreach (TreeNode kind in geology.Nodes)
                    selector.SetChecked(kind, TriStateTreeView.CheckState.Checked, true, true);
                Assert.Equal(TriStateTreeView.CheckState.Checked, selector.GetChecked(geology));

                // Unchecking the parent with these flags is expected to carry the state down, so
                // the crack child ends up Unchecked as well.
                selector.SetChecked(geology, TriStateTreeView.CheckState.Unchecked, true, false);
                Assert.Equal(TriStateTreeView.CheckState.Unchecked, selector.GetChecked(crack));
            }
        }

        [Fact]
        public void TheGeologyEditorFindsTheEmergencyBackupFolderTheUserChoseBefore()
        {
            const string key = @"Software\Brimeto\Novapoint\0.0\Tunnel";
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "backup-" + System.Guid.NewGuid().ToString("N"));
            // The folder name is unique per run through a GUID and is stored only as a registry
            // string; the test never creates it on disk.
            using (Microsoft.Win32.RegistryKey settings = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key))
                settings.SetValue("SafetyBackupDirectory", folder);
            try
            {
                using (var editor = new GeologyEditingForm())
                {
                    // With the stored value in place and false passed, the call is expected to
                    // return 0.
                    Assert.Equal(0, editor.MEBL_ManageEmergencyBackupLocation(false));
                }
            }
            finally
            {
                // Passing false to DeleteValue means no exception if the value is already gone.
                using (Microsoft.Win32.RegistryKey settings = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key))
                    settings.DeleteValue("SafetyBackupDirectory", false);
            }
        }
    }
}
