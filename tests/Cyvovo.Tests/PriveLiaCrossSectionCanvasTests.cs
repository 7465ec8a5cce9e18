using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using PriveLiaClassLibrary.Controls;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The cross-section canvas as the geology editor uses it: on the plan drawing a tool button
    /// arms it, clicks draw the item and Enter puts it on the reference line.
    /// </summary>
    public class PriveLiaCrossSectionCanvasTests
    {
        private static void Mouse(Control control, string handler, int x, int y)
        {
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void AToolButtonClicksAndEnterPutAGougeFaultOnTheLine()
        {
            using (var owner = new Form())
            {
                var line = new structure.RefLine(1);
                line.SetFromChainage(0);
                line.SetToChainage(100);
                var canvas = new TunnelCrossSection(owner) { Size = new System.Drawing.Size(400, 300) };
                owner.Controls.Add(canvas);
                // The owner hears of the selection and of the kind of item being put.
                int selectionChanges = 0;
                string inserting = null;
                canvas.PlanDrawingSelectionChanged += (sender, e) => selectionChanges++;
                canvas.PlanDrawingInsertingObjectOfType += (sender, e) => inserting = (string)sender;
                canvas.RefLine = line;
                canvas.DrawingMode = 1;
                canvas.UpdateImage();

                canvas.DrawGougeFaultButton.PerformClick();
                Assert.Equal("m_btnDrawGougeFault", inserting);
                PictureBox drawing = canvas.m_picTunnelCrossSection;
                Mouse(drawing, "OnMouseDown", 100, 100);
                Mouse(drawing, "OnMouseMove", 200, 150);
                Mouse(drawing, "OnMouseDown", 200, 150);
                drawing.ContextMenuStrip.Items["enterToolStripMenuItem"].PerformClick();

                var geology = line.GetAllGeology(false);
                Assert.Single(geology);
                Assert.Equal(structure.GeologyEntity.eGeoEntityGougeFault, geology[0].GetType());
                var points = new ArrayList();
                geology[0].GetGeoPoints(points);
                Assert.Equal(2, points.Count);
                Assert.True(geology[0].IsSelected());
                Assert.True(selectionChanges > 0);
            }
        }
    }
}
