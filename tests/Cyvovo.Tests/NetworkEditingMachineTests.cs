/*
 * Each test builds a small network in its own model under a temporary folder, then drives one
 * editing machine through it. The constructor readies the shared application, the interaction
 * handlers and the model configuration, and Dispose undoes only what it set up. The builders
 * NewNetwork, NewTwoLinkNetwork and NewLockedNetwork make the model, and InBinder runs a test with
 * its own binder current and tidies the selection afterwards. Most tests activate a controller
 * through the interaction manager and take the machine it started from FsmManager.Current. They
 * then feed it events through Consume, with picks made by Mouse and Hit. Finally they check the
 * model and undo through the binder's EditManager.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.Interaction.Configuration;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Cyvovo.Novapoint.Core.UI;
using Xunit;
using DeleteObjectFSM = Cyvovo.Novapoint.Core.Network.DeleteObjectFSM.FSM;
using SewRefLinkFSM = Cyvovo.Novapoint.Core.Network.SewRefLinkFSM.FSM;
using SplitRefLinkFSM = Cyvovo.Novapoint.Core.Network.SplitRefLinkFSM.FSM;
using MoveNodeAlongRefLinkFSM = Cyvovo.Novapoint.Core.Network.MoveNodeAlongRefLinkFSM.FSM;
using DrawRefLinkFSM = Cyvovo.Novapoint.Core.Network.DrawRefLinkFSM.FSM;
using DisconnectRefLinkFSM = Cyvovo.Novapoint.Core.Network.DisconnectRefLinkFSM.FSM;
using NetworkContextMenuFSM = Cyvovo.Novapoint.Core.Network.NetworkContextMenuFSM.FSM;
using RevertRefLinkFSM = Cyvovo.Novapoint.Core.Network.RevertRefLinkFSM.FSM;
using ConnectNetworkFSM = Cyvovo.Novapoint.Core.Network.ConnectNetworkFSM.FSM;
using SplitRefLinkPartFSM = Cyvovo.Novapoint.Core.Network.SplitRefLinkPartFSM.FSM;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The network editing state machines driven through their events on a small road network: a road's reference
    /// link with a road marking located on it.
    /// </summary>
    public class NetworkEditingMachineTests : IDisposable
    {
        /// <summary>
        /// True only when this instance configured QuadriModel itself, so Dispose unconfigures just
        /// that and leaves a configuration made elsewhere in place.
        /// </summary>
        private readonly bool m_Configured;
        /// <summary>
        /// A temporary folder unique to this instance: the "N" format writes the Guid as 32 hex
        /// digits without hyphens. It holds the registry file, the model files and the binder file,
        /// and Dispose deletes it with its contents.
        /// </summary>
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "NetworkEditingMachineTests_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// xUnit makes a new instance for each test, so this runs before every test. The
        /// application and the model configuration are shared by the whole process, so each step
        /// checks whether it is already done.
        /// </summary>
        public NetworkEditingMachineTests()
        {
            ApplicationBase application = ApplicationBase.Instance;
            // The running application is reused when it has a UI; otherwise the test application
            // is started with no arguments, and the test fails at once if it does not start.
            if (application?.UI == null)
            {
                application = new RibbonConfigurationTests.TestApplication();
                Assert.True(application.Start(new string[0]));
            }
            // The viewer's configuration registers the network editing machines' interaction handlers.
            string configuration = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Default", "Application.xml");
            // The configuration is read again on every construction, and the first
            // InteractionHandlers element goes to the section handler together with the file's
            // path.
            XmlDocument document = new XmlDocument();
            document.Load(configuration);
            new InteractionHandlersSectionHandler().Read(document.DocumentElement.GetElementsByTagName("InteractionHandlers")[0], configuration);
            // Debug settings are only filled in when missing, so settings already given to the
            // application are kept.
            if (application.DebugSettings == null)
                application.DebugSettings = new NovapointDebugSettings(new NovapointCommandLineInterpreter(), new FeatureToggles());
            if (!QuadriModel.IsConfigured)
            {
                // The current thread is given as the main thread, so model work started from these
                // tests runs on the thread the tests run on.
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "NetworkEditingMachineTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry() });
                m_Configured = true;
            }
            // Created after the configuration steps, so a failing step above leaves no folder
            // behind.
            Directory.CreateDirectory(m_Folder);
        }

        public void Dispose()
        {
            // Unconfigure runs only for the instance that configured; an instance that found the
            // model already configured leaves it as it was.
            if (m_Configured)
            {
                QuadriModel.Unconfigure();
            }
            // The recursive delete removes the registry, model and binder files the test wrote; it
            // runs after the models and binders are disposed by the tests' using blocks.
            Directory.Delete(m_Folder, true);
        }

        /// <summary>
        /// Three feature types are used by the builders and tests: Road (1) with centre line
        /// attribute 104, Road marking (2) with line locational attribute 201, and Signal (3) with
        /// node locational attribute 301. NewNetwork writes this text to disk as the new model's
        /// type registry.
        /// </summary>
        private const string Registry =
            "<TypeRegistry id=\"7\" name=\"Network\" standard=\"Test\" owner=\"Qg4\" producer=\"NetworkEditingMachineTests\">" +
            "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>" +
            "<FeatureType id=\"2\" name=\"Road marking\"><LocationalAttributeType id=\"201\" name=\"Location\" extent=\"Line\" /></FeatureType>" +
            "<FeatureType id=\"3\" name=\"Signal\"><LocationalAttributeType id=\"301\" name=\"Node\" extent=\"NetNode\" /></FeatureType>" +
            "<NetElementType id=\"1\" name=\"Reference link\" />" +
            "<RefLinkPartType id=\"5\" name=\"Main part\" kind=\"1\" />" +
            "</TypeRegistry>";

        /// <summary>
        /// Runs the test on the model <paramref name="network"/> makes, with a binder of its own made current; after it
        /// the selection is cleared and the binder before made current again.
        /// </summary>
        private void InBinder(Func<QuadriModel> network, Action<Binder, QuadriModel> test)
        {
            // Kept so the finally block can put it back, whatever the test does to Binder.Current.
            Binder current = Binder.Current;
            // The binder is made before the model and the usings dispose them in reverse, so the
            // model is disposed first and the binder after it.
            using (Binder binder = new Binder(Path.Combine(m_Folder, "Project" + Binder.FileExtension)))
            using (QuadriModel model = network())
            {
                // Set only after network() has run, so the model is created while the previous
                // binder is still current.
                Binder.Current = binder;
                try
                {
                    test(binder, model);
                }
                finally
                {
                    // Cleared in finally, so items chosen during the test do not stay in the
                    // shared selection after their model is disposed, whether the test passes or
                    // fails.
                    Cyvovo.Core.Selection.SelectManager.Instance.ClearCurrentSelection();
                    Binder.Current = current;
                }
            }
        }

        /// <summary>A road along (0,0)-(300,400), its reference link, and a marking along its middle half.</summary>
        private QuadriModel NewNetwork(out QuadriRefLink link, out QuadriFeatureItem marking)
        {
            // Every call writes the registry again to the same file name; each test calls this
            // builder at most once for its model.
            string registryFile = Path.Combine(m_Folder, "Network.xml");
            File.WriteAllText(registryFile, Registry);
            // The model file lies in the test's folder and uses the registry just written.
            QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Roads" + QuadriModel.FileExtension),
                new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
            // New features are made through the empty set; the checks later read back through the
            // complete feature set.
            QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
            QuadriFeatureItem road = features.CreateNewFeature(1);
            // SpatialAttributeTypes[0] is the centre line, the only spatial attribute Road has in
            // the registry. The line from (0,0) to (300,400) is 500 m long (3-4-5), at height 10,
            // which matches the height Mouse and Hit use.
            new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0],
                new LineString3D(new[] { new Point3D(0, 0, 10), new Point3D(300, 400, 10) })).Execute();
            // No nodes are made here, so the model holds exactly one net element; tests that need
            // end nodes call createMissingNodes themselves.
            link = (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);
            marking = features.CreateNewFeature(2);
            // Attribute 201 is the marking's Location attribute with a line extent, hence the cast
            // to the line extent attribute.
            QuadriLineExtentAttribute extent = (QuadriLineExtentAttribute)marking.LocationalAttributes.CreateNewLocationalAttribute(201);
            extent.RefLink = link;
            // Start and End are fractions of the link's length: 0.25 and 0.75 of 500 m put the
            // marking from 125 m to 375 m.
            extent.Start = 0.25;
            extent.End = 0.75;
            return model;
        }

        [Fact]
        public void TheDeleteToolsMachineDeletesTheLinkPickedInTheViewAndItsUndoBringsItBack()
        {
            // Set to null so the compiler treats them as assigned; the builder lambda fills them
            // inside InBinder before the test lambda reads them.
            QuadriRefLink link = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewNetwork(out link, out marking), (binder, model) =>
            {
                // The selection is emptied so the delete machine starts with nothing chosen and
                // waits for a pick.
                Cyvovo.Core.Selection.SelectManager.Instance.ClearCurrentSelection();
                // The delete tool's controller becomes active: its handler starts the delete machine.
                ApplicationBase application = ApplicationBase.Instance;
                DeleteObjectInteractionController controller = new DeleteObjectInteractionController { CurrentModel = model };
                application.InteractionManager.Activate(controller);
                // The controller's handler has started the machine by now; FsmManager.Current is
                // that machine.
                DeleteObjectFSM fsm = Assert.IsType<DeleteObjectFSM>(application.FsmManager.Current);
                // Collects the FSMEvent of every finish, so the test can tell whether the machine
                // ended and how.
                var finished = new System.Collections.Generic.List<string>();
                fsm.FSMFinished += (sender, e) => finished.Add(e.FSMEvent);

                // Nothing is selected or given: a click that hits nothing leaves the machine waiting for a pick.
                Assert.True(fsm.Consume("cancel", new OSGParamArgs { MouseWorldCoords = new Point3D(900, 900, 10) }));
                Assert.Empty(finished);
                // The next click takes what it hits, the link.
                OSGParamArgs click = Hit(link, 150, 200);
                // The same (150,200) point lies 250 m along the link, and the hit names the link,
                // so the machine deletes it.
                Assert.True(fsm.Consume("Mouse1Released", click));

                // Exactly one finish, with the "continue" event, and the machine's chosen item is
                // cleared after the delete.
                Assert.Equal(new[] { "continue" }, finished);
                Assert.Null(fsm.SelectItem);
                // Deactivated before the checks, so they read the model after the machine has
                // ended.
                application.InteractionManager.Deactivate(controller);
                // No net element is left, and the marking lost its location on the deleted link,
                // while the marking itself is still found by its id.
                Assert.Equal(0, model.Project.GetCompleteNetElementSet().Count);
                Assert.Equal(0, model.Project.GetCompleteFeatureSet().GetItemFromID(marking.FeatureId).LocationalAttributes.Count);

                // One undo brings back both the link, with its id unchanged, and the marking's
                // location on it.
                binder.EditManager.Undo();
                QuadriNetElementSet netElements = model.Project.GetCompleteNetElementSet();
                Assert.Equal(1, netElements.Count);
                Assert.Equal(link.NetElementId, netElements.GetItem(0).NetElementId);
                Assert.Equal(1, model.Project.GetCompleteFeatureSet().GetItemFromID(marking.FeatureId).LocationalAttributes.Count);
            });
        }
        /// <summary>
        /// The road of <see cref="NewNetwork"/> and a second one meeting it at (300,400), drawn the other way, their
        /// ref links with nodes at their ends, and the marking moved to the middle half of the second link.
        /// </summary>
        private QuadriModel NewTwoLinkNetwork(out QuadriRefLink first, out QuadriRefLink second, out QuadriFeatureItem marking)
        {
            // The first link is the 500 m one from NewNetwork, and the marking starts out located
            // on it.
            QuadriModel model = NewNetwork(out first, out marking);
            QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
            QuadriFeatureItem road = features.CreateNewFeature(1);
            new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0],
                new LineString3D(new[] { new Point3D(300, 500, 10), new Point3D(300, 400, 10) })).Execute();
            second = (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);
            ((QuadriLineExtentAttribute)marking.LocationalAttributes.GetLocationalAttributeAt(0)).RefLink = second;
            // Both links' first parts get one and the same start date before the nodes are made.
            first.GetRefLinkParts().GetItem(0).StartDate = second.GetRefLinkParts().GetItem(0).StartDate = new DateTime(2020, 1, 1);
            // Nodes are added at (0,0), at (300,500) and one shared at (300,400): two links and
            // three nodes make five net elements.
            Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.TopologyCleaner.createMissingNodes(model.Project.GetCompleteNetElementSet());
            return model;
        }

        [Fact]
        public void TheSewMachineJoinsTheSelectedLinksIntoTheFirstWithTheFeaturesOnThemAndUndoSplitsThemAgain()
        {
            QuadriRefLink first = null, second = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewTwoLinkNetwork(out first, out second, out marking), (binder, model) =>
            {
                // Five: the two links and their three nodes.
                Assert.Equal(5, model.Project.GetCompleteNetElementSet().Count);
                // First is chosen with Replace and second with Add, so the selection holds both,
                // first first; the sew machine reads it.
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(first, Cyvovo.Core.Selection.ItemCombinationMethod.Replace);
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(second, Cyvovo.Core.Selection.ItemCombinationMethod.Add);
                // The machine starts as it is made, on the selected links, and ends once they are sewn.
                SewRefLinkFSM fsm = new SewRefLinkFSM(model, first, null, false);
                Assert.Equal("ExitSewState", fsm.CurrentState.Name);

                // One link of 600 m from (0,0) to (300,500) is left, with a node at either end; the node between goes.
                Assert.Equal(3, model.Project.GetCompleteNetElementSet().Count);
                Assert.True(Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.IsAlive(first));
                Assert.False(Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.IsAlive(second));
                // 500 m of the first link plus 100 m of the second give 600 m; the sewn link runs
                // (0,0) to (300,400) to (300,500).
                Assert.Equal(600.0, first.Length, 6);
                // The two links' parts are kept as two parts on the sewn link.
                Assert.Equal(2, first.GetRefLinkParts().Count);
                Assert.NotNull(Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetConnectedNetNodeAtPoint(first, new Point3D(300, 500, 10), 0.001));
                Assert.Null(Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetConnectedNetNodeAtPoint(first, new Point3D(300, 400, 10), 0.001));
                // The marking lay on the second link's middle half: 525 m to 575 m along the sewn one.
                QuadriLineExtentAttribute extent = (QuadriLineExtentAttribute)model.Project.GetCompleteFeatureSet().GetItemFromID(marking.FeatureId).LocationalAttributes.GetLocationalAttributeAt(0);
                Assert.Equal(first.NetElementId, extent.RefLink.NetElementId);
                // The second link ran the other way, so its 75 m point lands at 525 m and its 25 m
                // point at 575 m of the sewn link; the asserts expect start 0.875 and end about
                // 0.9583.
                Assert.Equal(525.0 / 600.0, extent.Start, 6);
                Assert.Equal(575.0 / 600.0, extent.End, 6);

                // One undo restores both links and all three nodes, and first is 500 m long again.
                binder.EditManager.Undo();
                Assert.Equal(5, model.Project.GetCompleteNetElementSet().Count);
                Assert.Equal(500.0, first.Length, 6);
            });
        }
        [Fact]
        public void TheSplitMachineSplitsThePickedLinkAtTheHitPointWithANodeBetweenAndTheFeaturesBeyondGoOn()
        {
            QuadriRefLink link = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewNetwork(out link, out marking), (binder, model) =>
            {
                // Nodes at the link's two ends: the link and two nodes make three net elements.
                Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.TopologyCleaner.createMissingNodes(model.Project.GetCompleteNetElementSet());
                QuadriLineExtentAttribute extent = (QuadriLineExtentAttribute)marking.LocationalAttributes.GetLocationalAttributeAt(0);
                // 0.6 to 0.8 of 500 m is 300 m to 400 m, wholly past the split point at 250 m.
                extent.Start = 0.6;
                extent.End = 0.8;
                // The split tool's controller becomes active: its handler starts the split machine.
                ApplicationBase application = ApplicationBase.Instance;
                // MinGeometricLength of 10 m is the shortest piece the split accepts, as checked
                // further down.
                SplitRefLinkInteractionController controller = new SplitRefLinkInteractionController { CurrentModel = model, MinGeometricLength = 10.0 };
                application.InteractionManager.Activate(controller);
                SplitRefLinkFSM fsm = Assert.IsType<SplitRefLinkFSM>(application.FsmManager.Current);

                // A pick that hits the link at its middle is checked and waits to be confirmed.
                OSGParamArgs click = Hit(link, 150, 200);
                Assert.True(fsm.Consume("Mouse1Released", click));
                Assert.Equal("WaitForUserResponseState", fsm.CurrentState.Name);
                // The pick alone changes nothing: still the link and its two nodes.
                Assert.Equal(3, model.Project.GetCompleteNetElementSet().Count);
                // FinishEditing confirms the waiting split.
                Assert.True(fsm.Consume("FinishEditing", click));

                // Two links of 250 m meet at a new node at the point; the marking (300 m to 400 m) is on the second.
                QuadriNetElementSet netElements = model.Project.GetCompleteNetElementSet();
                // Five: two links and three nodes, the new one at the split point.
                Assert.Equal(5, netElements.Count);
                // The picked link keeps its id and the first half, from (0,0) to (150,200).
                Assert.Equal(250.0, link.Length, 6);
                QuadriRefLink rest = null;
                // Scans all net elements for the one ref link that is not the picked one: the
                // piece made by the split.
                for (int i = 0; i < netElements.Count; i++)
                {
                    if (netElements.GetItem(i) is QuadriRefLink other && other.NetElementId != link.NetElementId)
                        rest = other;
                }
                Assert.NotNull(rest);
                Assert.Equal(250.0, rest.Length, 6);
                QuadriNetNode node = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetConnectedNetNodeAtPoint(link, new Point3D(150, 200, 10), 0.001);
                Assert.NotNull(node);
                Assert.True(Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.IsConnected(rest, node));
                Assert.NotNull(Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetConnectedNetNodeAtPoint(rest, new Point3D(300, 400, 10), 0.001));
                extent = (QuadriLineExtentAttribute)model.Project.GetCompleteFeatureSet().GetItemFromID(marking.FeatureId).LocationalAttributes.GetLocationalAttributeAt(0);
                Assert.Equal(rest.NetElementId, extent.RefLink.NetElementId);
                // On the 250 m second piece, 300 m becomes (300 − 250) / 250 = 0.2 and 400 m
                // becomes (400 − 250) / 250 = 0.6.
                Assert.Equal(0.2, extent.Start, 6);
                Assert.Equal(0.6, extent.End, 6);

                // A point closer to the link's end than the shortest part allows is refused.
                click = Hit(link, 3, 4);
                Assert.True(fsm.Consume("Mouse1Released", click));
                Assert.True(fsm.Consume("FinishEditing", click));
                // The machine goes back to waiting for a split point and the model keeps its five
                // elements.
                Assert.Equal("EditSplitPointState", fsm.CurrentState.Name);
                Assert.Equal(5, model.Project.GetCompleteNetElementSet().Count);
                application.InteractionManager.Deactivate(controller);

                // The refused pick made no edit, so one undo reverts the split itself.
                binder.EditManager.Undo();
                Assert.Equal(3, model.Project.GetCompleteNetElementSet().Count);
                Assert.Equal(500.0, link.Length, 6);
            });
        }
        [Fact]
        public void TheMoveNodeMachineMovesTheNodeWhereTheMouseIsAlongALinkAndTheLinksAtItFollow()
        {
            QuadriRefLink first = null, second = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewTwoLinkNetwork(out first, out second, out marking), (binder, model) =>
            {
                // The marking goes back on the first link from 0.2 to 0.4, that is 100 m to 200 m
                // of 500 m.
                QuadriLineExtentAttribute extent = (QuadriLineExtentAttribute)marking.LocationalAttributes.GetLocationalAttributeAt(0);
                extent.RefLink = first;
                extent.Start = 0.2;
                extent.End = 0.4;
                // The node where the two links meet is selected and the move tool's controller becomes active.
                QuadriNetNode node = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetConnectedNetNodeAtPoint(first, new Point3D(300, 400, 10), 0.001);
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(node, Cyvovo.Core.Selection.ItemCombinationMethod.Replace);
                ApplicationBase application = ApplicationBase.Instance;
                // The controller is given the node it moves and a date; the node is also the
                // selected item.
                MoveNodeAlongRefLinkInteractionController controller = new MoveNodeAlongRefLinkInteractionController(new QuadriDateTime(new DateTime(2024, 1, 1))) { CurrentModel = model, NetNode = node };
                application.InteractionManager.Activate(controller);
                MoveNodeAlongRefLinkFSM fsm = Assert.IsType<MoveNodeAlongRefLinkFSM>(application.FsmManager.Current);

                // The mouse over nothing leaves the node; over the first link half way it takes it there.
                Assert.True(fsm.Consume("MouseMove", new OSGParamArgs { MouseWorldCoords = new Point3D(900, 900, 10) }));
                Assert.Equal(new Point3D(300, 400, 10), (Point3D)fsm.CurrentPoint);
                // (150,200) is 250 m along the first link, its middle.
                OSGParamArgs move = Hit(first, 150, 200);
                Assert.True(fsm.Consume("MouseMove", move));
                // Here the state is checked by its type's name, not by its Name property.
                Assert.Equal("CatchingCoordinates", fsm.CurrentState.GetType().Name);
                Assert.True(fsm.Consume("FinishEditing", move));
                application.InteractionManager.Deactivate(controller);

                // The first link ends at the node's new place, the second starts from there; the marking keeps its place.
                Assert.Equal(new Point3D(150, 200, 10), (Point3D)Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetPoint(node));
                // The first link now runs (0,0) to (150,200): 250 m.
                Assert.Equal(250.0, first.Length, 6);
                // The second runs from (300,500) to (150,200): dx 150 and dy 300, so sqrt(150² +
                // 300²) ≈ 335.41 m.
                Assert.Equal(Math.Sqrt(150.0 * 150.0 + 300.0 * 300.0), second.Length, 6);
                // The second link's end at the new place is still the same node, not a new one.
                Assert.Equal(node.NetElementId, Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetConnectedNetNodeAtPoint(second, new Point3D(150, 200, 10), 0.001).NetElementId);
                extent = (QuadriLineExtentAttribute)model.Project.GetCompleteFeatureSet().GetItemFromID(marking.FeatureId).LocationalAttributes.GetLocationalAttributeAt(0);
                // The marking stays at 100 m to 200 m, which on the 250 m link is 0.4 to 0.8.
                Assert.Equal(0.4, extent.Start, 6);
                Assert.Equal(0.8, extent.End, 6);

                // One undo puts the node back and both links at their old 500 m and 100 m.
                binder.EditManager.Undo();
                Assert.Equal(500.0, first.Length, 6);
                Assert.Equal(100.0, second.Length, 6);
            });
        }
        /// <summary>
        /// Height 10 matches the roads; the args carry no hits, so a machine sees only the mouse
        /// position.
        /// </summary>
        private static OSGParamArgs Mouse(double x, double y)
        {
            return new OSGParamArgs { MouseWorldCoords = new Point3D(x, y, 10) };
        }

        /// <summary>A click at (x, y) on the ground that hits <paramref name="item"/> there.</summary>
        private static OSGParamArgs Hit(Cyvovo.Core.Model.IObjectItem item, double x, double y)
        {
            // The hit is recorded at the clicked point itself, so a machine reading the hit point
            // and one reading the mouse see the same place; the last IntersectionData argument is
            // passed as it stands.
            OSGParamArgs click = Mouse(x, y);
            click.IntersectionInfo.IntersectedFeatures.Add(new IntersectionData(item, new Point3D(x, y, 10), 1));
            return click;
        }

        [Fact]
        public void TheDrawLinkMachineAddsALinkThroughThePointsClickedWithAPartOfTheToolsKind()
        {
            QuadriRefLink link = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewNetwork(out link, out marking), (binder, model) =>
            {
                // The draw tool's controller becomes active: its handler starts the draw machine.
                ApplicationBase application = ApplicationBase.Instance;
                // QualityMethod 3 is checked later as the new part's MeasurementMethod, and
                // StartDate as the part's start date.
                DrawRefLinkInteractionController controller = new DrawRefLinkInteractionController
                {
                    CurrentModel = model, StartDate = new QuadriDateTime(new DateTime(2024, 5, 1)), TopologyLevel = 1,
                    RefLinkPartType = QuadriRefLinkPartType.MainPart, QualityMethod = 3, Lane = "1"
                };
                application.InteractionManager.Activate(controller);
                DrawRefLinkFSM fsm = Assert.IsType<DrawRefLinkFSM>(application.FsmManager.Current);

                // Three clicks: (0,0), then (300,0) and (300,400) after the mouse moved there; then the link is made.
                Assert.True(fsm.Consume("MouseMove", Mouse(0, 0)));
                Assert.True(fsm.Consume("Mouse1Released", Mouse(0, 0)));
                Assert.True(fsm.Consume("MouseMove", Mouse(300, 0)));
                Assert.True(fsm.Consume("Mouse1Released", Mouse(300, 0)));
                Assert.True(fsm.Consume("MouseMove", Mouse(300, 400)));
                Assert.True(fsm.Consume("Mouse1Released", Mouse(300, 400)));
                // All three clicked points are held before the link is made.
                Assert.Equal(3, fsm.Points.Count);
                Assert.True(fsm.Consume("FinishEditing", Mouse(300, 400)));
                application.InteractionManager.Deactivate(controller);

                // The new link is selected: 700 m along the points, of topology level 1, with one main part from the date.
                QuadriNetElementSet netElements = model.Project.GetCompleteNetElementSet();
                // Two: the original link and the drawn one; nothing else is added.
                Assert.Equal(2, netElements.Count);
                QuadriRefLink drawn = Assert.IsType<QuadriRefLink>(Cyvovo.Core.Selection.SelectManager.Instance.CurrentSelection.FirstObjectItem);
                Assert.NotEqual(link.NetElementId, drawn.NetElementId);
                // 300 m east, then 400 m north: 700 m.
                Assert.Equal(700.0, drawn.Length, 6);
                Assert.Equal(1, drawn.TopologyLevel);
                QuadriRefLinkPart part = drawn.GetRefLinkParts().GetItem(0);
                Assert.Equal(QuadriRefLinkPartType.MainPart, part.RefLinkPartType);
                // Only the date part of the start is compared.
                Assert.Equal(new DateTime(2024, 5, 1), part.StartDate.Value.Date);
                Assert.Equal(3, part.MeasurementMethod);

                binder.EditManager.Undo();
                // One undo removes the drawn link, leaving the original alone.
                Assert.Equal(1, model.Project.GetCompleteNetElementSet().Count);
            });
        }
        [Fact]
        public void TheDisconnectMachineGivesTheSelectedLinkANodeOfItsOwnWhereThePickHitsTheNodeItShares()
        {
            QuadriRefLink first = null, second = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewTwoLinkNetwork(out first, out second, out marking), (binder, model) =>
            {
                // The disconnect machine acts on the selected link.
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(first, Cyvovo.Core.Selection.ItemCombinationMethod.Replace);
                ApplicationBase application = ApplicationBase.Instance;
                DisconnectRefLinkInteractionController controller = new DisconnectRefLinkInteractionController { CurrentModel = model };
                application.InteractionManager.Activate(controller);
                DisconnectRefLinkFSM fsm = Assert.IsType<DisconnectRefLinkFSM>(application.FsmManager.Current);

                // A pick at the node the two links share disconnects the selected one there.
                OSGParamArgs click = Hit(first, 300, 400);
                Assert.True(fsm.Consume("Mouse1Released", click));
                application.InteractionManager.Deactivate(controller);

                // After the disconnect the two links share no node.
                Assert.Empty(Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.getConnectedNetNodes(first, second));
                QuadriNetNode own = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetConnectedNetNodeAtPoint(first, new Point3D(300, 400, 10), 0.001);
                Assert.NotNull(own);
                // The node at first's end now belongs to first alone.
                Assert.Equal(new[] { first.NetElementId }, Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetConnectedRefLinks(own).Select(link => link.NetElementId));
                // Six: the five from before plus first's new node; the old node at (300,400) stays
                // with second.
                Assert.Equal(6, model.Project.GetCompleteNetElementSet().Count);

                binder.EditManager.Undo();
                QuadriNetElementSet netElements = model.Project.GetCompleteNetElementSet();
                // The links are fetched again from the set by id to check the restored model; one
                // undo gives back the five elements and exactly one shared node.
                Assert.Equal(5, netElements.Count);
                Assert.Single(Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.getConnectedNetNodes(
                    (QuadriRefLink)netElements.GetItemFromID(first.NetElementId), (QuadriRefLink)netElements.GetItemFromID(second.NetElementId)));
            });
        }

        [Fact]
        public void TheNetworkContextMenuOffersItsToolsOnTheLinkRightClickedAndItsSplitEntrySplitsTheLinkThere()
        {
            QuadriRefLink link = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewNetwork(out link, out marking), (binder, model) =>
            {
                // End nodes are needed, as the menu is to offer the node at (0,0).
                Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.TopologyCleaner.createMissingNodes(model.Project.GetCompleteNetElementSet());
                ApplicationBase application = ApplicationBase.Instance;
                // The tool's second argument, "Split ref link", is the text its entry shows in the
                // link's drop-down.
                Cyvovo.Novapoint.Core.Network.Tools.SplitRefLinkTool split = new Cyvovo.Novapoint.Core.Network.Tools.SplitRefLinkTool("SplitRefLink", "Split ref link") { CurrentModel = model };
                ((SplitRefLinkInteractionController)split.InteractionController).MinGeometricLength = 10.0;
                NetworkContextMenuInteractionController controller = new NetworkContextMenuInteractionController
                {
                    CurrentModel = model, OperateDate = new QuadriDateTime(new DateTime(2024, 1, 1)), SplitRefLinkTool = split
                };
                application.InteractionManager.Activate(controller);
                NetworkContextMenuFSM fsm = Assert.IsType<NetworkContextMenuFSM>(application.FsmManager.Current);

                // A right click on the link, the marking on it and its node at the start (the marking's id is the node's):
                // each is offered once, the link first, with the tools given.
                OSGParamArgs click = new OSGParamArgs { MouseWorldCoords = new Point3D(150, 200, 10), ScaleFactor = 0.5 };
                QuadriNetNode node = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetConnectedNetNodeAtPoint(link, new Point3D(0, 0, 10), 0.001);
                // The hits name the node, the link twice and the marking, each with its own last
                // argument; the link shows up in the menu only once.
                click.IntersectionInfo.IntersectedFeatures.Add(new IntersectionData(node, new Point3D(150, 200, 10), 2));
                click.IntersectionInfo.IntersectedFeatures.Add(new IntersectionData(link, new Point3D(150, 200, 10), 1));
                click.IntersectionInfo.IntersectedFeatures.Add(new IntersectionData(link, new Point3D(150, 200, 10), 3));
                click.IntersectionInfo.IntersectedFeatures.Add(new IntersectionData(marking, new Point3D(150, 200, 10), 4));
                Assert.True(fsm.Consume("Mouse3Released", click));
                Assert.Equal("ShowMenuState", fsm.CurrentState.Name);
                // Items come in the order link, marking, node, each labelled with the item's
                // ToString.
                Assert.Equal(new[] { link.ToString(), marking.ToString(), node.ToString() }, fsm.ContextMenu.Items.Cast<System.Windows.Forms.ToolStripMenuItem>().Select(item => item.Text));
                System.Windows.Forms.ToolStripMenuItem linkMenu = (System.Windows.Forms.ToolStripMenuItem)fsm.ContextMenu.Items[0];
                // The link's drop-down holds the split tool's entry, then Delete.
                Assert.Equal(new[] { "Split ref link", "Delete" }, linkMenu.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>().Select(item => item.Text));
                // The station of the point along the link, 250 m of 500 m, beside the link's text.
                Assert.Equal("Station number: 250.0", Cyvovo.Novapoint.Core.Network.OsgEditionHelper.GetStationNumberAsString(click.IntersectionInfo.IntersectedFeatures, click.ScaleFactor, 150, 200, "Station number", false));

                // Its split entry selects the link at the point and starts the split machine, which splits it there.
                linkMenu.DropDownItems[0].PerformClick();
                SplitRefLinkFSM splitFsm = Assert.IsType<SplitRefLinkFSM>(application.FsmManager.Current);
                // The split machine gets the same right-click args, with their hits, as its pick.
                Assert.True(splitFsm.Consume("Mouse1Released", click));
                Assert.True(splitFsm.Consume("FinishEditing", click));
                // Five: two links of 250 m and three nodes.
                Assert.Equal(5, model.Project.GetCompleteNetElementSet().Count);
                Assert.Equal(250.0, link.Length, 6);
                // The active split tool is cancelled before the menu's controller is deactivated.
                application.ToolManager.CancelActiveTool();
                application.InteractionManager.Deactivate(controller);
            });
        }

        [Fact]
        public void TheRevertMachineMakesALinkOfEachPartOfThePickedLinkConnectedByANodeBetweenAndUndoBringsTheLinkBack()
        {
            QuadriRefLink first = null, second = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewTwoLinkNetwork(out first, out second, out marking), (binder, model) =>
            {
                // One link of two parts (500 m and 100 m), sewn from the two, with nothing located on it.
                new Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.RemoveNetworkObjectCommand(marking).Execute();
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(first, Cyvovo.Core.Selection.ItemCombinationMethod.Replace);
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(second, Cyvovo.Core.Selection.ItemCombinationMethod.Add);
                // Construction runs the sew to its end; the machine object itself is not needed.
                new SewRefLinkFSM(model, first, null, false);
                // The selection is cleared so the revert acts only on the link picked below.
                Cyvovo.Core.Selection.SelectManager.Instance.ClearCurrentSelection();
                Assert.Equal(2, first.GetRefLinkParts().Count);
                Assert.Equal(3, model.Project.GetCompleteNetElementSet().Count);

                // The revert tool's controller becomes active; a click on the link reverts it.
                ApplicationBase application = ApplicationBase.Instance;
                RevertRefLinkInteractionController controller = new RevertRefLinkInteractionController(new QuadriDateTime(new DateTime(2024, 1, 1))) { CurrentModel = model };
                application.InteractionManager.Activate(controller);
                RevertRefLinkFSM fsm = Assert.IsType<RevertRefLinkFSM>(application.FsmManager.Current);
                OSGParamArgs click = Hit(first, 150, 200);
                Assert.True(fsm.Consume("Mouse1Released", click));
                // The machine ends straight after the pick, with no confirming step.
                Assert.Equal("ExitState", fsm.CurrentState.Name);
                application.InteractionManager.Deactivate(controller);

                // Two links, of 500 m and 100 m, each of one part, meet at a new node at (300,400); the old link goes.
                Assert.False(Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.IsAlive(first));
                QuadriNetElementSet netElements = model.Project.GetCompleteNetElementSet();
                Assert.Equal(5, netElements.Count);
                // Sorted by length, longest first, so the 500 m link is links[0] and the 100 m
                // link is links[1].
                QuadriRefLink[] links = Enumerable.Range(0, netElements.Count).Select(i => netElements.GetItem(i)).OfType<QuadriRefLink>().OrderByDescending(l => l.Length).ToArray();
                // Lengths are rounded to six places before comparing.
                Assert.Equal(new[] { 500.0, 100.0 }, links.Select(l => Math.Round(l.Length, 6)));
                Assert.All(links, l => Assert.Equal(1, l.GetRefLinkParts().Count));
                // The two new links meet at a node at (300,400).
                QuadriNetNode node = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetConnectedNetNodeAtPoint(links[0], new Point3D(300, 400, 10), 0.001);
                Assert.NotNull(node);
                Assert.True(Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.IsConnected(links[1], node));
                // The outer ends at (0,0) and (300,500) keep nodes.
                Assert.NotNull(Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetConnectedNetNodeAtPoint(links[0], new Point3D(0, 0, 10), 0.001));
                Assert.NotNull(Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetConnectedNetNodeAtPoint(links[1], new Point3D(300, 500, 10), 0.001));

                binder.EditManager.Undo();
                Assert.Equal(3, model.Project.GetCompleteNetElementSet().Count);
                // One undo brings back the sewn link with first's id and its 600 m.
                QuadriRefLink back = Assert.IsType<QuadriRefLink>(model.Project.GetCompleteNetElementSet().GetItemFromID(first.NetElementId));
                Assert.Equal(600.0, back.Length, 6);
            });
        }

        [Fact]
        public void TheContextMenusMergeEntryOnTwoPartsMeetingAtThePointMergesTheSecondIntoTheFirstOnceConfirmedAndUndoSplitsThemAgain()
        {
            QuadriRefLink first = null, second = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewTwoLinkNetwork(out first, out second, out marking), (binder, model) =>
            {
                // One link of two parts, 500 m and 100 m, meeting at (300,400).
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(first, Cyvovo.Core.Selection.ItemCombinationMethod.Replace);
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(second, Cyvovo.Core.Selection.ItemCombinationMethod.Add);
                new SewRefLinkFSM(model, first, null, false);
                Cyvovo.Core.Selection.SelectManager.Instance.ClearCurrentSelection();
                // The set is read once here; after the merge the parts are read again through
                // GetRefLinkParts.
                QuadriRefLinkPartSet parts = first.GetRefLinkParts();
                Assert.Equal(2, parts.Count);

                ApplicationBase application = ApplicationBase.Instance;
                // The merge tool gets its controller through its constructor; its name "Merge" is
                // the entry text checked below.
                Cyvovo.Novapoint.Core.Network.Tools.MergeRefLinkTool merge = new Cyvovo.Novapoint.Core.Network.Tools.MergeRefLinkTool("Merge", "Merge", new MergeRefLinkInteractionController()) { CurrentModel = model };
                NetworkContextMenuInteractionController controller = new NetworkContextMenuInteractionController
                {
                    CurrentModel = model, OperateDate = new QuadriDateTime(new DateTime(2024, 1, 1)), MergeRefLinkTool = merge
                };
                application.InteractionManager.Activate(controller);
                NetworkContextMenuFSM fsm = Assert.IsType<NetworkContextMenuFSM>(application.FsmManager.Current);

                // A right click on the first part offers it with its merge entry.
                OSGParamArgs click = Hit(parts.GetItem(0), 150, 200);
                Assert.True(fsm.Consume("Mouse3Released", click));
                // Exactly one item: only the part is offered.
                System.Windows.Forms.ToolStripMenuItem partMenu = Assert.IsType<System.Windows.Forms.ToolStripMenuItem>(Assert.Single(fsm.ContextMenu.Items.Cast<object>()));
                Assert.Equal(new[] { "Merge", "Delete" }, partMenu.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>().Select(item => item.Text));

                // Its merge entry selects the part and starts the merge machine on it; a pick on the second part
                // (which meets it) waits to be confirmed.
                partMenu.DropDownItems[0].PerformClick();
                Cyvovo.Novapoint.Core.Network.MergeRefLinkFSM.FSM mergeFsm = Assert.IsType<Cyvovo.Novapoint.Core.Network.MergeRefLinkFSM.FSM>(application.FsmManager.Current);
                // Parts are compared by RefLinkPartNumber.
                Assert.Equal(parts.GetItem(0).RefLinkPartNumber, mergeFsm.TargetRefLinkPart.RefLinkPartNumber);
                // (300,450) lies on the second part, the 100 m stretch from (300,400) to
                // (300,500).
                click = Hit(parts.GetItem(1), 300, 450);
                Assert.True(mergeFsm.Consume("Mouse1Released", click));
                Assert.Equal("MergingRefLinksState", mergeFsm.CurrentState.Name);
                // Still two parts until the merge is confirmed.
                Assert.Equal(2, first.GetRefLinkParts().Count);
                Assert.True(mergeFsm.Consume("FinishEditing", click));

                // One part of 600 m is left on the link.
                Assert.Equal(1, first.GetRefLinkParts().Count);
                // 500 m plus 100 m in one part.
                Assert.Equal(600.0, first.GetRefLinkParts().GetItem(0).Length, 6);
                application.ToolManager.CancelActiveTool();
                application.InteractionManager.Deactivate(controller);

                binder.EditManager.Undo();
                // One undo gives back both parts.
                Assert.Equal(2, first.GetRefLinkParts().Count);
            });
        }

        [Fact]
        public void TheCreateRouteMachineGivesTheWayAlongTheNetworkBetweenThePointsPickedOnTwoLinks()
        {
            QuadriRefLink first = null, second = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewTwoLinkNetwork(out first, out second, out marking), (binder, model) =>
            {
                ApplicationBase application = ApplicationBase.Instance;
                CreateRouteOnNetworkInteractionResult route = null;
                // The controller hands its result to this callback, which keeps it for the checks.
                CreateRouteFSMInteractionController controller = new CreateRouteFSMInteractionController(result => route = (CreateRouteOnNetworkInteractionResult)result) { CurrentModel = model };
                application.InteractionManager.Activate(controller);
                Cyvovo.Novapoint.Core.Network.CreateRouteFSM.FSM fsm = Assert.IsType<Cyvovo.Novapoint.Core.Network.CreateRouteFSM.FSM>(application.FsmManager.Current);
                // No pick has been taken yet.
                Assert.Equal("StartState", fsm.CurrentState.Name);

                // A pick beside the links adds nothing; one on the middle of each link adds a point there.
                OSGParamArgs miss = new OSGParamArgs { MouseWorldCoords = new Point3D(900, 900, 10) };
                // A click with no hits moves to PickPointState but adds no point.
                Assert.True(fsm.Consume("Mouse1Released", miss));
                Assert.Equal("PickPointState", fsm.CurrentState.Name);
                OSGParamArgs click = Hit(first, 150, 200);
                Assert.True(fsm.Consume("Mouse1Released", click));
                Assert.Equal("PickedPointState", fsm.CurrentState.Name);
                // (300,450) is the middle of the second link.
                click = Hit(second, 300, 450);
                Assert.True(fsm.Consume("Mouse1Released", click));
                Assert.True(fsm.Consume("FinishEditing", click));

                // The way runs from the middle of the first link to its end at the node, then from the node back
                // along the second to its middle.
                Assert.NotNull(route);
                QuadriLocationRefLinkSection[] sections = route.RefLinkSections.LocationShapes.Cast<QuadriLocationRefLinkSection>().ToArray();
                Assert.Equal(new[] { first.NetElementId, second.NetElementId }, sections.Select(section => section.NetElementId));
                // The first section runs from the first link's middle, 0.5, to its end at the
                // meeting node, 1.0.
                Assert.Equal(0.5, sections[0].StartPosition, 6);
                Assert.Equal(1.0, sections[0].EndPosition, 6);
                // The second link runs from (300,500) to (300,400), so the meeting node is its
                // end; going from there to its middle is backward, starting at 0.5.
                Assert.Equal(QuadriDirection.Backward, sections[1].Direction);
                Assert.Equal(0.5, sections[1].StartPosition, 6);
                application.InteractionManager.Deactivate(controller);
            });
        }

        /// <summary>
        /// The network of <see cref="NewNetwork"/>, saved and opened again with its link locked for editing along its
        /// first nine tenths (as the model server hands out sections).
        /// </summary>
        private QuadriModel NewLockedNetwork(out QuadriRefLink link, out QuadriFeatureItem marking)
        {
            string file;
            // The model is built, saved and disposed, so its files can be edited on disk.
            using (QuadriModel made = NewNetwork(out link, out marking))
            {
                made.Save();
                file = made.FileName;
            }
            // Every file under the folder whose text holds "</Project>" gets a LockSection element
            // for the link inserted before that tag: 0 to 0.9 of 500 m, that is the first 450 m.
            foreach (string data in Directory.GetFiles(m_Folder, "*", SearchOption.AllDirectories).Where(f => File.ReadAllText(f).Contains("</Project>")))
                File.WriteAllText(data, File.ReadAllText(data).Replace("</Project>", "<LockSection netElement=\"" + link.NetElementId + "\" start=\"0\" end=\"0.9\" /></Project>"));
            // Reopened from the edited file, the model carries the lock section.
            QuadriModel model = QuadriModel.CreateFromExisting(file);
            // Link and marking are fetched again by id, since the objects from before belong to
            // the disposed model.
            link = (QuadriRefLink)model.Project.GetCompleteNetElementSet().GetItemFromID(link.NetElementId);
            marking = model.Project.GetCompleteFeatureSet().GetItemFromID(marking.FeatureId);
            return model;
        }

        [Fact]
        public void TheLocateMachinePlacesTheFeatureAlongTheStretchPickedOnTheLinkInItsLockSection()
        {
            QuadriRefLink link = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewLockedNetwork(out link, out marking), (binder, model) =>
            {
                // The marking's only locational attribute type, 201.
                QuadriLocationalAttributeType type = marking.FeatureType.LocationalAttributeTypes[0];
                Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM.FSM fsm = new Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM.FSM(
                    model, new System.Collections.Generic.List<Cyvovo.Core.Model.IObjectItem> { marking }, type, new QuadriDateTime(new DateTime(2024, 1, 1)), null);
                // EditAfterFinish is off and Reset puts the machine in its start state.
                fsm.EditAfterFinish = false;
                fsm.Reset();
                Assert.Equal("StartState", fsm.CurrentState.Name);

                // A pick past the lock section adds nothing; the stretch from a fifth to four fifths, confirmed.
                OSGParamArgs click = Hit(link, 285, 380);
                Assert.True(fsm.Consume("Mouse1Released", click));
                Assert.Equal("PickPointState", fsm.CurrentState.Name);
                // (60,80) is 100 m along: 0.2.
                click = Hit(link, 60, 80);
                Assert.True(fsm.Consume("Mouse1Released", click));
                Assert.Equal("PickedPointState", fsm.CurrentState.Name);
                // (240,320) is 400 m along: 0.8.
                click = Hit(link, 240, 320);
                Assert.True(fsm.Consume("Mouse1Released", click));
                Assert.True(fsm.Consume("FinishEditing", click));
                Assert.Equal("ExitLocateObjectOnRefLinkState", fsm.CurrentState.Name);

                QuadriLineExtentAttribute extent = (QuadriLineExtentAttribute)model.Project.GetCompleteFeatureSet().GetItemFromID(marking.FeatureId).LocationalAttributes.GetLocationalAttributeAt(0);
                Assert.Equal(0.2, extent.Start, 6);
                Assert.Equal(0.8, extent.End, 6);

                // Undo puts the marking back where it lay.
                binder.EditManager.Undo();
                extent = (QuadriLineExtentAttribute)model.Project.GetCompleteFeatureSet().GetItemFromID(marking.FeatureId).LocationalAttributes.GetLocationalAttributeAt(0);
                Assert.Equal(0.25, extent.Start, 6);
            });
        }

        [Fact]
        public void TheConnectMachineJoinsTheSelectedLinksByANodeWhereTheyCrossAndUndoTakesItAway()
        {
            QuadriRefLink link = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewNetwork(out link, out marking), (binder, model) =>
            {
                // A second road from (0,400) to (300,0) crosses the first at (150,200); both have nodes at their ends.
                QuadriFeatureItem road = model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0],
                    new LineString3D(new[] { new Point3D(0, 400, 10), new Point3D(300, 0, 10) })).Execute();
                QuadriRefLink crossing = (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);
                Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.TopologyCleaner.createMissingNodes(model.Project.GetCompleteNetElementSet());
                // Six: two links and four end nodes; they share none, as they cross between their
                // ends.
                Assert.Equal(6, model.Project.GetCompleteNetElementSet().Count);
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(link, Cyvovo.Core.Selection.ItemCombinationMethod.Replace);
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(crossing, Cyvovo.Core.Selection.ItemCombinationMethod.Add);

                ApplicationBase application = ApplicationBase.Instance;
                ConnectRefLinkInteractionController controller = new ConnectRefLinkInteractionController { CurrentModel = model };
                application.InteractionManager.Activate(controller);
                ConnectNetworkFSM fsm = Assert.IsType<ConnectNetworkFSM>(application.FsmManager.Current);
                // On activation the machine finds the single crossing of the selected links.
                Assert.Equal(new Point3D(150, 200, 10), Assert.Single(fsm.IntersectedPoints));

                // A pick on one link only is refused; one on both, at the crossing, connects them there.
                OSGParamArgs click = new OSGParamArgs { MouseWorldCoords = new Point3D(60, 80, 10), ScaleFactor = 1.0 };
                click.IntersectionInfo.IntersectedFeatures.Add(new IntersectionData(link, new Point3D(60, 80, 10), 1));
                Assert.True(fsm.Consume("Mouse1Released", click));
                Assert.Equal("SelectConnectingPointState", fsm.CurrentState.Name);
                // Nothing is added after that pick.
                Assert.Equal(6, model.Project.GetCompleteNetElementSet().Count);
                // At the crossing both links are hit.
                click = new OSGParamArgs { MouseWorldCoords = new Point3D(150, 200, 10), ScaleFactor = 1.0 };
                click.IntersectionInfo.IntersectedFeatures.Add(new IntersectionData(link, new Point3D(150, 200, 10), 1));
                click.IntersectionInfo.IntersectedFeatures.Add(new IntersectionData(crossing, new Point3D(150, 200, 10), 2));
                Assert.True(fsm.Consume("Mouse1Released", click));
                application.InteractionManager.Deactivate(controller);

                // Seven: the new node at the crossing.
                Assert.Equal(7, model.Project.GetCompleteNetElementSet().Count);
                QuadriNetNode node = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetConnectedNetNodeAtPoint(link, new Point3D(150, 200, 10), 0.001);
                Assert.NotNull(node);
                Assert.True(Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.IsConnected(crossing, node));
                // The link keeps its 500 m: the connect adds a node without splitting the link.
                Assert.Equal(500.0, link.Length, 6);

                binder.EditManager.Undo();
                // One undo takes the node away.
                Assert.Equal(6, model.Project.GetCompleteNetElementSet().Count);
            });
        }

        [Fact]
        public void TheSplitPartMachineSplitsThePartPickedInTwoAtTheHitPointOnTheSameLink()
        {
            QuadriRefLink link = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewNetwork(out link, out marking), (binder, model) =>
            {
                ApplicationBase application = ApplicationBase.Instance;
                // The same 10 m minimum, here for parts.
                SplitRefLinkPartInteractionController controller = new SplitRefLinkPartInteractionController { CurrentModel = model, MinGeometricLength = 10.0 };
                application.InteractionManager.Activate(controller);
                SplitRefLinkPartFSM fsm = Assert.IsType<SplitRefLinkPartFSM>(application.FsmManager.Current);

                // A point too near the part's start is refused; one at the middle waits to be confirmed.
                OSGParamArgs click = Hit(link, 3, 4);
                Assert.True(fsm.Consume("Mouse1Released", click));
                Assert.Equal("EditSplitPointState", fsm.CurrentState.Name);
                click = Hit(link, 150, 200);
                Assert.True(fsm.Consume("Mouse1Released", click));
                Assert.Equal("WaitForUserResponseState", fsm.CurrentState.Name);
                Assert.True(fsm.Consume("FinishEditing", click));
                application.InteractionManager.Deactivate(controller);

                // The link stays whole with two parts of 250 m, the second like the first.
                QuadriRefLinkPartSet parts = link.GetRefLinkParts();
                Assert.Equal(2, parts.Count);
                Assert.Equal(250.0, parts.GetItem(0).Length, 6);
                Assert.Equal(250.0, parts.GetItem(1).Length, 6);
                Assert.Equal(parts.GetItem(0).RefLinkPartType, parts.GetItem(1).RefLinkPartType);
                Assert.Equal(500.0, link.Length, 6);

                binder.EditManager.Undo();
                // One undo gives back the single part.
                Assert.Equal(1, link.GetRefLinkParts().Count);
            });
        }

        [Fact]
        public void TheRoundaboutMachineAddsARingLinkRoundTheCentreThroughTheStartPointPicked()
        {
            QuadriRefLink link = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewNetwork(out link, out marking), (binder, model) =>
            {
                ApplicationBase application = ApplicationBase.Instance;
                Cyvovo.Novapoint.Core.Network.Interactions.DrawRoundaboutInteractionController controller = new Cyvovo.Novapoint.Core.Network.Interactions.DrawRoundaboutInteractionController
                {
                    CurrentModel = model, StartDate = new QuadriDateTime(new DateTime(2024, 5, 1)), RefLinkPartType = QuadriRefLinkPartType.MainPart
                };
                application.InteractionManager.Activate(controller);
                var fsm = Assert.IsType<Cyvovo.Novapoint.Core.Network.DrawRoundaboutFSM.FSM>(application.FsmManager.Current);

                // The centre, then the start point 30 m east of it; confirmed.
                Assert.True(fsm.Consume("Mouse1Released", new OSGParamArgs { MouseWorldCoords = new Point3D(1000, 1000, 10) }));
                Assert.True(fsm.Consume("Mouse1Released", new OSGParamArgs { MouseWorldCoords = new Point3D(1030, 1000, 10) }));
                Assert.True(fsm.Consume("FinishEditing", new OSGParamArgs { MouseWorldCoords = new Point3D(1030, 1000, 10) }));
                application.InteractionManager.Deactivate(controller);

                // A new link runs round the circle from the start point back to it: close to 2 pi 30 m long.
                QuadriNetElementSet netElements = model.Project.GetCompleteNetElementSet();
                // Two: the original link and the ring.
                Assert.Equal(2, netElements.Count);
                QuadriRefLink ring = Enumerable.Range(0, netElements.Count).Select(i => netElements.GetItem(i)).OfType<QuadriRefLink>().Single(l => l.NetElementId != link.NetElementId);
                // 2 × π × 30 ≈ 188.50 m, checked within 188.0 to 188.5.
                Assert.InRange(ring.Length, 188.0, 188.5);
                // The ring starts and ends at the start point picked.
                Assert.Equal(new Point3D(1030, 1000, 10), ring.GetPointAt(0.0).Value);
                Assert.Equal(new Point3D(1030, 1000, 10), ring.GetPointAt(1.0).Value);
                Assert.Equal(1, ring.GetRefLinkParts().Count);
            });
        }

        [Fact]
        public void TheSewPartsMachineSewsTheTwoSelectedPartsOfALinkIntoOneOnceConfirmed()
        {
            QuadriRefLink first = null, second = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewTwoLinkNetwork(out first, out second, out marking), (binder, model) =>
            {
                // One link of two parts (500 m and 100 m), both selected.
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(first, Cyvovo.Core.Selection.ItemCombinationMethod.Replace);
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(second, Cyvovo.Core.Selection.ItemCombinationMethod.Add);
                new SewRefLinkFSM(model, first, null, false);
                QuadriRefLinkPartSet parts = first.GetRefLinkParts();
                // Part 1 is chosen with Replace and part 0 with Add, so both parts are selected,
                // the second first.
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(parts.GetItem(1), Cyvovo.Core.Selection.ItemCombinationMethod.Replace);
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(parts.GetItem(0), Cyvovo.Core.Selection.ItemCombinationMethod.Add);

                ApplicationBase application = ApplicationBase.Instance;
                SewRefLinkPartInteractionController controller = new SewRefLinkPartInteractionController { CurrentModel = model };
                application.InteractionManager.Activate(controller);
                var fsm = Assert.IsType<Cyvovo.Novapoint.Core.Network.SewSegmentFSM.FSM>(application.FsmManager.Current);
                // The machine starts in SelectedStartCoordinate, already holding the selected
                // parts.
                Assert.Equal("SelectedStartCoordinate", fsm.CurrentState.Name);
                // The confirmation needs no args; null is given.
                Assert.True(fsm.Consume("FinishEditing", null));
                application.InteractionManager.Deactivate(controller);

                // One part of 600 m is left.
                Assert.Equal(1, first.GetRefLinkParts().Count);
                Assert.Equal(600.0, first.GetRefLinkParts().GetItem(0).Length, 6);
                // One undo gives back both parts.
                binder.EditManager.Undo();
                Assert.Equal(2, first.GetRefLinkParts().Count);
            });
        }

        [Fact]
        public void TheCurveMachineAddsALinkAlongTheArcThroughTheThreePointsPicked()
        {
            QuadriRefLink link = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewNetwork(out link, out marking), (binder, model) =>
            {
                ApplicationBase application = ApplicationBase.Instance;
                Cyvovo.Novapoint.Core.Network.Interactions.DrawCurveRefLinkInteractionController controller = new Cyvovo.Novapoint.Core.Network.Interactions.DrawCurveRefLinkInteractionController
                {
                    CurrentModel = model, StartDate = new QuadriDateTime(new DateTime(2024, 5, 1)), RefLinkPartType = QuadriRefLinkPartType.MainPart
                };
                application.InteractionManager.Activate(controller);
                var fsm = Assert.IsType<Cyvovo.Novapoint.Core.Network.DrawCurveRefLinkFSM.FSM>(application.FsmManager.Current);

                // A start, a middle and an end point on the circle of 100 m round (1000,1000); confirmed.
                Assert.True(fsm.Consume("Mouse1Released", new OSGParamArgs { MouseWorldCoords = new Point3D(1100, 1000, 10) }));
                Assert.True(fsm.Consume("Mouse1Released", new OSGParamArgs { MouseWorldCoords = new Point3D(1000, 1100, 10) }));
                Assert.True(fsm.Consume("Mouse1Released", new OSGParamArgs { MouseWorldCoords = new Point3D(900, 1000, 10) }));
                Assert.True(fsm.Consume("FinishEditing", new OSGParamArgs { MouseWorldCoords = new Point3D(900, 1000, 10) }));
                application.InteractionManager.Deactivate(controller);

                // A new link along the half circle from the start through the middle to the end: close to pi 100 m.
                QuadriNetElementSet netElements = model.Project.GetCompleteNetElementSet();
                QuadriRefLink curve = Enumerable.Range(0, netElements.Count).Select(i => netElements.GetItem(i)).OfType<QuadriRefLink>().Single(l => l.NetElementId != link.NetElementId);
                // Half a circle of 100 m radius: π × 100 ≈ 314.16 m, checked within 313.9 to
                // 314.2.
                Assert.InRange(curve.Length, 313.9, 314.2);
                Assert.Equal(new Point3D(1100, 1000, 10), curve.GetPointAt(0.0).Value);
                // Halfway along, the curve is at the top of the arc, where Y is 1100.
                Assert.Equal(1100.0, curve.GetPointAt(0.5).Value.Y, 3);
                Assert.Equal(new Point3D(900, 1000, 10), curve.GetPointAt(1.0).Value);
            });
        }

        [Fact]
        public void TheSegmentEditorsPickMachineGivesTheLinkPickedAndWhereThePointLiesAlongIt()
        {
            QuadriRefLink link;
            QuadriFeatureItem marking;
            // No binder is made here; the model alone is created and disposed.
            using (QuadriModel model = NewLockedNetwork(out link, out marking))
            {
                ApplicationBase application = ApplicationBase.Instance;
                Cyvovo.Novapoint.Core.Network.PickPointOnLinkSeq.PickPointOnLinkSeqResult picked = null;
                PickPointOnLinkSeqInteractionController controller = new PickPointOnLinkSeqInteractionController(
                    result => picked = (Cyvovo.Novapoint.Core.Network.PickPointOnLinkSeq.PickPointOnLinkSeqResult)result) { CurrentModel = model, CurrentProject = model.Project };
                application.InteractionManager.Activate(controller);
                var fsm = Assert.IsType<Cyvovo.Novapoint.Core.Network.PickPointOnLinkSeq.FSM>(application.FsmManager.Current);

                // A click beside the link, or on it past its lock section, waits for the next; one on the link in its
                // lock section gives it and the point's place along it.
                Assert.True(fsm.Consume("Mouse1Released", new OSGParamArgs { MouseWorldCoords = new Point3D(900, 900, 10) }));
                // (285,380) is 475 m along, past the lock section's 450 m.
                OSGParamArgs click = Hit(link, 285, 380);
                Assert.True(fsm.Consume("Mouse1Released", click));
                // Still waiting, and nothing has been handed back yet.
                Assert.Equal("CatchPointState", fsm.CurrentState.Name);
                Assert.Null(picked);
                // (150,200) is 250 m along, inside the lock section.
                click = Hit(link, 150, 200);
                Assert.True(fsm.Consume("Mouse1Released", click));
                Assert.Equal("ExitLocatePointsObjectOnRefLinkState", fsm.CurrentState.Name);
                application.InteractionManager.Deactivate(controller);
                Assert.Equal(link.NetElementId, picked.RefLink.NetElementId);
                // 250 m of 500 m is 0.5.
                Assert.Equal(0.5, picked.Position, 6);
            }
        }

        [Fact]
        public void TheLinkEditsPointMachinesPutAPointIntoTheLinksLineAndTakeItOutAgain()
        {
            QuadriRefLink link = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewNetwork(out link, out marking), (binder, model) =>
            {
                // The link edit's context menu starts them on the lines of the link it edits, with the point picked
                // or the one chosen; the edit's commit runs what they queue.
                QuadriDateTime date = new QuadriDateTime(new DateTime(2024, 1, 1));
                OSGParamArgs args = new OSGParamArgs { MouseWorldCoords = new Point3D(150, 250, 10) };
                // (150,250) is off the link, which passes (150,200), so the inserted point bends
                // the line.
                var insert = new Cyvovo.Novapoint.Core.Network.InsertPointCommandFSM.FSM(model, link, date, new Point3D(150, 250, 10));
                // Its arguments are passed as they stand.
                insert.updatePrimaryEditingLines(link, 0.0, 10.0);
                // Reset runs the insert straight through to ExitState.
                insert.Reset(args);
                Assert.Equal("ExitState", insert.CurrentState.Name);
                // The new point sits at index 1, between the two ends of the first polyline.
                Assert.Equal(new Point3D(150, 250, 10), insert.PrimaryPolylines[0][1].Point);
                // The queued commands are applied to the model here.
                insert.excuteCommands();
                // The line now runs (0,0), (150,250), (300,400): sqrt(150² + 250²) ≈ 291.55 m plus
                // sqrt(2 × 150²) ≈ 212.13 m, about 503.68 m.
                Assert.Equal(Math.Sqrt(150 * 150 + 250 * 250) + Math.Sqrt(2 * 150 * 150), link.Length, 6);

                // It removes the point at index 1 of the first part, the one just inserted.
                var remove = new Cyvovo.Novapoint.Core.Network.RemovePointCommandFSM.FSM(model, link, date, link.GetRefLinkParts().GetItem(0).RefLinkPartNumber, 1);
                remove.updatePrimaryEditingLines(link, 0.0, 10.0);
                remove.Reset(args);
                Assert.Equal("ExitState", remove.CurrentState.Name);
                remove.excuteCommands();
                // With the point gone the link is straight again, 500 m.
                Assert.Equal(500.0, link.Length, 6);
                QuadriLineExtentAttribute extent = (QuadriLineExtentAttribute)model.Project.GetCompleteFeatureSet().GetItemFromID(marking.FeatureId).LocationalAttributes.GetLocationalAttributeAt(0);
                // The marking's start is still 0.25 after both edits.
                Assert.Equal(0.25, extent.Start, 6);
            });
        }

        [Fact]
        public void TheConnectDetailedMachinePlacesTheSelectedDetailedLinkOnTheStretchPickedOnTheMainLink()
        {
            QuadriRefLink main = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewLockedNetwork(out main, out marking), (binder, model) =>
            {
                // A detailed link (topology level 1) beside the main link, selected.
                QuadriFeatureItem road = model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0],
                    new LineString3D(new[] { new Point3D(70, 80, 10), new Point3D(250, 320, 10) })).Execute();
                // The detailed road runs from (70,80) to (250,320), beside the main link.
                QuadriRefLink detailed = (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);
                // The Future wrapper hands the link to the command, which sets its topology level
                // to 1.
                new Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ApplyTopologyLevelCommand(new Cyvovo.Core.Interaction.Future<QuadriNetElementItem> { Value = detailed }, 1).Execute();
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(detailed, Cyvovo.Core.Selection.ItemCombinationMethod.Replace);

                ApplicationBase application = ApplicationBase.Instance;
                ConnectDetailedRefLinkToRefLinkInteractionController controller = new ConnectDetailedRefLinkToRefLinkInteractionController { CurrentModel = model, CurrentDate = new QuadriDateTime(new DateTime(2024, 1, 1)) };
                application.InteractionManager.Activate(controller);
                var fsm = Assert.IsType<Cyvovo.Novapoint.Core.Network.ConnectDetailedRefLinkToRefLinkFSM.FSM>(application.FsmManager.Current);
                // The machine starts by waiting for the start position.
                Assert.Equal("SelectConnectingStartPositionState", fsm.CurrentState.Name);

                // Its start at a fifth of the main link, its end at four fifths, confirmed.
                foreach (Point3D at in new[] { new Point3D(60, 80, 10), new Point3D(240, 320, 10) })
                {
                    OSGParamArgs click = new OSGParamArgs { MouseWorldCoords = at };
                    click.IntersectionInfo.IntersectedFeatures.Add(new IntersectionData(main, at, 1));
                    Assert.True(fsm.Consume("Mouse1Released", click));
                    // After each pick the machine shows its temporary end point.
                    Assert.Equal("DrawTempEndPointState", fsm.CurrentState.Name);
                }
                Assert.True(fsm.Consume("FinishEditing", new OSGParamArgs { MouseWorldCoords = new Point3D(240, 320, 10) }));
                Assert.Equal("ExitState", fsm.CurrentState.Name);
                application.InteractionManager.Deactivate(controller);

                // The placement is a line extent on the detailed link's first part.
                QuadriLineExtentAttribute extent = (QuadriLineExtentAttribute)detailed.GetRefLinkParts().GetItem(0).LocationalAttributes.GetLocationalAttributeAt(0);
                Assert.Equal(main.NetElementId, extent.RefLink.NetElementId);
                Assert.Equal(0.2, extent.Start, 6);
                Assert.Equal(0.8, extent.End, 6);
                binder.EditManager.Undo();
                // One undo removes that placement.
                Assert.Equal(0, detailed.GetRefLinkParts().GetItem(0).LocationalAttributes.Count);
            });
        }

        [Fact]
        public void TheLinkEditIsRefusedWithoutTheNetworkModulesLicence()
        {
            QuadriRefLink link;
            QuadriFeatureItem marking;
            // No binder is made here, so the selection is cleared in finally instead of by
            // InBinder.
            using (QuadriModel model = NewNetwork(out link, out marking))
            {
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(link, Cyvovo.Core.Selection.ItemCombinationMethod.Replace);
                try
                {
                    ApplicationBase application = ApplicationBase.Instance;
                    EditRefLinkInteractionController controller = new EditRefLinkInteractionController { CurrentModel = model, CurrentRefLink = link, CurrentDate = new QuadriDateTime(new DateTime(2024, 1, 1)) };
                    application.InteractionManager.Activate(controller);
                    var fsm = Assert.IsType<Cyvovo.Novapoint.Core.Network.EditRefLinkFSM.FSM>(application.FsmManager.Current);

                    // The edit asks the licence server for the network module's licence before it sets up the selected
                    // link's lines; the licence server refuses it, and the link stays as it was.
                    OSGParamArgs view = new OSGParamArgs { MouseWorldCoords = new Point3D(150, 200, 10), HUD = new Cyvovo.Novapoint.Core.UI.OSG.OsgHudRef() };
                    // Reset throws UnauthorizedAccessException.
                    Assert.Throws<UnauthorizedAccessException>(() => fsm.Reset(view));
                    application.InteractionManager.Deactivate(controller);
                    // The link is still 500 m long.
                    Assert.Equal(500.0, link.Length, 6);
                }
                finally
                {
                    Cyvovo.Core.Selection.SelectManager.Instance.ClearCurrentSelection();
                }
            }
        }

        [Fact]
        public void TheNodeEditMovesTheNodeToTheObjectChosenInItsSnapMenuAndTheLinkEndingThereFollows()
        {
            // Set up by hand rather than through InBinder, as this test also needs a window and a
            // current model set.
            Binder current = Binder.Current;
            QuadriRefLink first, second;
            QuadriFeatureItem marking;
            ApplicationBase application = ApplicationBase.Instance;
            // Kept so the finally block can restore it.
            Cyvovo.Core.Model.ModelSet models = ApplicationBase.DataManager.CurrentModelSet;
            // The usings dispose the window, the form, the model and the binder in that order.
            using (Binder binder = new Binder(Path.Combine(m_Folder, "Project" + Binder.FileExtension)))
            using (QuadriModel model = NewTwoLinkNetwork(out first, out second, out marking))
            using (var host = new System.Windows.Forms.Form())
            using (var window = new Cyvovo.Novapoint.Core.UI.OSG.Window3D())
            {
                Binder.Current = binder;
                // A model set holding just this model, with it active.
                Cyvovo.Core.Model.ModelSet active = new Cyvovo.Core.Model.ModelSet();
                active.Models.Add(model);
                active.ActiveModel = model;
                ApplicationBase.DataManager.CurrentModelSet = active;
                // A 3D view, the active window, as the window driver makes it, for the snap menu to show in.
                application.UI.WindowManager.Windows.Add(window);
                host.Controls.Add(window);
                try
                {
                    host.Show();
                    // Reflection calls the window manager's non-public ActivateWindow on the
                    // window.
                    typeof(Cyvovo.Core.UI.UiWindowManager).GetMethod("ActivateWindow", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(application.UI.WindowManager, new object[] { window });
                    // The node at (0,0), where the first link starts.
                    QuadriNetNode node = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetConnectedNetNodeAtPoint(first, new Point3D(0, 0, 10), 0.001);
                    EditNetNodeInteractionController controller = new EditNetNodeInteractionController { CurrentModel = model, CurrentNetNode = node, CurrentDate = new QuadriDateTime(new DateTime(2024, 1, 1)) };
                    application.InteractionManager.Activate(controller);
                    var fsm = Assert.IsType<Cyvovo.Novapoint.Core.Network.EditPointFSM.FSM>(application.FsmManager.Current);

                    // A right click on the second link offers its place there; chosen and confirmed, the node goes there
                    // and the first link, which starts at it, starts there.
                    OSGParamArgs click = Hit(second, 300, 450);
                    Assert.True(fsm.Consume("Mouse3Released", click));
                    // The last item of the snap menu is taken, and its first drop-down entry is
                    // clicked.
                    System.Windows.Forms.ToolStripMenuItem snapTo = fsm.SnapContextMenu.Items.Cast<System.Windows.Forms.ToolStripMenuItem>().Last();
                    snapTo.DropDownItems[0].PerformClick();
                    Assert.True(fsm.Consume("FinishEditing", click));
                    Assert.Equal("ExitState", fsm.CurrentState.Name);
                    application.InteractionManager.Deactivate(controller);

                    // The first link now runs from (300,450) to (300,400): 50 m.
                    Assert.Equal(50.0, first.Length, 6);
                    Assert.Equal(new Point3D(300, 450, 10), first.GetPointAt(0.0));
                }
                finally
                {
                    // The window is removed and the model set and binder restored, even if an
                    // assert failed.
                    application.UI.WindowManager.Windows.Remove(window);
                    ApplicationBase.DataManager.CurrentModelSet = models;
                    Binder.Current = current;
                }
            }
        }

        [Fact]
        public void TheSplitRoadObjectMachineSplitsTheLocatedObjectInTwoWhereItsSplitterIsMovedTo()
        {
            QuadriRefLink link = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewLockedNetwork(out link, out marking), (binder, model) =>
            {
                // The road object editor's helper on the marking (250 m to 750 m along the link, locked to 450 m); the split tool's
                // controller becomes active and its machine puts the splitter where the mouse is on the marking.
                new Cyvovo.Novapoint.Core.Network.LocationalHelper(marking, null, marking.FeatureType.LocationalAttributeTypes[0]);
                ApplicationBase application = ApplicationBase.Instance;
                // The controller's parent is the marking to split.
                SplitLocationalObjectInteractionController controller = new SplitLocationalObjectInteractionController(new QuadriDateTime(new DateTime(2024, 1, 1))) { CurrentModel = model, Parent = marking };
                application.InteractionManager.Activate(controller);
                var fsm = Assert.IsType<Cyvovo.Novapoint.Core.Network.SplitRoadObjectFSM.FSM>(application.FsmManager.Current);
                // (150,200) is 250 m along the link, 0.5.
                OSGParamArgs at = new OSGParamArgs { MouseWorldCoords = new Point3D(150, 200, 10), ScaleFactor = 1.0 };
                // After Reset the machine waits for input.
                fsm.Reset(at);
                Assert.Equal("WaitForUserInputState", fsm.CurrentState.Name);

                // The splitter is taken and dragged to 400 m; confirmed, the marking ends there and a copy goes on.
                at.IntersectionInfo.IntersectedFeatures.Add(new IntersectionData(link, new Point3D(150, 200, 10), 1));
                Assert.True(fsm.Consume("Mouse1Released", at));
                Assert.Equal("MovePointState", fsm.CurrentState.Name);
                // (120,160) is 200 m along, 0.4 of the link.
                Assert.True(fsm.Consume("MouseMove", new OSGParamArgs { MouseWorldCoords = new Point3D(120, 160, 10), ScaleFactor = 1.0 }));
                // Let go where it was dragged, then confirmed.
                Assert.True(fsm.Consume("Mouse1Released", at));
                Assert.True(fsm.Consume("FinishEditing", at));
                Assert.Equal("ExitState", fsm.CurrentState.Name);
                application.InteractionManager.Deactivate(controller);

                QuadriFeatureSet features = model.Project.GetCompleteFeatureSet();
                // Three features: the road, the marking and the new copy.
                Assert.Equal(3, features.Count);
                QuadriLineExtentAttribute extent = (QuadriLineExtentAttribute)features.GetItemFromID(marking.FeatureId).LocationalAttributes.GetLocationalAttributeAt(0);
                // The marking keeps its start at 0.25 and now ends at 0.4.
                Assert.Equal(0.25, extent.Start, 6);
                Assert.Equal(0.4, extent.End, 6);
                // The copy is the third feature in the set.
                QuadriFeatureItem rest = features.GetItem(2);
                Assert.Equal(marking.FeatureTypeId, rest.FeatureTypeId);
                extent = (QuadriLineExtentAttribute)rest.LocationalAttributes.GetLocationalAttributeAt(0);
                // The copy runs from 0.4 to the marking's old end at 0.75.
                Assert.Equal(0.4, extent.Start, 6);
                Assert.Equal(0.75, extent.End, 6);

                binder.EditManager.Undo();
                // One undo leaves two features again.
                Assert.Equal(2, model.Project.GetCompleteFeatureSet().Count);
            });
        }

        [Fact]
        public void TheRoadObjectOnNodeEditorMovesTheObjectToTheNodeItsGripIsDraggedToOnceConfirmed()
        {
            // Set up by hand, as this test needs a current model set.
            Binder current = Binder.Current;
            QuadriRefLink first, second;
            QuadriFeatureItem marking;
            ApplicationBase application = ApplicationBase.Instance;
            Cyvovo.Core.Model.ModelSet models = ApplicationBase.DataManager.CurrentModelSet;
            using (Binder binder = new Binder(Path.Combine(m_Folder, "Project" + Binder.FileExtension)))
            using (QuadriModel model = NewTwoLinkNetwork(out first, out second, out marking))
            {
                Binder.Current = binder;
                Cyvovo.Core.Model.ModelSet active = new Cyvovo.Core.Model.ModelSet();
                active.Models.Add(model);
                active.ActiveModel = model;
                // The model set is swapped for one holding this model and restored in finally.
                ApplicationBase.DataManager.CurrentModelSet = active;
                try
                {
                    // A signal on the node at the first link's start; the road object editor's controller on it starts
                    // the node editor, its grip on that node.
                    QuadriNetNode start = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetConnectedNetNodeAtPoint(first, new Point3D(0, 0, 10), 0.001);
                    // The node at (300,400), where the two links meet.
                    QuadriNetNode meeting = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetConnectedNetNodeAtPoint(first, new Point3D(300, 400, 10), 0.001);
                    // Type 3 is the signal; its attribute 301 places it on a node.
                    QuadriFeatureItem signal = model.Project.GetEmptyFeatureSet().CreateNewFeature(3);
                    ((QuadriNetNodeExtentAttribute)signal.LocationalAttributes.CreateNewLocationalAttribute(301)).NetNode = start;
                    // CanMoveNodeGrid is set on the controller.
                    var controller = new EditLocationalObjectInteractionController(new QuadriDateTime(new DateTime(2024, 1, 1))) { CurrentModel = model, Parent = signal, CanMoveNodeGrid = true };
                    application.InteractionManager.Activate(controller);
                    var fsm = Assert.IsType<Cyvovo.Novapoint.Core.Network.EditRoadObjectOnNodeFSM.FSM>(application.FsmManager.Current);
                    Assert.Equal("EditingState", fsm.CurrentState.Name);
                    // (0,0) is the node the signal sits on.
                    OSGParamArgs at = new OSGParamArgs { MouseWorldCoords = new Point3D(0, 0, 10) };

                    // The grip taken and dragged near the node where the links meet, let go and confirmed.
                    Assert.True(fsm.Consume("Mouse1Released", at));
                    // (290,390) is about 14.14 m from (300,400), that is sqrt(10² + 10²).
                    Assert.True(fsm.Consume("MouseMove", new OSGParamArgs { MouseWorldCoords = new Point3D(290, 390, 10) }));
                    // The second release lets go and the machine is back in EditingState.
                    Assert.True(fsm.Consume("Mouse1Released", at));
                    Assert.Equal("EditingState", fsm.CurrentState.Name);
                    Assert.True(fsm.Consume("FinishEditing", at));
                    Assert.Equal("ExitEditingState", fsm.CurrentState.Name);
                    application.InteractionManager.Deactivate(controller);

                    QuadriNetNodeExtentAttribute onNode = (QuadriNetNodeExtentAttribute)model.Project.GetCompleteFeatureSet().GetItemFromID(signal.FeatureId).LocationalAttributes.GetLocationalAttributeAt(0);
                    // The signal is now on the meeting node.
                    Assert.Equal(meeting.NetElementId, onNode.NetNode.NetElementId);
                    // One undo puts the signal back on the start node.
                    binder.EditManager.Undo();
                    onNode = (QuadriNetNodeExtentAttribute)model.Project.GetCompleteFeatureSet().GetItemFromID(signal.FeatureId).LocationalAttributes.GetLocationalAttributeAt(0);
                    Assert.Equal(start.NetElementId, onNode.NetNode.NetElementId);
                }
                finally
                {
                    ApplicationBase.DataManager.CurrentModelSet = models;
                    Binder.Current = current;
                }
            }
        }

        [Fact]
        public void TheNodeLocatingMachinePlacesANewObjectOnTheNodePickedInItsLockSectionAndOpensTheNodeEditor()
        {
            Binder current = Binder.Current;
            QuadriRefLink link;
            QuadriFeatureItem marking;
            string file;
            int nodeId;
            // The model is built with its end nodes, saved and disposed before its files are
            // edited.
            using (QuadriModel made = NewNetwork(out link, out marking))
            {
                Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.TopologyCleaner.createMissingNodes(made.Project.GetCompleteNetElementSet());
                // The id of the node at the link's start is kept, to put the lock on it and fetch
                // it after reopening.
                nodeId = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetConnectedNetNodeAtPoint(link, new Point3D(0, 0, 10), 0.001).NetElementId;
                made.Save();
                file = made.FileName;
            }
            // The node at the road's start locked for editing, as the model server hands out sections.
            foreach (string data in Directory.GetFiles(m_Folder, "*", SearchOption.AllDirectories).Where(f => File.ReadAllText(f).Contains("</Project>")))
                File.WriteAllText(data, File.ReadAllText(data).Replace("</Project>", "<LockSection netElement=\"" + nodeId + "\" start=\"0\" end=\"0\" /></Project>"));
            // The binder and the reopened model are disposed at the end of this block;
            // Binder.Current is restored in finally.
            using (Binder binder = new Binder(Path.Combine(m_Folder, "Project" + Binder.FileExtension)))
            using (QuadriModel model = QuadriModel.CreateFromExisting(file))
            {
                Binder.Current = binder;
                try
                {
                    // The create and locate controller for a signal starts the node locating machine.
                    QuadriFeatureTypeItem type = model.Project.GetCompleteFeatureTypeSet().GetItemFromID(3);
                    // The node is fetched again by its id from the reopened model.
                    QuadriNetNode node = (QuadriNetNode)model.Project.GetCompleteNetElementSet().GetItemFromID(nodeId);
                    Cyvovo.Core.Interaction.InteractionResult result = null;
                    // The controller hands its result to this callback.
                    var controller = new CreateAndLocateObjectOnNetworkInteractionController(placed => result = placed)
                        { CurrentModel = model, FeatureType = type, LocationalAttributeType = type.LocationalAttributeTypes[0], CurrentDate = new QuadriDateTime(new DateTime(2024, 1, 1)) };
                    ApplicationBase.Instance.InteractionManager.Activate(controller);
                    var fsm = Assert.IsType<Cyvovo.Novapoint.Core.Network.LocatePointsOnNodeFSM.FSM>(ApplicationBase.Instance.FsmManager.Current);
                    // The hit is the node at (0,0).
                    OSGParamArgs click = Hit(node, 0, 0);
                    Assert.True(fsm.Consume("Mouse1Released", click));
                    // The first release gives CatchEntyPointState, and a second release follows.
                    Assert.Equal("CatchEntyPointState", fsm.CurrentState.Name);
                    Assert.True(fsm.Consume("Mouse1Released", click));
                    // Confirmed, the signal is handed back placed on the node and the node editor opens on it.
                    Assert.True(fsm.Consume("FinishEditing", click));
                    // Confirmed, the machine brings up the node editor, which becomes
                    // FsmManager.Current.
                    Assert.Equal("BringUpFSMState", fsm.CurrentState.Name);
                    var editor = Assert.IsType<Cyvovo.Novapoint.Core.Network.EditRoadObjectOnNodeFSM.FSM>(ApplicationBase.Instance.FsmManager.Current);
                    ApplicationBase.Instance.InteractionManager.Deactivate(controller);
                    // The node editor runs on after the controller that opened it: the next test's machines start afresh.
                    ApplicationBase.Instance.FsmManager.RemoveFSM(editor);

                    // Exactly one item is handed back, the new signal.
                    QuadriFeatureItem signal = (QuadriFeatureItem)Assert.Single(((CreateAndLocateObjectOnNetworkInteractionResult)result).Items);
                    // It is placed on the locked node.
                    Assert.Equal(nodeId, ((QuadriNetNodeExtentAttribute)signal.LocationalAttributes.GetLocationalAttributeAt(0)).NetNode.NetElementId);
                }
                finally
                {
                    Binder.Current = current;
                }
            }
        }

        [Fact]
        public void TheRoadObjectEditorMovesTheEndOfTheObjectsStretchToWhereItsGripIsDraggedOnceConfirmed()
        {
            QuadriRefLink link = null;
            QuadriFeatureItem marking = null;
            InBinder(() => NewNetwork(out link, out marking), (binder, model) =>
            {
                // The road object editor's controller on the marking (250 m to 750 m) starts the editor on its stretch.
                var controller = new EditLocationalObjectInteractionController(new QuadriDateTime(new DateTime(2024, 1, 1))) { CurrentModel = model, Parent = marking };
                ApplicationBase.Instance.InteractionManager.Activate(controller);
                var fsm = Assert.IsType<Cyvovo.Novapoint.Core.Network.EditRoadObjectFSM.FSM>(ApplicationBase.Instance.FsmManager.Current);
                Assert.Equal("EditingState", fsm.CurrentState.Name);

                // The end grip taken and dragged to 450 m, let go and confirmed.
                OSGParamArgs at = new OSGParamArgs { MouseWorldCoords = new Point3D(225, 300, 10), ScaleFactor = 1.0 };
                Assert.True(fsm.Consume("Mouse1Released", at));
                Assert.Equal("MovePointState", fsm.CurrentState.Name);
                // (270,360) is 450 m along, 0.9.
                Assert.True(fsm.Consume("MouseMove", new OSGParamArgs { MouseWorldCoords = new Point3D(270, 360, 10), ScaleFactor = 1.0 }));
                Assert.True(fsm.Consume("Mouse1Released", at));
                Assert.True(fsm.Consume("FinishEditing", at));
                Assert.Equal("ExitEditingState", fsm.CurrentState.Name);
                ApplicationBase.Instance.InteractionManager.Deactivate(controller);

                QuadriLineExtentAttribute extent = (QuadriLineExtentAttribute)model.Project.GetCompleteFeatureSet().GetItemFromID(marking.FeatureId).LocationalAttributes.GetLocationalAttributeAt(0);
                Assert.Equal(0.25, extent.Start, 6);
                // The start stays at 0.25 and the end moves to 0.9.
                Assert.Equal(0.9, extent.End, 6);
                binder.EditManager.Undo();
                extent = (QuadriLineExtentAttribute)model.Project.GetCompleteFeatureSet().GetItemFromID(marking.FeatureId).LocationalAttributes.GetLocationalAttributeAt(0);
                // One undo puts the end back at 0.75.
                Assert.Equal(0.75, extent.End, 6);
            });
        }

        [Fact]
        public void TheRoadObjectEditorsMenuSplitsTheObjectWhereItWasRightClickedAndTheEditorGoesOnWithTheFirstPart()
        {
            // Set up by hand, as this test needs a window for the menu.
            Binder current = Binder.Current;
            QuadriRefLink link;
            QuadriFeatureItem marking;
            ApplicationBase application = ApplicationBase.Instance;
            using (Binder binder = new Binder(Path.Combine(m_Folder, "Project" + Binder.FileExtension)))
            using (QuadriModel model = NewNetwork(out link, out marking))
            using (var host = new System.Windows.Forms.Form())
            using (var window = new Cyvovo.Novapoint.Core.UI.OSG.Window3D())
            {
                Binder.Current = binder;
                // A 3D view, the active window, for the menu to show in.
                application.UI.WindowManager.Windows.Add(window);
                host.Controls.Add(window);
                try
                {
                    host.Show();
                    // Reflection calls the non-public ActivateWindow so this window is the active
                    // one.
                    typeof(Cyvovo.Core.UI.UiWindowManager).GetMethod("ActivateWindow", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(application.UI.WindowManager, new object[] { window });
                    var controller = new EditLocationalObjectInteractionController(new QuadriDateTime(new DateTime(2024, 1, 1))) { CurrentModel = model, Parent = marking };
                    application.InteractionManager.Activate(controller);
                    var fsm = Assert.IsType<Cyvovo.Novapoint.Core.Network.EditRoadObjectFSM.FSM>(application.FsmManager.Current);

                    // Right clicked at 500 m, the menu's split entry puts the splitter there; confirmed, the marking is
                    // cut there and the editor, confirmed, keeps its first part.
                    OSGParamArgs at = new OSGParamArgs { MouseWorldCoords = new Point3D(150, 200, 10), ScaleFactor = 1.0 };
                    Assert.True(fsm.Consume("Mouse3Released", at));
                    // The last item of the editor's context menu is the split entry.
                    fsm.ContextMenu.Items.Cast<System.Windows.Forms.ToolStripItem>().Last().PerformClick();
                    // The split machine is now current and is confirmed directly through
                    // FsmManager.Current.
                    Assert.IsType<Cyvovo.Novapoint.Core.Network.SplitRoadObjectFSM.FSM>(application.FsmManager.Current);
                    Assert.True(application.FsmManager.Current.Consume("FinishEditing", at));
                    // After the split the editor is back in EditingState and is confirmed too.
                    Assert.Equal("EditingState", fsm.CurrentState.Name);
                    Assert.True(fsm.Consume("FinishEditing", at));
                    application.InteractionManager.Deactivate(controller);

                    QuadriFeatureSet features = model.Project.GetCompleteFeatureSet();
                    // Three features: the road, the marking and the new copy.
                    Assert.Equal(3, features.Count);
                    QuadriLineExtentAttribute extent = (QuadriLineExtentAttribute)features.GetItemFromID(marking.FeatureId).LocationalAttributes.GetLocationalAttributeAt(0);
                    // The marking now ends at 0.5.
                    Assert.Equal(0.5, extent.End, 6);
                    extent = (QuadriLineExtentAttribute)features.GetItem(2).LocationalAttributes.GetLocationalAttributeAt(0);
                    // The copy runs from 0.5 to 0.75.
                    Assert.Equal(0.5, extent.Start, 6);
                    Assert.Equal(0.75, extent.End, 6);
                }
                finally
                {
                    // The window is removed and the binder restored, even if an assert failed.
                    application.UI.WindowManager.Windows.Remove(window);
                    Binder.Current = current;
                }
            }
        }
    }
}
