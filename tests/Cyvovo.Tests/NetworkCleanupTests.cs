/*
 * Runs single network clean-up methods, each loaded from a one-method clean-up XML, on reference
 * links built in a fresh local model, and checks the geometry, nodes, ports and parts that result.
 * NewModel writes the type registry beside the model and makes the model the binder's active one;
 * AddRoad builds each link from a two-point Road feature; RunCleanup loads the named executer and
 * runs it over the model's complete net element set. Each test swaps Binder.Current for its own
 * binder and restores the previous one in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.NetworkTools.CleanUp;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The network clean-up tool's methods, as a clean-up template names them, run on made-up road links.
    /// </summary>
    public class NetworkCleanupTests : ModelTestBase
    {
        /// <summary>
        /// Feature type 1 (one spatial attribute, used as the centre line) and net element type 1
        /// are the ids the helpers below create; ref link part type 5 is declared for the links'
        /// parts.
        /// </summary>
        private const string Registry =
            "<TypeRegistry id=\"7\" name=\"Network\" standard=\"Test\" owner=\"Qg4\" producer=\"NetworkCleanupTests\">" +
            "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>" +
            "<NetElementType id=\"1\" name=\"Reference link\" />" +
            "<RefLinkPartType id=\"5\" name=\"Main part\" kind=\"1\" />" +
            "</TypeRegistry>";

        /// <summary>
        /// Builds a straight link at height 0 from a new Road feature, so its length equals the
        /// plan distance between the two points.
        /// </summary>
        private static QuadriRefLink AddRoad(QuadriModel model, double x1, double y1, double x2, double y2)
        {
            QuadriFeatureItem road = model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
            new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0],
                new LineString3D(new[] { new Point3D(x1, y1, 0), new Point3D(x2, y2, 0) })).Execute();
            // The cast assumes net element type 1 yields a reference link.
            return (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);
        }

        /// <summary>
        /// The executer name is appended to the clean-up namespace and the options XML goes inside
        /// the Method element; Assert.Single fails the test unless exactly one method loads.
        /// </summary>
        private static void RunCleanup(string executer, QuadriModel model, string options = "")
        {
            List<MethodExecuter> methods = MethodExecuterFactory.LoadFromXml(
                "<CleanupMethods><Method classId=\"Cyvovo.Novapoint.Core.NetworkTools.CleanUp.NetworkMethodExecuters." + executer + ", Cyvovo.Novapoint\">" + options + "</Method></CleanupMethods>");
            ((NetworkMethodExecuter)Assert.Single(methods)).RunCleanup(model.Project.GetCompleteNetElementSet());
        }

        private static List<QuadriNetNode> Nodes(QuadriModel model)
        {
            QuadriNetElementSet netElements = model.Project.GetCompleteNetElementSet();
            // Walks the set by index and keeps only nodes, leaving links out.
            return Enumerable.Range(0, netElements.Count).Select(netElements.GetItem).OfType<QuadriNetNode>().ToList();
        }

        private QuadriModel NewModel(Binder binder)
        {
            // The registry must be on disk before CreateNew reads it through TypeRegistryFileName.
            string registryFile = Path.Combine(m_Folder, "Network.xml");
            File.WriteAllText(registryFile, Registry);
            QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Roads" + QuadriModel.FileExtension),
                new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
            // The model is registered with the binder and made active before the tests use it.
            binder.Models.Add(model);
            binder.ActiveModel = model;
            return model;
        }

        [Fact]
        public void PointReductionDropsTheLinksPointsWithinTheTemplatesToleranceAndKeepsItsEnds()
        {
            // Kept so the finally block can restore whatever binder was current before the test.
            Binder current = Binder.Current;
            using (Binder binder = new Binder(Path.Combine(m_Folder, "Project" + Binder.FileExtension)))
            using (QuadriModel model = NewModel(binder))
            {
                Binder.Current = binder;
                try
                {
                    QuadriFeatureItem road = model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                    new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0], new LineString3D(new[]
                    {
                        new Point3D(0, 0, 0), new Point3D(50, 0.05, 0), new Point3D(100, 0, 0), new Point3D(150, 5, 0), new Point3D(200, 0, 0)
                    })).Execute();
                    QuadriRefLink link = (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);

                    // 5 cm off the line goes, 5 m off stays; and with it the point the line bends at before it.
                    RunCleanup("PointReductionMethodExecuter", model, "<PointReductionMethodExecuter><Tolerance>0.1</Tolerance></PointReductionMethodExecuter>");
                    // Traced: (50, 0.05) lies 0.05 off the chord, under the 0.1 tolerance, so it
                    // is dropped; (100, 0) stays because (150, 5) lies 5 m off.
                    Assert.Equal(new[] { 0.0, 100.0, 150.0, 200.0 }, Helper.GetGeometry(link.GetRefLinkParts().GetItem(0)).Select(p => p.X));
                }
                finally
                {
                    // Restored even on a failed assert, so later tests do not run against this
                    // disposed binder.
                    Binder.Current = current;
                }
            }
        }

        [Fact]
        public void MissingNodesAreMadeWhereLinksEndAndLinksMeetingAtAPointShareOne()
        {
            Binder current = Binder.Current;
            using (Binder binder = new Binder(Path.Combine(m_Folder, "Project" + Binder.FileExtension)))
            using (QuadriModel model = NewModel(binder))
            {
                Binder.Current = binder;
                try
                {
                    QuadriRefLink a = AddRoad(model, 0, 0, 100, 0);
                    QuadriRefLink b = AddRoad(model, 100, 0, 100, 100);
                    // This link touches neither of the others, so both its ends need nodes of
                    // their own.
                    AddRoad(model, 200, 0, 300, 0);

                    RunCleanup("CreateMissingNodesMethodExecuter", model);

                    // Five link ends stand apart, two meet at (100, 0).
                    List<QuadriNetNode> nodes = Nodes(model);
                    Assert.Equal(5, nodes.Count);
                    QuadriNetNode junction = Assert.Single(Helper.getConnectedNetNodes(a, b));
                    Assert.Equal(new[] { a.NetElementId, b.NetElementId }, Helper.GetConnectedRefLinks(junction).Select(l => l.NetElementId));
                    // The relative length is the node's position along each link: 1.0 is the end
                    // of a, 0.0 the start of b.
                    Assert.Equal(1.0, Helper.GetNodeRelativeLength(junction, a.NetElementId));
                    Assert.Equal(0.0, Helper.GetNodeRelativeLength(junction, b.NetElementId));

                    // A second run finds every end connected.
                    RunCleanup("CreateMissingNodesMethodExecuter", model);
                    // The count is unchanged, so the method adds no duplicate node where one
                    // already exists.
                    Assert.Equal(5, Nodes(model).Count);

                    // With link b gone the junction and b's far node keep ports connected to nothing, which the
                    // other method takes off.
                    b.Delete();
                    RunCleanup("RemoveNullPortsOnNodeMethodExecuter", model);
                    // The zero belongs to b's far node, whose only link is gone; the junction
                    // drops from two ports to one.
                    Assert.Equal(new[] { 1, 1, 0, 1, 1 }, Nodes(model).Select(n => n.Ports.Count));
                    Assert.Equal(a.NetElementId, Helper.GetConnectedRefLinks(junction).Single().NetElementId);
                }
                finally
                {
                    Binder.Current = current;
                }
            }
        }
        /// <summary>
        /// Link b is 200 m long and crosses a at (25, 0) and the road at y = 10 at (25, 10); the
        /// road at y = 10 is crossed by b alone.
        /// </summary>
        [Fact]
        public void CrossingLinksGetAPortAtTheCrossingAndTheirPartsAreSplitThereFromTheTemplatesDate()
        {
            Binder current = Binder.Current;
            using (Binder binder = new Binder(Path.Combine(m_Folder, "Project" + Binder.FileExtension)))
            using (QuadriModel model = NewModel(binder))
            {
                Binder.Current = binder;
                try
                {
                    QuadriRefLink a = AddRoad(model, 0, 0, 100, 0);
                    QuadriRefLink b = AddRoad(model, 25, -50, 25, 150);
                    QuadriRefLink apart = AddRoad(model, 0, 10, 100, 10);
                    // SplitReflinkPart turns splitting of parts on, and SplitDate 20240301 becomes
                    // the start date of the part that begins at a crossing.
                    RunCleanup("SplitRefLinkPartsAtIntersectionMethodExecuter", model,
                        "<SplitRefLinkPartsAtIntersectionMethodExecuter><SplitReflinkPart>True</SplitReflinkPart><SplitDate>20240301</SplitDate></SplitRefLinkPartsAtIntersectionMethodExecuter>");
                    // The road at y = 10 crosses the one at x = 25 too; the first road crosses it at (25, 0).
                    Assert.Equal(new[] { 0.0, 0.25, 1.0 }, Enumerable.Range(0, a.Ports.Count).Select(i => a.Ports.GetItem(i).Location).OrderBy(l => l));
                    // On b, (25, 0) is 50 m from the start (0.25) and (25, 10) is 60 m (0.3);
                    // rounding lets a computed 0.3 compare exactly.
                    Assert.Equal(new[] { 0.0, 0.25, 0.3, 1.0 }, Enumerable.Range(0, b.Ports.Count).Select(i => Math.Round(b.Ports.GetItem(i).Location, 9)).OrderBy(l => l));
                    QuadriRefLinkPartSet parts = a.GetRefLinkParts();
                    Assert.Equal(2, parts.Count);
                    Assert.Equal(new[] { 0.0, 25.0 }, Helper.GetGeometry(parts.GetItem(0)).Select(p => p.X));
                    Assert.Equal(new[] { 25.0, 100.0 }, Helper.GetGeometry(parts.GetItem(1)).Select(p => p.X));
                    // Only the part after the split gets the date; the first part keeps its null
                    // start date.
                    Assert.Null(parts.GetItem(0).StartDate);
                    Assert.Equal(new DateTime(2024, 3, 1), parts.GetItem(1).StartDate.Value.Date);
                    // Two crossings split b into three parts, and its single crossing splits the
                    // road at y = 10 into two.
                    Assert.Equal(3, b.GetRefLinkParts().Count);
                    Assert.Equal(2, apart.GetRefLinkParts().Count);

                    // Run again, nothing more is split: the ports are there.
                    RunCleanup("SplitRefLinkPartsAtIntersectionMethodExecuter", model,
                        "<SplitRefLinkPartsAtIntersectionMethodExecuter><SplitReflinkPart>True</SplitReflinkPart><SplitDate>0</SplitDate></SplitRefLinkPartsAtIntersectionMethodExecuter>");
                    // SplitDate 0 is given here, but nothing is split, because ports already stand
                    // at the crossings.
                    Assert.Equal(2, a.GetRefLinkParts().Count);
                    // Four ports again: no second port is added at either crossing.
                    Assert.Equal(4, b.Ports.Count);
                }
                finally
                {
                    Binder.Current = current;
                }
            }
        }
    }
}
