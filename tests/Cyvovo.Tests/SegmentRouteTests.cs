/*
 * Tests RefLinkSectionLocationHelper.FindRoute on a small network of three straight links whose
 * end nodes are created by the topology cleaner. Two of the links meet at (300,400), and the third
 * lies far off at x 2000. A route between the two joined links comes back as one section per link,
 * each with a direction. Asking for a route to the far link gives null.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The route the segment editor loads between two positions on the network: the sections of the ref links along
    /// the way, over the nodes joining them.
    /// </summary>
    public class SegmentRouteTests : ModelTestBase
    {
        /// <summary>
        /// Registry with one road type, whose centre line builds the reference links.
        /// </summary>
        private const string Registry =
            "<TypeRegistry id=\"7\" name=\"Network\" standard=\"Test\" owner=\"Q6\" producer=\"SegmentRouteTests\">" +
            "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>" +
            "<NetElementType id=\"1\" name=\"Reference link\" />" +
            "<RefLinkPartType id=\"5\" name=\"Main part\" kind=\"1\" />" +
            "</TypeRegistry>";

        /// <summary>
        /// Creates a road with a straight centre line from `from` to `to`, then the reference link
        /// made from it.
        /// </summary>
        private static QuadriRefLink NewLink(QuadriModel model, Point3D from, Point3D to)
        {
            QuadriFeatureItem road = model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
            new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0], new LineString3D(new[] { from, to })).Execute();
            return (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);
        }

        /// <summary>
        /// Roads 500 m from (0,0) to (300,400) and 100 m from (300,500) back to it, joined there, and one far off, with
        /// nodes at their ends.
        /// </summary>
        private QuadriModel NewNetwork(out QuadriRefLink first, out QuadriRefLink second, out QuadriRefLink apart)
        {
            Directory.CreateDirectory(m_Folder);
            string registryFile = Path.Combine(m_Folder, "Network.xml");
            File.WriteAllText(registryFile, Registry);
            QuadriProjectCreateArgs args = new QuadriProjectCreateArgs();
            args.TypeRegistryFileName = registryFile;
            QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Roads" + QuadriModel.FileExtension), args, QuadriModelCategory.Local);
            // The first link runs 500 m from (0,0) to (300,400). The second runs 100 m from
            // (300,500) and ends at the first link's end.
            first = NewLink(model, new Point3D(0, 0, 10), new Point3D(300, 400, 10));
            second = NewLink(model, new Point3D(300, 500, 10), new Point3D(300, 400, 10));
            apart = NewLink(model, new Point3D(2000, 0, 10), new Point3D(2000, 100, 10));
            // Adds nodes at the links' ends, so the two joined links share the node at (300,400)
            // and the far link touches neither.
            Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.TopologyCleaner.createMissingNodes(model.Project.GetCompleteNetElementSet());
            return model;
        }

        [Fact]
        public void TheRouteRunsUpTheFirstLinkAndDownTheSecondOverTheNodeTheyShare()
        {
            QuadriRefLink first, second, apart;
            using (QuadriModel model = NewNetwork(out first, out second, out apart))
            {
                // From the middle of the first link (250 m along) to the middle of the second (50
                // m along).
                QuadriNetElementQuery route = RefLinkSectionLocationHelper.FindRoute(model, first.NetElementId, 0.5, second.NetElementId, 0.5);

                QuadriLocationRefLinkSection[] sections = route.LocationShapes.Cast<QuadriLocationRefLinkSection>().ToArray();
                Assert.Equal(2, sections.Length);
                Assert.Equal(first.NetElementId, sections[0].NetElementId);
                // The first section runs forward from 0.5 to the shared node at 1.0.
                Assert.Equal(0.5, sections[0].StartPosition, 6);
                Assert.Equal(1.0, sections[0].EndPosition, 6);
                Assert.Equal(QuadriDirection.Forward, sections[0].Direction);
                Assert.Equal(second.NetElementId, sections[1].NetElementId);
                // The second link ends at the shared node, so the route goes down it backward from
                // 1.0 to 0.5.
                Assert.Equal(0.5, sections[1].StartPosition, 6);
                Assert.Equal(1.0, sections[1].EndPosition, 6);
                Assert.Equal(QuadriDirection.Backward, sections[1].Direction);
            }
        }

        [Fact]
        public void ThereIsNoRouteToALinkTheNetworkDoesNotReach()
        {
            QuadriRefLink first, second, apart;
            using (QuadriModel model = NewNetwork(out first, out second, out apart))
            {
                // No node joins the far link to the others, so FindRoute returns null rather than
                // an empty route.
                Assert.Null(RefLinkSectionLocationHelper.FindRoute(model, first.NetElementId, 0.5, apart.NetElementId, 0.5));
            }
        }
    }
}
