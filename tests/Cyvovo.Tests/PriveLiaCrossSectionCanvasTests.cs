/*
 * Drives the TunnelCrossSection control inside a Form that is never shown, calling its protected
 * mouse and click handlers through reflection instead of real input. One test arms the gouge fault
 * tool on the plan drawing (DrawingMode 1), clicks two points and confirms with Enter. It then
 * expects one selected gouge fault geology entity with two points. The other test sets an inner
 * tunnel profile strategy on the cross-section (DrawingMode 0) and drags a zoom box. It compares
 * the view's world width before zooming, after the box and after zoom extents.
 */
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using PriveLiaClassLibrary.Controls;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The cross-section canvas as the tunnel designer and the geology editor use it: on the plan
    /// drawing a tool button arms it, clicks draw the item and Enter puts it on the reference line;
    /// on the cross-section a zoom box shows what it framed.
    /// </summary>
    public class PriveLiaCrossSectionCanvasTests
    {
        /// <summary>
        /// Calls the named protected handler of Control, such as OnMouseDown, with a single
        /// left-button click at pixel (x, y), so the control's mouse events run without real input.
        /// </summary>
        private static void Mouse(Control control, string handler, int x, int y)
        {
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>A click on a button of a form not shown (PerformClick needs it shown).</summary>
        private static void Click(Control button)
        {
            // Calling the protected OnClick raises the button's Click handlers directly.
            button.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(button, new object[] { System.EventArgs.Empty });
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
                // The control passes the armed tool button's name as the sender of this event, so
                // the sender is cast to string.
                canvas.PlanDrawingInsertingObjectOfType += (sender, e) => inserting = (string)sender;
                canvas.RefLine = line;
                canvas.DrawingMode = 1;
                canvas.UpdateImage();

                canvas.DrawGougeFaultButton.PerformClick();
                Assert.Equal("m_btnDrawGougeFault", inserting);
                PictureBox drawing = canvas.m_picTunnelCrossSection;
                // The first press starts the fault at (100, 100), and the move and second press
                // fix its end at (200, 150). The Enter menu item then puts it on the line; the two
                // presses give the two geo points checked below.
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

        [Fact]
        public void AZoomBoxShowsWhatItFramedAndZoomExtentsShowsAllAgain()
        {
            using (var owner = new Form())
            {
                var line = new structure.RefLine(1);
                line.AddDummyRoadProfile();
                var canvas = new TunnelCrossSection(owner) { Size = new System.Drawing.Size(400, 300) };
                owner.Controls.Add(canvas);
                canvas.RefLine = line;
                canvas.DrawingMode = 0;
                int error = 0;
                // The strategy is built at chainage 0 and reports failure through error, which
                // must be 0 before any width is measured.
                canvas.MyDrawingStrategy = PriveLiaClassLibrary.Source.CDrawStrategyFactory.Instance.CreateInnerTunnelProfileStrategy(canvas, line, 0.0, 0, ref error);
                Assert.Equal(0, error);
                PictureBox drawing = canvas.m_picTunnelCrossSection;
                // The width before zooming is the reference for both width checks below.
                double whole = WorldWidth(canvas);

                Click(canvas.ZoomButton);
                // The box is dragged from (100, 100) to (200, 175): 100 pixels across a 400-pixel
                // canvas, so the framed view is expected to be well under half the full width.
                Mouse(drawing, "OnMouseDown", 100, 100);
                Mouse(drawing, "OnMouseMove", 200, 175);
                Mouse(drawing, "OnMouseUp", 200, 175);
                Assert.True(WorldWidth(canvas) < whole / 2);
                // The zoom button is expected to switch itself off after one box.
                Assert.False(canvas.ZoomButton.Checked);

                Click(canvas.ZoomExtentButton);
                // Zoom extents must give back the original width to 6 decimal places.
                Assert.Equal(whole, WorldWidth(canvas), 6);
            }
        }

        /// <summary>How wide the canvas's view is in world units.</summary>
        private static double WorldWidth(TunnelCrossSection canvas)
        {
            // Pixel columns 0 and the image width on row 0 are converted to world coordinates. The
            // y value is shared and not used, so only the difference in x is returned.
            double left = 0, right = canvas.m_picTunnelCrossSection.Image.Width, y = 0;
            canvas.DrawAttributes.ConvertToWorldCoordinate(canvas.m_picTunnelCrossSection.Handle, ref left, ref y);
            canvas.DrawAttributes.ConvertToWorldCoordinate(canvas.m_picTunnelCrossSection.Handle, ref right, ref y);
            return right - left;
        }
    }
}
