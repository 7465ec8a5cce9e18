using System;
using System.IO;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.PresentAs;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The present as KML tool of the shipped Tools section, performing a KML task of a model made here.
    /// </summary>
    public class PresentAsKmlToolTests
    {
        [Theory]
        [InlineData("Active view", "", false)]
        [InlineData("Plan 1", "Plan 1", true)]
        public void AKmlTaskOpensWithItsPlanViewAndOutputFile(string storedPlanView, string planView, bool hasStoredPlanView)
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            var tool = (KMLTool)application.ToolManager.Get(typeof(KMLTool).FullName);
            string folder = Path.Combine(Path.GetTempPath(), "PresentAsKmlToolTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string registryFile = Path.Combine(folder, "Roads.xml");
            File.WriteAllText(registryFile, "<TypeRegistry id=\"7\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"PresentAsKmlToolTests\">" +
                "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType></TypeRegistry>");
            var models = new ModelSet();
            try
            {
                using (RibbonConfigurationTests.TestApplication.ConfigureModel(application))
                using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                {
                    models.Models.Add(model);
                    models.ActiveModel = model;
                    ApplicationBase.DataManager.CurrentModelSet = models;
                    try
                    {
                        QuadriTaskDefinition task = model.TaskTree.Root.CreateTaskDefinition(new KMLTaskSerializer().Definition, "Roads as KML");
                        var stored = new KMLTaskSerializer();
                        stored.Initialize(task);
                        stored.PlanView = storedPlanView;
                        stored.OutputKmlFile = Path.Combine(folder, "Roads.kml");

                        tool.PerformTask(task);
                        Assert.Same(tool, application.ToolManager.ActiveTool);
                        // "Active view" is no stored plan view: the tool asks for one before it writes the file.
                        Assert.Equal(planView, tool.Options.SelectedPlanView);
                        Assert.Equal(hasStoredPlanView, tool.Options.HasStoredPlanWindowTask);
                        Assert.Equal(Path.Combine(folder, "Roads.kml"), tool.Options.SaveFileName);
                        Assert.Same(model, tool.Options.CurrentModel);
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
    }
}
