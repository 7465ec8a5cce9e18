using System;
using System.Collections.Generic;
using System.Linq;
using log4net;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Builds the topology of a road network: the ends of its ref links are connected to net nodes.
    /// </summary>
    public static class TopologyNetworkManager
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(TopologyNetworkManager));

        /// <summary>
        /// How the topology is built and the geometry checked.
        /// </summary>
        public class Options
        {
            /// <summary>
            /// The ways of building the topology; the next generation builder is the one there is.
            /// </summary>
            public enum TopologyBuilderStrategy
            {
                NEXTGEN
            }

            public bool checkEndNode;
            public bool testForRefLinkGeometryAngle;
            public bool testForObjectHeightDeviation;
            public double minimumAngleBetweenRefLinkGeometry;
            public double maximumObjectHeightDeviation;
            /// <summary>The shortest a ref link may be (in plan): a shorter one gets no topology.</summary>
            public bool hasMinimumRefLinkGeometricLength;
            public double minimumRefLinkGeometricLength;
            public bool testIfRefLinkZIsMissing;
            public bool hasMinimumRefLinkGeometricLengthBetweenCoordinates;
            public double minimumRefLinkGeometricLengthBetweenCoordinates;
            public bool testForRefLinkGeometryPlaneGap;
            public bool testForRefLinkGeometryHeightGap;
            public bool testForRefLinkGeometryPlaneGapVariation;
            public bool testForRefLinkGeometryHeightGapVariation;
            public double maximumRefLinkPlaneAngle;
            public double maximumRefLinkHeightAngle;
            public double maximumRefLinkPlaneAngleVariation;
            public double maximumRefLinkHeightAngleVariation;
            public bool testForRefLinkGeometryAscentAndDescent;
            public double maximumAscentAndDescent;
            public bool testForRefLinkGeometryAscentAndDescentVariation;
            public double maximumAscentAndDescentVariation;
            public bool validateGeometryAgainstAreaOfInterestPolygon;
            public double duplicatedGeometryMeanDistanceThreshold;
            public double duplicatedGeometryStandardDeviationThreshold;
            public bool hasBufferZoneAroundEndNodes;
            public double bufferZoneAroundEndNodes;
            /// <summary>How far (in plan) a link end may lie from a node, or from another link, and still be connected to it.</summary>
            public double maxSnapDistance;
            public bool hasMinimumDistanceBetweenObjects;
            public double minimumDistanceBetweenObjects;
            public bool testDuplicateNodes;
            public double duplicateNodesBufferZone;
            public double portSearchFactor;
            public bool autoMerge;
            public bool connectNetworkLevels;
            public bool fullGeometryCheck;
            public bool setMunicipality;
            public bool ringCurvesAllowed;
            public bool checkNodePlacement;
            /// <summary>How far (in plan) apart link ends may lie and still be taken as one place for a node.</summary>
            public double nodePlacementTolerance = 0.001;
            public TopologyBuilderStrategy strategy;
        }

        /// <summary>
        /// Connects every free end of the set's ref links (of at least the shortest length) to a net node: a node
        /// within the snap distance, else a new node there, which the ends of other links there share; an end that
        /// lies along another link of one topology level (away from its ends) gets a node there, on a new port of
        /// that link. New nodes are valid from the date. True when every end is connected.
        /// </summary>
        public static bool BuildTopology(QuadriDateTime date, QuadriNetElementSet netElements, Options options)
        {
            if (null == netElements || 0 == netElements.Count)
                return false;
            nvdb.ProjectData project = netElements.GetItem(0).Project.NativeData;
            double tolerance = Math.Max(options.maxSnapDistance, options.nodePlacementTolerance);
            List<nvdb.NetElementData> links = new List<nvdb.NetElementData>();
            for (int i = 0; i < netElements.Count; i++)
            {
                nvdb.NetElementData netElement = project.NetElements[netElements.GetItem(i).NetElementId];
                if (!netElement.IsNode && netElement.Points.Length >= 2)
                    links.Add(netElement);
            }
            bool connected = true;
            foreach (nvdb.NetElementData link in links)
            {
                if (Length(link.Points) < options.minimumRefLinkGeometricLength)
                {
                    m_Log.WarnFormat("Reference link {0} is shorter than {1} m: it gets no topology", link.Id, options.minimumRefLinkGeometricLength);
                    connected = false;
                    continue;
                }
                foreach (nvdb.PortData port in link.Ports.Where(p => 0 == p.ConnectedNetElementId && (p.Location <= 0.0 || p.Location >= 1.0)).ToList())
                {
                    double[] end = port.Location <= 0.0 ? link.Points[0] : link.Points[link.Points.Length - 1];
                    nvdb.NetElementData node = project.NetElements.Values.Where(n => n.IsNode && n.Points.Length > 0 && Distance(n.Points[0], end) <= tolerance)
                        .OrderBy(n => Distance(n.Points[0], end)).FirstOrDefault();
                    if (null == node)
                    {
                        node = AddNode(project, link.NetElementTypeId, end, date);
                        ConnectAlong(project, links, link, node, end, tolerance);
                    }
                    Connect(link, port, node);
                }
            }
            return connected;
        }

        /// <summary>
        /// Gives the points of the net elements the height of the surfaces of the features the query selects in the
        /// source model, where a surface lies under them in plan: every point, or only those without a height (no z
        /// or NaN). A surface is taken as the triangles from the first point of its outer ring to each pair of
        /// following points (exact for triangles and convex patches); the first one a point lies in gives its height.
        /// A point under no surface keeps its height.
        /// </summary>
        /// <summary>
        /// Checks the topology of the ref links: with <see cref="Options.checkEndNode"/> each end must be connected to
        /// a node; every port must lead to a net element that is there; with <see cref="Options.testDuplicateNodes"/>
        /// no two nodes may lie within the buffer zone of each other. Each fault is told in the user log.
        /// </summary>
        /// <returns>Whether no fault was found.</returns>
        public static bool ValidateTopology(QuadriNetElementSet netElements, Options options)
        {
            if (null == netElements || 0 == netElements.Count)
                return true;
            nvdb.ProjectData project = netElements.GetItem(0).Project.NativeData;
            bool valid = true;
            for (int i = 0; i < netElements.Count; i++)
            {
                nvdb.NetElementData netElement = project.NetElements[netElements.GetItem(i).NetElementId];
                foreach (nvdb.PortData port in netElement.Ports.Where(p => 0 != p.ConnectedNetElementId && !project.NetElements.ContainsKey(p.ConnectedNetElementId)))
                    valid = Fault("Net element {0}: port {1} is connected to net element {2}, which is not there", netElement.Id, port.Number, port.ConnectedNetElementId);
                if (netElement.IsNode)
                    continue;
                if (options.checkEndNode && !netElement.Ports.Any(p => p.Location <= 0.0 && 0 != p.ConnectedNetElementId))
                    valid = Fault("Reference link {0}: its start is connected to no node", netElement.Id);
                if (options.checkEndNode && !netElement.Ports.Any(p => p.Location >= 1.0 && 0 != p.ConnectedNetElementId))
                    valid = Fault("Reference link {0}: its end is connected to no node", netElement.Id);
            }
            if (options.testDuplicateNodes)
            {
                List<nvdb.NetElementData> nodes = project.NetElements.Values.Where(n => n.IsNode && n.Points.Length > 0).ToList();
                for (int i = 0; i < nodes.Count; i++)
                    for (int j = i + 1; j < nodes.Count; j++)
                        if (Distance(nodes[i].Points[0], nodes[j].Points[0]) <= options.duplicateNodesBufferZone)
                            valid = Fault("Nodes {0} and {1} lie within {2} m of each other", nodes[i].Id, nodes[j].Id, options.duplicateNodesBufferZone);
            }
            return valid;
        }

        /// <summary>
        /// Checks the geometry of the ref links: each has a line of two points or more; with the options' checks on,
        /// it is no shorter than the shortest length, its following points lie no nearer than the shortest distance,
        /// and every point has a height. Each fault is told in the user log.
        /// </summary>
        /// <returns>Whether no fault was found.</returns>
        public static bool ValidateGeometry(QuadriNetElementSet netElements, Options options)
        {
            if (null == netElements || 0 == netElements.Count)
                return true;
            nvdb.ProjectData project = netElements.GetItem(0).Project.NativeData;
            bool valid = true;
            for (int i = 0; i < netElements.Count; i++)
            {
                nvdb.NetElementData link = project.NetElements[netElements.GetItem(i).NetElementId];
                if (link.IsNode)
                    continue;
                if (link.Points.Length < 2)
                {
                    valid = Fault("Reference link {0} has no line", link.Id);
                    continue;
                }
                if (options.hasMinimumRefLinkGeometricLength && Length(link.Points) < options.minimumRefLinkGeometricLength)
                    valid = Fault("Reference link {0} is shorter than {1} m", link.Id, options.minimumRefLinkGeometricLength);
                for (int p = 1; options.hasMinimumRefLinkGeometricLengthBetweenCoordinates && p < link.Points.Length; p++)
                    if (Distance(link.Points[p - 1], link.Points[p]) < options.minimumRefLinkGeometricLengthBetweenCoordinates)
                        valid = Fault("Reference link {0}: its points {1} and {2} lie nearer than {3} m", link.Id, p, p + 1, options.minimumRefLinkGeometricLengthBetweenCoordinates);
                if (options.testIfRefLinkZIsMissing && link.Points.Any(point => point.Length < 3 || double.IsNaN(point[2])))
                    valid = Fault("Reference link {0} has points without a height", link.Id);
            }
            return valid;
        }

        /// <summary>
        /// Ends the editing of the lines that show, while a link is edited, where it connects: no such lines are
        /// kept here, so there is nothing to take away.
        /// </summary>
        public static void EndEditConnectionLines()
        {
        }

        private static bool Fault(string format, params object[] args)
        {
            Cyvovo.Core.Application.ApplicationBase.GetUserLogger(typeof(TopologyNetworkManager)).Error(string.Format(format, args));
            return false;
        }

        public static void SetElevation(QuadriFeatureQuery sourceQuery, QuadriModel sourceModel, QuadriNetElementSet netElements, bool setElevationToAllPoints)
        {
            if (null == sourceModel || null == netElements || 0 == netElements.Count)
                return;
            var surfaces = new List<double[][]>();
            QuadriFeatureSet features = sourceModel.RunQuery(sourceQuery) as QuadriFeatureSet;
            nvdb.ProjectData source = sourceModel.Project.NativeData;
            for (int i = 0; null != features && i < features.Count; i++)
            {
                nvdb.FeatureData feature = source.Features[features.GetItem(i).FeatureId];
                SortedDictionary<int, nvdb.AttributeTypeData> types = source.TypeRegistry.FeatureTypes[feature.FeatureTypeId].AttributeTypes;
                foreach (KeyValuePair<int, object> value in feature.Attributes)
                {
                    nvdb.AttributeTypeData type;
                    double[][][] rings = value.Value as double[][][];
                    if (null != rings && rings.Length > 0 && rings[0].Length >= 3 && types.TryGetValue(value.Key, out type) && type.IsSpatial
                        && QuadriSpatialType.SURFACE3D_T == QuadriSpatialTypeHelper.ToManagedType((nvdb.SpatialType)type.SpatialType))
                        surfaces.Add(rings[0]);
                }
            }
            nvdb.ProjectData project = netElements.GetItem(0).Project.NativeData;
            for (int i = 0; i < netElements.Count; i++)
            {
                nvdb.NetElementData netElement = project.NetElements[netElements.GetItem(i).NetElementId];
                for (int p = 0; p < netElement.Points.Length; p++)
                {
                    double[] point = netElement.Points[p];
                    if (!setElevationToAllPoints && point.Length >= 3 && !double.IsNaN(point[2]))
                        continue;
                    double z;
                    if (!TryGetHeight(surfaces, point[0], point[1], out z))
                        continue;
                    netElement.Points[p] = new[] { point[0], point[1], z };
                    netElement.IsDirty = true;
                }
            }
        }

        /// <summary>
        /// The height at (x, y) of the first surface that lies there in plan.
        /// </summary>
        private static bool TryGetHeight(List<double[][]> surfaces, double x, double y, out double z)
        {
            foreach (double[][] ring in surfaces)
            {
                for (int k = 1; k + 1 < ring.Length; k++)
                {
                    double[] a = ring[0], b = ring[k], c = ring[k + 1];
                    double det = (b[1] - c[1]) * (a[0] - c[0]) + (c[0] - b[0]) * (a[1] - c[1]);
                    if (Math.Abs(det) < 1e-12)
                        continue;
                    double u = ((b[1] - c[1]) * (x - c[0]) + (c[0] - b[0]) * (y - c[1])) / det;
                    double v = ((c[1] - a[1]) * (x - c[0]) + (a[0] - c[0]) * (y - c[1])) / det;
                    double w = 1.0 - u - v;
                    if (u < -1e-9 || v < -1e-9 || w < -1e-9)
                        continue;
                    z = u * a[2] + v * b[2] + w * c[2];
                    return true;
                }
            }
            z = double.NaN;
            return false;
        }

        /// <summary>
        /// Puts the new node on a new port of the first other link of the same topology level it lies along (away
        /// from that link's ends), where it lies.
        /// </summary>
        private static void ConnectAlong(nvdb.ProjectData project, List<nvdb.NetElementData> links, nvdb.NetElementData link, nvdb.NetElementData node, double[] point, double tolerance)
        {
            foreach (nvdb.NetElementData other in links.Where(l => l != link && l.TopologyLevel == link.TopologyLevel))
            {
                double length = Length(other.Points), run = 0.0;
                for (int i = 1; i < other.Points.Length; i++)
                {
                    double[] from = other.Points[i - 1], to = other.Points[i];
                    double segment = Distance(from, to);
                    double t = segment > 0.0 ? Math.Max(0.0, Math.Min(1.0, ((point[0] - from[0]) * (to[0] - from[0]) + (point[1] - from[1]) * (to[1] - from[1])) / (segment * segment))) : 0.0;
                    double[] nearest = { from[0] + t * (to[0] - from[0]), from[1] + t * (to[1] - from[1]) };
                    double at = length > 0.0 ? (run + t * segment) / length : 0.0;
                    if (Distance(nearest, point) <= tolerance && at * length > tolerance && (1.0 - at) * length > tolerance)
                    {
                        nvdb.PortData port = new nvdb.PortData { Number = other.Ports.Max(p => p.Number) + 1, Location = at };
                        other.Ports.Add(port);
                        Connect(other, port, node);
                        return;
                    }
                    run += segment;
                }
            }
        }

        private static void Connect(nvdb.NetElementData link, nvdb.PortData port, nvdb.NetElementData node)
        {
            nvdb.PortData nodePort = new nvdb.PortData { Number = node.Ports.Count == 0 ? 1 : node.Ports.Max(p => p.Number) + 1, ConnectedNetElementId = link.Id, ConnectedPortNumber = port.Number };
            node.Ports.Add(nodePort);
            port.ConnectedNetElementId = node.Id;
            port.ConnectedPortNumber = nodePort.Number;
            link.IsDirty = node.IsDirty = true;
        }

        private static nvdb.NetElementData AddNode(nvdb.ProjectData project, int netElementTypeId, double[] point, QuadriDateTime date)
        {
            nvdb.NetElementTypeData nodeType = project.TypeRegistry.NetElementTypes.Values.FirstOrDefault(type => type.IsNode);
            nvdb.NetElementData node = new nvdb.NetElementData
            {
                Id = project.NextNetElementId--, NetElementTypeId = null == nodeType ? netElementTypeId : nodeType.Id, IsNode = true,
                Points = new[] { (double[])point.Clone() }, IsDirty = true
            };
            if (date.DateTime != DateTime.MinValue)
                node.StartDate = date.DateTime;
            project.NetElements.Add(node.Id, node);
            return node;
        }

        private static double Length(double[][] points)
        {
            double length = 0.0;
            for (int i = 1; i < points.Length; i++)
                length += Distance(points[i - 1], points[i]);
            return length;
        }

        private static double Distance(double[] from, double[] to)
        {
            double dx = to[0] - from[0], dy = to[1] - from[1];
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
