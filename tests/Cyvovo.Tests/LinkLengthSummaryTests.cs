/*
 * Drives the segment editor's link length summary from start to end inside the viewer. The job
 * builds a second road link, 300 long, next to the link it is given. It makes a binder holding the
 * model current, turns on network editing, selects the length cells of the first and last segment
 * rows and fires the grid menu's summary item. A timer waits for the dialog that opens, reads the
 * summed length, types 1000 as the approved length and presses OK. The result holds that sum and
 * each link's first part length after the sharing, and the finally block puts the previous binder
 * back.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The segment editor grid's "Links length summary": the length cells of two links selected, the grid's menu
    /// (opened by a right click) sums their lengths in the link length dialog, and an approved length typed there is
    /// shared out over the links.
    /// </summary>
    public class LinkLengthSummaryTests
    {
        public class LinkLengthSummaryJob : SegmentEditorTests.EditorJob
        {
            protected override void Run(Form host, QuadriRefLink link, QuadriFeatureItem marking)
            {
                QuadriModel model = link.Model;
                QuadriFeatureItem road = model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                // The road from (300, 400) to (300, 700) gives the second link a plan length of
                // 300.
                new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0],
                    new LineString3D(new[] { new Point3D(300, 400, 10), new Point3D(300, 700, 10) })).Execute();
                var second = (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);
                // Link lengths are edited while the network edit tool (Tasks > Edit Network) is active.
                Cyvovo.Core.Actions.ActionBase editNetwork = ShippedButtonAction(model, "TasksNetworkEditButton");
                // The current binder is kept so the finally block can restore it, since this
                // binder lives only for the job.
                Binder current = Binder.Current;
                using (var binder = new Binder(Path.Combine(Folder, "Roads" + Binder.FileExtension)))
                {
                    binder.Models.Add(model);
                    binder.ActiveModel = model;
                    Binder.Current = binder;
                    Cyvovo.Core.Application.ApplicationBase.DataManager.CurrentModelSet = binder;
                    editNetwork.Execute();
                    try
                    {
                        DataGridView grid = OpenEditor(host, link, second).Grid;
                        // The length column is found by the cell that reads "L" in row 1 rather
                        // than by a fixed index, so the column order does not matter.
                        int length = grid.Rows[1].Cells.Cast<DataGridViewCell>().First(c => "L".Equals(c.Value)).ColumnIndex;
                        // Only rows tagged with SegmentInfor are segment rows; the first and last
                        // of them give the two cells to select.
                        DataGridViewRow[] rows = grid.Rows.Cast<DataGridViewRow>().Where(r => r.Tag is SegmentInfor).ToArray();
                        grid.Focus();
                        // Setting CurrentCell first and then marking the last cell as Selected
                        // builds a two-cell selection instead of replacing the first cell.
                        grid.CurrentCell = grid[length, rows.First().Index];
                        grid[length, rows.Last().Index].Selected = true;
                        // The right click on the selection that opens the menu leaves the selection as it is.
                        System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(length, rows.Last().Index, false);
                        // OnMouseDown is protected, so reflection raises it with a right button
                        // event 2 pixels inside the selected cell, as a real right click would.
                        typeof(DataGridView).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                            .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0) });

                        string measured = null;
                        // The dialog blocks the PerformClick below, so this Windows Forms timer
                        // ticks every 50 ms inside the dialog's message loop until a visible
                        // LinkLengthForm exists, then stops itself before filling it in.
                        var timer = new Timer { Interval = 50 };
                        timer.Tick += (sender, e) =>
                        {
                            LinkLengthForm dialog = Application.OpenForms.OfType<LinkLengthForm>().FirstOrDefault(f => f.Visible);
                            if (dialog == null)
                                return;
                            timer.Stop();
                            // The sum is read before the approved value is typed, so it is the
                            // figure the dialog computed itself.
                            measured = dialog.Controls["SumUpLengthTxt"].Text;
                            dialog.Controls["m_txtApprovedLen"].Text = "1000";
                            ((Button)dialog.Controls["OKBtn"]).PerformClick();
                        };
                        timer.Start();
                        // The menu as it opens: its items enabled for the selection.
                        typeof(ToolStripDropDown).GetMethod("OnOpening", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                            .Invoke(grid.ContextMenuStrip, new object[] { new System.ComponentModel.CancelEventArgs() });
                        // Find searches all nested items and Single demands exactly one match,
                        // otherwise the test throws.
                        grid.ContextMenuStrip.Items.Find("linksLengthSummaryToolStripMenuItem", true).Single().PerformClick();
                        timer.Dispose();

                        // The format "0.###" drops trailing zeros, so a length of 625.000 is
                        // written as 625.
                        Result = new[] { measured }.Concat(new[] { link, second }.Select(l => l.GetRefLinkParts().GetItem(0).Length.ToString("0.###"))).ToArray();
                    }
                    finally
                    {
                        // The comprehensive action is finished first, which ends network editing
                        // before the model set is cleared and the binder restored.
                        UiRibbonToolManager.FinishComprehensiveAction.Execute();
                        Cyvovo.Core.Application.ApplicationBase.DataManager.CurrentModelSet = null;
                        Binder.Current = current;
                    }
                }
            }
        }

        [Fact]
        public void TheLinksLengthSummaryOfTwoLinksShowsTheirSumAndSharesAnApprovedLengthOverThem()
        {
            string[] result = SegmentEditorTests.RunInViewer<LinkLengthSummaryJob>();

            // The sum 800 means the given link is 500 long. Shared in proportion, 1000 × 500 / 800
            // = 625 and 1000 × 300 / 800 = 375; the sum is formatted with N3 in the current
            // culture.
            Assert.Equal(new[] { 800.ToString("N3"), "625", "375" }, result);
        }
    }
}
