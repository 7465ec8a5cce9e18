using System;
using System.IO;
using System.Linq;
using System.Xml;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Actions.Configuration;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.Tools.Configuration;
using Cyvovo.Core.UI;
using Cyvovo.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Novapoint.Extensions.EDS.Tools;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The tools of the viewer's shipped configuration: its Tools section makes each tool and the action its
    /// ribbon button names.
    /// </summary>
    public class RibbonToolsTests
    {
        [Fact]
        public void ATaskToolButtonOfTheShippedRibbonStartsItsToolOnTheActiveModel()
        {
            ApplicationBase application = ShippedTools(out XmlDocument configuration);
            ButtonStartsItsToolOnTheActiveModel(application, configuration, "TasksFieldCodeSetButton", typeof(FieldCodeSetTool));
        }

        [Fact]
        public void EveryShippedToolIsMadeAndADesignToolButtonStartsItsToolOnTheActiveModel()
        {
            ApplicationBase application = ShippedTools(out XmlDocument configuration);
            // A tool whose constructor fails is only logged by the section: each must stand in the tool manager.
            foreach (XmlElement entry in configuration.GetElementsByTagName("Tool"))
            {
                string toolID = entry.GetAttribute("ClassID").Split(',')[0];
                Assert.True(application.ToolManager.Get(toolID) != null, toolID + " was not made");
            }
            ButtonStartsItsToolOnTheActiveModel(application, configuration, "TasksWatershedButton", typeof(WatershedTool));
        }

        [Fact]
        public void TheDesignTabsVolumeQuantityAndSlopeSurfaceButtonsStartTheirTools()
        {
            ApplicationBase application = ShippedTools(out XmlDocument configuration);
            ButtonStartsItsToolOnTheActiveModel(application, configuration, "TasksVolumeButton", typeof(VolumeTool));
            ButtonStartsItsToolOnTheActiveModel(application, configuration, "TasksQuantityTakeoffButton", typeof(Cyvovo.Beldalio.Extensions.Design.Tools.QuantityTakeoffTool));
            ButtonStartsItsToolOnTheActiveModel(application, configuration, "TasksSlopeSurfaceButton", typeof(Cyvovo.Beldalio.Extensions.Design.Tools.SlopeSurfaceTool));
        }

        [Fact]
        public void TheReferenceModelButtonStartsItsTool()
        {
            ApplicationBase application = ShippedTools(out XmlDocument configuration);
            ButtonStartsItsToolOnTheActiveModel(application, configuration, "TasksReferenceModelButton", typeof(ReferenceModelTool));
        }

        [Fact]
        public void AToolsOptionsPanelOfTheShippedRibbonIsShownOnlyWhileItsToolIsActive()
        {
            ApplicationBase application = ShippedTools(out XmlDocument configuration);
            Assert.True(RibbonConfigurationTests.TestApplication.LoadViewerConfiguration(application));
            UiRibbonTab tasks = application.UI.RibbonManager.FindRibbon("QuadriViewerRibbon").FindRibbonTab("TasksTab");
            // Each read of the configuration adds its panels again: those of the last read follow the tool.
            var panels = new[] { tasks.RibbonChunks.Last(c => c.Text == ConfigurationResources.FieldCodeStandardRibbonControl_ChunkText) };
            Assert.NotEmpty(panels);
            Assert.All(panels, panel => Assert.False(panel.Visible));
            ButtonStartsItsToolOnTheActiveModel(application, configuration, "TasksFieldCodeSetButton", typeof(FieldCodeSetTool),
                () => Assert.All(panels, panel => Assert.True(panel.Visible)));
            Assert.All(panels, panel => Assert.False(panel.Visible));
        }

        /// <summary>
        /// The application with the tools of the shipped Tools section (the rest of the configuration is not read
        /// into the shared test application: its actions would ask the viewer).
        /// </summary>
        internal static ApplicationBase ShippedTools(out XmlDocument configuration)
        {
            ApplicationBase application = ApplicationBase.Instance;
            // An application another test made (without the viewer's configuration and command line) is replaced.
            if (application?.UI == null || !(application is RibbonConfigurationTests.TestApplication))
            {
                application = new RibbonConfigurationTests.TestApplication();
                Assert.True(application.Start(new string[0]));
            }
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Default", "Application.xml");
            configuration = new XmlDocument();
            configuration.Load(path);
            if (application.ToolManager.Get(typeof(FieldCodeSetTool).FullName) == null)
            {
                using (RibbonConfigurationTests.TestApplication.ConfigureModel(application))
                    new ToolsSectionHandler().Read(configuration.GetElementsByTagName("Tools")[0], path);
                // As the viewer's read: the tools' actions take their texts and tooltips from the Actions section.
                new ActionsSectionHandler().Read(configuration.GetElementsByTagName("Actions")[0], path);
                RibbonConfigurationTests.TestApplication.SetViewerActionsAside(application);
            }
            return application;
        }

        private static void ButtonStartsItsToolOnTheActiveModel(ApplicationBase application, XmlDocument configuration, string buttonID, Type toolType, System.Action whileActive = null)
        {
            XmlElement button = configuration.GetElementsByTagName("RibbonButton").OfType<XmlElement>().Single(b => b.GetAttribute("ID") == buttonID);
            ActionBase action = application.ActionManager.Find(button.GetAttribute("ActionID"));
            ToolBase tool = application.ToolManager.Get(toolType.FullName);

            // Without an active model the task tool cannot start.
            Assert.False(action.IsAllowedToRun());

            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Roads", "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>", (model, folder) =>
            {
                Assert.True(action.IsAllowedToRun());
                action.Execute();
                Assert.True(tool.IsActive);
                Assert.Same(tool, application.ToolManager.ActiveTool);
                whileActive?.Invoke();
            });
            Assert.False(tool.IsActive);
        }
    }
}
