using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Cyvovo.Core.Application;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.OSG;
using Cyvovo.Novapoint.Extensions.Topics.Tools;
using Xunit;
using AddTopicPointFSM = Cyvovo.Novapoint.Extensions.Topics.Tools.AddTopicPointFSM.FSM;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Topics: a topic point picked on a model, as the topics panel starts the marker tool.
    /// </summary>
    public class TopicsTests : IDisposable
    {
        private readonly bool m_Configured;
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "TopicsTests_" + Guid.NewGuid().ToString("N"));

        public TopicsTests()
        {
            ApplicationBase application = ApplicationBase.Instance;
            if (application?.UI == null)
            {
                application = new RibbonConfigurationTests.TestApplication();
                Assert.True(application.Start(new string[0]));
            }
            if (application.DebugSettings == null)
                application.DebugSettings = new NovapointDebugSettings(new NovapointCommandLineInterpreter(), new FeatureToggles());
            if (!QuadriModel.IsConfigured)
            {
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "TopicsTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry() });
                m_Configured = true;
            }
            Directory.CreateDirectory(m_Folder);
        }

        public void Dispose()
        {
            if (m_Configured)
                QuadriModel.Unconfigure();
            Directory.Delete(m_Folder, true);
        }

        private QuadriModel NewModel(out QuadriFeatureItem road)
        {
            string registryFile = Path.Combine(m_Folder, "Roads.xml");
            File.WriteAllText(registryFile, "<TypeRegistry id=\"7\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"TopicsTests\">" +
                "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType></TypeRegistry>");
            QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Roads" + QuadriModel.FileExtension),
                new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
            road = model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
            return model;
        }

        [Fact]
        public void TheMarkerToolGivesThePointPickedOnAFeatureAndAMissWaitsForTheNextClick()
        {
            QuadriFeatureItem road;
            using (QuadriModel model = NewModel(out road))
            {
                ApplicationBase application = ApplicationBase.Instance;
                SelectManager.Instance.ClearCurrentSelection();
                // The topics panel registers the tool's handler and starts the pick when its page asks.
                application.FsmInteractionManager.RegisterInteractionHandler(new AddTopicPointInteractionHandler());
                var results = new List<AddTopicPointResult>();
                AddTopicPointController controller = AddTopicPointInteractionHandler.StartPickPoint(result => results.Add((AddTopicPointResult)result));
                try
                {
                    AddTopicPointFSM fsm = Assert.IsType<AddTopicPointFSM>(application.FsmManager.Current);

                    // The view's control the clicks come from: the tool picks through its selection handler alone.
                    var view = new OsgControlBase();
                    // A click on nothing gives no point.
                    Assert.True(fsm.Consume("Mouse1Released", new OSGParamArgs { Source = view, MouseWorldCoords = new Point3D(900, 900, 0) }));
                    Assert.True(view.IsPickHandlerEnabled("Selection"));
                    Assert.False(view.IsPickHandlerEnabled("Rectangle"));
                    Assert.Empty(results);

                    // A click on the road, which the view then selects, gives the point and the road's id.
                    var hit = new Point3D(10, 20, 3);
                    var click = new OSGParamArgs { Source = view, MouseWorldCoords = hit };
                    click.IntersectionInfo.IntersectedFeatures.Add(new IntersectionData(road, hit, 1));
                    Assert.True(fsm.Consume("Mouse1Released", click));
                    Assert.Empty(results);
                    SelectManager.Instance.MultipleItemsChosen(new[] { new SelectedItemBase(road) }, ItemCombinationMethod.SetCurrent);

                    AddTopicPointResult added = Assert.Single(results);
                    Assert.Equal(InteractionMode.Add, added.Mode);
                    Assert.Equal(hit, added.Point);
                    Assert.Equal(road.FeatureId.ToString(), added.FeatureId);
                    Assert.Null(fsm.Point);
                }
                finally
                {
                    AddTopicPointInteractionHandler.FinishPickPoint(controller);
                    SelectManager.Instance.ClearCurrentSelection();
                }
            }
        }
    }
}
