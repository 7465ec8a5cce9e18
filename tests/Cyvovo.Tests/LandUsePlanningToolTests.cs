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
                Directory.CreateDirectory(Folder);
                string catalogue = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Default", "FeatureCatalogs", "Default.xml");
                using (var binder = new Binder(Path.Combine(Folder, "Project" + Binder.FileExtension)))
                {
                    QuadriModel model = QuadriModel.CreateNew(Path.Combine(Folder, "Plan" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = catalogue }, QuadriModelCategory.Local);
                    binder.Models.Add(model);
                    binder.ActiveModel = model;
                    ApplicationBase.DataManager.CurrentModelSet = binder;
                    try
                    {
                        UiRibbonTab tasks = ApplicationBase.Instance.UI.RibbonManager.FindRibbon("QuadriViewerRibbon").FindRibbonTab("TasksTab");
                        FinishChunkTests.Run(tasks, "TasksLandUsePlanningButton");
                        FinishChunkTests.Click(tasks, "FinishRibbonButton");
                        Result = new[] { ApplicationBase.Instance.Environment.CountryCode }.Concat(model.TaskTree.GetAllTaskDefinitions().Select(t => t.TaskTypeTag)).ToArray();
                    }
                    finally
                    {
                        ApplicationBase.Instance.ToolManager.CancelActiveTool();
                        ApplicationBase.DataManager.CurrentModelSet = null;
                    }
                }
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
