using System;
using System.Linq;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Moves a net node to a point along one of the ref links connected to it: the node stands at the point, the
    /// link's port at the node moves there (a link that ends at the node ends at the point: its points and the
    /// positions on it are taken up to there), and the other links that end at the node follow it with their end
    /// point.
    /// </summary>
    public class MoveConnectedNodeOnRefLinkCommand : TopologyNetworkCommand
    {
        private readonly int m_NetNodeId;
        private readonly int m_RefLinkId;
        private readonly Point3D m_Point;

        public MoveConnectedNodeOnRefLinkCommand(QuadriNetNode netNode, QuadriRefLink refLink, ValueType point)
            : base(refLink.Model)
        {
            m_NetNodeId = netNode.NetElementId;
            m_RefLinkId = refLink.NetElementId;
            m_Point = (Point3D)point;
            m_At = Helper.GetRelativePosition(refLink, m_Point);
        }

        private readonly double m_At;

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.NetElementData node = project.NetElements[m_NetNodeId];
            nvdb.NetElementData link = project.NetElements[m_RefLinkId];
            double[] point = new[] { m_Point.X, m_Point.Y, m_Point.Z };
            node.Points = new[] { point };
            node.IsDirty = true;
            foreach (nvdb.PortData nodePort in node.Ports)
            {
                nvdb.NetElementData other;
                if (!project.NetElements.TryGetValue(nodePort.ConnectedNetElementId, out other))
                    continue;
                nvdb.PortData port = other.Ports.Find(p => p.Number == nodePort.ConnectedPortNumber);
                if (null == port)
                    continue;
                if (other == link)
                {
                    if (port.Location > 0.0 && port.Location < 1.0)
                        port.Location = m_At;
                    else
                        Trim(project, link, port.Location <= 0.0, point);
                }
                else if (port.Location <= 0.0)
                    other.Points[0] = point;
                else if (port.Location >= 1.0)
                    other.Points[other.Points.Length - 1] = point;
                else
                    throw new InvalidOperationException(string.Format("Net node {0} lies along reference link {1}, which it can not leave", node.Id, other.Id));
                other.IsDirty = true;
            }
        }

        /// <summary>
        /// Takes the link from its start, or up to its end, to the point: its points, its other ports and the features
        /// on it keep their places.
        /// </summary>
        private void Trim(nvdb.ProjectData project, nvdb.NetElementData link, bool atStart, double[] point)
        {
            double at = m_At;
            if (at <= 0.0 || at >= 1.0)
                throw new InvalidOperationException("The node can not be moved to the other end of the reference link");
            double length = PlanLength(link.Points), run = 0.0;
            int vertex = 0;
            while (vertex + 1 < link.Points.Length && (run + Distance(link.Points[vertex], link.Points[vertex + 1])) / length < at)
            {
                run += Distance(link.Points[vertex], link.Points[vertex + 1]);
                vertex++;
            }
            link.Points = atStart ? new[] { point }.Concat(link.Points.Skip(vertex + 1)).ToArray() : link.Points.Take(vertex + 1).Concat(new[] { point }).ToArray();
            Func<double, double> place = x => Math.Max(0.0, Math.Min(1.0, atStart ? (x - at) / (1.0 - at) : x / at));
            foreach (nvdb.PortData port in link.Ports)
                port.Location = (atStart ? port.Location <= 0.0 : port.Location >= 1.0) ? port.Location : place(port.Location);
            foreach (nvdb.FeatureData feature in project.Features.Values)
            {
                foreach (nvdb.LocationalAttributeData extent in feature.LocationalAttributes.Where(e => e.NetElementId == link.Id))
                {
                    extent.Start = place(extent.Start);
                    extent.End = place(extent.End);
                    feature.IsDirty = true;
                }
            }
        }

        private static double Distance(double[] from, double[] to)
        {
            double dx = to[0] - from[0], dy = to[1] - from[1];
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
