/*
 * Sets up a tunnel with cross connection profile 1 and one reference line from 0 to 500, with an
 * inner profile over its whole length. It then opens the cross connection dialog and edits its
 * private control through reflection, naming the group and adding two connections in descending
 * chainage order. After applying, the group found at chainage 200 must carry the typed name and
 * span 80 to 340, and its ascending sort must return 80 first. A query at 400 must find no group.
 */
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using PriveLia.Controls;
using PriveLia.Forms;
using PriveLiaClassLibrary.Interfaces;
using structure;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Cross connection groups on a reference line, as the cross connection dialog edits them.
    /// </summary>
    public class PriveLiaCrossConnectionTests
    {
        [Fact]
        public void TheCrossConnectionDialogPutsANamedGroupOnTheLineSpanningItsConnections()
        {
            Structure tunnel = new Structure();
            tunnel.GetCrossConnProfileCollection().AddCrossConnProfile(1, "Walkway");
            RefLine line = new RefLine(1);
            line.SetFromChainage(0.0);
            line.SetToChainage(500.0);
            line.AddDummyRoadProfile();
            line.AddDummyRoadProfile();
            BaseInnerTunnelProfile profile = new BaseInnerTunnelProfile();
            profile.FromChainage = 0.0;
            profile.ToChainage = 500.0;
            line.AddInnerTunnelProfile(profile);
            tunnel.AddRefLine(line, 1);

            using (CrossConnectionForm dialog = new CrossConnectionForm())
            {
                dialog.InitCrossConnectionForm(tunnel);
                var refLineElement = new CManagedStructuredElement(line, "E6", "CBaseRefLine", 0.0, 500.0, 1, 0.0, 0, "", "", 0);
                Assert.True(dialog.CreateNewElement(refLineElement, tunnel, ""));
                // The editor and its name box are private fields read through reflection; the text
                // typed into the box is the name the applied group is expected to carry.
                CrossConnectionControl editor = (CrossConnectionControl)typeof(CrossConnectionForm).GetField("m_CCC", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                ((TextBox)typeof(CrossConnectionControl).GetField("m_txtName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor)).Text = "Escape";
                BaseCrossConnection first = editor.MyCopyCrossConnectionGroup.AddCrossConnection();
                // SetData takes text, so the chainage is passed as the string that ToString gives
                // under the current culture.
                first.SetData("Chainage", (340.0).ToString());
                first.SetData("Closed", "true");
                first.SetData("O", "2");
                // The second connection, at 80, lies below the first at 340. The group's range
                // therefore has to come from the lowest and highest chainage, not from the order
                // in which connections were added.
                editor.MyCopyCrossConnectionGroup.AddCrossConnection().SetData("Chainage", (80.0).ToString());
                // The dialog is marked Modified before applying; ApplyElementChanges is expected
                // to succeed from this state.
                dialog.DialogState = PriveLiaClassLibrary.Forms.CGeometricElementBaseForm.DialogState_e.Modified;
                Assert.True(dialog.ApplyElementChanges());
            }

            ArrayList found = new ArrayList();
            tunnel.GetRefLinePtr(1).GetCrossConnectionGroups(200.0, found);
            CrossConnectionGroup group = (CrossConnectionGroup)Assert.Single(found.ToArray());
            Assert.Equal("Escape", group.GetName());
            Assert.Equal((80.0, 340.0), (group.FromChainage, group.ToChainage));
            Assert.Equal(80.0, group.GetCrossConnectionAt(0, CrossConnectionSortSequence_e.CROSSCONNECTION_SORTSEQUENCE_CHAINAGE_ASCENDING).Chainage);
            found.Clear();
            // Chainage 400 is still inside the line's 0 to 500 range but beyond the group's end at
            // 340, so no group is returned.
            tunnel.GetRefLinePtr(1).GetCrossConnectionGroups(400.0, found);
            Assert.Empty(found);
        }
    }
}
