/*
 * Tests how LocationalAttributeProducer places features on reference links from plain 2D geometry,
 * and how ApplyLocationalAttributesCommand stores a line extent. A registry written to disk
 * defines roads with a centre line, a marking located by a list of line extents, and a sign
 * located by a point. AddRoad turns a straight two-point road into a reference link. Connections
 * are queued with CreateConnection and applied together by CreateLocationalAttributes, and a sign
 * that is already located moves only once ReplaceExistingConnections is set.
 */
using System;
using System.IO;
using System.Threading;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Modeler.SpatialToNetworkFeature;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Features placed on the reference link network by their geometry: a sign at a point of a road, a marking along
    /// two roads joined end to end (a list of line extents over the route), and a located feature kept unless asked.
    /// </summary>
    public class LocationalAttributeProducerTests : ModelTestBase
    {
        /// <summary>
        /// Feature types 1, 2 and 3 and the attribute ids 201 and 301 are used by the tests by
        /// number. The second test rewrites parts of this text by exact string replacement, so
        /// those fragments must stay exactly as written.
        /// </summary>
        private const string Registry =
            "<TypeRegistry id=\"7\" name=\"Network\" standard=\"Test\" owner=\"Qg4\" producer=\"LocationalAttributeProducerTests\">" +
            "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>" +
            "<FeatureType id=\"2\" name=\"Road marking\"><LocationalAttributeType id=\"201\" name=\"Location\" extent=\"List\">" +
            "<LocationalAttributeType id=\"202\" name=\"Stretch\" extent=\"Line\" /></LocationalAttributeType></FeatureType>" +
            "<FeatureType id=\"3\" name=\"Sign\"><LocationalAttributeType id=\"301\" name=\"Position\" extent=\"Point\" /></FeatureType>" +
            "<NetElementType id=\"1\" name=\"Reference link\" />" +
            "</TypeRegistry>";

        /// <summary>
        /// Creates a road feature, gives its first spatial attribute type a straight line, and
        /// builds a net element of type 1 from it; the cast expects that element to be a reference
        /// link.
        /// </summary>
        private static QuadriRefLink AddRoad(QuadriModel model, Point3D from, Point3D to)
        {
            QuadriFeatureItem road = model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
            new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0], new LineString3D(new[] { from, to })).Execute();
            return (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);
        }

        [Fact]
        public void FeaturesArePlacedOnTheNearestLinksAlongTheRouteTheirGeometryTakes()
        {
            string registryFile = Path.Combine(m_Folder, "Network.xml");
            File.WriteAllText(registryFile, Registry);
            QuadriProjectCreateArgs args = new QuadriProjectCreateArgs();
            args.TypeRegistryFileName = registryFile;
            using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Roads" + QuadriModel.FileExtension), args, QuadriModelCategory.Local))
            {
                QuadriRefLink first = AddRoad(model, new Point3D(0, 0, 0), new Point3D(100, 0, 0));
                QuadriRefLink second = AddRoad(model, new Point3D(100, 0, 0), new Point3D(100, 100, 0));
                AddRoad(model, new Point3D(0, 500, 0), new Point3D(100, 500, 0));
                QuadriFeatureItem sign = model.Project.GetEmptyFeatureSet().CreateNewFeature(3);
                QuadriFeatureItem marking = model.Project.GetEmptyFeatureSet().CreateNewFeature(2);

                LocationalAttributeProducer producer = new LocationalAttributeProducer(model);
                // The third road, at y = 500, lies far beyond this distance from every point given
                // below.
                producer.SearchDistance = 10;
                producer.CalculateSidePosition = true;
                // The point (25, 3) projects onto the first road, (0, 0) to (100, 0), at 25 of its
                // 100, a location of 0.25. Lying 3 above the line, it is asserted to be on the
                // left side.
                producer.CreateConnection(new Polygon2D { new Point2D(25, 3) }, sign);
                // The marking runs from (50, -1) near the first road to (100, 60) on the second
                // road. It covers 50 to 100 of the first link, which is 0.5 to 1.0, and 0 to 60 of
                // the second link's 100, which is 0.0 to 0.6.
                producer.CreateConnection(new Polygon2D { new Point2D(50, -1), new Point2D(100, 60) }, marking);
                // The queued connections become locational attributes in this single call.
                producer.CreateLocationalAttributes();

                QuadriPointExtentAttribute position = (QuadriPointExtentAttribute)sign.LocationalAttributes.GetLocationalAttribute(301);
                Assert.Equal(first.NetElementId, position.RefLink.NetElementId);
                Assert.Equal(0.25, position.Location, 6);
                Assert.Equal(QuadriSidePosition.LeftSide, position.SidePosition);

                QuadriListExtentAttribute route = (QuadriListExtentAttribute)marking.LocationalAttributes.GetLocationalAttribute(201);
                Assert.Equal(2, route.List.Count);
                QuadriLineExtentAttribute onFirst = (QuadriLineExtentAttribute)route.List.GetLocationalAttributeAt(0);
                QuadriLineExtentAttribute onSecond = (QuadriLineExtentAttribute)route.List.GetLocationalAttributeAt(1);
                Assert.Equal(new[] { first.NetElementId, 0.5, 1.0 }, new[] { onFirst.RefLink.NetElementId, onFirst.Start, onFirst.End });
                // End is rounded to 6 places because the projected fraction 60 / 100 need not be
                // exactly 0.6 in floating point.
                Assert.Equal(new[] { second.NetElementId, 0.0, 0.6 }, new[] { onSecond.RefLink.NetElementId, onSecond.Start, Math.Round(onSecond.End, 6) });

                // A sign already located keeps its place unless existing connections are replaced.
                producer.CreateConnection(new Polygon2D { new Point2D(75, -3) }, sign);
                // With ReplaceExistingConnections still off, the new point at x = 75 leaves the
                // sign at 0.25.
                producer.CreateLocationalAttributes();
                Assert.Equal(0.25, ((QuadriPointExtentAttribute)sign.LocationalAttributes.GetLocationalAttribute(301)).Location, 6);
                producer.ReplaceExistingConnections = true;
                // The connection is queued again once the flag is set; (75, -3) gives 0.75 and
                // lies below the link, on its right side.
                producer.CreateConnection(new Polygon2D { new Point2D(75, -3) }, sign);
                producer.CreateLocationalAttributes();
                position = (QuadriPointExtentAttribute)sign.LocationalAttributes.GetLocationalAttribute(301);
                Assert.Equal(0.75, position.Location, 6);
                Assert.Equal(QuadriSidePosition.RightSide, position.SidePosition);
            }
        }
        [Fact]
        public void ALineExtentAppliedFromItsEndToItsStartRunsBackwardAndTheCommandRunsOnce()
        {
            string registryFile = Path.Combine(m_Folder, "Network.xml");
            File.WriteAllText(registryFile, Registry.Replace("extent=\"List\">", "extent=\"List\" />").Replace("<LocationalAttributeType id=\"202\" name=\"Stretch\" extent=\"Line\" /></LocationalAttributeType>", "<LocationalAttributeType id=\"203\" name=\"Along\" extent=\"Line\" />"));
            QuadriProjectCreateArgs args = new QuadriProjectCreateArgs();
            args.TypeRegistryFileName = registryFile;
            using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Markings" + QuadriModel.FileExtension), args, QuadriModelCategory.Local))
            {
                QuadriRefLink link = AddRoad(model, new Point3D(0, 0, 0), new Point3D(100, 0, 0));
                QuadriFeatureItem marking = model.Project.GetEmptyFeatureSet().CreateNewFeature(2);
                // The start of 0.75 and the end of 0.25 are given in reverse order.
                var command = new ApplyLocationalAttributesCommand(marking, link.NetElementId, 0.75, 0.25);
                command.Execute();

                QuadriLineExtentAttribute extent = (QuadriLineExtentAttribute)marking.LocationalAttributes.GetLocationalAttribute(203);
                // The stored extent is kept with Start below End, 0.25 to 0.75, and the reversal
                // is recorded in Direction.
                Assert.Equal(new[] { 0.25, 0.75 }, new[] { extent.Start, extent.End });
                Assert.Equal(QuadriDirection.Backward, extent.Direction);
                // Executing the same command instance a second time throws
                // InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => command.Execute());
            }
        }
    }
}
