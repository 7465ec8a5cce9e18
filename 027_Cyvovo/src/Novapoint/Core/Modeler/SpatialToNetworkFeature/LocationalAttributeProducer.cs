#nullable disable annotations

using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using log4net;

namespace Cyvovo.Novapoint.Core.Modeler.SpatialToNetworkFeature
{
    /// <summary>
    /// Places features on the reference link network: a feature's geometry is laid on the reference links within the
    /// search distance (<see cref="CreateConnection(Polygon2D, QuadriFeatureItem)"/>), and the places found become its
    /// locational attributes (<see cref="CreateLocationalAttributes()"/>): a point feature a point extent, a line
    /// along one link a line extent, a line along several links a list of line extents.
    /// </summary>
    public class LocationalAttributeProducer
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(LocationalAttributeProducer));

        /// <summary>Ends of links closer than this (in the model's unit) are taken as joined.</summary>
        private const double JoinTolerance = 0.001;

        private readonly QuadriModel m_Model;
        private readonly List<Connection> m_Connections = new List<Connection>();

        /// <summary>
        /// A producer for the features it is given, each placed on its own model's network.
        /// </summary>
        public LocationalAttributeProducer()
        {
        }

        /// <summary>
        /// A producer that places features on the network of <paramref name="model"/>.
        /// </summary>
        public LocationalAttributeProducer(QuadriModel model)
        {
            m_Model = model;
        }

        /// <summary>Also gives the features that are associated to a placed feature its locational attributes.</summary>
        public bool GeometryEditorCopyExtentToAssociatedFeatures { get; set; }

        /// <summary>Other links no farther from the geometry than the nearest one's distance plus this are placed on too.</summary>
        public double DistanceToCloseRefLinks { get; set; }

        /// <summary>Other links no farther from the geometry than the nearest one's distance times (1 + this) are placed on too.</summary>
        public double DistanceRatioToCloseRefLinks { get; set; }

        /// <summary>How far from the geometry a reference link is looked for.</summary>
        public double SearchDistance { get; set; } = 100;

        /// <summary>How many links a route between two points of a line may pass.</summary>
        public int MultiLineExtentRecursionDepth { get; set; } = 25;

        /// <summary>A line's route runs through every one of its points, not only its ends.</summary>
        public bool FindRouteThroughAllPoint { get; set; }

        /// <summary>A located feature gets its new locational attributes instead of keeping those it has.</summary>
        public bool ReplaceExistingConnections { get; set; }

        /// <summary>Same as <see cref="ReplaceExistingConnections"/>.</summary>
        public bool OverwriteLocationalAtributes { get; set; }

        /// <summary>Features of a selection that are not new (already saved) are placed too.</summary>
        public bool AllowConnectNotNewFeatures { get; set; }

        /// <summary>The extents tell on which side of the link the feature lies.</summary>
        public bool CalculateSidePosition { get; set; }

        /// <summary>
        /// Finds where <paramref name="feature"/>, of geometry <paramref name="geometry"/>, lies on the model's reference links.
        /// </summary>
        public void CreateConnection(Polygon2D geometry, QuadriFeatureItem feature)
        {
            CreateConnection(geometry, feature, null);
        }

        /// <summary>
        /// Finds where <paramref name="feature"/> lies on the reference links of <paramref name="netElements"/> (null:
        /// all of the model's).
        /// </summary>
        public void CreateConnection(Polygon2D geometry, QuadriFeatureItem feature, QuadriNetElementSet netElements)
        {
            if (null == feature)
            {
                throw new ArgumentNullException("feature");
            }
            if (null == geometry || 0 == geometry.Count)
            {
                m_Log.InfoFormat("Feature {0} has no geometry to place on the network", feature.FeatureId);
                return;
            }
            List<Link> links = GetLinks(feature.Project.NativeData, netElements);
            Connection connection = new Connection(feature);
            List<Point2D> anchors = FindRouteThroughAllPoint || geometry.Count <= 2
                ? new List<Point2D>(geometry) : new List<Point2D> { geometry[0], geometry[geometry.Count - 1] };
            List<Projection> projections = new List<Projection>();
            foreach (Point2D point in anchors)
            {
                Projection nearest = links.Select(l => l.Project(point)).Where(p => p.Distance <= SearchDistance)
                    .OrderBy(p => p.Distance).FirstOrDefault();
                if (null != nearest)
                {
                    projections.Add(nearest);
                }
            }
            if (0 == projections.Count)
            {
                m_Log.InfoFormat("No reference link within {0} of feature {1}", SearchDistance, feature.FeatureId);
                return;
            }

            if (1 == geometry.Count)
            {
                connection.IsPoint = true;
                connection.Add(projections[0].Link.Id, projections[0].Position, projections[0].Position, QuadriDirection.Forward, projections[0].Side);
            }
            else
            {
                AddRoute(connection, projections, links);
            }
            AddCloseLinks(connection, anchors, links);
            m_Connections.Add(connection);
        }

        /// <summary>
        /// Finds where each feature of <paramref name="selection"/> lies on its model's reference links, by its geometry;
        /// only new features, unless <see cref="AllowConnectNotNewFeatures"/>.
        /// </summary>
        public void CreateConnectionsFromSelection(ReadOnlySelectionSet selection)
        {
            foreach (QuadriFeatureItem feature in selection.AllObjectItems.OfType<QuadriFeatureItem>())
            {
                if (null != m_Model && !m_Model.Equals(feature.Model))
                {
                    continue;
                }
                if (!AllowConnectNotNewFeatures && QuadriItemServerState.New != feature.FeatureState)
                {
                    m_Log.InfoFormat("Feature {0} is not new and is left where it is", feature.FeatureId);
                    continue;
                }
                Polygon2D geometry = new Polygon2D();
                foreach (object value in feature.Project.NativeData.Features[feature.FeatureId].Attributes.Values)
                {
                    double[][][] parts = value as double[][][];
                    if (null != parts && parts.Length > 0 && parts[0].Length > 0)
                    {
                        geometry.AddRange(parts[0].Select(p => new Point2D(p[0], p[1])));
                        break;
                    }
                }
                CreateConnection(geometry, feature);
            }
        }

        /// <summary>
        /// Gives each feature placed so far its locational attributes.
        /// </summary>
        public void CreateLocationalAttributes()
        {
            CreateLocationalAttributes(null, null);
        }

        /// <summary>
        /// Gives each feature placed so far its locational attributes, on the net elements of
        /// <paramref name="netElements"/> only (null: any). A feature whose connection in
        /// <paramref name="comparerConnections"/> (by feature id) holds the same places is left as it is.
        /// </summary>
        public void CreateLocationalAttributes(Dictionary<int, nvdb.IConnection> comparerConnections, QuadriNetElementSet netElements)
        {
            HashSet<int> allowed = null == netElements ? null : new HashSet<int>(netElements.GetNetElementIds());
            foreach (Connection connection in m_Connections)
            {
                if (null != allowed)
                {
                    connection.Extents.RemoveAll(e => !allowed.Contains(e.NetElementId));
                }
                nvdb.IConnection previous;
                if (0 == connection.Extents.Count
                    || (null != comparerConnections && comparerConnections.TryGetValue(connection.FeatureId, out previous) && connection.SameAs(previous)))
                {
                    continue;
                }
                if (Write(connection.Feature, connection) && GeometryEditorCopyExtentToAssociatedFeatures)
                {
                    foreach (QuadriFeatureItem associated in GetAssociatedFeatures(connection.Feature))
                    {
                        Write(associated, connection);
                    }
                }
            }
            m_Connections.Clear();
        }

        /// <summary>
        /// The sections of a line along the projections of its points: on one link from the first to the last point,
        /// over several the route through the network between them.
        /// </summary>
        private void AddRoute(Connection connection, List<Projection> projections, List<Link> links)
        {
            Projection previous = projections[0];
            connection.Add(previous.Link.Id, previous.Position, previous.Position, QuadriDirection.Forward, previous.Side);
            for (int i = 1; i < projections.Count; i++)
            {
                Projection current = projections[i];
                if (current.Link == previous.Link)
                {
                    connection.Add(current.Link.Id, previous.Position, current.Position, DirectionOf(previous.Position, current.Position), current.Side);
                }
                else
                {
                    List<LinkEnd> route = FindRoute(previous.Link, current.Link, links);
                    if (null == route)
                    {
                        m_Log.InfoFormat("No route of at most {0} links joins reference links {1} and {2}", MultiLineExtentRecursionDepth, previous.Link.Id, current.Link.Id);
                        connection.Add(current.Link.Id, current.Position, current.Position, QuadriDirection.Forward, current.Side);
                    }
                    else
                    {
                        // route[0] is the end the first link is left by, each next entry the end a link is entered by.
                        connection.Add(previous.Link.Id, previous.Position, route[0].Location, DirectionOf(previous.Position, route[0].Location), previous.Side);
                        for (int j = 1; j < route.Count - 1; j++)
                        {
                            double exit = 1.0 - route[j].Location;
                            connection.Add(route[j].Link.Id, route[j].Location, exit, DirectionOf(route[j].Location, exit), QuadriSidePosition.None);
                        }
                        LinkEnd entry = route[route.Count - 1];
                        connection.Add(current.Link.Id, entry.Location, current.Position, DirectionOf(entry.Location, current.Position), current.Side);
                    }
                }
                previous = current;
            }
        }

        /// <summary>
        /// The shortest chain of links from <paramref name="from"/> to <paramref name="to"/> (breadth first, at most
        /// <see cref="MultiLineExtentRecursionDepth"/> links): the end <paramref name="from"/> is left by, then the
        /// end each next link is entered by; null when there is none.
        /// </summary>
        private List<LinkEnd> FindRoute(Link from, Link to, List<Link> links)
        {
            Dictionary<Link, LinkEnd> enteredBy = new Dictionary<Link, LinkEnd>();
            Dictionary<Link, LinkEnd> leftBy = new Dictionary<Link, LinkEnd>();
            List<Link> level = new List<Link> { from };
            enteredBy[from] = null;
            for (int depth = 0; depth < Math.Max(1, MultiLineExtentRecursionDepth) && level.Count > 0; depth++)
            {
                List<Link> next = new List<Link>();
                foreach (Link link in level)
                {
                    LinkEnd entry = enteredBy[link];
                    foreach (double location in new[] { 0.0, 1.0 })
                    {
                        if (null != entry && entry.Location == location)
                        {
                            continue;
                        }
                        foreach (LinkEnd neighbour in link.Neighbours(location, links))
                        {
                            if (enteredBy.ContainsKey(neighbour.Link))
                            {
                                continue;
                            }
                            enteredBy[neighbour.Link] = neighbour;
                            leftBy[neighbour.Link] = new LinkEnd(link, location);
                            if (neighbour.Link == to)
                            {
                                List<LinkEnd> route = new List<LinkEnd> { neighbour };
                                for (Link l = link; l != from; l = leftBy[l].Link)
                                {
                                    route.Insert(0, enteredBy[l]);
                                }
                                route.Insert(0, leftBy[route[0].Link]);
                                return route;
                            }
                            next.Add(neighbour.Link);
                        }
                    }
                }
                level = next;
            }
            return null;
        }

        /// <summary>
        /// Places the feature also on the other links that every anchor point lies close to (see
        /// <see cref="DistanceToCloseRefLinks"/> and <see cref="DistanceRatioToCloseRefLinks"/>).
        /// </summary>
        private void AddCloseLinks(Connection connection, List<Point2D> anchors, List<Link> links)
        {
            if (DistanceToCloseRefLinks <= 0 && DistanceRatioToCloseRefLinks <= 0)
            {
                return;
            }
            List<double> nearest = anchors.Select(a => links.Min(l => l.Project(a).Distance)).ToList();
            foreach (Link link in links)
            {
                if (connection.Extents.Any(e => e.NetElementId == link.Id))
                {
                    continue;
                }
                List<Projection> projections = anchors.Select(a => link.Project(a)).ToList();
                bool close = true;
                for (int i = 0; i < anchors.Count && close; i++)
                {
                    double tolerance = Math.Max(DistanceToCloseRefLinks, nearest[i] * DistanceRatioToCloseRefLinks);
                    close = projections[i].Distance <= SearchDistance && projections[i].Distance <= nearest[i] + tolerance;
                }
                if (close)
                {
                    Projection first = projections[0];
                    Projection last = projections[projections.Count - 1];
                    connection.Add(link.Id, first.Position, connection.IsPoint ? first.Position : last.Position, DirectionOf(first.Position, last.Position), first.Side);
                }
            }
        }

        /// <summary>
        /// Gives <paramref name="feature"/> the places of <paramref name="connection"/> as locational attributes of its
        /// type; false when it keeps what it has (read-only, already located, or no type to hold them).
        /// </summary>
        private bool Write(QuadriFeatureItem feature, Connection connection)
        {
            if (feature.ReadOnly)
            {
                m_Log.WarnFormat("Feature {0} is read-only and is not placed on the network", feature.FeatureId);
                return false;
            }
            QuadriLocationalAttributeSet locations = feature.LocationalAttributes;
            if (feature.HasLocationalAttributes())
            {
                if (!ReplaceExistingConnections && !OverwriteLocationalAtributes)
                {
                    m_Log.InfoFormat("Feature {0} is already on the network and keeps its place", feature.FeatureId);
                    return false;
                }
                while (locations.Count > 0)
                {
                    locations.DeleteLocationalAttribute(locations.GetLocationalAttributeAt(0).GetId());
                }
            }

            ICollection<nvdb.LocationalAttributeTypeData> types = feature.Project.NativeData.TypeRegistry.FeatureTypes[feature.FeatureTypeId].LocationalAttributeTypes.Values;
            nvdb.ExtentType single = connection.IsPoint ? nvdb.ExtentType.Point : nvdb.ExtentType.Line;
            nvdb.LocationalAttributeTypeData singleType = types.FirstOrDefault(t => t.ExtentType == single);
            nvdb.LocationalAttributeTypeData listType = types.FirstOrDefault(t => t.ExtentType == nvdb.ExtentType.List
                && t.SubTypes.Count > 0 && t.SubTypes.Values.First().ExtentType == single);
            if (null != singleType && (1 == connection.Extents.Count || null == listType))
            {
                if (connection.Extents.Count > 1)
                {
                    m_Log.InfoFormat("Feature {0} lies on {1} links but its type holds one place: the longest is kept", feature.FeatureId, connection.Extents.Count);
                }
                Extent longest = connection.Extents.OrderByDescending(e => Math.Abs(e.End - e.Start)).First();
                SetExtent(locations.CreateNewLocationalAttribute(singleType.Id), longest);
                return true;
            }
            if (null != listType)
            {
                QuadriListExtentAttribute list = (QuadriListExtentAttribute)locations.CreateNewLocationalAttribute(listType.Id);
                foreach (Extent extent in connection.Extents)
                {
                    SetExtent(list.List.CreateNewLocationalAttribute(), extent);
                }
                return true;
            }
            m_Log.WarnFormat("The type of feature {0} has no locational attribute to hold its place on the network", feature.FeatureId);
            return false;
        }

        private void SetExtent(QuadriBaseLocationalAttribute attribute, Extent extent)
        {
            QuadriPointExtentAttribute point = attribute as QuadriPointExtentAttribute;
            if (null != point)
            {
                point.SetValue(new QuadriPositionOnRefLink(extent.NetElementId, extent.Start));
                if (CalculateSidePosition)
                {
                    point.SidePosition = extent.Side;
                }
                return;
            }
            QuadriLineExtentAttribute line = (QuadriLineExtentAttribute)attribute;
            line.SetValue(new QuadriSectionOnRefLink(extent.NetElementId, Math.Min(extent.Start, extent.End), Math.Max(extent.Start, extent.End), extent.Direction));
            if (CalculateSidePosition)
            {
                line.SidePosition = extent.Side;
            }
        }

        /// <summary>
        /// The features whose association attributes point at <paramref name="feature"/>.
        /// </summary>
        private static IEnumerable<QuadriFeatureItem> GetAssociatedFeatures(QuadriFeatureItem feature)
        {
            nvdb.ProjectData project = feature.Project.NativeData;
            List<int> ids = new List<int>();
            foreach (nvdb.FeatureData other in project.Features.Values)
            {
                foreach (nvdb.AttributeTypeData attributeType in project.TypeRegistry.FeatureTypes[other.FeatureTypeId].AttributeTypes.Values)
                {
                    object value;
                    if (0 != attributeType.AssociatedFeatureTypeId && other.Attributes.TryGetValue(attributeType.Id, out value)
                        && value is int && feature.FeatureId == (int)value && other.Id != feature.FeatureId)
                    {
                        ids.Add(other.Id);
                        break;
                    }
                }
            }
            return ids.Select(id => feature.Project.GetFeatureItemFromId(id));
        }

        private static QuadriDirection DirectionOf(double from, double to)
        {
            return to < from ? QuadriDirection.Backward : QuadriDirection.Forward;
        }

        /// <summary>The reference links (not nodes, with a line) of <paramref name="netElements"/>, or of the project.</summary>
        private static List<Link> GetLinks(nvdb.ProjectData project, QuadriNetElementSet netElements)
        {
            IEnumerable<nvdb.NetElementData> elements = null == netElements
                ? project.NetElements.Values
                : netElements.GetNetElementIds().Where(project.NetElements.ContainsKey).Select(id => project.NetElements[id]);
            return elements.Where(e => !e.IsNode && e.Points.Length >= 2).Select(e => new Link(e)).ToList();
        }

        /// <summary>One place on a link: from start to end (0 to 1), the direction the feature runs, its side.</summary>
        private sealed class Extent
        {
            public int NetElementId;
            public double Start;
            public double End;
            public QuadriDirection Direction;
            public QuadriSidePosition Side;
        }

        /// <summary>The places found for one feature, as the engine compares connections.</summary>
        private sealed class Connection : nvdb.IConnection
        {
            public Connection(QuadriFeatureItem feature)
            {
                Feature = feature;
            }

            public QuadriFeatureItem Feature { get; }

            public bool IsPoint;

            public readonly List<Extent> Extents = new List<Extent>();

            public int FeatureId
            {
                get { return Feature.FeatureId; }
            }

            public IList<nvdb.LocationalAttributeData> Places
            {
                get
                {
                    return Extents.Select(e => new nvdb.LocationalAttributeData
                    {
                        ExtentType = IsPoint ? nvdb.ExtentType.Point : nvdb.ExtentType.Line,
                        NetElementId = e.NetElementId,
                        Start = Math.Min(e.Start, e.End),
                        End = Math.Max(e.Start, e.End),
                        Direction = (int)e.Direction,
                    }).ToList();
                }
            }

            /// <summary>Widens the place on <paramref name="netElementId"/> to hold start to end, or adds one.</summary>
            public void Add(int netElementId, double start, double end, QuadriDirection direction, QuadriSidePosition side)
            {
                Extent extent = Extents.FirstOrDefault(e => e.NetElementId == netElementId);
                if (null == extent)
                {
                    Extents.Add(new Extent { NetElementId = netElementId, Start = start, End = end, Direction = direction, Side = side });
                    return;
                }
                bool forward = extent.Start <= extent.End;
                double low = Math.Min(Math.Min(extent.Start, extent.End), Math.Min(start, end));
                double high = Math.Max(Math.Max(extent.Start, extent.End), Math.Max(start, end));
                if (start != end)
                {
                    forward = QuadriDirection.Backward != direction;
                }
                extent.Start = forward ? low : high;
                extent.End = forward ? high : low;
                extent.Direction = forward ? QuadriDirection.Forward : QuadriDirection.Backward;
                if (QuadriSidePosition.None == extent.Side)
                {
                    extent.Side = side;
                }
            }

            public bool SameAs(nvdb.IConnection other)
            {
                IList<nvdb.LocationalAttributeData> mine = Places;
                IList<nvdb.LocationalAttributeData> theirs = other.Places;
                return mine.Count == theirs.Count && mine.Zip(theirs, (a, b) => a.NetElementId == b.NetElementId
                    && Math.Abs(a.Start - b.Start) < 1e-9 && Math.Abs(a.End - b.End) < 1e-9 && a.Direction == b.Direction).All(same => same);
            }
        }

        /// <summary>An end of a link: at 0 its start, at 1 its end.</summary>
        private sealed class LinkEnd
        {
            public LinkEnd(Link link, double location)
            {
                Link = link;
                Location = location;
            }

            public readonly Link Link;
            public readonly double Location;
        }

        /// <summary>Where a point falls on a link: the position (0 to 1), how far off and on which side.</summary>
        private sealed class Projection
        {
            public Link Link;
            public double Position;
            public double Distance;
            public QuadriSidePosition Side;
        }

        /// <summary>A reference link's line with the length along it at each point.</summary>
        private sealed class Link
        {
            private readonly nvdb.NetElementData m_Data;
            private readonly double[] m_Along;

            public Link(nvdb.NetElementData data)
            {
                m_Data = data;
                m_Along = new double[data.Points.Length];
                for (int i = 1; i < data.Points.Length; i++)
                {
                    m_Along[i] = m_Along[i - 1] + Distance(data.Points[i - 1], data.Points[i]);
                }
            }

            public int Id
            {
                get { return m_Data.Id; }
            }

            private double Length
            {
                get { return m_Along[m_Along.Length - 1]; }
            }

            public Projection Project(Point2D point)
            {
                Projection best = new Projection { Link = this, Distance = double.MaxValue };
                double[][] points = m_Data.Points;
                for (int i = 1; i < points.Length; i++)
                {
                    double dx = points[i][0] - points[i - 1][0];
                    double dy = points[i][1] - points[i - 1][1];
                    double squared = dx * dx + dy * dy;
                    double t = 0 == squared ? 0 : ((point.X - points[i - 1][0]) * dx + (point.Y - points[i - 1][1]) * dy) / squared;
                    t = Math.Max(0, Math.Min(1, t));
                    double px = points[i - 1][0] + t * dx - point.X;
                    double py = points[i - 1][1] + t * dy - point.Y;
                    double distance = Math.Sqrt(px * px + py * py);
                    if (distance < best.Distance)
                    {
                        double cross = dx * (point.Y - points[i - 1][1]) - dy * (point.X - points[i - 1][0]);
                        best.Distance = distance;
                        best.Position = 0 == Length ? 0 : Math.Min(1, (m_Along[i - 1] + t * Math.Sqrt(squared)) / Length);
                        best.Side = distance < JoinTolerance ? QuadriSidePosition.MiddlePosition
                            : cross > 0 ? QuadriSidePosition.LeftSide : QuadriSidePosition.RightSide;
                    }
                }
                return best;
            }

            /// <summary>
            /// The ends of other links joined to this link's end at <paramref name="location"/>: by their ports
            /// (through a node or directly) or by lying on the same spot.
            /// </summary>
            public IEnumerable<LinkEnd> Neighbours(double location, List<Link> links)
            {
                double[] here = location == 0 ? m_Data.Points[0] : m_Data.Points[m_Data.Points.Length - 1];
                nvdb.PortData port = m_Data.Ports.FirstOrDefault(p => p.Location == location);
                foreach (Link other in links)
                {
                    if (other == this)
                    {
                        continue;
                    }
                    foreach (double otherLocation in new[] { 0.0, 1.0 })
                    {
                        double[] there = otherLocation == 0 ? other.m_Data.Points[0] : other.m_Data.Points[other.m_Data.Points.Length - 1];
                        nvdb.PortData otherPort = other.m_Data.Ports.FirstOrDefault(p => p.Location == otherLocation);
                        bool byPort = null != port && null != otherPort
                            && ((0 != port.ConnectedNetElementId && port.ConnectedNetElementId == otherPort.ConnectedNetElementId)
                                || (port.ConnectedNetElementId == other.Id && port.ConnectedPortNumber == otherPort.Number)
                                || (otherPort.ConnectedNetElementId == Id && otherPort.ConnectedPortNumber == port.Number));
                        if (byPort || Distance(here, there) < JoinTolerance)
                        {
                            yield return new LinkEnd(other, otherLocation);
                        }
                    }
                }
            }

            private static double Distance(double[] a, double[] b)
            {
                double dx = b[0] - a[0];
                double dy = b[1] - a[1];
                return Math.Sqrt(dx * dx + dy * dy);
            }
        }
    }
}
