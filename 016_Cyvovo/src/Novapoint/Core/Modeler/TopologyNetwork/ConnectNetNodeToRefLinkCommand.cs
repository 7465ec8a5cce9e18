using System;
using System.Linq;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Joins a net node to a ref link at a point: a new port of the link where it comes nearest to the point, and a new
    /// port of the node, connected to each other.
    /// </summary>
    public class ConnectNetNodeToRefLinkCommand : TopologyNetworkCommand
    {
        private readonly int m_NetNodeId;
        private readonly int m_RefLinkId;
        private readonly Point3D m_Point;

        public ConnectNetNodeToRefLinkCommand(QuadriNetNode netNode, QuadriRefLink refLink, ValueType point)
            : base(refLink.Model)
        {
            m_NetNodeId = netNode.NetElementId;
            m_RefLinkId = refLink.NetElementId;
            m_Point = (Point3D)point;
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.NetElementData node = project.NetElements[m_NetNodeId];
            nvdb.NetElementData link = project.NetElements[m_RefLinkId];
            nvdb.PortData linkPort = new nvdb.PortData
            {
                Number = link.Ports.Count == 0 ? 1 : link.Ports.Max(p => p.Number) + 1, Location = LocationOf(link.Points, new[] { m_Point.X, m_Point.Y }),
                ConnectedNetElementId = node.Id
            };
            nvdb.PortData nodePort = new nvdb.PortData
            {
                Number = node.Ports.Count == 0 ? 1 : node.Ports.Max(p => p.Number) + 1, ConnectedNetElementId = link.Id, ConnectedPortNumber = linkPort.Number
            };
            linkPort.ConnectedPortNumber = nodePort.Number;
            link.Ports.Add(linkPort);
            node.Ports.Add(nodePort);
            link.IsDirty = node.IsDirty = true;
        }
    }
}
