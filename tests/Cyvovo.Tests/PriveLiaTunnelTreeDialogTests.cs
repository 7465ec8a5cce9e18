using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PriveLia.Controls;
using PriveLia.Forms;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The element dialogs opened from the main window's tunnel tree: a kind's New makes an element on
    /// the line, listed under its kind; double-clicking it edits it.
    /// </summary>
    public class PriveLiaTunnelTreeDialogTests
    {
        [Fact]
        public void AKindsNewOpensItsDialogWhoseElementIsListedAndEditedFromTheTree()
        {
            string folder = PriveLiaProject.MakeMostRecentlyUsed((tunnel, line) => line.AddInnerTunnelProfile(new structure.BaseInnerTunnelProfile { FromChainage = 1000, ToChainage = 1250 }));

            try
            {
                using (var mainForm = new TunnelProfileGeometry())
                {
                    mainForm.Show();
                    for (int i = 0; i < 20; i++)
                        Application.DoEvents();
                    var tree = (CTunnelTreeCtrl)typeof(TunnelProfileGeometry).GetField("m_TunnelTreeCtrl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mainForm);
                    TreeView view = tree.Controls.OfType<TreeView>().Single();

                    // Free space > New: the dialog offers a zone over the inner profile; OK puts it on the line.
                    Menu(tree, Kind(view, "Free space")).MenuItems[0].PerformClick();
                    FreeSpaceForm freeSpace = Application.OpenForms.OfType<FreeSpaceForm>().Single(f => f.Visible);
                    freeSpace.MySectionCtrl.m_txtName.Focus();
                    freeSpace.MySectionCtrl.m_txtName.Text = "Zone A";
                    ((Button)freeSpace.Controls.Find("m_btnOK", true)[0]).PerformClick();
                    ArrayList zones = new ArrayList();
                    mainForm.Structure.GetRefLinePtr(1).GetFreeSpaces(1100, zones);
                    Assert.Equal("Zone A", ((structure.BaseFreeSpace)Assert.Single(zones.ToArray())).GetName());
                    TreeNode zone = Assert.Single(Kind(view, "Free space").Nodes.Cast<TreeNode>());
                    Assert.Equal("Zone A 1000.000 - 1250.000", zone.Text);

                    // Double-clicking the zone edits it in the same dialog.
                    typeof(CTunnelTreeCtrl).GetMethod("m_tree_NodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(tree, new object[] { view, new TreeNodeMouseClickEventArgs(zone, MouseButtons.Left, 2, 0, 0) });
                    Assert.True(freeSpace.Visible);
                    Assert.False(freeSpace.NewElement);
                    Assert.Equal("Zone A", freeSpace.GeometricElement.Name);

                    // Inner tunnel profiles > New: picking a profile type in the dialog (it lists the types again) returns.
                    Menu(tree, Kind(view, "Inner tunnel profiles")).MenuItems[0].PerformClick();
                    InnerTunnelProfileForm inner = Application.OpenForms.OfType<InnerTunnelProfileForm>().Single(f => f.Visible);
                    ComboBox types = inner.Controls.Find("m_ctrlProfileType", true)[0].Controls.OfType<ComboBox>().Single();
                    types.SelectedItem = structure.ProfileTypeDefs.ProfileTypes_e.TYPE_PROFILE_T9;
                    Assert.Equal(structure.ProfileTypeDefs.ProfileTypes_e.TYPE_PROFILE_T9, types.SelectedItem);
                    mainForm.Hide();
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        private static TreeNode Kind(TreeView view, string text) =>
            view.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == text);

        private static ContextMenu Menu(CTunnelTreeCtrl tree, TreeNode node) =>
            (ContextMenu)typeof(CTunnelTreeCtrl).GetMethod("NodeMenu", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { node });
    }
}
