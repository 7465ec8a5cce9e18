using System;
using System.IO;
using Cyvovo.Core.Application;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Home > Exit while a Tasks tab tool is active: the tool is cancelled as the binder closes and the viewer ends
    /// without an error.
    /// </summary>
    public class ExitWithActiveToolTests
    {
        /// <summary>
        /// Makes a new model, saves it, starts Import from its Tasks tab action and leaves by Home > Exit's action.
        /// </summary>
        private class ExitProbe : ModelFileTests.ViewerProbe
        {
            public bool ImportActive { get; private set; }

            public bool MainWindowClosed { get; private set; }

            protected override void Run(string folder)
            {
                var actions = ApplicationBase.Instance.ActionManager;
                actions.Find("Cyvovo.Novapoint.BinderActions.NewModel").Execute();
                actions.Find("Cyvovo.Novapoint.BinderActions.Save").Execute();
                actions.Find("Cyvovo.Novapoint.Tools.ImportProcessComprehensiveTool").Execute();
                ImportActive = ApplicationBase.Instance.ToolManager.ActiveTool?.GetType().Name == "ImportProcessComprehensiveTool";
                ApplicationBase.Instance.MainForm.FormClosed += (s, a) => MainWindowClosed = true;
                actions.Find("Cyvovo.Core.Application.ApplicationBase.Exit").Execute();
            }
        }

        [Fact]
        public void ExitWithImportActiveCancelsItAndEndsTheViewerWithoutAnError()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ExitWithActiveToolTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (var viewer = new ViewerDomain())
                {
                    var probe = viewer.Create<ExitProbe>();
                    probe.RunWhenShown(folder);
                    viewer.Run();

                    Assert.True(probe.ImportActive);
                    Assert.True(probe.MainWindowClosed);
                    Assert.Null(probe.Failure);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
