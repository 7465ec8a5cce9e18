using System;
using System.IO;
using System.Linq;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Xunit;

namespace Cyvovo.Tests
{
    public class ZzSurveyTests
    {
        [Fact]
        public void Survey()
        {
            var log = new System.Text.StringBuilder();
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
            foreach (string id in System.Environment.GetEnvironmentVariable("SURVEY").Split(','))
            {
                RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Roads", "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>", (model, folder) =>
                {
                    try
                    {
                        log.AppendLine(id + " start"); File.WriteAllText("/tmp/f3/survey.txt", log.ToString());
                        FinishChunkTests.Run(tasks, id);
                        var tool = application.ToolManager.ActiveTool;
                        log.AppendLine(id + ": active=" + tool?.ToolID + " canConfirm=" + application.ToolManager.CanConfirmActiveComprehensiveTool());
                    }
                    catch (Exception e) { log.AppendLine(id + " threw " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
                    File.WriteAllText("/tmp/f3/survey.txt", log.ToString());
                });
            }
        }
    }
}
