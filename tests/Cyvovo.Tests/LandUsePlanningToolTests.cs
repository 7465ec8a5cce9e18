using System;
using System.IO;
using System.Linq;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The Design chunk's Land Use Planning button in the viewer, started in the Norway configuration (the configuration
    /// is named by its country, as the tool reads it): Finish makes its task.
    /// </summary>
    public class LandUsePlanningToolTests
    {
        /// <summary>Once the viewer's main window is shown: starts the tool on a new model, finishes and notes the tasks.</summary>
        public class LandUsePlanningJob : ViewerJob
        {
            protected override void Run()
            {
                OnDefaultCatalogueModel("Plan", model =>
                {
                    UiRibbonTab tasks = ApplicationBase.Instance.UI.RibbonManager.FindRibbon("QuadriViewerRibbon").FindRibbonTab("TasksTab");
                    FinishChunkTests.Run(tasks, "TasksLandUsePlanningButton");
                    FinishChunkTests.Click(tasks, "FinishRibbonButton");
                    Result = new[] { ApplicationBase.Instance.Environment.CountryCode }.Concat(model.TaskTree.GetAllTaskDefinitions().Select(t => t.TaskTypeTag)).ToArray();
                });
            }
        }

        [Fact]
        public void TheLandUsePlanningButtonsToolAddsItsTaskOnFinishInTheNorwayConfiguration()
        {
            using (var viewer = new ViewerDomain())
            {
                var job = viewer.Create<LandUsePlanningJob>();
                job.RunWhenShown();
                viewer.Run();

                Assert.True(job.Error == null, job.Error);
                Assert.Equal(new[] { "Norway", "LandUsePlanning" }, job.Result);
            }
        }
    }
}
