using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Binder = Cyvovo.Novapoint.Core.Binder;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.Interaction.Configuration;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.NetworkTools;
using Cyvovo.Novapoint.Core.UI.OSG;
using Cyvovo.Novapoint.Extensions.RoadNetworkEditor;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The Tasks tab's Edit Network: in a plan window of a model of the shipped feature catalogue, ref links drawn with
    /// the options panel's ref link type and edited through the network context menu the right button opens.
    /// </summary>
    public class NetworkEditToolTests
    {
        /// <summary>Runs the test with the Edit Network button's tool active on a new model of the shipped catalogue,
        /// shown in a plan window, one metre a pixel.</summary>
        private static void InPlanWindow(Action<NetworkEditTool, Window2D, QuadriModel, Binder> test, Action<QuadriModel> before = null)
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Default", "Application.xml");
            new InteractionHandlersSectionHandler().Read(configuration.GetElementsByTagName("InteractionHandlers")[0], path);
            if (application.UI.WindowManager.FindWindowDefinitionByType(typeof(Window2D).FullName) == null)
                Assert.True(RibbonConfigurationTests.TestApplication.LoadViewerConfiguration(application));
            XmlDocument catalogue = new XmlDocument();
            catalogue.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Default", "FeatureCatalogs", "Default.xml"));

            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Roads", catalogue.DocumentElement.InnerXml, (model, folder) =>
            {
                Binder current = Binder.Current;
                before?.Invoke(model);
                var window = (Window2D)NovapointCreator.Instance.OpenNewWindow(application.UI.WindowManager.FindWindowDefinitionByType(typeof(Window2D).FullName), model, "Roads");
                using (var binder = new Binder(Path.Combine(folder, "Project" + Binder.FileExtension)))
                using (var host = new Form { ClientSize = new System.Drawing.Size(400, 300) })
                {
                    Binder.Current = binder;
                    binder.Models.Add(model);
                    binder.ActiveModel = model;
                    window.Dock = DockStyle.Fill;
                    host.Controls.Add(window);
                    host.Show();
                    var button = configuration.GetElementsByTagName("RibbonButton").OfType<XmlElement>().Single(b => b.GetAttribute("ID") == "TasksNetworkEditButton");
                    application.ActionManager.Find(button.GetAttribute("ActionID")).Execute();
                    var tool = (NetworkEditTool)application.ToolManager.ActiveTool;
                    try
                    {
                        test(tool, window, model, binder);
                    }
                    finally
                    {
                        // Finished, as the finish chunk does (a cancel would ask whether to take the edits back).
                        UiRibbonToolManager.FinishComprehensiveAction.Execute();
                        SelectManager.Instance.ClearCurrentSelection();
                        application.UI.WindowManager.Windows.Remove(window);
                        window.Dispose();
                        Binder.Current = current;
                    }
                }
            });
        }

        /// <summary>The mouse x pixels right of and y above the point (200, 150) of the plan window (a metre a pixel): moved there, then the button released.</summary>
        private static void Click(Window2D window, double x, double y, MouseButtons button = MouseButtons.Left)
        {
            var at = new MouseEventArgs(MouseButtons.None, 0, 200 + (int)x, 150 - (int)y, 0);
            typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { at });
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { new MouseEventArgs(button, 1, at.X, at.Y, 0) });
        }

        private static void Key(Window2D window, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>A reference link drawn from (x1, y1) to (x2, y2) by the edit tool's first link type, ended by Enter.</summary>
        private static void Draw(NetworkEditTool tool, Window2D window, double x1, double y1, double x2, double y2)
        {
            ApplicationBase.Instance.ToolManager.Activate(tool.Options.RefLinkTypeTools[0]);
            Click(window, x1, y1);
            Click(window, x2, y2);
            Key(window, Keys.Enter);
        }

        /// <summary>Chooses the tool of the object in the network context menu the right button opened.</summary>
        private static void Choose(object item, string tool)
        {
            var menu = ((Cyvovo.Novapoint.Core.Network.NetworkContextMenuFSM.FSM)ApplicationBase.Instance.FsmManager.Current).ContextMenu;
            ToolStripMenuItem objectItem = menu.Items.OfType<ToolStripMenuItem>()
                .Single(i => i.Tag is System.Collections.Generic.KeyValuePair<Cyvovo.Core.Model.SelectedItemBase, int> entry && entry.Key.ObjectItem.Equals(item));
            objectItem.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == tool).PerformClick();
        }

        private static System.Collections.Generic.List<QuadriRefLink> Links(QuadriModel model)
        {
            QuadriNetElementSet netElements = model.Project.GetCompleteNetElementSet();
            return Enumerable.Range(0, netElements.Count).Select(netElements.GetItem).OfType<QuadriRefLink>().ToList();
        }

        [Fact]
        public void ALinkDrawnInThePlanWindowIsSplitFromTheContextMenu()
        {
            InPlanWindow((tool, window, model, binder) =>
            {
                // The options panel offers the shipped ref link type: its button starts drawing.
                var panel = new NetworkRefLinkTypeRibbonControl();
                typeof(RibbonToolOptionsControl).GetProperty("Options").GetSetMethod(true).Invoke(panel, new object[] { tool.Options });
                panel.OnToolActivated();
                var type = (UiRibbonButton)panel.RibbonChunkItem.RibbonChunkItems.Single();
                Assert.Equal("Reference link", type.Text);
                type.PerformClick();

                Click(window, -100, 0);
                Click(window, 100, 0);
                Key(window, Keys.Enter);
                QuadriRefLink link = Assert.Single(Links(model));
                Assert.Equal(200.0, link.Length, 6);

                // The right button on the link offers its tools; the split tool splits it where the link is clicked.
                Click(window, 0, 0, MouseButtons.Right);
                Choose(link, "Split ref link");
                Click(window, 50, 0);
                Key(window, Keys.Enter);
                Assert.Equal(2, Links(model).Count);
                // The split tool takes the next split until Escape ends it: the right button opens the menu again.
                Key(window, Keys.Escape);
                Assert.IsType<Cyvovo.Novapoint.Core.Network.NetworkContextMenuFSM.FSM>(ApplicationBase.Instance.FsmManager.Current);
                QuadriRefLink west = Links(model).Single(l => l.GetPointAt(0.0).Value.X < 0);
                Assert.Equal(150.0, west.Length, 6);
            });
        }

        [Fact]
        public void ALinkDrawnInThePlanWindowIsTurnedRoundFromTheContextMenu()
        {
            InPlanWindow((tool, window, model, binder) =>
            {
                Draw(tool, window, -100, 0, 100, 0);
                QuadriRefLink link = Assert.Single(Links(model));

                Point3D start = link.GetPointAt(0.0).Value, end = link.GetPointAt(1.0).Value;
                // A link drawn here (not yet numbered by the model server) turned round from its menu, as the mouse
                // moves on in the window: it runs from its east end, and the menu takes the mouse again.
                Click(window, 0, 0, MouseButtons.Right);
                Choose(link, "Direction reversed");
                Click(window, 50, 0);
                Assert.Equal(end, link.GetPointAt(0.0).Value);
                Assert.Equal(start, link.GetPointAt(1.0).Value);
                Assert.IsType<Cyvovo.Novapoint.Core.Network.NetworkContextMenuFSM.FSM>(ApplicationBase.Instance.FsmManager.Current);

                // The edits left the model modified (a binder's save saves only such a model): saved, its file holds
                // the link from its east end.
                Assert.True(model.Modified);
                model.Save();
                var file = new XmlDocument();
                file.Load(Path.ChangeExtension(model.FileName, ".GDD"));
                XmlNode saved = file.SelectSingleNode("/Project/NetElement/P");
                Assert.Equal(end.X, double.Parse(saved.InnerText.Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture), 6);
            });
        }

        [Fact]
        public void ASurfaceIsShownInThePlanWindowWhereAClickOnItsBoundarySelectsIt()
        {
            InPlanWindow((tool, window, model, binder) =>
            {
                // A link drawn, then a building's outline (a surface, as Assign Height takes its heights from) around
                // the window's point (0, 0) below it (the link's start tells where that point lies in the world).
                Draw(tool, window, -100, 80, 100, 80);
                UiRibbonToolManager.FinishComprehensiveAction.Execute();
                Point3D start = Assert.Single(Links(model)).GetPointAt(0.0).Value;
                double x = start.X + 100, y = start.Y - 80;
                QuadriFeatureItem building = model.Project.GetEmptyFeatureSet().CreateNewFeature(2);
                new ApplyPolygonGeometryCommand(building, building.FeatureType.SpatialAttributeTypes[0], new Polygon3D { new Point3D(x - 50, y - 50, 10), new Point3D(x + 50, y - 50, 10), new Point3D(x + 50, y + 50, 10), new Point3D(x - 50, y + 50, 10) }).Execute();
                Click(window, 50, 0);
                Assert.Equal(building, Assert.Single(SelectManager.Instance.CurrentSelection.AllObjectItems));
                Click(window, 0, 80);
                Assert.IsType<QuadriRefLink>(Assert.Single(SelectManager.Instance.CurrentSelection.AllObjectItems));
            });
        }

        [Fact]
        public void APlanWindowOpenedOnAModelFirstShowsAllItsObjects()
        {
            QuadriFeatureItem road = null;
            InPlanWindow((tool, window, model, binder) =>
            {
                // Opened and drawn, the window looks at the road far from the world's origin: a click in its middle picks it.
                UiRibbonToolManager.FinishComprehensiveAction.Execute();
                window.Show();
                using (var picture = new System.Drawing.Bitmap(window.ClientSize.Width, window.ClientSize.Height))
                using (var graphics = System.Drawing.Graphics.FromImage(picture))
                    typeof(Control).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { new PaintEventArgs(graphics, window.ClientRectangle) });
                Click(window, window.ClientSize.Width / 2 - 200, 150 - window.ClientSize.Height / 2);
                Assert.Equal(road, Assert.Single(SelectManager.Instance.CurrentSelection.AllObjectItems));
            }, model =>
            {
                road = model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0], new LineString3D(new[] { new Point3D(599000, 6649000, 10), new Point3D(599100, 6649000, 12) })).Execute();
            });
        }

        [Fact]
        public void ALinkDeletedLeavesTheModelToBeSaved()
        {
            InPlanWindow((tool, window, model, binder) =>
            {
                Draw(tool, window, -100, 0, 100, 0);
                QuadriRefLink link = Assert.Single(Links(model));
                model.Save();

                // Picked and deleted by the viewer's delete (its default delete support, which Home > Delete and the
                // menu's Delete run), answered Yes: the model is modified, for a save to write.
                Click(window, 0, 0);
                ModelWindowTests.ModelWindowJob.AnswerYes();
                var delete = (IDeleteSupport)Activator.CreateInstance(typeof(QuadriModel).Assembly.GetType("Cyvovo.Novapoint.Actions.NovapointDeleteSupport"), true);
                delete.Delete();
                Assert.Empty(Links(model));
                Assert.True(model.Modified);
            });
        }

        [Fact]
        public void NetworkTopologyConnectsTheEndsOfTheLinksSelectedInThePlanWindowToNodes()
        {
            InPlanWindow((tool, window, model, binder) =>
            {
                // Two links drawn to meet at a point, without nodes; then the edit is finished.
                foreach (var line in new[] { new[] { -100, 0, 0, 0 }, new[] { 0, 0, 0, 100 } })
                    Draw(tool, window, line[0], line[1], line[2], line[3]);
                UiRibbonToolManager.FinishComprehensiveAction.Execute();
                Assert.Equal(2, Links(model).Count);
                Assert.Equal(2, model.Project.GetCompleteNetElementSet().Count);

                // Network Topology on the links selected (Select All): Finish gives their ends nodes, one shared.
                ((Cyvovo.Core.UI.ISelectAllSupport)window).SelectAll();
                var topology = ApplicationBase.Instance.ActionManager.Find(typeof(Cyvovo.Novapoint.Core.NetworkTools.Topology.NetworkTopologyTool).FullName);
                topology.Execute();
                UiRibbonToolManager.FinishComprehensiveAction.Execute();
                Assert.Null(ApplicationBase.Instance.ToolManager.ActiveTool);
                Assert.Equal(5, model.Project.GetCompleteNetElementSet().Count);
                Assert.Single(Helper.getConnectedNetNodes(Links(model)[0], Links(model)[1]));
            });
        }

        [Fact]
        public void NetworkCleanUpRunsItsMethodsOnTheLinksSelectedEachTimeItIsStarted()
        {
            InPlanWindow((tool, window, model, binder) =>
            {
                foreach (var line in new[] { new[] { -100, 0, 0, 0 }, new[] { 0, 0, 0, 100 } })
                    Draw(tool, window, line[0], line[1], line[2], line[3]);
                UiRibbonToolManager.FinishComprehensiveAction.Execute();
                var cleanup = ApplicationBase.Instance.ActionManager.Find(typeof(Cyvovo.Novapoint.Core.NetworkTools.CleanUp.NetworkCleanupTool).FullName);
                var options = (Cyvovo.Novapoint.Core.NetworkTools.CleanUp.NetworkCleanupToolOptions)ApplicationBase.Instance.ToolManager.Get(typeof(Cyvovo.Novapoint.Core.NetworkTools.CleanUp.NetworkCleanupTool).FullName).Options;

                // Run with the method that makes the missing nodes, on the first link selected, then on both.
                foreach (int links in new[] { 1, 2 })
                {
                    SelectManager.Instance.ItemChosen(Links(model)[0], ItemCombinationMethod.Replace);
                    if (links == 2)
                        SelectManager.Instance.ItemChosen(Links(model)[1], ItemCombinationMethod.Add);
                    cleanup.Execute();
                    // The methods chosen in the panel's method list.
                    options.MethodExecuters = Cyvovo.Novapoint.Core.NetworkTools.CleanUp.MethodExecuterFactory.LoadFromXml("<CleanupMethods><Method classId=\"" +
                        "Cyvovo.Novapoint.Core.NetworkTools.CleanUp.NetworkMethodExecuters.CreateMissingNodesMethodExecuter, Cyvovo.Novapoint\" /></CleanupMethods>");
                    UiRibbonToolManager.FinishComprehensiveAction.Execute();
                    Assert.Null(ApplicationBase.Instance.ToolManager.ActiveTool);
                }
                Assert.Equal(5, model.Project.GetCompleteNetElementSet().Count);
            });
        }

        [Fact]
        public void TheContextMenuMovesANodeDisconnectsALinkAndSewsTwoLinks()
        {
            InPlanWindow((tool, window, model, binder) =>
            {
                // Three links meeting at (0,0), given their nodes by Network Topology.
                foreach (var line in new[] { new[] { -100, 0, 0, 0 }, new[] { 0, 0, 0, 100 }, new[] { 0, 0, 100, 0 } })
                    Draw(tool, window, line[0], line[1], line[2], line[3]);
                UiRibbonToolManager.FinishComprehensiveAction.Execute();
                ((Cyvovo.Core.UI.ISelectAllSupport)window).SelectAll();
                ApplicationBase.Instance.ActionManager.Find(typeof(Cyvovo.Novapoint.Core.NetworkTools.Topology.NetworkTopologyTool).FullName).Execute();
                UiRibbonToolManager.FinishComprehensiveAction.Execute();
                ApplicationBase.Instance.ActionManager.Find(typeof(NetworkEditTool).FullName).Execute();
                QuadriRefLink west = Links(model)[0], north = Links(model)[1], east = Links(model)[2];
                QuadriNetNode start = Helper.GetConnectedNetNodeAtPoint(west, west.GetPointAt(0.0).Value, 0.01);

                // The west link's start node moved 20 m along it: the link ends there.
                Click(window, -100, 0, MouseButtons.Right);
                Choose(start, "Move");
                typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { new MouseEventArgs(MouseButtons.None, 0, 200 - 80, 150, 0) });
                Key(window, Keys.Enter);
                Key(window, Keys.Escape);
                Assert.Equal(80.0, west.Length, 6);

                // With nothing else selected, the east link (its menu opened on it alone) disconnected at the node all
                // three share, picked there.
                SelectManager.Instance.ClearCurrentSelection();
                Click(window, 50, 0, MouseButtons.Right);
                Choose(east, "Disconnect");
                Click(window, 0, 0);
                Assert.Empty(Helper.getConnectedNetNodes(west, east));
                Assert.Single(Helper.getConnectedNetNodes(west, north));

                // The west link selected by a left click on it, the north one sewn to it from its menu: one link of both.
                Click(window, -50, 0);
                Assert.Equal(west, SelectManager.Instance.CurrentSelection.AllObjectItems.Single());
                Click(window, 0, 50, MouseButtons.Right);
                Choose(north, "Sew ref links");
                Assert.Equal(2, Links(model).Count);
                Assert.Equal(180.0, west.Length, 6);
            });
        }

        [Fact]
        public void TheTopologySettingsButtonEditsTheNetworkTopologyToolsSettingsWhenSaved()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            var button = configuration.GetElementsByTagName("RibbonButton").OfType<XmlElement>().Single(b => b.GetAttribute("ID") == "TasksNetworkTopologySettingsButton");
            var tool = (Cyvovo.Novapoint.Core.NetworkTools.Topology.NetworkTopologyTool)application.ToolManager.Get(typeof(Cyvovo.Novapoint.Core.NetworkTools.Topology.NetworkTopologyTool).FullName);
            Assert.False(tool.Options.Topology.SewNewLinks);

            // The dialog shown: "Sew new links" ticked, then saved to the task.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var editor = Application.OpenForms.OfType<Cyvovo.Novapoint.Core.NetworkTools.Topology.Options.NetworkTopologyOptionsEditor>().FirstOrDefault();
                if (editor == null)
                    return;
                timer.Stop();
                ((CheckBox)editor.Controls.Find("m_chkEnableSewNewLinks", true).Single()).Checked = true;
                editor.SavetoTask();
            };
            timer.Start();
            application.ActionManager.Find(button.GetAttribute("ActionID")).Execute();
            timer.Dispose();
            Assert.True(tool.Options.Topology.SewNewLinks);
            tool.Options.Reset();
        }

        [Fact]
        public void TheNetworkSettingsButtonEditsTheNetworkEditToolsSettingsWhenSaved()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            var button = configuration.GetElementsByTagName("RibbonButton").OfType<XmlElement>().Single(b => b.GetAttribute("ID") == "TasksNetworkSettingsButton");
            var tool = (NetworkEditTool)application.ToolManager.Get(typeof(NetworkEditTool).FullName);
            Assert.False(tool.Options.NetworkSettings.TopologyOption.SewNewLinks);

            // The dialog shown: its topology page's "Sew new links" ticked, then saved.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var editor = Application.OpenForms.OfType<FrmNetworkSettingsEditor>().FirstOrDefault();
                if (editor == null)
                    return;
                timer.Stop();
                ((CheckBox)editor.Controls.Find("m_chkEnableSewNewLinks", true).Single()).Checked = true;
                editor.SavetoTask();
            };
            timer.Start();
            application.ActionManager.Find(button.GetAttribute("ActionID")).Execute();
            timer.Dispose();
            Assert.True(tool.Options.NetworkSettings.TopologyOption.SewNewLinks);
            tool.Options.NetworkSettings.TopologyOption.SewNewLinks = false;
        }
    }
}

