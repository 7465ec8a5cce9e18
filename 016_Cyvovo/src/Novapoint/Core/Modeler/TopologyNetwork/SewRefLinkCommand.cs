using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Sews ref links into the first of them: each next link, which meets the one before at a net node, is joined on
    /// at that node (turned round where it runs the other way) with its points, ports, parts and the features located
    /// on it, and is removed. The node between them stays connected to the sewn link where nodes between its parts are
    /// allowed; otherwise it goes once nothing else is connected to it.
    /// </summary>
    public class SewRefLinkCommand : TopologyNetworkCommand
    {
        private readonly List<int> m_RefLinkIds;
        private readonly bool m_AllowNodesBetweenRefLinkParts;

        public SewRefLinkCommand(List<QuadriRefLink> refLinks, bool allowNodesBetweenRefLinkParts)
            : base(refLinks[0].Model)
        {
            m_RefLinkIds = refLinks.ConvertAll(refLink => refLink.NetElementId);
            m_AllowNodesBetweenRefLinkParts = allowNodesBetweenRefLinkParts;
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.NetElementData link = project.NetElements[m_RefLinkIds[0]];
            for (int i = 1; i < m_RefLinkIds.Count; i++)
            {
                Sew(project, link, project.NetElements[m_RefLinkIds[i]]);
            }
        }

        private void Sew(nvdb.ProjectData project, nvdb.NetElementData link, nvdb.NetElementData other)
        {
            nvdb.PortData joint = link.Ports.Find(port => 0 != port.ConnectedNetElementId && project.NetElements[port.ConnectedNetElementId].IsNode
                && other.Ports.Exists(otherPort => otherPort.ConnectedNetElementId == port.ConnectedNetElementId));
            if (null == joint)
            {
                throw new InvalidOperationException(string.Format("Reference links {0} and {1} do not meet at a node", link.Id, other.Id));
            }
            nvdb.NetElementData node = project.NetElements[joint.ConnectedNetElementId];
            nvdb.PortData otherJoint = other.Ports.Find(port => port.ConnectedNetElementId == node.Id);
            // A link that starts at the node gets the other one before it; the other link is turned round when it
            // does not run on through the node.
            bool otherFirst = joint.Location < 0.5;
            bool reverse = otherFirst ? otherJoint.Location < 0.5 : otherJoint.Location >= 0.5;
            double linkLength = PlanLength(link.Points), otherLength = PlanLength(other.Points), length = linkLength + otherLength;
            Func<double, double> onLink = at => length > 0.0 ? ((otherFirst ? otherLength : 0.0) + at * linkLength) / length : at;
            Func<double, double> onOther = at => length > 0.0 ? ((otherFirst ? 0.0 : linkLength) + (reverse ? 1.0 - at : at) * otherLength) / length : at;

            List<double[]> otherPoints = new List<double[]>(other.Points);
            if (reverse)
                otherPoints.Reverse();
            link.Points = otherFirst ? otherPoints.Concat(link.Points.Skip(1)).ToArray() : link.Points.Concat(otherPoints.Skip(1)).ToArray();
            foreach (nvdb.PortData port in link.Ports)
                port.Location = onLink(port.Location);

            // The other link's ports come over with new numbers; its port at the node becomes the link's.
            Dictionary<int, int> portNumbers = new Dictionary<int, int>();
            int nextPort = link.Ports.Count == 0 ? 1 : link.Ports.Max(port => port.Number) + 1;
            foreach (nvdb.PortData port in other.Ports)
            {
                if (port == otherJoint)
                {
                    portNumbers[port.Number] = joint.Number;
                    continue;
                }
                nvdb.PortData moved = new nvdb.PortData { Number = nextPort++, Location = onOther(port.Location), ConnectedNetElementId = port.ConnectedNetElementId, ConnectedPortNumber = port.ConnectedPortNumber };
                portNumbers[port.Number] = moved.Number;
                link.Ports.Add(moved);
                nvdb.NetElementData connected;
                nvdb.PortData back = project.NetElements.TryGetValue(port.ConnectedNetElementId, out connected)
                    ? connected.Ports.Find(p => p.Number == port.ConnectedPortNumber && p.ConnectedNetElementId == other.Id) : null;
                if (null != back)
                {
                    back.ConnectedNetElementId = link.Id;
                    back.ConnectedPortNumber = moved.Number;
                    connected.IsDirty = true;
                }
            }
            node.Ports.RemoveAll(port => port.ConnectedNetElementId == other.Id);
            if (!m_AllowNodesBetweenRefLinkParts)
            {
                node.Ports.RemoveAll(port => port.ConnectedNetElementId == link.Id);
                joint.ConnectedNetElementId = joint.ConnectedPortNumber = 0;
                if (0 == node.Ports.Count)
                {
                    project.NetElements.Remove(node.Id);
                    project.DeletedNetElements[node.Id] = node;
                }
            }
            node.IsDirty = true;

            // The other link's parts follow in the order they now run along the link.
            int nextPart = link.Parts.Count == 0 ? 1 : link.Parts.Max(part => part.Number) + 1;
            List<nvdb.RefLinkPartData> parts = new List<nvdb.RefLinkPartData>(other.Parts);
            if (reverse)
                parts.Reverse();
            foreach (nvdb.RefLinkPartData part in parts)
            {
                int start = portNumbers[part.StartPort], end = portNumbers[part.EndPort];
                part.Number = nextPart++;
                part.StartPort = reverse ? end : start;
                part.EndPort = reverse ? start : end;
            }
            link.Parts.InsertRange(otherFirst ? 0 : link.Parts.Count, parts);

            foreach (nvdb.FeatureData feature in project.Features.Values)
            {
                foreach (nvdb.LocationalAttributeData extent in feature.LocationalAttributes)
                {
                    if (MoveExtent(extent, link.Id, other.Id, onLink, onOther, reverse))
                        feature.IsDirty = true;
                }
            }

            other.Ports.Clear();
            project.NetElements.Remove(other.Id);
            project.DeletedNetElements[other.Id] = other;
            link.IsDirty = true;
        }

        /// <summary>
        /// Places the extent (and those it holds) that lay on either link at its position along the sewn link. True
        /// when it moved.
        /// </summary>
        private static bool MoveExtent(nvdb.LocationalAttributeData extent, int linkId, int otherId, Func<double, double> onLink, Func<double, double> onOther, bool reverse)
        {
            bool moved = false;
            foreach (nvdb.LocationalAttributeData item in extent.Items)
                moved |= MoveExtent(item, linkId, otherId, onLink, onOther, reverse);
            if (extent.NetElementId == linkId || extent.NetElementId == otherId)
            {
                bool onOtherLink = extent.NetElementId == otherId;
                Func<double, double> position = onOtherLink ? onOther : onLink;
                double start = position(extent.Start), end = position(extent.End);
                bool turned = onOtherLink && reverse && nvdb.ExtentType.Line == extent.ExtentType;
                extent.Start = turned ? end : start;
                extent.End = turned ? start : end;
                if (turned && (int)QuadriDirection.Forward == extent.Direction)
                    extent.Direction = (int)QuadriDirection.Backward;
                else if (turned && (int)QuadriDirection.Backward == extent.Direction)
                    extent.Direction = (int)QuadriDirection.Forward;
                extent.NetElementId = linkId;
                moved = true;
            }
            return moved;
        }
    }
}
