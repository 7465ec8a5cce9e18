/*
 * Tests share one running application. The constructor starts a test application only when none
 * with a UI exists, configures a model, fills environment and debug settings that are unset, and
 * makes a temporary folder that Dispose removes. Some tests run directly against that application
 * and restore the globals they change (feature toggles, current model set, the API URL setting,
 * windows, selection) in finally blocks. The topics panel test runs as a viewer job once the
 * viewer's main window is shown. The saved-view test builds the panel's internal API objects by
 * reflection and drives them against a local Connect server holding one project and one view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Application;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.OSG;
using Cyvovo.Novapoint.Extensions.ConnectApplications;
using Cyvovo.Novapoint.Extensions.Topics.Tools;
using Brimeto.Connect.Server;
using Brimeto.Connect.WorkspaceApi.APIs;
using Xunit;
using AddTopicPointFSM = Cyvovo.Novapoint.Extensions.Topics.Tools.AddTopicPointFSM.FSM;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Topics: a topic's saved view opened in the active 3D view, as the topics page asks through the
    /// workspace API; a topic point picked on a model, as the topics panel starts the marker tool.
    /// </summary>
    public class TopicsTests : IDisposable
    {
        /// <summary>
        /// Returned by ConfigureModel and disposed in Dispose.
        /// </summary>
        private readonly IDisposable m_Model;
        /// <summary>
        /// A per-instance folder under temp, unique by GUID; registry and model files go here, and
        /// Dispose deletes it with its contents.
        /// </summary>
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "TopicsTests_" + Guid.NewGuid().ToString("N"));

        public TopicsTests()
        {
            ApplicationBase application = ApplicationBase.Instance;
            // A started application is reused, so a test application is started, with no
            // command-line arguments, only when no application with a UI exists yet.
            if (application?.UI == null)
            {
                application = new RibbonConfigurationTests.TestApplication();
                Assert.True(application.Start(new string[0]));
            }
            m_Model = RibbonConfigurationTests.TestApplication.ConfigureModel(application);
            // The addresses of the cloud services, as the start reads them (Environment.Default.config).
            if (application.Environment.EnvironmentInfo == null)
                application.Environment.EnvironmentInfo = new EnvironmentInfo(Environments.Default);
            // Set only when unset, so settings an earlier start made are kept.
            if (application.DebugSettings == null)
                application.DebugSettings = new NovapointDebugSettings(new NovapointCommandLineInterpreter(), new FeatureToggles());
            Directory.CreateDirectory(m_Folder);
        }

        public void Dispose()
        {
            m_Model.Dispose();
            Directory.Delete(m_Folder, true);
        }

        /// <summary>
        /// Writes a registry with one feature type, id 1, with one attribute of spatial type 3,
        /// makes a local model from it and creates one feature of that type in an empty feature
        /// set. The caller owns and disposes the model.
        /// </summary>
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
        public void TheViewTabsBcfTopicsButtonOpensTheTopicsPanelOnceAModelIsOpen()
        {
            ApplicationBase application = ApplicationBase.Instance;
            // The program sets up its access manager (sign-in) before it reads its configuration.
            if (ApplicationBase.AccessManager == null)
            {
                // The private static field behind AccessManager is set by reflection to a
                // Moq-built AccessManagerBase when nothing has set it yet.
                typeof(AccessManagerBase).GetField("m_AccessManager", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                    .SetValue(null, new Moq.Mock<AccessManagerBase>().Object);
            }
            // A view an earlier test's window took down with it is disposed, and its action no longer follows it:
            // the configuration read below makes such a view anew.
            foreach (UiViewBase disposed in application.UI.WindowManager.Views.Where(view => view.IsDisposed).ToList())
                application.UI.WindowManager.Views.Remove(disposed);
            // Reading the configuration registers the ribbon item and actions looked up below; the
            // ribbon item's id joins its parts with an underscore where the action's id uses a
            // colon.
            Assert.True(RibbonConfigurationTests.TestApplication.LoadViewerConfiguration(application));
            Assert.NotNull(application.UI.RibbonManager.FindRibbonItem("ViewTab", "ViewsChunk", "Cyvovo.Core.UI.ViewGroupAction_BcfTopicsViewId"));
            var action = Assert.IsType<ActivateViewAction>(application.ActionManager.Find("Cyvovo.Core.UI.ViewGroupAction:BcfTopicsViewId"));
            Assert.IsType<BcfTopicsViewContainer>(action.View);
            // The live sharing panel's button on the Home tab is shown only where its feature is turned on.
            var liveSharing = Assert.IsType<ActivateViewAction>(application.ActionManager.Find("Cyvovo.Core.UI.ViewGroupAction:LiveSharingViewId"));
            // The application's toggles are kept and put back in finally, so later tests see them
            // unchanged; a fresh FeatureToggles has live sharing off, and Update recomputes
            // Visible from it.
            FeatureToggles toggles = application.Environment.FeatureToggles;
            try
            {
                application.Environment.FeatureToggles = new FeatureToggles();
                liveSharing.Update();
                Assert.False(liveSharing.Visible);
                application.Environment.FeatureToggles.OverrideValue("EnableLiveSharing", true);
                liveSharing.Update();
                Assert.True(liveSharing.Visible);
            }
            finally
            {
                application.Environment.FeatureToggles = toggles;
            }

            // The current model set is global; it is restored in finally even if an assertion
            // fails.
            ModelSet previous = ApplicationBase.DataManager.CurrentModelSet;
            QuadriFeatureItem road;
            using (QuadriModel model = NewModel(out road))
            {
                try
                {
                    // Topics belong to a model: without one the panel cannot be opened.
                    ApplicationBase.DataManager.CurrentModelSet = new ModelSet();
                    // An empty model set, with no active model, must refuse the action.
                    Assert.False(action.IsAllowedToRun());
                    var models = new ModelSet();
                    models.Models.Add(model);
                    models.ActiveModel = model;
                    ApplicationBase.DataManager.CurrentModelSet = models;
                    Assert.True(action.IsAllowedToRun());
                }
                finally
                {
                    ApplicationBase.DataManager.CurrentModelSet = previous;
                }
            }
        }

        /// <summary>Once the viewer's main window is shown: opens the topics panel on a model of no online project.</summary>
        public class TopicsPanelJob : ViewerJob
        {
            protected override void Run()
            {
                Directory.CreateDirectory(Folder);
                string registryFile = Path.Combine(Folder, "Roads.xml");
                // Registry with a single feature type and no attributes; the model is disposed
                // when the job ends.
                File.WriteAllText(registryFile, "<TypeRegistry id=\"7\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"TopicsTests\"><FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>");
                using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(Folder, "Roads" + QuadriModel.FileExtension),
                    new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                {
                    var models = new ModelSet();
                    models.Models.Add(model);
                    models.ActiveModel = model;
                    ApplicationBase.DataManager.CurrentModelSet = models;
                    var action = (ActivateViewAction)ApplicationBase.Instance.ActionManager.Find("Cyvovo.Core.UI.ViewGroupAction:BcfTopicsViewId");
                    try
                    {
                        action.Execute();
                        // Lets pending window messages run so the panel has shown its labels
                        // before they are read.
                        System.Windows.Forms.Application.DoEvents();
                        // Only visible labels are taken, so the result is the message the panel
                        // shows.
                        Result = action.View.Controls.OfType<System.Windows.Forms.Label>().Where(label => label.Visible).Select(label => label.Text).ToArray();
                    }
                    finally
                    {
                        // Hidden and the model set cleared before the model is disposed at the end
                        // of the using block.
                        action.View.Hide();
                        ApplicationBase.DataManager.CurrentModelSet = null;
                    }
                }
            }
        }

        /// <summary>The panel opened shows the topics page or says why it cannot: here nobody is signed in.</summary>
        [Fact]
        public void TheTopicsPanelOpenedSaysWhyItShowsNoTopics()
        {
            using (var viewer = new ViewerDomain())
            {
                var job = viewer.Create<TopicsPanelJob>();
                // The job runs once the main window is shown; Run returns when the viewer ends,
                // and any error the job caught is shown as the assertion's message.
                job.RunWhenShown();
                viewer.Run();

                Assert.True(job.Error == null, job.Error);
                Assert.Equal(new[] { "You are not signed in." }, job.Result);
            }
        }

        [Fact]
        public void ATopicsSavedViewOpensInTheActive3DView()
        {
            ApplicationBase application = ApplicationBase.Instance;
            // The Connect server stand-in on a free port of this machine, which the BrimetoConnectApiUrl setting names, with a topic's view.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            // Port 0 lets the system choose a free port; the listener is stopped at once so the
            // server below can bind it.
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            EnvironmentInfo environment = application.Environment.EnvironmentInfo;
            // The setting is written by reflection, and the configured value is kept to be put
            // back in finally.
            var setting = typeof(EnvironmentInfo).GetProperty("BrimetoConnectApiUrl");
            string configured = environment.BrimetoConnectApiUrl;
            setting.SetValue(environment, "http://localhost:" + port + "/connect/api/");
            using (var server = new ConnectServer(new Uri(environment.BrimetoConnectApiUrl)))
            using (var host = new System.Windows.Forms.Form())
            using (var window = new Window3D())
            {
                server.Start();
                var project = server.AddProject("Ring road", "europe");
                // One project and one view whose camera has target (5000, 2000, 0), distance 1000,
                // pitch pi/2, yaw 0 and view angle 0.8; the asserts below check the values this
                // view gives the 3D window.
                var camera = new Brimeto.Connect.Client.Models.Camera { TargetX = 5000, TargetY = 2000, TargetZ = 0, Distance = 1000, Pitch = Math.PI / 2, Yaw = 0, ViewAngle = 0.8 };
                string viewId = server.AddView(project.Identifier, "Crack in the wall", camera).Identifier;

                // The view shown in the main window's documents and made the active window, as the window driver does.
                application.UI.WindowManager.Windows.Add(window);
                window.Dock = System.Windows.Forms.DockStyle.Fill;
                host.Controls.Add(window);
                try
                {
                    host.Show();
                    // The window manager's private ActivateWindow is invoked so FindActiveWindow
                    // returns this window, the one SelectView must change.
                    typeof(UiWindowManager).GetMethod("ActivateWindow", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(application.UI.WindowManager, new object[] { window });
                    Assert.Same(window, application.UI.WindowManager.FindActiveWindow());

                    // The topics panel's APIs, as it hands them to the page's workspace API client.
                    var settings = new WorkspaceApiSettings { ProjectId = project.Identifier, AccessToken = "token-1", UiControl = host };
                    var assembly = typeof(WorkspaceApiSettings).Assembly;
                    const System.Reflection.BindingFlags any = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
                    // The view support and API classes are not public, so they are made by
                    // reflection from the assembly of WorkspaceApiSettings, with the settings
                    // passed to each; both APIs share the one view support object.
                    object viewSupport = Activator.CreateInstance(assembly.GetType("Cyvovo.Novapoint.Extensions.ConnectApplications.ViewSupportBcfTopics"), any, null, new object[] { settings }, null);
                    var viewApi = (IViewApi)Activator.CreateInstance(assembly.GetType("Cyvovo.Novapoint.Extensions.ConnectApplications.ViewApi"), any, null, new[] { settings, viewSupport }, null);

                    // Wait blocks until the view is applied to the active window; the asserts that
                    // follow compare to nine decimal places.
                    viewApi.SelectView(viewId, null).Wait();

                    Assert.Equal(5, window.CameraPosition.X, 9);
                    Assert.Equal(1, window.CameraPosition.Y, 9);
                    Assert.Equal(1, window.CameraDirection.Y, 9);
                    Assert.Equal(0.8, window.FieldOfView);

                    // The page reads the view's camera back, as it saves a new topic's view.
                    var viewerApi = (IViewerApi)Activator.CreateInstance(assembly.GetType("Cyvovo.Novapoint.Extensions.ConnectApplications.ViewerApi"), any, null, new[] { settings, viewSupport }, null);
                    // Result blocks for the camera read back from the same window; position and
                    // pitch must match what the view set.
                    Camera seen = viewerApi.GetCamera().Result;
                    Assert.Equal(5, seen.Position.X, 9);
                    Assert.Equal(1, seen.Position.Y, 9);
                    Assert.Equal(Math.PI / 2, seen.Pitch, 9);
                }
                finally
                {
                    // The window is removed and the URL setting put back even if an assertion
                    // fails.
                    application.UI.WindowManager.Windows.Remove(window);
                    setting.SetValue(environment, configured);
                }
            }
        }

        [Fact]
        public void TheMarkerToolGivesThePointPickedOnAFeatureAndAMissWaitsForTheNextClick()
        {
            QuadriFeatureItem road;
            using (QuadriModel model = NewModel(out road))
            {
                ApplicationBase application = ApplicationBase.Instance;
                // Selection is cleared first, so a selection left by earlier code cannot finish
                // the pick.
                SelectManager.Instance.ClearCurrentSelection();
                // The topics panel registers the tool's handler and starts the pick when its page asks.
                var handler = new AddTopicPointInteractionHandler();
                application.FsmInteractionManager.RegisterInteractionHandler(handler);
                var results = new List<AddTopicPointResult>();
                // Every result handed to the callback is gathered; StartPickPoint also leaves the
                // tool's FSM as the current one, as checked next.
                AddTopicPointController controller = AddTopicPointInteractionHandler.StartPickPoint(result => results.Add((AddTopicPointResult)result));
                try
                {
                    AddTopicPointFSM fsm = Assert.IsType<AddTopicPointFSM>(application.FsmManager.Current);

                    // The view's control the clicks come from: the tool picks through its selection handler alone.
                    var view = new OsgControlBase();
                    // A click on nothing gives no point.
                    Assert.True(fsm.Consume("Mouse1Released", new OSGParamArgs { Source = view, MouseWorldCoords = new Point3D(900, 900, 0) }));
                    // The miss already turned on the view's Selection pick handler and left
                    // Rectangle off.
                    Assert.True(view.IsPickHandlerEnabled("Selection"));
                    Assert.False(view.IsPickHandlerEnabled("Rectangle"));
                    Assert.Empty(results);

                    // A click on the road, which the view then selects, gives the point and the road's id.
                    var hit = new Point3D(10, 20, 3);
                    var click = new OSGParamArgs { Source = view, MouseWorldCoords = hit };
                    // The click carries the road as an intersected feature at the hit point.
                    click.IntersectionInfo.IntersectedFeatures.Add(new IntersectionData(road, hit, 1));
                    Assert.True(fsm.Consume("Mouse1Released", click));
                    // The click alone gives no result: the point arrives only once the selection
                    // made next reaches the tool.
                    Assert.Empty(results);
                    SelectManager.Instance.MultipleItemsChosen(new[] { new SelectedItemBase(road) }, ItemCombinationMethod.SetCurrent);

                    // One result, in Add mode, with the hit point and the road's feature id as
                    // text.
                    AddTopicPointResult added = Assert.Single(results);
                    Assert.Equal(InteractionMode.Add, added.Mode);
                    Assert.Equal(hit, added.Point);
                    Assert.Equal(road.FeatureId.ToString(), added.FeatureId);
                    // The FSM's point is cleared once given, ready for the next pick.
                    Assert.Null(fsm.Point);
                }
                finally
                {
                    // Finishing the pick, unregistering the handler and clearing the selection
                    // undo what the test set up, in reverse order.
                    AddTopicPointInteractionHandler.FinishPickPoint(controller);
                    application.FsmInteractionManager.UnregisterInteractionHandler(handler);
                    SelectManager.Instance.ClearCurrentSelection();
                }
            }
        }
    }
}
