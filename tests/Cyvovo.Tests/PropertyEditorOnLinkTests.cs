using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core.UI.PropertyEditor;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;
using Cyvovo.Core.Application;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The property editor on the features of a ref link: with the Tasks tab's Property Editor active, the segment editor
    /// (its link sequence editor) adds a feature on a segment of the link by its Add feature button, and the link's rows
    /// chosen there hand the features on the link to the property editor.
    /// </summary>
    public class PropertyEditorOnLinkTests
    {
        public class FeaturesOfALinkJob : SegmentEditorTests.EditorJob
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
                        QuadriFeatureSet listed = ((FeatureEditorControl)propertyView.Editor).Features;
                        Result = Enumerable.Range(0, listed?.Count ?? 0).Select(i => listed.GetItem(i))
                            .Select(f => f.FeatureType.Name + " " + string.Join(";", Enumerable.Range(0, f.LocationalAttributes.Count)
                                .Select(i => f.LocationalAttributes.GetLocationalAttributeAt(i)).OfType<QuadriLineExtentAttribute>()
                                .Select(e => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}:{1:0.##}-{2:0.##}", e.RefLink.NetElementId == link.NetElementId, e.Start, e.End))))
                            .OrderBy(s => s, System.StringComparer.Ordinal).ToArray();
                    }
                    finally
                    {
                        // Finished, as the finish chunk does; the property editor lets go of the features before their model goes.
                        ApplicationBase.Instance.ToolManager.ConfirmActiveComprehensiveTool();
                        SelectManager.Instance.ClearCurrentSelection();
                        ApplicationBase.DataManager.CurrentModelSet = null;
                        Binder.Current = current;
                    }
                }
            }
        }

        [Fact]
        public void AFeatureAddedOnALinksSegmentIsListedWithTheOthersOnTheLinkInThePropertyEditor()
        {
            string[] listed = SegmentEditorTests.RunInViewer<FeaturesOfALinkJob>();

            Assert.Equal(new[] { "Road marking True:0-0.25", "Road marking True:0.25-0.75" }, listed);
        }
    }
}
