/*
 * Joins the chosen ref links at one point through one net node. Apply first finds where the point
 * lies along each link. It then looks for a node that one of the links already reaches there, or
 * makes one. Each link not yet joined to that node then gets a port there, linked both ways to a
 * new port of the node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Connects ref links where they cross: each gets a port at the point (or keeps the one it has there), and the
    /// ports are joined to one net node at the point (the node one of them is connected to there, else a new one).
    /// </summary>
    public class ConnectRefLinksCommand : TopologyNetworkCommand
    {
        private readonly List<int> m_RefLinkIds;
        private readonly Point3D m_Point;

        public ConnectRefLinksCommand(List<QuadriRefLink> refLinks, Point3D point)
            : base(refLinks[0].Model)
        {
            // Each id is kept once, so a link chosen twice gets only one port. The model comes
            // from the first link, so the list needs at least one.
            m_RefLinkIds = refLinks.Select(refLink => refLink.NetElementId).Distinct().ToList();
            m_Point = point;
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            QuadriNetElementSet netElements = ((QuadriProjectBase)Model.Project).GetCompleteNetElementSet();
            // Places (0 to 1 of the plan length) are worked out from the model's items before any
            // port is added, and both passes reuse them.
            Dictionary<int, double> locations = m_RefLinkIds.ToDictionary(id => id, id => Helper.GetRelativePosition((QuadriRefLink)netElements.GetItemFromID(id), m_Point));
            nvdb.NetElementData node = null;
            foreach (int id in m_RefLinkIds)
            {
                // A port counts as at the point when it is within 1e-9 of the place. The first
                // such port, on any link, that leads to a node picks that node.
                nvdb.PortData port = project.NetElements[id].Ports.FirstOrDefault(p => Math.Abs(p.Location - locations[id]) < 1e-9 && project.NetElements.ContainsKey(p.ConnectedNetElementId));
                if (null != port && project.NetElements[port.ConnectedNetElementId].IsNode)
                {
                    node = project.NetElements[port.ConnectedNetElementId];
                    break;
                }
            }
            if (null == node)
            {
                // The new node takes the first link's net element type and the project's next id,
                // which is then counted down.
                node = new nvdb.NetElementData { Id = project.NextNetElementId--, NetElementTypeId = project.NetElements[m_RefLinkIds[0]].NetElementTypeId, IsNode = true, IsDirty = true, Points = new[] { new[] { m_Point.X, m_Point.Y, m_Point.Z } } };
                project.NetElements.Add(node.Id, node);
            }
            foreach (int id in m_RefLinkIds)
            {
                nvdb.NetElementData link = project.NetElements[id];
                // Skips the link the node was found through, and any link already joined to it, so
                // no link gets a second port pair.
                if (link.Ports.Any(p => p.ConnectedNetElementId == node.Id))
                    continue;
                nvdb.PortData port = link.Ports.FirstOrDefault(p => Math.Abs(p.Location - locations[id]) < 1e-9 && 0 == p.ConnectedNetElementId);
                if (null == port)
                {
                    // Numbered one above the highest: ports 1, 2 and 5 give 6.
                    port = new nvdb.PortData { Number = link.Ports.Count == 0 ? 1 : link.Ports.Max(p => p.Number) + 1, Location = locations[id] };
                    link.Ports.Add(port);
                }
                nvdb.PortData nodePort = new nvdb.PortData { Number = node.Ports.Count == 0 ? 1 : node.Ports.Max(p => p.Number) + 1, ConnectedNetElementId = link.Id, ConnectedPortNumber = port.Number };
                node.Ports.Add(nodePort);
                port.ConnectedNetElementId = node.Id;
                port.ConnectedPortNumber = nodePort.Number;
                link.IsDirty = true;
            }
            node.IsDirty = true;
        }
    }
}
