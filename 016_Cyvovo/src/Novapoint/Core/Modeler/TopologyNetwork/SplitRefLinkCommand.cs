/*
 * Splits the link in four steps. It finds where the given point lies as a fraction of the link's
 * length. It creates a net node and a new link there and shares the link's vertices between them.
 * It moves the ports and parts beyond the split to the new link and rewires whatever was connected
 * to them. Finally it re-maps every feature extent on the link. The before and after functions
 * turn old fractions of the whole link into fractions of each half.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Splits a ref link in two at a point on one of its parts: the link ends at the point, a new link runs on from
    /// there, and a new net node at the point connects them. The part the point lies on is split in two; the ports,
    /// parts and features beyond the point go to the new link. A feature stretching across the point keeps the stretch
    /// before it.
    /// </summary>
    public class SplitRefLinkCommand : TopologyNetworkCommand
    {
        private readonly int m_RefLinkId;
        private readonly Point3D m_Point;
        private readonly int m_RefLinkPartNumber;
        private readonly uint m_PointIndex;

        public SplitRefLinkCommand(QuadriRefLink refLink, Point3D point, int refLinkPartIndex, int refLinkPartNumber, uint pointIndex)
            : base(refLink.Model)
        {
            m_RefLinkId = refLink.NetElementId;
            m_Point = point;
            m_RefLinkPartNumber = refLinkPartNumber;
            m_PointIndex = pointIndex;
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.NetElementData link = project.NetElements[m_RefLinkId];
            nvdb.RefLinkPartData part = link.Parts.Find(p => p.Number == m_RefLinkPartNumber);
            if (null == part)
            {
                throw new InvalidOperationException(string.Format("Part {0} is not in reference link {1}", m_RefLinkPartNumber, m_RefLinkId));
            }

            // Where along the link the point lies: past the part's start by the part's vertices before it.
            double length = PlanLength(link.Points);
            double partStart = link.Ports.Find(p => p.Number == part.StartPort).Location * length;
            int vertex = 0;
            // Walks forward to the last vertex whose distance from the link's start does not pass
            // the part's start port; the 1e-9 lets a vertex sitting exactly on that port count
            // despite rounding.
            double at = 0.0;
            while (vertex + 1 < link.Points.Length && at + Distance(link.Points[vertex], link.Points[vertex + 1]) <= partStart + 1e-9)
            {
                at += Distance(link.Points[vertex], link.Points[vertex + 1]);
                vertex++;
            }
            // Moves on a further pointIndex minus one segments; a pointIndex of 0 or 1 keeps the
            // part's first vertex, and 3 moves two segments on, never past the last vertex.
            for (uint i = 1; i < m_PointIndex && vertex + 1 < link.Points.Length; i++)
            {
                at += Distance(link.Points[vertex], link.Points[vertex + 1]);
                vertex++;
            }
            double[] point = new[] { m_Point.X, m_Point.Y, m_Point.Z };
            // Adds the plan distance from the chosen vertex to the point; with a length of 100 and
            // 40 reached here, split is 0.4. A zero-length link splits at 0.5.
            at += Distance(link.Points[vertex], point);
            double split = length > 0.0 ? at / length : 0.5;
            if (split <= 0.0 || split >= 1.0)
            {
                throw new InvalidOperationException("The split point is at an end of the reference link");
            }

            // Each new element takes the project's next id and lowers the counter, so the node and
            // the new link get different ids.
            nvdb.NetElementData node = new nvdb.NetElementData { Id = project.NextNetElementId--, NetElementTypeId = link.NetElementTypeId, IsNode = true, Points = new[] { point }, IsDirty = true };
            nvdb.NetElementData rest = new nvdb.NetElementData
            {
                Id = project.NextNetElementId--, NetElementTypeId = link.NetElementTypeId, TopologyLevel = link.TopologyLevel,
                StartDate = link.StartDate, EndDate = link.EndDate, IsDirty = true,
                Points = new[] { point }.Concat(link.Points.Skip(vertex + 1)).ToArray()
            };
            // With vertices A, B, C, D and vertex 1, the link keeps A, B, P and the new link gets
            // P, C, D, so both share the split point.
            link.Points = link.Points.Take(vertex + 1).Concat(new[] { point }).ToArray();
            project.NetElements.Add(node.Id, node);
            project.NetElements.Add(rest.Id, rest);

            // The ports beyond the point go to the new link, which starts at the node; the link ends there.
            Func<double, double> before = x => x / split, after = x => (x - split) / (1.0 - split);
            Dictionary<int, int> restPorts = new Dictionary<int, int>();
            // The new link's port 1 and the link's new end port pair with the node's ports 2 and
            // 1, which are added below.
            nvdb.PortData restStart = new nvdb.PortData { Number = 1, Location = 0.0, ConnectedNetElementId = node.Id, ConnectedPortNumber = 2 };
            rest.Ports.Add(restStart);
            // The list is copied because ports are removed during the loop; a port exactly at
            // split stays on the link.
            foreach (nvdb.PortData port in link.Ports.Where(p => p.Location > split).ToList())
            {
                nvdb.PortData moved = new nvdb.PortData { Number = rest.Ports.Count + 1, Location = after(port.Location), ConnectedNetElementId = port.ConnectedNetElementId, ConnectedPortNumber = port.ConnectedPortNumber };
                rest.Ports.Add(moved);
                restPorts[port.Number] = moved.Number;
                link.Ports.Remove(port);
                nvdb.NetElementData connected;
                // The connected element's port that pointed at the moved port is pointed at the
                // new link and the port's new number instead.
                nvdb.PortData back = project.NetElements.TryGetValue(port.ConnectedNetElementId, out connected)
                    ? connected.Ports.Find(p => p.Number == port.ConnectedPortNumber && p.ConnectedNetElementId == link.Id) : null;
                if (null != back)
                {
                    back.ConnectedNetElementId = rest.Id;
                    back.ConnectedPortNumber = moved.Number;
                    connected.IsDirty = true;
                }
            }
            foreach (nvdb.PortData port in link.Ports)
                port.Location = before(port.Location);
            // The end port takes the number one above the highest port the link keeps.
            nvdb.PortData linkEnd = new nvdb.PortData { Number = link.Ports.Max(p => p.Number) + 1, Location = 1.0, ConnectedNetElementId = node.Id, ConnectedPortNumber = 1 };
            link.Ports.Add(linkEnd);
            node.Ports.Add(new nvdb.PortData { Number = 1, ConnectedNetElementId = link.Id, ConnectedPortNumber = linkEnd.Number });
            node.Ports.Add(new nvdb.PortData { Number = 2, ConnectedNetElementId = rest.Id, ConnectedPortNumber = restStart.Number });

            // The split part ends at the node; its other piece, and the parts beyond, go to the new link.
            nvdb.RefLinkPartData piece = new nvdb.RefLinkPartData
            {
                Number = 1, TypeId = part.TypeId, StartPort = restStart.Number, EndPort = restPorts[part.EndPort], StartDate = part.StartDate, EndDate = part.EndDate,
                MeasurementMethod = part.MeasurementMethod, DateOfMeasurement = part.DateOfMeasurement, Lanes = new List<string>(part.Lanes)
            };
            // Attributes are copied entry by entry and lanes into a new list, so the two pieces
            // hold their own collections.
            foreach (KeyValuePair<int, object> attribute in part.Attributes)
                piece.Attributes[attribute.Key] = attribute.Value;
            rest.Parts.Add(piece);
            part.EndPort = linkEnd.Number;
            // Parts whose start port moved follow the piece, numbered 2, 3 and so on; their end
            // ports must have moved too.
            foreach (nvdb.RefLinkPartData moved in link.Parts.Where(p => restPorts.ContainsKey(p.StartPort)).ToList())
            {
                link.Parts.Remove(moved);
                moved.Number = rest.Parts.Count + 1;
                moved.StartPort = restPorts[moved.StartPort];
                moved.EndPort = restPorts[moved.EndPort];
                rest.Parts.Add(moved);
            }

            foreach (nvdb.FeatureData feature in project.Features.Values)
            {
                foreach (nvdb.LocationalAttributeData extent in feature.LocationalAttributes)
                {
                    if (MoveExtent(extent, link.Id, rest.Id, split, before, after))
                        feature.IsDirty = true;
                }
            }
            link.IsDirty = true;
        }

        /// <summary>
        /// Places the extent (and those it holds) that lay on the link on the link or the new one. True when it moved.
        /// </summary>
        private static bool MoveExtent(nvdb.LocationalAttributeData extent, int linkId, int restId, double split, Func<double, double> before, Func<double, double> after)
        {
            bool moved = false;
            foreach (nvdb.LocationalAttributeData item in extent.Items)
                moved |= MoveExtent(item, linkId, restId, split, before, after);
            if (extent.NetElementId != linkId)
                return moved;
            bool point = nvdb.ExtentType.Point == extent.ExtentType;
            // An extent goes to the new link only when it starts at or after the split and, for
            // line extents, also ends there; point extents keep End as it was.
            if (extent.Start >= split && (point || extent.End >= split))
            {
                extent.NetElementId = restId;
                extent.Start = after(extent.Start);
                extent.End = point ? extent.End : after(extent.End);
            }
            else
            {
                extent.Start = before(extent.Start);
                // A line across the split is cut at it: with split 0.4, 0.2 to 0.7 becomes 0.5 to
                // 1.0 on the link. Every extent on the link counts as moved.
                extent.End = point ? extent.End : before(Math.Min(extent.End, split));
            }
            return true;
        }

        /// <summary>
        /// Only X and Y are used, so the distance is measured in plan and Z is ignored.
        /// </summary>
        private static double Distance(double[] from, double[] to)
        {
            double dx = to[0] - from[0], dy = to[1] - from[1];
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
