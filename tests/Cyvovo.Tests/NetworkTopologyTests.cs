using System;
using System.IO;
using System.Threading;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The road network's topology built from made-up links: link ends meeting at a point share a node, an end on
    /// another link gets a node on it, a link shorter than allowed gets none.
    /// </summary>
    public class NetworkTopologyTests : ModelTestBase
    {
        private static QuadriRefLink NewLink(QuadriModel model, params Point3D[] points)
        {
            QuadriFeatureItem road = model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
            new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0], new LineString3D(points)).Execute();
            return (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);
        }

        [Fact]
        public void BuildingTheTopologyGivesTheLinkEndsNodesSharedWhereTheyMeetAndOnTheLinkTheyEndOn()
        {
            string registryFile = Path.Combine(m_Folder, "Network.xml");
            File.WriteAllText(registryFile, "<TypeRegistry id=\"7\" name=\"Network\" standard=\"Test\" owner=\"Qg4\" producer=\"NetworkTopologyTests\">" +
                "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>" +
                "<NetElementType id=\"1\" name=\"Reference link\" /><RefLinkPartType id=\"5\" name=\"Main part\" kind=\"1\" /></TypeRegistry>");
            using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Roads" + QuadriModel.FileExtension),
                new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
            {
                QuadriRefLink first = NewLink(model, new Point3D(0, 0, 0), new Point3D(100, 0, 0));
                QuadriRefLink second = NewLink(model, new Point3D(100, 0.005, 0), new Point3D(200, 0, 0));
                QuadriRefLink side = NewLink(model, new Point3D(50, 80, 0), new Point3D(50, 0.005, 0));
                QuadriRefLink stub = NewLink(model, new Point3D(500, 500, 0), new Point3D(501, 500, 0));
                var options = new TopologyNetworkManager.Options { maxSnapDistance = 0.01, minimumRefLinkGeometricLength = 2.0 };

                // The stub is too short: the build reports it, and it gets no nodes.
                Assert.False(TopologyNetworkManager.BuildTopology(new QuadriDateTime(new DateTime(2024, 1, 1)), model.Project.GetCompleteNetElementSet(), options));

                // Nodes at (0,0), (100,0), (200,0), (50,80) and where the side road meets the first: 4 links and 5 nodes.
                Assert.Equal(9, model.Project.GetCompleteNetElementSet().Count);
                QuadriNetNode joint = Helper.GetConnectedNetNodeAtPoint(first, new Point3D(100, 0, 0), 0.001);
                Assert.NotNull(joint);
                Assert.True(Helper.IsConnected(second, joint));
                QuadriNetNode junction = Helper.GetConnectedNetNodeAtPoint(first, new Point3D(50, 0, 0), 0.01);
                Assert.NotNull(junction);
                Assert.True(Helper.IsConnected(side, junction));
                Assert.Equal(0.5, Helper.GetNodeRelativeLength(junction, first.NetElementId), 6);
                Assert.Equal(3, first.Ports.Count);
                Assert.Null(Helper.GetConnectedNetNodeAtPoint(stub, new Point3D(500, 500, 0), 0.01));

                // Built again without a shortest length, the stub gets its two nodes and the rest stay as they are.
                options.minimumRefLinkGeometricLength = 0.0;
                Assert.True(TopologyNetworkManager.BuildTopology(new QuadriDateTime(new DateTime(2024, 1, 1)), model.Project.GetCompleteNetElementSet(), options));
                Assert.Equal(11, model.Project.GetCompleteNetElementSet().Count);
            }
        }
    }
}
