/*
 * Checks the tunnel tree control in a form it is added to. A structure with one reference line
 * from chainage 100 to 250 is assigned to the tree. The assignment must raise StructureUpdated
 * once and ChainageRange once, and the range must carry that line's number, its range and the
 * canvas's current chainage.
 */
using System.Windows.Forms;
using PriveLia.Controls;
using PriveLiaClassLibrary.Controls;
using structure;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The main window's tunnel tree: the structure's reference lines, the one picked handing its
    /// chainage range and the chainage to show to the main window.
    /// </summary>
    public class PriveLiaTunnelTreeTests
    {
        [Fact]
        public void AStructureSetOnTheTreePicksItsFirstLineAndHandsOnItsRange()
        {
            using (Form owner = new Form())
            {
                Structure tunnel = new Structure();
                // The 1 given here is the reference line number that the range event is expected
                // to report.
                RefLine line = new RefLine(1);
                line.SetFromChainage(100.0);
                line.SetToChainage(250.0);
                tunnel.AddRefLine(line, 0);
                TunnelCrossSection canvas = new TunnelCrossSection(owner);
                // The tree is built with this canvas, and the current chainage in the event (120)
                // matches the value set here, not the line's start of 100.
                canvas.CurrentChainageNo = 120.0;
                CTunnelTreeCtrl tree = new CTunnelTreeCtrl(owner, null, canvas);
                owner.Controls.Add(tree);
                CTunnelTreeCtrl.ChainageRangeEventArgs range = null;
                int updates = 0;
                // Both handlers are attached before the Structure is assigned, so the events
                // raised by that assignment are caught.
                tree.ChainageRange += (sender, e) => range = e;
                tree.StructureUpdated += (sender, e) => updates++;

                tree.Structure = tunnel;

                // Exactly one update is expected from a single assignment, so a repeated raise
                // would fail here.
                Assert.Equal(1, updates);
                Assert.NotNull(range);
                Assert.Equal(1, range.RefLineNo);
                Assert.Equal(100.0, range.MinChainage);
                Assert.Equal(250.0, range.MaxChainage);
                Assert.Equal(120.0, range.CurrentChainage);
            }
        }
    }
}
