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
