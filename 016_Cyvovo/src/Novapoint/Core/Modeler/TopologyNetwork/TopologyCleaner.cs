using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// The clean-up methods of the road network's topology, run on a set of net elements.
    /// </summary>
    public static class TopologyCleaner
    {
        /// <summary>
        /// How far apart (in plan, metres) two link ends may be and still meet at one node.
        /// </summary>
        private const double Tolerance = 0.001;

        /// <summary>
        /// Gives every end of the set's ref links that is connected to nothing a net node: the node already standing
        /// where the end is, or a new one there, so that link ends meeting at one point share one node.
        /// </summary>
        public static void createMissingNodes(QuadriNetElementSet netElements)
        {
            for (int i = 0; i < netElements.Count; i++)
            {
                QuadriRefLink refLink = netElements.GetItem(i) as QuadriRefLink;
                if (null == refLink)
                    continue;
                nvdb.ProjectData project = refLink.Project.NativeData;
                nvdb.NetElementData link = project.NetElements[refLink.NetElementId];
                foreach (nvdb.PortData port in link.Ports)
                {
                    if (0 != port.ConnectedNetElementId || link.Points.Length < 2 || (port.Location > 0.0 && port.Location < 1.0))
                        continue;
                    double[] end = port.Location <= 0.0 ? link.Points[0] : link.Points[link.Points.Length - 1];
                    nvdb.NetElementData node = FindNode(project, end) ?? AddNode(project, link.NetElementTypeId, end);
                    nvdb.PortData nodePort = new nvdb.PortData();
                    nodePort.Number = node.Ports.Count + 1;
                    nodePort.ConnectedNetElementId = link.Id;
                    nodePort.ConnectedPortNumber = port.Number;
                    node.Ports.Add(nodePort);
                    port.ConnectedNetElementId = node.Id;
                    port.ConnectedPortNumber = nodePort.Number;
                    link.IsDirty = node.IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Takes off the set's net nodes the ports that are connected to nothing.
        /// </summary>
        public static void removeNullPortsOnNode(QuadriNetElementSet netElements)
        {
            for (int i = 0; i < netElements.Count; i++)
            {
                QuadriNetNode netNode = netElements.GetItem(i) as QuadriNetNode;
                if (null == netNode)
                    continue;
                nvdb.NetElementData node = netNode.Project.NativeData.NetElements[netNode.NetElementId];
                if (node.Ports.RemoveAll(port => 0 == port.ConnectedNetElementId) > 0)
                    node.IsDirty = true;
            }
        }

        /// <summary>
        /// Takes off the set's ref links the points that lie within tolerance (in plan) of the line through the points
        /// kept around them (Douglas-Peucker); the ends stay. Gives each link with its number of points before and after.
        /// </summary>
        public static Dictionary<QuadriNetElementItem, KeyValuePair<int, int>> pointReduction(QuadriNetElementSet netElements, double tolerance)
        {
            Dictionary<QuadriNetElementItem, KeyValuePair<int, int>> result = new Dictionary<QuadriNetElementItem, KeyValuePair<int, int>>();
            for (int i = 0; i < netElements.Count; i++)
            {
                QuadriRefLink refLink = netElements.GetItem(i) as QuadriRefLink;
                if (null == refLink)
                    continue;
                nvdb.NetElementData link = refLink.Project.NativeData.NetElements[refLink.NetElementId];
                int before = link.Points.Length;
                if (before > 2)
                {
                    bool[] keep = new bool[before];
                    keep[0] = keep[before - 1] = true;
                    KeepFarthest(link.Points, 0, before - 1, tolerance, keep);
                    List<double[]> kept = new List<double[]>();
                    for (int j = 0; j < before; j++)
                    {
                        if (keep[j])
                            kept.Add(link.Points[j]);
                    }
                    if (kept.Count < before)
                    {
                        link.Points = kept.ToArray();
                        link.IsDirty = true;
                    }
                }
                result[refLink] = new KeyValuePair<int, int>(before, link.Points.Length);
            }
            return result;
        }

        /// <summary>
        /// Takes off the set's net elements the port connections that do not hold: to a net element that is not in the
        /// project, to a port it does not have or that is not connected back, or between two links or two nodes.
        /// </summary>
        public static void removeIllegalPortConnections(QuadriNetElementSet netElements)
        {
            for (int i = 0; i < netElements.Count; i++)
            {
                QuadriNetElementItem item = netElements.GetItem(i);
                nvdb.ProjectData project = item.Project.NativeData;
                nvdb.NetElementData netElement = project.NetElements[item.NetElementId];
                foreach (nvdb.PortData port in netElement.Ports)
                {
                    if (0 == port.ConnectedNetElementId)
                        continue;
                    nvdb.NetElementData other;
                    nvdb.PortData otherPort = project.NetElements.TryGetValue(port.ConnectedNetElementId, out other)
                        ? other.Ports.Find(p => p.Number == port.ConnectedPortNumber) : null;
                    if (null != otherPort && otherPort.ConnectedNetElementId == netElement.Id && otherPort.ConnectedPortNumber == port.Number
                        && other.IsNode != netElement.IsNode)
                        continue;
                    if (null != otherPort && otherPort.ConnectedNetElementId == netElement.Id && otherPort.ConnectedPortNumber == port.Number)
                    {
                        otherPort.ConnectedNetElementId = otherPort.ConnectedPortNumber = 0;
                        other.IsDirty = true;
                    }
                    port.ConnectedNetElementId = port.ConnectedPortNumber = 0;
                    netElement.IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Splits, at every inner port of the set's ref links that is connected to a net node, the parts that run
        /// across it, so that parts end where nodes are.
        /// </summary>
        public static void splitRefLinkPartsOnNode(QuadriNetElementSet netElements)
        {
            foreach (nvdb.NetElementData link in Links(netElements))
            {
                nvdb.ProjectData project = netElements.GetItem(0).Project.NativeData;
                foreach (nvdb.PortData port in link.Ports.Where(p => p.Location > 0.0 && p.Location < 1.0 && 0 != p.ConnectedNetElementId
                    && project.NetElements.ContainsKey(p.ConnectedNetElementId) && project.NetElements[p.ConnectedNetElementId].IsNode).ToList())
                {
                    SplitPartsAtPort(link, port, part => true, null);
                }
            }
        }

        /// <summary>
        /// Splits the set's ended (historical) ref link parts at the ports where the current parts of their links
        /// start or end, so that every version of the link is cut at the same places.
        /// </summary>
        public static void splitHistoricalRefLinkParts(QuadriNetElementSet netElements)
        {
            foreach (nvdb.NetElementData link in Links(netElements))
            {
                HashSet<int> cuts = new HashSet<int>(link.Parts.Where(part => null == part.EndDate).SelectMany(part => new[] { part.StartPort, part.EndPort }));
                foreach (nvdb.PortData port in link.Ports.Where(p => cuts.Contains(p.Number)).ToList())
                {
                    SplitPartsAtPort(link, port, part => null != part.EndDate, null);
                }
            }
        }

        /// <summary>
        /// Gives each pair of the set's ref links that cross (in plan, away from their ends) a port on each at the
        /// crossing; with splitRefLinkPart the parts running across a new port are split there, the piece after it
        /// valid from splitDate (a date as yyyymmdd; 0 keeps the part's own).
        /// </summary>
        public static void splitRefLinkPartsAtIntersection(QuadriNetElementSet netElements, bool splitRefLinkPart, int splitDate)
        {
            List<nvdb.NetElementData> links = Links(netElements);
            DateTime? date = 0 == splitDate ? (DateTime?)null : new QuadriDateTime(splitDate, 0).DateTime;
            for (int i = 0; i < links.Count; i++)
            {
                for (int j = i + 1; j < links.Count; j++)
                {
                    double at, otherAt;
                    if (!Crossing(links[i].Points, links[j].Points, out at, out otherAt))
                        continue;
                    foreach (KeyValuePair<nvdb.NetElementData, double> crossed in new[] { new KeyValuePair<nvdb.NetElementData, double>(links[i], at), new KeyValuePair<nvdb.NetElementData, double>(links[j], otherAt) })
                    {
                        nvdb.NetElementData link = crossed.Key;
                        nvdb.PortData port = link.Ports.Find(p => Math.Abs(p.Location - crossed.Value) < 1e-9);
                        if (null == port)
                        {
                            port = new nvdb.PortData { Number = link.Ports.Max(p => p.Number) + 1, Location = crossed.Value };
                            link.Ports.Add(port);
                            link.IsDirty = true;
                        }
                        if (splitRefLinkPart)
                            SplitPartsAtPort(link, port, part => null == part.EndDate, date);
                    }
                }
            }
        }

        /// <summary>
        /// Takes off the set's ref links the parts shorter (in plan) than the tolerance.
        /// </summary>
        public static void removeShortRefLinkParts(QuadriNetElementSet netElements)
        {
            foreach (nvdb.NetElementData link in Links(netElements))
            {
                double length = Length(link.Points);
                if (link.Parts.RemoveAll(part => Math.Abs(Location(link, part.EndPort) - Location(link, part.StartPort)) * length < Tolerance) > 0)
                    link.IsDirty = true;
            }
        }

        /// <summary>
        /// Takes off the set's ref links the parts that repeat another part of the link (between the same ports, of
        /// the same type, valid over the same dates); the first stays.
        /// </summary>
        public static void removeUnecessaryRefLinkParts(QuadriNetElementSet netElements)
        {
            foreach (nvdb.NetElementData link in Links(netElements))
            {
                List<nvdb.RefLinkPartData> kept = new List<nvdb.RefLinkPartData>();
                foreach (nvdb.RefLinkPartData part in link.Parts)
                {
                    if (!kept.Any(k => k.StartPort == part.StartPort && k.EndPort == part.EndPort && k.TypeId == part.TypeId && k.StartDate == part.StartDate && k.EndDate == part.EndDate))
                        kept.Add(part);
                }
                if (kept.Count < link.Parts.Count)
                {
                    link.Parts.Clear();
                    link.Parts.AddRange(kept);
                    link.IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Mends the set's net nodes: connections that are not connected back go, so do connections to ports inside
        /// a ref link where nodes between its parts are not allowed; a node standing away from the place its first
        /// connected link port is at is moved there.
        /// </summary>
        public static void fixNodesWithWrongConnectionsAndPosition(QuadriNetElementSet netElements, bool allowNodesBetweenRefLinkParts)
        {
            for (int i = 0; i < netElements.Count; i++)
            {
                QuadriNetNode netNode = netElements.GetItem(i) as QuadriNetNode;
                if (null == netNode)
                    continue;
                nvdb.ProjectData project = netNode.Project.NativeData;
                nvdb.NetElementData node = project.NetElements[netNode.NetElementId];
                foreach (nvdb.PortData nodePort in node.Ports.ToList())
                {
                    nvdb.NetElementData link;
                    nvdb.PortData port = project.NetElements.TryGetValue(nodePort.ConnectedNetElementId, out link)
                        ? link.Ports.Find(p => p.Number == nodePort.ConnectedPortNumber) : null;
                    bool back = null != port && port.ConnectedNetElementId == node.Id && port.ConnectedPortNumber == nodePort.Number;
                    bool inside = null != port && port.Location > 0.0 && port.Location < 1.0;
                    if (back && (allowNodesBetweenRefLinkParts || !inside))
                        continue;
                    if (back)
                    {
                        port.ConnectedNetElementId = port.ConnectedPortNumber = 0;
                        link.IsDirty = true;
                    }
                    node.Ports.Remove(nodePort);
                    node.IsDirty = true;
                }
                nvdb.PortData first = node.Ports.FirstOrDefault();
                if (null == first)
                    continue;
                nvdb.NetElementData firstLink = project.NetElements[first.ConnectedNetElementId];
                double[] place = PointAt(firstLink.Points, firstLink.Ports.Find(p => p.Number == first.ConnectedPortNumber).Location);
                if (0 == node.Points.Length || Math.Sqrt(Math.Pow(node.Points[0][0] - place[0], 2) + Math.Pow(node.Points[0][1] - place[1], 2)) > Tolerance)
                {
                    node.Points = new[] { place };
                    node.IsDirty = true;
                }
            }
        }

        private static List<nvdb.NetElementData> Links(QuadriNetElementSet netElements)
        {
            List<nvdb.NetElementData> links = new List<nvdb.NetElementData>();
            for (int i = 0; i < netElements.Count; i++)
            {
                QuadriRefLink refLink = netElements.GetItem(i) as QuadriRefLink;
                if (null != refLink)
                    links.Add(refLink.Project.NativeData.NetElements[refLink.NetElementId]);
            }
            return links;
        }

        /// <summary>
        /// Splits each part of the link the test picks that runs across the port in two there: the part ends at the
        /// port, a copy of it (valid from date, when given) runs on from it.
        /// </summary>
        private static void SplitPartsAtPort(nvdb.NetElementData link, nvdb.PortData port, Func<nvdb.RefLinkPartData, bool> test, DateTime? date)
        {
            foreach (nvdb.RefLinkPartData part in link.Parts.ToList())
            {
                if (!test(part) || !(Location(link, part.StartPort) < port.Location && port.Location < Location(link, part.EndPort)))
                    continue;
                nvdb.RefLinkPartData piece = new nvdb.RefLinkPartData
                {
                    Number = link.Parts.Max(p => p.Number) + 1, TypeId = part.TypeId, StartPort = port.Number, EndPort = part.EndPort,
                    StartDate = date ?? part.StartDate, EndDate = part.EndDate, MeasurementMethod = part.MeasurementMethod,
                    DateOfMeasurement = part.DateOfMeasurement, Lanes = new List<string>(part.Lanes)
                };
                foreach (KeyValuePair<int, object> attribute in part.Attributes)
                    piece.Attributes[attribute.Key] = attribute.Value;
                part.EndPort = port.Number;
                link.Parts.Insert(link.Parts.IndexOf(part) + 1, piece);
                link.IsDirty = true;
            }
        }

        private static double Location(nvdb.NetElementData link, int portNumber)
        {
            nvdb.PortData port = link.Ports.Find(p => p.Number == portNumber);
            return null == port ? 0.0 : port.Location;
        }

        /// <summary>
        /// Where two lines cross in plan, away from their ends: the relative positions along each. False when they do
        /// not.
        /// </summary>
        private static bool Crossing(double[][] line, double[][] other, out double at, out double otherAt)
        {
            double length = Length(line), otherLength = Length(other), run = 0.0;
            for (int i = 1; i < line.Length; i++)
            {
                double otherRun = 0.0;
                for (int j = 1; j < other.Length; j++)
                {
                    double rx = line[i][0] - line[i - 1][0], ry = line[i][1] - line[i - 1][1];
                    double sx = other[j][0] - other[j - 1][0], sy = other[j][1] - other[j - 1][1];
                    double cross = rx * sy - ry * sx;
                    if (Math.Abs(cross) > 1e-12)
                    {
                        double qx = other[j - 1][0] - line[i - 1][0], qy = other[j - 1][1] - line[i - 1][1];
                        double t = (qx * sy - qy * sx) / cross, u = (qx * ry - qy * rx) / cross;
                        if (t >= 0.0 && t <= 1.0 && u >= 0.0 && u <= 1.0)
                        {
                            at = (run + t * Math.Sqrt(rx * rx + ry * ry)) / length;
                            otherAt = (otherRun + u * Math.Sqrt(sx * sx + sy * sy)) / otherLength;
                            if (at * length > Tolerance && (1.0 - at) * length > Tolerance && otherAt * otherLength > Tolerance && (1.0 - otherAt) * otherLength > Tolerance)
                                return true;
                        }
                    }
                    otherRun += Math.Sqrt(Math.Pow(other[j][0] - other[j - 1][0], 2) + Math.Pow(other[j][1] - other[j - 1][1], 2));
                }
                run += Math.Sqrt(Math.Pow(line[i][0] - line[i - 1][0], 2) + Math.Pow(line[i][1] - line[i - 1][1], 2));
            }
            at = otherAt = 0.0;
            return false;
        }

        private static double Length(double[][] points)
        {
            double length = 0.0;
            for (int i = 1; i < points.Length; i++)
                length += Math.Sqrt(Math.Pow(points[i][0] - points[i - 1][0], 2) + Math.Pow(points[i][1] - points[i - 1][1], 2));
            return length;
        }

        /// <summary>
        /// The point at the relative position (0 to 1 of its length in plan) along the line.
        /// </summary>
        private static double[] PointAt(double[][] points, double location)
        {
            double target = location * Length(points), run = 0.0;
            for (int i = 1; i < points.Length; i++)
            {
                double segment = Math.Sqrt(Math.Pow(points[i][0] - points[i - 1][0], 2) + Math.Pow(points[i][1] - points[i - 1][1], 2));
                if (run + segment >= target && segment > 0.0)
                {
                    double t = (target - run) / segment;
                    return points[i - 1].Zip(points[i], (a, b) => a + t * (b - a)).ToArray();
                }
                run += segment;
            }
            return (double[])points[points.Length - 1].Clone();
        }

        /// <summary>
        /// Marks kept the point between first and last farthest from the line through them when it lies beyond
        /// tolerance, and goes on on both sides of it.
        /// </summary>
        private static void KeepFarthest(double[][] points, int first, int last, double tolerance, bool[] keep)
        {
            double dx = points[last][0] - points[first][0], dy = points[last][1] - points[first][1];
            double length = Math.Sqrt(dx * dx + dy * dy);
            int farthest = -1;
            double distance = tolerance;
            for (int i = first + 1; i < last; i++)
            {
                double ex = points[i][0] - points[first][0], ey = points[i][1] - points[first][1];
                double d = length > 0.0 ? Math.Abs(ex * dy - ey * dx) / length : Math.Sqrt(ex * ex + ey * ey);
                if (d > distance)
                {
                    distance = d;
                    farthest = i;
                }
            }
            if (farthest < 0)
                return;
            keep[farthest] = true;
            KeepFarthest(points, first, farthest, tolerance, keep);
            KeepFarthest(points, farthest, last, tolerance, keep);
        }

        private static nvdb.NetElementData FindNode(nvdb.ProjectData project, double[] point)
        {
            foreach (nvdb.NetElementData netElement in project.NetElements.Values)
            {
                if (netElement.IsNode && netElement.Points.Length > 0
                    && Math.Abs(netElement.Points[0][0] - point[0]) <= Tolerance && Math.Abs(netElement.Points[0][1] - point[1]) <= Tolerance)
                    return netElement;
            }
            return null;
        }

        private static nvdb.NetElementData AddNode(nvdb.ProjectData project, int netElementTypeId, double[] point)
        {
            nvdb.NetElementData node = new nvdb.NetElementData();
            node.Id = project.NextNetElementId--;
            node.NetElementTypeId = netElementTypeId;
            node.IsNode = true;
            node.Points = new[] { (double[])point.Clone() };
            project.NetElements.Add(node.Id, node);
            return node;
        }
    }
}
