/*
 * One test of the reference line editor, end to end. It builds a line over 0–500 holding an inner
 * profile across its whole range and a free space zone at 100–200. The editor is opened on it, and
 * its private presenter is checked for exactly those two items and no change. The zone is then
 * clicked through the presenter's private mouse handler and removed with the tool bar, and the
 * changes are applied. Finally the line itself must have lost the zone but kept the profile.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PriveLia.Controls;
using PriveLia.Forms;
using PriveLia.Source;
using PriveLiaClassLibrary.Interfaces;
using structure;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The reference line editor: lists the line's elements by kind over the line's range, and
    /// takes off the line (by its number) an element removed in the editor.
    /// </summary>
    public class PriveLiaRefLineEditorTests
    {
        [Fact]
        public void TheEditorListsTheLinesElementsAndRemovesTheOneTakenOut()
        {
            Structure tunnel = new Structure();
            RefLine line = new RefLine(1);
            line.SetFromChainage(0.0);
            line.SetToChainage(500.0);
            line.AddDummyRoadProfile();
            BaseInnerTunnelProfile profile = new BaseInnerTunnelProfile();
            profile.FromChainage = 0.0;
            profile.ToChainage = 500.0;
            line.AddInnerTunnelProfile(profile);
            BaseFreeSpace zone = new BaseFreeSpace();
            zone.SetName("Zone A");
            zone.SetFromChainage(100.0);
            zone.SetToChainage(200.0);
            // The zone lies inside the line's 0–500 range; AddFreeSpace reports whether it was
            // taken.
            Assert.True(line.AddFreeSpace(zone));
            tunnel.AddRefLine(line, 1);

            IOItem freeSpace;
            using (RefLineEditor editor = new RefLineEditor())
            {
                var refLineElement = new CManagedStructuredElement(tunnel.GetRefLinePtr(1), "E1", "CBaseRefLine", 0.0, 500.0, 1, 0.0, 0, "", "", 0);
                Assert.True(editor.EditElement(refLineElement, tunnel, ""));
                // The presenter sits in a private field, so it is read by reflection.
                RefLinePresenter presenter = (RefLinePresenter)typeof(RefLineEditor).GetField("m_RefPres", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
                Dictionary<long, IOItem> items = presenter.Elements;
                // Sorted by item type so the comparison does not depend on the dictionary's order.
                Assert.Equal(new[] { GraphRectangle.ItemType.INNERPROFILE, GraphRectangle.ItemType.FREESPACE }, items.Values.Select(item => item.ItemType).OrderBy(type => type).ToArray());
                freeSpace = items.Values.Single(item => item.ItemType == GraphRectangle.ItemType.FREESPACE);
                Assert.Equal((100.0, 200.0), (freeSpace.FromChainage, freeSpace.ToChainage));
                // Loading the line's elements alone does not count as a change.
                Assert.False(presenter.HasContentChanged);

                // Shown and drawn; the zone clicked in its row and taken out with the tool bar's Remove.
                editor.Show();
                // Lets the shown editor handle its pending messages before a click position is
                // worked out on it.
                Application.DoEvents();
                // x is chainage 150, midway through the zone's 100–200; y is the FREESPACE type's
                // integer value plus 0.4. The click relies on this point landing on the zone.
                PointF inZone = presenter.WorldToControl(new PointD(150.0, (int)GraphRectangle.ItemType.FREESPACE + 0.4));
                typeof(RefLinePresenter).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(presenter, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)inZone.X, (int)inZone.Y, 0) });
                ((ToolStrip)presenter.PresenterTools.Controls[0]).Items["tsbRemove"].PerformClick();
                Assert.Equal(new[] { GraphRectangle.ItemType.INNERPROFILE }, presenter.Elements.Values.Select(item => item.ItemType).ToArray());
                Assert.True(presenter.HasContentChanged);
                // Applying writes the removal back to the line and clears the changed flag.
                Assert.True(editor.ApplyElementChanges());
                Assert.False(presenter.HasContentChanged);
            }

            ArrayList zones = new ArrayList();
            // Collects the line's free spaces at chainage 150, where the removed zone used to be.
            tunnel.GetRefLinePtr(1).GetFreeSpaces(150.0, zones);
            Assert.Empty(zones);
            Assert.NotNull(tunnel.GetRefLinePtr(1).GetInnerTunnelProfilePtr(150.0));
            // The zone is already gone from the line, so removing it again by its ID reports
            // false.
            Assert.False(tunnel.GetRefLinePtr(1).RemoveElementByID(freeSpace.ID));
        }
    }
}
