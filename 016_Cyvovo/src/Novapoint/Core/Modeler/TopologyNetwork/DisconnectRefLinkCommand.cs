/*
 * Cuts the tie between one ref link and the net node found at a point. The constructor picks the
 * node once, from the model. Apply then frees each of the link's ports that lead to that node and
 * removes the node's matching ports, so both sides stay in step.
 */
using System;
using System.Linq;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Disconnects a ref link from the net node it is connected to at a point: the link's port there is no longer
    /// connected to the node, and a link end there gets a node of its own; a node left with no connection goes.
    /// </summary>
    public class DisconnectRefLinkCommand : TopologyNetworkCommand
    {
        private readonly int m_RefLinkId;
        private readonly int m_NetNodeId;

        public DisconnectRefLinkCommand(QuadriRefLink refLink, ValueType point)
            : base(refLink.Model)
        {
            // A distance of double.MaxValue makes this the nearest connected node, however far
            // away. With no node connected, the constructor throws.
            QuadriNetNode node = Helper.GetConnectedNetNodeAtPoint(refLink, point, double.MaxValue);
            if (null == node)
            {
                throw new ArgumentException(string.Format("Reference link {0} is connected to no node", refLink.NetElementId), "point");
            }
            m_RefLinkId = refLink.NetElementId;
            m_NetNodeId = node.NetElementId;
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.NetElementData link = project.NetElements[m_RefLinkId];
            nvdb.NetElementData node = project.NetElements[m_NetNodeId];
            // The ports are gathered into a list first, so the choice is made before the loop
            // clears their connections.
            foreach (nvdb.PortData port in link.Ports.Where(p => p.ConnectedNetElementId == node.Id).ToList())
            {
                // Only the node's port paired with this port is removed.
                node.Ports.RemoveAll(p => p.ConnectedNetElementId == link.Id && p.Number == port.ConnectedPortNumber);
                port.ConnectedNetElementId = port.ConnectedPortNumber = 0;
                // An end of the link (place 0 or 1) gets a fresh node with copies of the old
                // node's points, so the link still ends at a node. A port along the link is just
                // left unconnected.
                if (port.Location <= 0.0 || port.Location >= 1.0)
                {
                    nvdb.NetElementData end = new nvdb.NetElementData
                    {
                        Id = project.NextNetElementId--, NetElementTypeId = node.NetElementTypeId, IsNode = true,
                        Points = node.Points.Select(p => (double[])p.Clone()).ToArray(), StartDate = node.StartDate, IsDirty = true
                    };
                    end.Ports.Add(new nvdb.PortData { Number = 1, ConnectedNetElementId = link.Id, ConnectedPortNumber = port.Number });
                    port.ConnectedNetElementId = end.Id;
                    port.ConnectedPortNumber = 1;
                    project.NetElements.Add(end.Id, end);
                }
            }
            if (0 == node.Ports.Count)
            {
                project.NetElements.Remove(node.Id);
                // Once out of the net, the node is kept among the deleted elements under its id.
                project.DeletedNetElements[node.Id] = node;
            }
            link.IsDirty = node.IsDirty = true;
        }
    }
}
