using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Licensing;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The application configuration: a ribbon read from the XML of the configuration gives the
    /// tabs, chunks and buttons it names, bound to the actions of the action classes it lists.
    /// </summary>
    public class RibbonConfigurationTests
    {
        public static class Commands
        {
            public static int Saved;

            [ActionMethod("Save", "Saves the model")]
            public static void Save()
            {
                Saved++;
            }
        }

        /// <summary>
        /// The smallest application the configuration can be read into.
        /// </summary>
        internal class TestApplication : ApplicationBase
        {
            /// <summary>As the viewer has from its start, the application has its environment: the actions ask its
            /// feature toggles on every idle update.</summary>
            public TestApplication()
            {
                Environment = new NovapointEnvironment(NovapointLicenseModeEnum.ViewerOnly, "0.0", "ENU", "Norway");
            }

            /// <summary>As the viewer's, the application has its configuration (its folders: an import writes its log there).</summary>
            private readonly ConfigurationBase m_Configuration = new NovapointConfiguration(new[] { new ApplicationVersionDescription("Brimeto", "QuadriViewer", "24.00", "QuadriViewer") });

            public override void OnStart(CommandLineInterpreter commandLine)
            {
            }

            /// <summary>As the viewer does: the import asks its command line whether it takes objects with validation errors.</summary>
            public override CommandLineInterpreter OnInterpretArgs(string[] args)
            {
                var commandLine = new NovapointCommandLineInterpreter();
                commandLine.Interpret(args);
                return commandLine;
            }

            public override bool OnInitConfiguration()
            {
                // As the viewer does: the debug settings come from the command line (ribbon items ask them).
                DebugSettings = new NovapointDebugSettings((NovapointCommandLineInterpreter)CommandLine, new FeatureToggles());
                return true;
            }

            public override IDataManager OnCreateDataManager()
            {
                return new DataManager();
            }

            public override ConfigurationBase Configuration
            {
                get { return m_Configuration; }
            }

            protected override Form OnCreateMainForm()
            {
                return new Form();
            }

            /// <summary>
            /// As the viewer does at start, gives the application its environment and configures the
            /// model (its task performer registry offered as a service), so the program's tools can be
            /// made; disposing lets a model configured here go again.
            /// </summary>
            public static IDisposable ConfigureModel(ApplicationBase application)
            {
                if (application != null && application.Environment == null)
                    application.Environment = new NovapointEnvironment(NovapointLicenseModeEnum.ViewerOnly, "0.0", "ENU", "Norway");
                // Each configuration read gets a registry of its own, as the viewer's one read at start does: tools
                // that register their task result providers when made register them once per registry.
                var registry = new TaskPerformerRegistry();
                ServiceManager.Instance.AddService(typeof(TaskPerformerRegistry), registry);
                if (QuadriModel.IsConfigured)
                    return new ModelConfiguration(false);
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "TestApplication", MainThread = Thread.CurrentThread, TaskPerformerRegistry = registry, DataManager = application == null ? null : DataManager });
                return new ModelConfiguration(true);
            }

            private sealed class ModelConfiguration : IDisposable
            {
                private readonly bool m_Configured;

                public ModelConfiguration(bool configured)
                {
                    m_Configured = configured;
                }

                public void Dispose()
                {
                    if (m_Configured)
                        QuadriModel.Unconfigure();
                }
            }

            /// <summary>
            /// Reads the viewer's shipped configuration into the application, its model configured first. The
            /// extension manager's action and the server actions ask the viewer application whether they may run, and
            /// every application of the test run asks its actions so while the message loop idles: a test application
            /// sets them aside.
            /// </summary>
            public static bool LoadViewerConfiguration(ApplicationBase application)
            {
                using (ConfigureModel(application))
                {
                    RestoreShareToolAction(application);
                    // The viewer reads its ribbon once: the tool panels an earlier read registered are let go, so that a
                    // tool's options show in one panel each (two panels of one tool answer each other's changes for ever).
                    ((System.Collections.IList)typeof(UiRibbonToolManager).GetField("m_Controls", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .GetValue(application.UI.RibbonToolManager)).Clear();
                    bool loaded = application.LoadConfiguration(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Default", "Application.xml"));
                    SetViewerActionsAside(application);
                    return loaded;
                }
            }

            /// <summary>The share tool's panels are bound to its action when the ribbon is read: a tool made by an earlier read
            /// gets its action again, as the viewer's one read has it.</summary>
            public static void RestoreShareToolAction(ApplicationBase application)
            {
                ToolBase share = application.ToolManager.Get("Cyvovo.Novapoint.Core.Server.UI.Tools.ShareToServerComprehensiveTool");
                if (share != null && application.ActionManager.Find(share.ToolID) == null)
                    application.ActionCreator.MakeActionForTool(share);
            }

            /// <summary>
            /// Runs <paramref name="test"/> on a new local model named <paramref name="name"/>, of a type registry of
            /// <paramref name="featureTypes"/>, made in a folder of its own (handed to the test, deleted after) and the
            /// active model of the current model set; after it the active tool is cancelled and the set let go.
            /// </summary>
            public static void OnActiveModel(ApplicationBase application, string name, string featureTypes, Action<QuadriModel, string> test)
            {
                string folder = Path.Combine(Path.GetTempPath(), name + "_" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                string registryFile = Path.Combine(folder, name + ".xml");
                File.WriteAllText(registryFile, "<TypeRegistry id=\"7\" name=\"" + name + "\" standard=\"Test\" owner=\"Qg4\" producer=\"Cyvovo.Tests\">" + featureTypes + "</TypeRegistry>");
                try
                {
                    using (ConfigureModel(application))
                    using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, name + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                    {
                        var models = new ModelSet();
                        models.Models.Add(model);
                        models.ActiveModel = model;
                        ApplicationBase.DataManager.CurrentModelSet = models;
                        try
                        {
                            test(model, folder);
                        }
                        finally
                        {
                            application.ToolManager.CancelActiveTool();
                            ApplicationBase.DataManager.CurrentModelSet = null;
                        }
                    }
                }
                finally
                {
                    Directory.Delete(folder, true);
                }
            }

            /// <summary>Takes the actions that ask the viewer application whether they may run (the extension manager's, the
            /// server actions, the model actions) out of the application.</summary>
            public static void SetViewerActionsAside(ApplicationBase application)
            {
                application.ActionManager.Remove("Cyvovo.Novapoint.Forms.LoadFormActions.ShowExtensionForm");
                foreach (var action in application.ActionManager.Actions.Where(action => action.Id != null && (action.Id.StartsWith("Cyvovo.Novapoint.Core.Server.UI.ServerActions.") || action.Id == "Cyvovo.Novapoint.Core.Server.UI.Tools.ShareToServerComprehensiveTool"
                    || action.Id.StartsWith("Cyvovo.Novapoint.QuadriModelActions.") || action.Id.StartsWith("Cyvovo.Novapoint.NewTaskDefinitionAction."))).ToList())
                {
                    application.ActionManager.Remove(action);
                }
            }
        }

        private const string Configuration = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Application xmlns=""Cyvovo.Core.Application"">
  <SectionHandlers>
    <SectionHandler SectionName=""ActionClasses"" ClassID=""Cyvovo.Core.Actions.Configuration.ActionClassesSectionHandler, Cyvovo.Novapoint"" />
    <SectionHandler SectionName=""Ribbons"" ClassID=""Cyvovo.Core.UI.Configuration.RibbonSectionHandler, Cyvovo.Novapoint"" />
  </SectionHandlers>
  <ActionClasses>
    <ActionClass ClassID=""Cyvovo.Tests.RibbonConfigurationTests+Commands, Cyvovo.Tests"" />
  </ActionClasses>
  <UI xmlns=""Cyvovo.Core.UI.Config"">
    <Ribbons>
      <Ribbon ID=""MainRibbon"" Text=""Main"">
        <RibbonTab ID=""HomeTab"" Text=""Home"">
          <RibbonChunk ID=""FileChunk"" Text=""File"">
            <RibbonButton ID=""SaveButton"" ActionID=""Cyvovo.Tests.RibbonConfigurationTests+Commands.Save"" ToolTip=""Save the model"" />
            <RibbonButton ID=""HelpButton"" Text=""Help"" Style=""ToggleButton"" />
          </RibbonChunk>
        </RibbonTab>
        <RibbonTab ID=""ViewTab"" Text=""View"" />
      </Ribbon>
    </Ribbons>
  </UI>
</Application>";

        [Fact]
        public void RibbonReadFromConfigurationHasTheTabsChunksAndButtonsItNames()
        {
            // An application made by another test without a user interface is not started here:
            // this test makes and starts its own.
            ApplicationBase application = ApplicationBase.Instance;
            if (application?.UI == null)
            {
                application = new TestApplication();
                Assert.True(application.Start(new string[0]));
            }
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, Configuration);
                Assert.True(application.LoadConfiguration(path));
            }
            finally
            {
                File.Delete(path);
            }

            UiRibbon ribbon = application.UI.RibbonManager.FindRibbon("MainRibbon");
            Assert.NotNull(ribbon);
            Assert.Equal(new[] { "HomeTab", "ViewTab" }, ribbon.RibbonTabs.Select(t => t.ID));
            UiRibbonTab home = ribbon.FindRibbonTab("HomeTab");
            Assert.Equal("Home", home.Text);
            UiRibbonChunk chunk = Assert.Single(home.RibbonChunks);
            Assert.Equal("FileChunk", chunk.ID);
            Assert.Equal(new[] { "SaveButton", "HelpButton" }, chunk.RibbonChunkItems.Select(i => i.ID));

            // The save button shows its action and runs it; the configured tool tip wins.
            UiRibbonChunkItem save = chunk.RibbonChunkItems[0];
            Assert.NotNull(save.Action);
            Assert.Equal("Save", save.Text);
            Assert.Equal("Save the model", save.Tooltip);
            int saved = Commands.Saved;
            save.PerformClick();
            Assert.Equal(saved + 1, Commands.Saved);
            Assert.Equal("Help", chunk.RibbonChunkItems[1].Text);
            // A style named as other versions name it is the same style.
            Assert.Equal(UiRibbonButton.ButtonStyle.Toggle, ((UiRibbonButton)chunk.RibbonChunkItems[1]).Style);
        }
    }
}
