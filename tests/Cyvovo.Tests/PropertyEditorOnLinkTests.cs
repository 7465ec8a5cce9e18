using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core.UI.PropertyEditor;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;
using Cyvovo.Core.Application;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The property editor on the features of a ref link: with the Tasks tab's Property Editor active, the segment editor
    /// (its link sequence editor) adds a feature on a segment of the link by its Add feature button, and the link's rows
    /// chosen there hand the features on the link to the property editor, whose columns and values are edited there.
    /// </summary>
    public class PropertyEditorOnLinkTests
    {
        /// <summary>
        /// View > Segment Editor and Tasks > Property Editor on the road's link: a marking added by Add feature on the
        /// link's first segment (0 to 0.25), then the link's rows chosen; the property editor's feature editor is handed
        /// on. The tool is finished as the finish chunk does.
        /// </summary>
        public abstract class LinkJob : SegmentEditorTests.EditorJob
        {
            protected override void Run(Form host, QuadriRefLink link, QuadriFeatureItem marking)
            {
                QuadriModel model = link.Model;
                Cyvovo.Core.Actions.ActionBase segmentEditor = ShippedButtonAction(model, "Cyvovo.Core.UI.ViewGroupAction_SegmentEditorViewId");
                Cyvovo.Core.Actions.ActionBase propertyEditor = ShippedButtonAction(model, "TasksPropertyEditorButton");
                Binder current = Binder.Current;
                using (var binder = new Binder(Path.Combine(Folder, "Roads" + Binder.FileExtension)))
                {
                    binder.Models.Add(model);
                    binder.ActiveModel = model;
                    Binder.Current = binder;
                    ApplicationBase.DataManager.CurrentModelSet = binder;
                    try
                    {
                        // View > Segment Editor, then Tasks > Property Editor; the link chosen (a click on it in a plan window).
                        segmentEditor.Execute();
                        propertyEditor.Execute();
                        SelectManager.Instance.ItemChosen(link, ItemCombinationMethod.Replace);
                        var view = (SegmentEditorView)ApplicationBase.Instance.UI.WindowManager.FindViewByType(typeof(SegmentEditorView));
                        // The segment editor stays on its link sequence editor while the property editor is active.
                        var linkSequence = (LinkSequenceControl)view.GetActiveEditor();
                        SegmentEditorControl editor = linkSequence.Controls.Find("SegmentEditorControl", true).OfType<SegmentEditorControl>().Single();
                        DataGridView grid = editor.Grid;
                        int colour = grid.Rows[1].Cells.Cast<DataGridViewCell>().First(c => "Colour".Equals(c.Value)).ColumnIndex;
                        DataGridViewRow first = grid.Rows.Cast<DataGridViewRow>().First(r => r.Tag is SegmentInfor);
                        grid.Focus();
                        grid.CurrentCell = grid[colour, first.Index];
                        ToolStripItem add = linkSequence.Controls.Find("m_toolBar", true).OfType<ToolStrip>().Select(t => t.Items["m_btnAddFeature"]).Single(i => i != null);
                        add.PerformClick();

                        // The link's rows chosen, as a drag down its row headers does.
                        foreach (DataGridViewRow row in grid.Rows.Cast<DataGridViewRow>().Where(r => r.Tag is SegmentInfor))
                            row.Selected = true;
                        var propertyView = (PropertyEditorView)ApplicationBase.Instance.UI.WindowManager.FindViewByType(typeof(PropertyEditorView));
                        Run(link, (FeatureEditorControl)propertyView.Editor);
                    }
                    finally
                    {
                        // Finished, as the finish chunk does; the property editor lets go of the features before their model goes.
                        UiRibbonToolManager.FinishComprehensiveAction.Execute();
                        SelectManager.Instance.ClearCurrentSelection();
                        ApplicationBase.DataManager.CurrentModelSet = null;
                        Binder.Current = current;
                    }
                }
            }

            /// <summary>The job, on the property editor listing what the link's rows handed on.</summary>
            protected abstract void Run(QuadriRefLink link, FeatureEditorControl propertyEditor);
        }

        public class FeaturesOfALinkJob : LinkJob
        {
            protected override void Run(QuadriRefLink link, FeatureEditorControl propertyEditor)
            {
                QuadriFeatureSet listed = propertyEditor.Features;
                Result = Enumerable.Range(0, listed?.Count ?? 0).Select(i => listed.GetItem(i))
                    .Select(f => f.FeatureType.Name + " " + string.Join(";", Enumerable.Range(0, f.LocationalAttributes.Count)
                        .Select(i => f.LocationalAttributes.GetLocationalAttributeAt(i)).OfType<QuadriLineExtentAttribute>()
                        .Select(e => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}:{1:0.##}-{2:0.##}", e.RefLink.NetElementId == link.NetElementId, e.Start, e.End))))
                    .OrderBy(s => s, StringComparer.Ordinal).ToArray();
            }
        }

        [Fact]
        public void AFeatureAddedOnALinksSegmentIsListedWithTheOthersOnTheLinkInThePropertyEditor()
        {
            string[] listed = SegmentEditorTests.RunInViewer<FeaturesOfALinkJob>();

            Assert.Equal(new[] { "Road marking True:0-0.25", "Road marking True:0.25-0.75" }, listed);
        }

        /// <summary>
        /// The property editor's Columns: the attribute column checked in its tree is shown (the columns shown before stay);
        /// Correct version on a marking's row opens it for editing, and a colour typed into its cell is the marking's.
        /// </summary>
        public class EditAColumnJob : LinkJob
        {
            protected override void Run(QuadriRefLink link, FeatureEditorControl propertyEditor)
            {
                var grid = (BandedGridView)propertyEditor.FeatureTable.MainView;
                const int row = 0;
                QuadriFeatureItem feature = Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor.DataPopulator.Ins.GetConcreteFeature(grid.GetRow(row));
                ((DevExpress.XtraBars.BarItem)typeof(FeatureEditorControl).GetField("m_btnColumns", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(propertyEditor)).PerformClick();
                try
                {
                    // The user's check on the colour in the tree of the columns.
                    TreeView tree = grid.CustomizationForm.Controls.Find("m_propertySetFTypeTree", true).Single().Controls.OfType<TreeView>().Single();
                    Func<TreeNodeCollection, System.Collections.Generic.IEnumerable<TreeNode>> all = null;
                    all = nodes => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(all(n.Nodes)));
                    // Its band's node opened (the + beside it), the colour's box checked.
                    all(tree.Nodes).Single(n => n.Text == "Marking").Expand();
                    all(tree.Nodes).Single(n => n.Text == "Colour").Checked = true;
                }
                finally
                {
                    grid.DestroyCustomization();
                }
                GridColumn colour = grid.Columns.Cast<GridColumn>().Single(c => c.Caption == "Colour");
                string shown = string.Join(",", grid.VisibleColumns.Select(c => c.Caption).OrderBy(c => c, StringComparer.Ordinal));

                grid.FocusedRowHandle = row;
                grid.FocusedColumn = colour;
                grid.SelectRow(row);
                ((DevExpress.XtraBars.BarItem)typeof(FeatureEditorControl).GetField("m_btnCorrectVersion", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(propertyEditor)).PerformClick();
                grid.ShowEditor();
                grid.ActiveEditor.EditValue = "White";
                grid.CloseEditor();

                Result = new[] { shown, Convert.ToString(feature.Attributes.GetAttribute(202)?.GetValue()) };
            }
        }

        [Fact]
        public void AColumnCheckedInThePropertyEditorsColumnsIsShownAndAValueTypedThereIsTheFeaturesAttribute()
        {
            string[] result = SegmentEditorTests.RunInViewer<EditAColumnJob>();

            Assert.Equal(new[] { "Colour,Feature name,Feature type,From station,To station", "White" }, result);
        }
    }
}
