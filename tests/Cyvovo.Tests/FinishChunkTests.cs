using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The finish chunk of the shipped ribbon's Tasks tab: its Finish and Cancel confirm and cancel the comprehensive
    /// tool a button started, whose steps' options show while it is active.
    /// </summary>
    public class FinishChunkTests
    {
        /// <summary>The shipped ribbon's Tasks tab, read into the test application.</summary>
        internal static UiRibbonTab TasksTab(ApplicationBase application)
        {
            Assert.True(RibbonConfigurationTests.TestApplication.LoadViewerConfiguration(application));
            return application.UI.RibbonManager.FindRibbon("QuadriViewerRibbon").FindRibbonTab("TasksTab");
        }

        /// <summary>The shown item of the tab with the ID (of the last configuration read where it stands more than once).</summary>
        internal static UiRibbonChunkItem Item(UiRibbonTab tab, string id)
        {
            return Items(tab, id).Last();
        }

        /// <summary>The shown items of the tab with the ID, in their order.</summary>
        internal static IEnumerable<UiRibbonChunkItem> Items(UiRibbonTab tab, string id)
        {
            return tab.RibbonChunks.SelectMany(Items).Where(item => item.ID == id && item.Visible && Parents(item).All(parent => parent.Visible));
        }

        /// <summary>The item's items and theirs.</summary>
        internal static IEnumerable<UiRibbonChunkItem> Items(UiRibbonChunkItem item)
        {
            return item.RibbonChunkItems.SelectMany(child => new[] { child }.Concat(Items(child)));
        }

        private static IEnumerable<UiRibbonChunkItem> Parents(UiRibbonChunkItem item)
        {
            for (UiRibbonChunkItem parent = item.ParentItem; parent != null; parent = parent.ParentItem)
                yield return parent;
        }

        /// <summary>Runs the action of the tab's button through the action manager, as a click on it does.</summary>
        internal static void Run(UiRibbonTab tab, string buttonId)
        {
            ActionBase action = ApplicationBase.Instance.ActionManager.Find(Item(tab, buttonId).Action.Id);
            Assert.True(action.IsAllowedToRun());
            action.Execute();
        }

        /// <summary>Runs the action of the finish chunk's Finish or Cancel button, as a click on it does.</summary>
        internal static void Click(UiRibbonTab tasks, string buttonId)
        {
            FinishChunk finish = tasks.RibbonChunks.OfType<FinishChunk>().First();
            UiRibbonButton button = buttonId == "FinishRibbonButton" ? finish.FinishButton : finish.CancelButton;
            Assert.Equal(buttonId, button.ID);
            ActionBase action = ApplicationBase.Instance.ActionManager.Find(button.Action.Id);
            Assert.True(action.IsAllowedToRun());
            action.Execute();
        }

        [Fact]
        public void TheImportButtonShowsItsOpenFileStepWhileActiveAndTheFinishChunksCancelEndsIt()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            UiRibbonTab tasks = TasksTab(application);
            // Each read of the configuration adds the step's options again: those of the last read follow the tool.
            var openFile = new[] { tasks.RibbonChunks.Single(c => c.ID == "TasksToolsChunk").RibbonChunkItems
                .Last(item => item.RibbonChunkItems.Any(b => b.ID == "OpenFilesButton")) };
            Assert.NotEmpty(openFile);
            Assert.All(openFile, item => Assert.False(item.Visible));
            XmlElement button = configuration.GetElementsByTagName("RibbonButton").OfType<XmlElement>().Single(b => b.GetAttribute("ID") == "TasksImportButton");
            ToolBase tool = application.ToolManager.Get(typeof(ImportProcessComprehensiveTool).FullName);

            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Roads", "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>", (model, folder) =>
            {
                application.ActionManager.Find(button.GetAttribute("ActionID")).Execute();
                Assert.Same(tool, application.ToolManager.ActiveTool);
                // The step is not on the tool stack: its parent hands it on.
                Assert.All(openFile, item => Assert.True(item.Visible));

                Click(tasks, "CancelRibbonButton");

                Assert.Null(application.ToolManager.ActiveTool);
                Assert.All(openFile, item => Assert.False(item.Visible));
            });
        }
    }
}
