/*
 * Runs inside the viewer: a job builds a model with a road and a marking joined by a ref link,
 * makes a binder holding it the current model set, opens the explorer and uses the context menu of
 * its single model row. It first reads whether Select Connected Features is enabled with only the
 * row selected. It then selects the link and runs that entry, and runs Disconnect Features on the
 * selection this leaves. The observed values are stored as strings for the test to compare.
 */
using System.IO;
using System.Linq;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.ExplorerView;
using Divelements.SandGrid;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The explorer's model menu hands the actions written for one object of the model (Select Connected Features on a
    /// ref link, Disconnect Features on a feature) the object selected in the model.
    /// </summary>
    public class ExplorerSelectedObjectActionsTests
    {
        public class SelectedObjectJob : ViewerJob
        {
            protected override void Run()
            {
                QuadriModel model;
                RefLinkTests.NewModel(Folder, out model);
                QuadriFeatureItem marking;
                QuadriRefLink link = RefLinkTests.AddRoadAndMarking(model, out marking);
                // The model is saved before the menu actions run, so the Modified value read at
                // the end is expected to come from the disconnect.
                model.Save(false);
                using (var binder = new Binder(Path.Combine(Folder, "Project" + Binder.FileExtension)))
                {
                    binder.Models.Add(model);
                    binder.ActiveModel = model;
                    ApplicationBase.DataManager.CurrentModelSet = binder;
                    try
                    {
                        ApplicationBase.Instance.ActionManager.Find("Cyvovo.Core.UI.ViewGroupAction:ExplorerViewId").Execute();
                        var explorer = ApplicationBase.Instance.UI.WindowManager.Views.OfType<ExplorerViewContainer>().Single();
                        GridRow modelRow = explorer.Tree.Rows.Cast<GridRow>().Single();
                        SelectManager.Instance.ClearCurrentSelection();
                        explorer.Tree.SelectElement(modelRow);
                        // The test expects False here: with only the model row selected, the entry
                        // is disabled.
                        bool allowedWithNothingSelected = explorer.GetMenuItems(explorer.Tree.GetRowNode(modelRow)).Single(item => item.Text == "Select Connected Features").Enabled;

                        // The link selected (as a click on it in the plan window does): its features become the selection.
                        SelectManager.Instance.ItemChosen(link, ItemCombinationMethod.Replace);
                        ExplorerTests.ExplorerJob.Choose(explorer, modelRow, "Select Connected Features");
                        string selected = string.Join(",", SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriFeatureItem>().Select(feature => feature.FeatureType.Name));

                        // The marking selected: it is taken off the link, the model to be saved.
                        ExplorerTests.ExplorerJob.Choose(explorer, modelRow, " Debug: Disconnect Features from NetElement");
                        // The test expects the marking to have no locational attributes left and
                        // the link to hold no features.
                        Result = new[] { allowedWithNothingSelected.ToString(), selected, marking.LocationalAttributes.Count.ToString(), link.GetAllFeatures().Count.ToString(), model.Modified.ToString() };
                    }
                    finally
                    {
                        // Both are cleared even when a step fails, so that the binder disposed at
                        // the end of the using block does not stay the current model set and its
                        // objects do not stay selected.
                        SelectManager.Instance.ClearCurrentSelection();
                        ApplicationBase.DataManager.CurrentModelSet = null;
                    }
                }
            }
        }

        [Fact]
        public void AModelsMenuRunsSelectConnectedAndDisconnectFeaturesOnTheObjectSelectedInTheModel()
        {
            using (var viewer = new ViewerDomain())
            {
                var job = viewer.Create<SelectedObjectJob>();
                job.RunWhenShown();
                viewer.Run();

                // job.Error is passed as the failure message, so an error in the job shows in the
                // test output.
                Assert.True(job.Error == null, job.Error);
                Assert.Equal(new[] { "False", "Road marking", "0", "0", "True" }, job.Result);
            }
        }
    }
}
