/*
 * Builds small local models from inline type registries written into the test folder and drives
 * the query controls against them. These are the task grid and its search box, the show-hide
 * control's select, unselect and invert buttons, and the feature query control's feature type,
 * location and filter pages. Each test checks the outcome through the model: it asks the project
 * for the features a QuadriSelection takes, or reads the selection's chosen task ids. Location
 * shapes are made by filling in the active interaction controller and sending its result, so an
 * ApplicationBase instance must exist first.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Interaction.Geometry;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The query grids: the task grid lists the live tasks of a model on its task page, and the
    /// text typed in its search box hides the tasks it does not find.
    /// </summary>
    public class QueryGridTests : ModelTestBase
    {
        /// <summary>
        /// Task type shared by the task tests. It defines no task properties, so a task needs only
        /// a name.
        /// </summary>
        private static readonly TaskTypeDefinition Trench = new TaskTypeDefinition("QueryGridTestTrench", "Trench", "Trench of the test", new TaskPropertyDefinition[0]);

        /// <summary>
        /// Minimal registry: one Road type (id 1) whose only attribute, 104, is spatial, so
        /// ApplyLineGeometryCommand can give a road a centre line. It is written to a file because
        /// model creation takes the registry by file name.
        /// </summary>
        private const string Registry =
            "<TypeRegistry id=\"8\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"QueryGridTests\">" +
            "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType></TypeRegistry>";

        [Fact]
        public void TheTaskGridListsTheLiveTasksOfAModelAndItsSearchTextHidesTheOthers()
        {
            string registryFile = Path.Combine(m_Folder, "Roads.xml");
            File.WriteAllText(registryFile, Registry);
            using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
            using (var taskGrid = new TaskGrid())
            {
                ITaskFolder design = model.TaskRoot.CreateTaskFolder("Design");
                design.CreateTaskDefinition(Trench, "Trench 2");
                design.CreateTaskDefinition(Trench, "Trench 10");
                // A task created and deleted at once. The grid must leave it out, which is why
                // only two names are expected.
                design.CreateTaskDefinition(Trench, "Old trench").Delete();

                taskGrid.Initialize(model);
                // The names are ordered as strings, so "Trench 10" sorts before "Trench 2".
                Assert.Equal(new[] { "Trench 10", "Trench 2" }, taskGrid.VisibleTaskDefinitions.Select(t => t.Name).OrderBy(n => n));

                var search = (TextBox)taskGrid.Controls.Find("textBoxSearch", true).Single();
                // The assertion expects case to be ignored: "trench 1" finds "Trench 10" and hides
                // "Trench 2".
                search.Text = "trench 1";
                Assert.Equal(new[] { "Trench 10" }, taskGrid.VisibleTaskDefinitions.Select(t => t.Name));
                // An empty search text shows every live task again.
                search.Text = "";
                Assert.Equal(2, taskGrid.VisibleTaskDefinitions.Count());
            }
        }

        [Fact]
        public void APolygonDrawnOnTheLocationPageTakesOnlyTheFeaturesInsideIt()
        {
            // The interaction manager belongs to the application, so a test application is made
            // when none is running yet.
            ApplicationBase application = ApplicationBase.Instance ?? new RibbonConfigurationTests.TestApplication();
            string registryFile = Path.Combine(m_Folder, "Roads.xml");
            File.WriteAllText(registryFile, Registry);
            using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Located" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
            using (var control = new FeatureQueryControl())
            {
                QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
                QuadriFeatureItem near = features.CreateNewFeature(1);
                // The near road runs from (0,0) to (10,10). The far road below runs from (100,100)
                // to (110,110).
                new ApplyLineGeometryCommand(near, near.FeatureType.SpatialAttributeTypes[0], new LineString3D(new[] { new Point3D(0, 0, 0), new Point3D(10, 10, 0) })).Execute();
                QuadriFeatureItem far = features.CreateNewFeature(1);
                new ApplyLineGeometryCommand(far, far.FeatureType.SpatialAttributeTypes[0], new LineString3D(new[] { new Point3D(100, 100, 0), new Point3D(110, 110, 0) })).Execute();
                var selection = new QuadriSelection(model.ModelId);
                // Selecting all lets the drawn shape alone decide which features are taken.
                selection.FeatureQuery.SelectAll = true;

                control.InitializeSingleModelSelection(model, selection);
                control.ActivePage = QueryControlBase.TabPages.Location;
                // The split button is found by name among all tool strip items under the control.
                // Its button part starts polygon drawing, and its menu offers other shapes.
                var addShape = (ToolStripSplitButton)Descendants(control).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).Single(i => i.Name == "toolStripSplitButtonAddLocationShape");
                addShape.PerformButtonClick();

                // The view hands the drawn corners to the active polygon interaction, which sends them back.
                var draw = Assert.IsType<CreatePolygonController>(application.InteractionManager.ActiveController);
                // Corners from (-5,-5) to (20,20) enclose the near road but not the far one.
                draw.Polygon3D.AddRange(new[] { new Point3D(-5, -5, 0), new Point3D(20, -5, 0), new Point3D(20, 20, 0), new Point3D(-5, 20, 0) });
                draw.SendResult(draw.CreateInteractionResult());

                // Sending the result is expected to end the interaction, leaving no active
                // controller.
                Assert.Null(application.InteractionManager.ActiveController);
                QuadriLocationFreeShape shape = Assert.IsType<QuadriLocationFreeShape>(Assert.Single(selection.FeatureQuery.LocationShapes));
                // Four corners are kept as five points, because the closed ring repeats its first
                // corner at the end.
                Assert.Equal(5, shape.Shape.Count);
                Assert.True(shape.Shape.IsClosed());
                // The taken set is disposed once its ids are read.
                using (QuadriFeatureSet taken = model.Project.GetFeatures(selection, true))
                {
                    Assert.Equal(new[] { near.FeatureId }, taken.GetFeaturesIdList());
                }

                // A circle drawn from the same button's menu is kept as a closed polygon of 60 chords.
                addShape.DropDownItems.Cast<ToolStripItem>().Single(i => i.Name == "toolStripMenuItemAddLocationCircleShape").PerformClick();
                var circle = Assert.IsType<CreateCircleController>(application.InteractionManager.ActiveController);
                // A circle of radius 20 around (105,105) surrounds the far road. 60 chords give 61
                // points, the first repeated at the end.
                circle.Circle = new Circle2D(new Point2D(105, 105), 20);
                circle.SendResult(circle.CreateInteractionResult());
                // Last is used because the earlier polygon is still in the shape list.
                QuadriLocationFreeShape round = Assert.IsType<QuadriLocationFreeShape>(selection.FeatureQuery.LocationShapes.Last());
                Assert.Equal(61, round.Shape.Count);
                Assert.True(round.Shape.IsClosed());
            }
        }

        [Fact]
        public void ShowAndHideChecksTheTasksWhoseObjectsTheDisplayShows()
        {
            string registryFile = Path.Combine(m_Folder, "Roads.xml");
            File.WriteAllText(registryFile, Registry);
            using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Shown" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
            using (var showHide = new ShowHideControl())
            {
                ITaskFolder design = model.TaskRoot.CreateTaskFolder("Design");
                // The tasks' TaskTypeID values are the ids the display selection is expected to
                // hold.
                int first = design.CreateTaskDefinition(Trench, "Trench 1").TaskTypeID;
                int second = design.CreateTaskDefinition(Trench, "Trench 2").TaskTypeID;
                var source = new QuadriSelection(model.ModelId);
                var display = new QuadriSelection(model.ModelId);

                // Source and display are separate selections. The buttons are expected to change
                // only the display one.
                showHide.Initialize(model, source, display);
                showHide.SelectAll_Click();
                Assert.Equal(new[] { first, second }, display.ChoosenTaskDefinitionIds.OrderBy(id => id));

                showHide.UnselectAll_Click();
                Assert.Empty(display.ChoosenTaskDefinitionIds);

                // Inverting an empty choice checks both tasks, and the source selection stays
                // empty.
                showHide.InvertSelection_Click();
                Assert.Equal(2, display.ChoosenTaskDefinitionIds.Count);
                Assert.Empty(source.ChoosenTaskDefinitionIds);
            }
        }

        [Fact]
        public void CheckingAFeatureTypeAndFilteringOnItsAttributeTakesOnlyTheMatchingFeatures()
        {
            // As in the location test, a test application is made when none is running.
            if (ApplicationBase.Instance == null)
            {
                new RibbonConfigurationTests.TestApplication();
            }
            string registryFile = Path.Combine(m_Folder, "Filtered.xml");
            // Road (id 1) has the integer Lanes attribute 102. Trench (id 2) has none, and the
            // road row never takes it.
            File.WriteAllText(registryFile,
                "<TypeRegistry id=\"9\" name=\"Filtered\" standard=\"Test\" owner=\"Qg4\" producer=\"QueryGridTests\">" +
                "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"102\" name=\"Lanes\" valueType=\"VALUE_INT_T\" /></FeatureType>" +
                "<FeatureType id=\"2\" name=\"Trench\" /></TypeRegistry>");
            using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Filtered" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
            using (var control = new FeatureQueryControl())
            {
                QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
                QuadriFeatureItem unmarked = features.CreateNewFeature(1);
                // One road has Lanes 0 and the other Lanes 2. The third feature is a Trench.
                unmarked.Attributes.CreateNewAttribute(102).SetValue(0);
                QuadriFeatureItem twoLanes = features.CreateNewFeature(1);
                twoLanes.Attributes.CreateNewAttribute(102).SetValue(2);
                features.CreateNewFeature(2);
                var selection = new QuadriSelection(model.ModelId);

                control.InitializeSingleModelSelection(model, selection);
                control.ActivePage = QueryControlBase.TabPages.FeatureTypes;
                // The row type is not named here, so its FeatureType property is read by
                // reflection. Rows without that property give null and are passed over.
                Divelements.SandGrid.GridRow roadRow = Descendants(control).OfType<Divelements.SandGrid.SandGrid>().SelectMany(g => g.Rows.Cast<Divelements.SandGrid.GridRow>())
                    .Single(r => (r.GetType().GetProperty("FeatureType")?.GetValue(r) as QuadriFeatureTypeItem)?.Name == "Road");
                // Checking the row adds type 1 to the query, taking both roads but not the trench.
                roadRow.Checked = true;
                Assert.Equal(new[] { unmarked.FeatureId, twoLanes.FeatureId }, model.Project.GetFeatures(selection, true).GetFeaturesIdList().OrderBy(id => id));
                // Unchecking the type takes it out of the query again.
                roadRow.Checked = false;
                Assert.False(selection.FeatureQuery.SelectedFeatureTypes.Contains(1));
                Assert.Empty(model.Project.GetFeatures(selection, true).GetFeaturesIdList());
                // Checked again so that the filter added below applies to a selected type.
                roadRow.Checked = true;

                // The row's menu entry of the attribute: a new comparison of it (Lanes = 0) is edited in the filter row.
                QuadriFeatureTypeItem road = unmarked.FeatureType;
                // GetMethod without binding flags finds only public methods on the row's runtime
                // type. The method is called with the Lanes attribute type and a menu item bound
                // to Road.
                roadRow.GetType().GetMethod("AddFeatureFilter", new[] { typeof(QuadriAttributeType), typeof(FeatureTypeFilterContextMenuItem) })
                    .Invoke(roadRow, new object[] { road.AttributeTypes.Find(102), new FeatureTypeFilterContextMenuItem(null) { FeatureType = road } });
                // The two-lane road is filtered out, leaving the road whose Lanes value is 0.
                Assert.Equal(new[] { unmarked.FeatureId }, model.Project.GetFeatures(selection, true).GetFeaturesIdList());
            }
        }

        [Fact]
        public void ASectionOfAReferenceLinkOnTheLocationPageTakesTheFeaturesLocatedOnIt()
        {
            string registryFile = Path.Combine(m_Folder, "Network.xml");
            // Road has a spatial centre line and Road marking a line locational attribute 201. The
            // net element and link part types let a road get a reference link.
            File.WriteAllText(registryFile,
                "<TypeRegistry id=\"7\" name=\"Network\" standard=\"Test\" owner=\"Qg4\" producer=\"QueryGridTests\">" +
                "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>" +
                "<FeatureType id=\"2\" name=\"Road marking\"><LocationalAttributeType id=\"201\" name=\"Location\" extent=\"Line\" /></FeatureType>" +
                "<NetElementType id=\"1\" name=\"Reference link\" /><RefLinkPartType id=\"5\" name=\"Main part\" kind=\"1\" /></TypeRegistry>");
            using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Sections" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
            using (var control = new FeatureQueryControl())
            {
                QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
                QuadriFeatureItem road = features.CreateNewFeature(1);
                // The first road runs from (0,0) to (300,400), 500 m long. The second runs from
                // (300,400) to (600,400) and gets a link of its own.
                new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0], new LineString3D(new[] { new Point3D(0, 0, 0), new Point3D(300, 400, 0) })).Execute();
                QuadriRefLink link = (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);
                QuadriFeatureItem side = features.CreateNewFeature(1);
                new ApplyLineGeometryCommand(side, side.FeatureType.SpatialAttributeTypes[0], new LineString3D(new[] { new Point3D(300, 400, 0), new Point3D(600, 400, 0) })).Execute();
                QuadriRefLink sideLink = (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(side, 1);
                QuadriFeatureItem start = features.CreateNewFeature(2);
                QuadriFeatureItem end = features.CreateNewFeature(2);
                QuadriFeatureItem elsewhere = features.CreateNewFeature(2);
                // Each tuple gives a marking, its link and its start and end fractions. Start lies
                // at 0.1–0.2 and end at 0.7–0.9 on the first link; elsewhere lies at 0.7–0.9 on
                // the second link.
                foreach (var placed in new[] { Tuple.Create(start, link, 0.1, 0.2), Tuple.Create(end, link, 0.7, 0.9), Tuple.Create(elsewhere, sideLink, 0.7, 0.9) })
                {
                    var extent = (QuadriLineExtentAttribute)placed.Item1.LocationalAttributes.CreateNewLocationalAttribute(201);
                    extent.RefLink = placed.Item2;
                    extent.Start = placed.Item3;
                    extent.End = placed.Item4;
                }
                var selection = new QuadriSelection(model.ModelId);
                // FullType takes every marking of type 2. With SelectAllLocations off, the
                // location shapes decide.
                selection.FeatureQuery.SelectedFeatureTypes.Add(2).SelectionMode = FeatureTypeSelectionMode.FullType;
                selection.FeatureQuery.SelectAllLocations = false;
                // The section covers the first link from half-way to its end. It holds end
                // (0.7–0.9) but not start (0.1–0.2), and elsewhere lies on another link.
                selection.FeatureQuery.LocationShapes.Add(new QuadriLocationRefLinkSection { NetElementId = link.NetElementId, StartPosition = 0.5, EndPosition = 1.0 });

                control.InitializeSingleModelSelection(model, selection);
                control.ActivePage = QueryControlBase.TabPages.Location;
                // The location page is expected to show the section as a row whose type is named
                // RefLinkSectionRow.
                Assert.Contains(Descendants(control).OfType<Divelements.SandGrid.SandGrid>().SelectMany(g => g.Rows.Cast<Divelements.SandGrid.GridRow>()), r => r.GetType().Name == "RefLinkSectionRow");
                Assert.Equal(new[] { end.FeatureId }, model.Project.GetFeatures(selection, true).GetFeaturesIdList());

                // A road as location: the network it stands on, its whole link here, not the other road's.
                selection.FeatureQuery.LocationShapes.Clear();
                // With the road itself as the shape, both markings on its link are taken whatever
                // their position. The marking on the second road's link is not.
                selection.FeatureQuery.LocationShapes.Add(new QuadriLocationFeatureShape(road));
                Assert.Equal(new[] { start.FeatureId, end.FeatureId }, model.Project.GetFeatures(selection, true).GetFeaturesIdList().OrderBy(id => id));
            }
        }

        [Fact]
        public void AShapeAttributeComparisonInAFilterTakesTheFeaturesWithThatShapeValue()
        {
            string registryFile = Path.Combine(m_Folder, "Shapes.xml");
            File.WriteAllText(registryFile,
                "<TypeRegistry id=\"10\" name=\"Shapes\" standard=\"Test\" owner=\"Qg4\" producer=\"QueryGridTests\">" +
                "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"901\" name=\"Medium\" valueType=\"VALUE_INT_T\" /></FeatureType>" +
                "<AttributeType id=\"901\" name=\"Medium\" valueType=\"VALUE_INT_T\" shape=\"Medium\" /></TypeRegistry>");
            using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Shapes" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
            {
                QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
                features.CreateNewFeature(1).Attributes.CreateNewAttribute(901).SetValue(1);
                QuadriFeatureItem tunnel = features.CreateNewFeature(1);
                tunnel.Attributes.CreateNewAttribute(901).SetValue(2);
                var selection = new QuadriSelection(model.ModelId);
                Cyvovo.Beldalio.Core.SelectedFeatureType roads = selection.FeatureQuery.SelectedFeatureTypes.Add(1);
                roads.SelectionMode = FeatureTypeSelectionMode.Filtered;
                roads.FeatureFilter.Create(new Cyvovo.Beldalio.Core.QuadriShapeAttributeComparison(QuadriShapeAttributeType.Medium) { Value = 2 });

                Assert.Equal(new[] { tunnel.FeatureId }, model.Project.GetFeatures(selection, true).GetFeaturesIdList());
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
        {
            // Yields each child followed by all of that child's descendants, depth first, so a
            // control nested at any depth is found.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }
}
