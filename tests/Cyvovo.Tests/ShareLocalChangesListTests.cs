using System.Linq;
using System.Xml;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Server.UI.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The Share chunk's list button: the step of the Share tool that lists the local changes (its task selection dialog).
    /// </summary>
    public class ShareLocalChangesListTests
    {
        [Fact]
        public void TheShareChunksListButtonRunsTheShareToolsLocalChangesListStep()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            XmlElement button = configuration.GetElementsByTagName("RibbonButton").OfType<XmlElement>().Single(b => b.GetAttribute("ID") == "ShareLocalChangesListButton");
            var share = (ShareToServerComprehensiveTool)application.ToolManager.Get(typeof(ShareToServerComprehensiveTool).FullName);

            // The share tool's action, which a test application sets aside, is given back as the viewer's ribbon read has it.
            RibbonConfigurationTests.TestApplication.RestoreShareToolAction(application);
            try
            {
                var step = Assert.IsType<ToolAction>(application.ActionManager.Find(button.GetAttribute("ActionID")));

                Assert.IsType<ShowLocalChangesInListTool>(step.Tool);
                Assert.Contains(step.Tool, share.Tools);
            }
            finally
            {
                RibbonConfigurationTests.TestApplication.SetViewerActionsAside(application);
            }
        }
    }
}
