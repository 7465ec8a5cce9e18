using System;
using System.Collections.Generic;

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
            node.Id = project.NextNetElementId++;
            node.NetElementTypeId = netElementTypeId;
            node.IsNode = true;
            node.Points = new[] { (double[])point.Clone() };
            project.NetElements.Add(node.Id, node);
            return node;
        }
    }
}
