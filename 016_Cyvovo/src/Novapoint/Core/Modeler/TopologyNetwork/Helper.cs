using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// What the network editing tools ask of the road network and of the user's selection in it.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// The ref links in the current selection, in selection order.
        /// </summary>
        public static List<QuadriRefLink> GetSelectedRefLinks()
        {
            return SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriRefLink>().ToList();
        }

        /// <summary>
        /// The ref link parts in the current selection, in selection order.
        /// </summary>
        public static List<QuadriRefLinkPart> GetSelectedRefLinkParts()
        {
            return SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriRefLinkPart>().ToList();
        }

        /// <summary>
        /// The ref link an object stands for: the link itself, or the link a part belongs to; null for
        /// anything else.
        /// </summary>
        /// <param name="item">A picked or selected object.</param>
        /// <param name="excludeHistorical">True to give null for a part that has ended (has an end date).</param>
        public static QuadriRefLink ExtractRefLink(IObjectBase item, bool excludeHistorical = false)
        {
            if (item is QuadriRefLink refLink)
                return refLink;

            QuadriRefLinkPart part = item as QuadriRefLinkPart;
            if (part == null || (excludeHistorical && part.EndDate.HasValue))
                return null;

            return part.RefLink;
        }

        /// <summary>
        /// True when features of the locational attribute type are placed on a net node (rather than
        /// at a point, along a stretch or as a turn on ref links).
        /// </summary>
        public static bool IsLocationalAttributeOnNetNode(QuadriLocationalAttributeType locationalAttributeType)
        {
            return locationalAttributeType.ExtentType == QuadriExtentType.NetNode;
        }

        /// <summary>
        /// The world point a net node stands at (as the boxed point the editing machines pass on), or null when
        /// the node has no point.
        /// </summary>
        public static ValueType GetPoint(QuadriNetNode node)
        {
            BoundingBox3D box = node.BoundingBox;
            if (null == box)
                return null;
            return box.MinPoint;
        }

        /// <summary>
        /// The part of the ref link numbered refLinkPartNumber, or null when the link has no such part.
        /// </summary>
        public static QuadriRefLinkPart GetRefLinkPart(QuadriRefLink refLink, int refLinkPartNumber)
        {
            return refLink.GetRefLinkParts().GetItemFromID(refLinkPartNumber);
        }

        /// <summary>
        /// The stretch of its ref link that the part runs along, as a line.
        /// </summary>
        public static LineString3D GetGeometry(QuadriRefLinkPart refLinkPart)
        {
            LineString3D line = new LineString3D();
            foreach (double[] point in refLinkPart.RefLink.GetPoints(refLinkPart.StartPort.Location, refLinkPart.EndPort.Location))
            {
                line.Add(new Point3D(point[0], point[1], point.Length > 2 ? point[2] : 0.0));
            }
            return line;
        }

        /// <summary>
        /// The port numbered portNumber, or null when the set has none.
        /// </summary>
        public static QuadriPort GetPort(QuadriPortSet ports, int portNumber)
        {
            return ports.GetItemFromNumber(portNumber);
        }

        /// <summary>
        /// True when the point lies, in plan, inside the box the two corner points span (edges included).
        /// </summary>
        public static bool IsPointInsideBoundingBox(Point3D corner1, Point3D corner2, Point3D point)
        {
            return point.X >= System.Math.Min(corner1.X, corner2.X) && point.X <= System.Math.Max(corner1.X, corner2.X)
                && point.Y >= System.Math.Min(corner1.Y, corner2.Y) && point.Y <= System.Math.Max(corner1.Y, corner2.Y);
        }

        /// <summary>
        /// The net node connected to one of the ref link's ports that lies, in plan, within distance of the point;
        /// the nearest when several do, null when none does.
        /// </summary>
        public static QuadriNetNode GetConnectedNetNodeAtPoint(QuadriRefLink refLink, ValueType point, double distance)
        {
            Point3D searchPoint = (Point3D)point;
            QuadriNetNode result = null;
            double nearest = distance;
            QuadriPortSet ports = refLink.Ports;
            for (int i = 0; i < ports.Count; i++)
            {
                QuadriPort connectedPort = ports.GetItem(i).ConnectedPort;
                QuadriNetNode node = null == connectedPort ? null : connectedPort.NetElement as QuadriNetNode;
                ValueType nodePoint = null == node ? null : GetPoint(node);
                if (null != nodePoint && ((Point3D)nodePoint).Distance2D(searchPoint) <= nearest)
                {
                    nearest = ((Point3D)nodePoint).Distance2D(searchPoint);
                    result = node;
                }
            }
            return result;
        }

        /// <summary>
        /// The ref links connected to the net node, in the order of its ports.
        /// </summary>
        public static List<QuadriRefLink> GetConnectedRefLinks(QuadriNetNode node)
        {
            List<QuadriRefLink> refLinks = new List<QuadriRefLink>();
            QuadriPortSet ports = node.Ports;
            for (int i = 0; i < ports.Count; i++)
            {
                QuadriPort connectedPort = ports.GetItem(i).ConnectedPort;
                QuadriRefLink refLink = null == connectedPort ? null : connectedPort.NetElement as QuadriRefLink;
                if (null != refLink && !refLinks.Any(link => link.NetElementId == refLink.NetElementId))
                    refLinks.Add(refLink);
            }
            return refLinks;
        }

        /// <summary>
        /// True when the net node is connected to the ref link.
        /// </summary>
        public static bool IsConnected(QuadriRefLink refLink, QuadriNetNode node)
        {
            return GetConnectedRefLinks(node).Any(link => link.NetElementId == refLink.NetElementId);
        }

        /// <summary>
        /// The net nodes that both ref links are connected to.
        /// </summary>
        public static List<QuadriNetNode> getConnectedNetNodes(QuadriRefLink refLink, QuadriRefLink otherRefLink)
        {
            List<QuadriNetNode> nodes = new List<QuadriNetNode>();
            QuadriPortSet ports = refLink.Ports;
            for (int i = 0; i < ports.Count; i++)
            {
                QuadriPort connectedPort = ports.GetItem(i).ConnectedPort;
                QuadriNetNode node = null == connectedPort ? null : connectedPort.NetElement as QuadriNetNode;
                if (null != node && IsConnected(otherRefLink, node) && !nodes.Any(n => n.NetElementId == node.NetElementId))
                    nodes.Add(node);
            }
            return nodes;
        }

        /// <summary>
        /// Where (0 to 1) along the ref link with the given id the net node is connected, or -1 when it is not
        /// connected to that link.
        /// </summary>
        public static double GetNodeRelativeLength(QuadriNetNode node, int refLinkId)
        {
            QuadriPortSet ports = node.Ports;
            for (int i = 0; i < ports.Count; i++)
            {
                QuadriPort connectedPort = ports.GetItem(i).ConnectedPort;
                if (null != connectedPort && connectedPort.NetElement is QuadriRefLink && connectedPort.NetElement.NetElementId == refLinkId)
                    return connectedPort.Location;
            }
            return -1;
        }

        /// <summary>
        /// The numbers of the ref link's parts that start or end at a port connected to the net node.
        /// </summary>
        public static List<int> GetConnectedRefLinkPartNumbers(QuadriNetNode node, QuadriRefLink refLink)
        {
            List<int> portNumbers = new List<int>();
            QuadriPortSet ports = refLink.Ports;
            for (int i = 0; i < ports.Count; i++)
            {
                QuadriPort port = ports.GetItem(i);
                if (null != port.ConnectedPort && port.ConnectedPort.NetElement is QuadriNetNode
                    && port.ConnectedPort.NetElement.NetElementId == node.NetElementId)
                    portNumbers.Add(port.PortNumber);
            }
            List<int> partNumbers = new List<int>();
            QuadriRefLinkPartSet parts = refLink.GetRefLinkParts();
            for (int i = 0; i < parts.Count; i++)
            {
                QuadriRefLinkPart part = parts.GetItem(i);
                if (portNumbers.Contains(part.StartPort.PortNumber) || portNumbers.Contains(part.EndPort.PortNumber))
                    partNumbers.Add(part.RefLinkPartNumber);
            }
            return partNumbers;
        }

        /// <summary>
        /// True when the two ref links (the same link twice for a link connected to itself) may be connected: both
        /// can be edited and they do not already meet at a net node.
        /// </summary>
        public static bool CanConnectRefLinks(QuadriRefLink refLink, QuadriRefLink otherRefLink)
        {
            return IsEditable(refLink) && IsEditable(otherRefLink)
                && (refLink.NetElementId == otherRefLink.NetElementId || 0 == getConnectedNetNodes(refLink, otherRefLink).Count);
        }

        /// <summary>
        /// True when the ref link can be edited and is connected to a net node within distance of the position, where
        /// it can be disconnected.
        /// </summary>
        public static bool CanDisconnectAtPosition(QuadriRefLink refLink, ValueType position, double distance)
        {
            return IsEditable(refLink) && null != GetConnectedNetNodeAtPoint(refLink, position, distance);
        }

        /// <summary>
        /// True when the ref links can be sewn into one: two or more editable links of one topology level, each meeting
        /// the one before it at a net node that no other link is connected to. With showMessage the user is told why not.
        /// </summary>
        public static bool CanSewRefLinks(List<QuadriRefLink> refLinks, bool showMessage)
        {
            string reason = null;
            if (null == refLinks || refLinks.Count < 2)
                reason = "Select two or more reference links to sew.";
            for (int i = 0; null == reason && i < refLinks.Count; i++)
            {
                if (!IsEditable(refLinks[i]) || refLinks[i].TopologyLevel != refLinks[0].TopologyLevel)
                    reason = "The reference links must be editable and of one topology level.";
                else if (i > 0 && !getConnectedNetNodes(refLinks[i - 1], refLinks[i]).Any(node => 2 == GetConnectedRefLinks(node).Count))
                    reason = "Each reference link must meet the one before it at a node no other link is connected to.";
            }
            return Allowed(reason, showMessage);
        }

        /// <summary>
        /// True when the ref link parts can be sewn into one: two or more parts of one editable link and of one part
        /// type, each starting at the port where the one before it ends. With showMessage the user is told why not.
        /// </summary>
        public static bool CanSewRefLinkParts(List<QuadriRefLinkPart> refLinkParts, bool showMessage)
        {
            string reason = null;
            if (null == refLinkParts || refLinkParts.Count < 2)
                reason = "Select two or more reference link parts to sew.";
            for (int i = 1; null == reason && i < refLinkParts.Count; i++)
            {
                QuadriRefLinkPart before = refLinkParts[i - 1];
                QuadriRefLinkPart part = refLinkParts[i];
                if (part.RefLink.NetElementId != before.RefLink.NetElementId || !IsEditable(part.RefLink) || part.RefLinkPartType != before.RefLinkPartType)
                    reason = "The parts must be of one editable reference link and of one part type.";
                else if (part.StartPort.PortNumber != before.EndPort.PortNumber)
                    reason = "Each part must start where the one before it ends.";
            }
            return Allowed(reason, showMessage);
        }

        /// <summary>
        /// True when the net element lies in a section locked for editing between the two positions: a node where it
        /// stands, a ref link along the stretch between the points nearest the positions.
        /// </summary>
        public static bool IsInLockSection(QuadriNetElementItem netElement, ValueType from, ValueType to)
        {
            QuadriRefLink refLink = netElement as QuadriRefLink;
            if (null == refLink)
                return netElement.Project.IsInLockSection(netElement.NetElementId, 0.0, 0.0);
            return refLink.Project.IsInLockSection(refLink.NetElementId, GetRelativePosition(refLink, (Point3D)from), GetRelativePosition(refLink, (Point3D)to));
        }

        /// <summary>
        /// Where (0 to 1 of its length in plan) along the ref link the point nearest to the given one lies.
        /// </summary>
        public static double GetRelativePosition(QuadriRefLink refLink, Point3D point)
        {
            List<double[]> points = refLink.GetPoints(0.0, 1.0);
            double at = 0.0, best = 0.0, nearest = double.MaxValue;
            for (int i = 1; i < points.Count; i++)
            {
                double dx = points[i][0] - points[i - 1][0], dy = points[i][1] - points[i - 1][1];
                double segment = System.Math.Sqrt(dx * dx + dy * dy);
                double t = segment > 0.0 ? System.Math.Max(0.0, System.Math.Min(1.0, ((point.X - points[i - 1][0]) * dx + (point.Y - points[i - 1][1]) * dy) / (segment * segment))) : 0.0;
                double ex = points[i - 1][0] + t * dx - point.X, ey = points[i - 1][1] + t * dy - point.Y;
                if (ex * ex + ey * ey < nearest)
                {
                    nearest = ex * ex + ey * ey;
                    best = at + t * segment;
                }
                at += segment;
            }
            return at > 0.0 ? best / at : 0.0;
        }

        /// <summary>
        /// True while the net element is in its model (not removed, as a link sewn into another is).
        /// </summary>
        public static bool IsAlive(QuadriNetElementItem netElement)
        {
            return null != netElement && netElement.IsAlive && netElement.Project.NativeData.NetElements.ContainsKey(netElement.NetElementId);
        }

        /// <summary>
        /// Finds the part of the ref link the point lies on (in plan, within a centimetre): its index among the link's
        /// parts, its number and the index of the part's vertex the point lies before. All are -1 when it lies on none.
        /// </summary>
        public static void FindRefLinkPart(QuadriRefLink refLink, ValueType point, ref int refLinkPartIndex, ref int refLinkPartNumber, ref int pointIndex)
        {
            refLinkPartIndex = refLinkPartNumber = pointIndex = -1;
            if (null == refLink || null == point)
                return;
            double nearest = 0.01;
            QuadriRefLinkPartSet parts = refLink.GetRefLinkParts();
            for (int i = 0; i < parts.Count; i++)
            {
                double along;
                int next;
                double distance = Project(GetGeometry(parts.GetItem(i)), (Point3D)point, out along, out next);
                if (distance <= nearest)
                {
                    nearest = distance;
                    refLinkPartIndex = i;
                    refLinkPartNumber = parts.GetItem(i).RefLinkPartNumber;
                    pointIndex = next;
                }
            }
        }

        /// <summary>
        /// True when splitting the part at the point leaves two pieces each at least minimumLength long (in plan) and
        /// longer than nothing.
        /// </summary>
        public static bool TestSplitRefLink(QuadriRefLinkPart refLinkPart, ValueType point, double minimumLength)
        {
            if (null == refLinkPart || null == point)
                return false;
            LineString3D line = GetGeometry(refLinkPart);
            double along, length = 0.0;
            int next;
            Project(line, (Point3D)point, out along, out next);
            for (int i = 1; i < line.Count; i++)
                length += line[i - 1].Distance2D(line[i]);
            double shortest = System.Math.Max(minimumLength, 0.001);
            return along >= shortest && length - along >= shortest;
        }

        /// <summary>
        /// The distance in plan from the point to the line; along is how far along the line (in plan) the nearest point
        /// lies, next the index of the vertex after it.
        /// </summary>
        private static double Project(LineString3D line, Point3D point, out double along, out int next)
        {
            double nearest = double.MaxValue, at = 0.0;
            along = 0.0;
            next = -1;
            for (int i = 1; i < line.Count; i++)
            {
                double dx = line[i].X - line[i - 1].X, dy = line[i].Y - line[i - 1].Y;
                double segment = System.Math.Sqrt(dx * dx + dy * dy);
                double t = segment > 0.0 ? System.Math.Max(0.0, System.Math.Min(1.0, ((point.X - line[i - 1].X) * dx + (point.Y - line[i - 1].Y) * dy) / (segment * segment))) : 0.0;
                double ex = line[i - 1].X + t * dx - point.X, ey = line[i - 1].Y + t * dy - point.Y;
                double distance = System.Math.Sqrt(ex * ex + ey * ey);
                if (distance <= nearest)
                {
                    nearest = distance;
                    along = at + t * segment;
                    next = i;
                }
                at += segment;
            }
            return nearest;
        }

        /// <summary>
        /// The numbers of the ref link's ports that are connected to the net node.
        /// </summary>
        public static List<int> GetConnectedPortNumberOnRefLink(QuadriNetNode netNode, QuadriRefLink refLink)
        {
            List<int> portNumbers = new List<int>();
            QuadriPortSet ports = refLink.Ports;
            for (int i = 0; i < ports.Count; i++)
            {
                QuadriPort port = ports.GetItem(i);
                if (null != port.ConnectedPort && port.ConnectedPort.NetElement is QuadriNetNode && port.ConnectedPort.NetElement.NetElementId == netNode.NetElementId)
                    portNumbers.Add(port.PortNumber);
            }
            return portNumbers;
        }

        /// <summary>
        /// The numbers of the ref link's parts that start or end at the port, each with the end that does.
        /// </summary>
        public static List<KeyValuePair<int, AttachPortPos>> GetRefLinkPartNumbersUsingPort(QuadriRefLink refLink, int portNumber)
        {
            List<KeyValuePair<int, AttachPortPos>> partNumbers = new List<KeyValuePair<int, AttachPortPos>>();
            QuadriRefLinkPartSet parts = refLink.GetRefLinkParts();
            for (int i = 0; i < parts.Count; i++)
            {
                QuadriRefLinkPart part = parts.GetItem(i);
                if (part.StartPort.PortNumber == portNumber)
                    partNumbers.Add(new KeyValuePair<int, AttachPortPos>(part.RefLinkPartNumber, AttachPortPos.Start));
                if (part.EndPort.PortNumber == portNumber)
                    partNumbers.Add(new KeyValuePair<int, AttachPortPos>(part.RefLinkPartNumber, AttachPortPos.End));
            }
            return partNumbers;
        }

        /// <summary>
        /// The id of the first net element type of the project's type registry of the kind asked for (node or
        /// link), or 0 when it has none.
        /// </summary>
        public static int FindNetElementTypeId(QuadriProjectBase project, QuadriNetElementItemType netElementType)
        {
            foreach (nvdb.NetElementTypeData type in project.NativeData.TypeRegistry.NetElementTypes.Values)
            {
                if (type.IsNode == (QuadriNetElementItemType.Node == netElementType))
                    return type.Id;
            }
            return 0;
        }

        /// <summary>
        /// The point of the ref link where a link may be connected to it nearest (in plan) to the given one: the
        /// nearest of its vertices (its ends and bends) within distance, else the nearest point along it; null when
        /// the link has no line.
        /// </summary>
        public static ValueType GetNearestConnectionPoint(QuadriRefLink refLink, ValueType point, double distance)
        {
            if (null == refLink || null == point)
                return null;
            Point3D near = (Point3D)point;
            LineString3D line = new LineString3D();
            foreach (double[] vertex in refLink.GetPoints(0.0, 1.0))
                line.Add(new Point3D(vertex[0], vertex[1], vertex.Length > 2 ? vertex[2] : 0.0));
            Point3D nearestVertex = line.OrderBy(vertex => vertex.Distance2D(near)).FirstOrDefault();
            if (line.Count > 0 && nearestVertex.Distance2D(near) <= distance)
                return nearestVertex;
            double along;
            int next;
            Project(line, near, out along, out next);
            if (next < 1)
                return line.Count > 0 ? (ValueType)line[0] : null;
            Point3D from = line[next - 1], to = line[next];
            double segment = from.Distance2D(to), run = 0.0;
            for (int i = 1; i < next; i++)
                run += line[i - 1].Distance2D(line[i]);
            double t = segment > 0.0 ? (along - run) / segment : 0.0;
            return new Point3D(from.X + t * (to.X - from.X), from.Y + t * (to.Y - from.Y), from.Z + t * (to.Z - from.Z));
        }

        /// <summary>
        /// Whether a node may be snapped onto the target node: with <paramref name="checkConnectedRefLinks"/>, not when a
        /// ref link joins the two (it would shrink to nothing).
        /// </summary>
        public static bool CanSnapNetNodeToNetNode(QuadriNetNode netNode, QuadriNetNode targetNetNode, bool checkConnectedRefLinks)
        {
            return !checkConnectedRefLinks || !GetConnectedRefLinks(netNode).Exists(refLink => IsConnected(refLink, targetNetNode));
        }

        /// <summary>
        /// Whether a node may be snapped onto the ref link at the point: with <paramref name="checkConnectedRefLinks"/>,
        /// not onto a link joined to it (the link would fold onto itself).
        /// </summary>
        public static bool CanSnapNetNodeToRefLink(QuadriNetNode netNode, QuadriRefLink targetRefLink, ValueType point, bool checkConnectedRefLinks)
        {
            return null != point && (!checkConnectedRefLinks || !IsConnected(targetRefLink, netNode));
        }

        /// <summary>
        /// True when the node may be edited: it is not read-only, and each ref link joined to it may be edited where
        /// the node lies.
        /// </summary>
        public static bool IsAbleToEdit(QuadriNetNode node)
        {
            return null != node && node.IsAlive && !node.IsReadOnly && GetConnectedRefLinks(node).TrueForAll(refLink => IsAbleToEdit(refLink, (Point3D)GetPoint(node)));
        }

        /// <summary>
        /// True when moving the part's end at one place along its link (0 to 1) to another would leave the part no
        /// length: its other end lies at the new place; with <paramref name="includeEnds"/> the part's ends may lie
        /// either way round.
        /// </summary>
        public static bool IsMovingPointMakeRefLinkPartAsZeroLength(QuadriRefLinkPart refLinkPart, double fromLocation, double toLocation, bool includeEnds)
        {
            if (null == refLinkPart)
                return false;
            double start = refLinkPart.StartPort.Location, end = refLinkPart.EndPort.Location;
            const double tolerance = 1e-9;
            if (Math.Abs(start - fromLocation) < tolerance)
                return Math.Abs(end - toLocation) < tolerance;
            return includeEnds && Math.Abs(end - fromLocation) < tolerance && Math.Abs(start - toLocation) < tolerance;
        }

        /// <summary>
        /// True when the ref link can be edited at the point: it is editable and does not lie in a section locked for
        /// editing there.
        /// </summary>
        public static bool IsAbleToEdit(QuadriRefLink refLink, Point3D point)
        {
            return IsEditable(refLink) && !IsInLockSection(refLink, point, point);
        }

        /// <summary>
        /// True when the feature is placed on the network by at least one locational attribute.
        /// </summary>
        public static bool HasLocationalAttributes(QuadriFeatureItem feature)
        {
            return feature.HasLocationalAttributes();
        }

        /// <summary>
        /// True when one of the feature's locational attributes places it on a net node.
        /// </summary>
        public static bool HasLocationalAttributeOnNetNode(QuadriFeatureItem feature)
        {
            QuadriLocationalAttributeSet locations = feature.LocationalAttributes;
            for (int i = 0; null != locations && i < locations.Count; i++)
            {
                if (locations.GetLocationalAttributeAt(i) is QuadriNetNodeExtentAttribute)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The natural extent of the road object: that of the type of its first locational attribute; left as it is
        /// when the object has none.
        /// </summary>
        public static void GetExtentType(ref ManagedExtentType extentType, QuadriFeatureItem feature)
        {
            GetExtentType(ref extentType, feature.LocationalAttributes);
        }

        /// <summary>
        /// The natural extent of the ref link part, as for a road object.
        /// </summary>
        public static void GetExtentType(ref ManagedExtentType extentType, QuadriRefLinkPart refLinkPart)
        {
            GetExtentType(ref extentType, refLinkPart.LocationalAttributes);
        }

        private static void GetExtentType(ref ManagedExtentType extentType, QuadriLocationalAttributeSet locations)
        {
            QuadriBaseLocationalAttribute first = null != locations && locations.Count > 0 ? locations.GetLocationalAttributeAt(0) : null;
            if (null != first && null != first.LocationalAttributeType)
                extentType = GetExtentType(first.LocationalAttributeType);
        }

        /// <summary>
        /// Makes the road reference start (its from meter) where the one it is appended to ends: at the other's end
        /// on the same ref link, else at the node the two links share nearest its start.
        /// </summary>
        public static void AdjustRoadRefFromMeter(QuadriFeatureItem roadRef, QuadriFeatureItem appendTo)
        {
            QuadriLineExtentAttribute line = null == roadRef ? null : GetFirstLineExtent(roadRef);
            QuadriLineExtentAttribute other = null == appendTo ? null : GetFirstLineExtent(appendTo);
            if (null == line || null == other)
                return;
            if (line.RefLink.NetElementId == other.RefLink.NetElementId)
            {
                if (other.End < line.End)
                    line.Start = other.End;
                return;
            }
            List<double> atNodes = getConnectedNetNodes(line.RefLink, other.RefLink).Select(node => GetNodeRelativeLength(node, line.RefLink.NetElementId))
                .Where(at => at < line.End).OrderBy(at => System.Math.Abs(at - line.Start)).ToList();
            if (atNodes.Count > 0)
                line.Start = atNodes[0];
        }

        /// <summary>
        /// Gives the road reference the line identifier (the whole number and list values: road category, number, ...)
        /// of the one it is appended to, when both are of one type.
        /// </summary>
        public static void CopyRoadRefAttributes(QuadriFeatureItem roadRef, QuadriFeatureItem appendTo)
        {
            if (null == roadRef || null == appendTo || roadRef.FeatureTypeId != appendTo.FeatureTypeId)
                return;
            QuadriAttributeTypeSet types = roadRef.FeatureType.AttributeTypes;
            for (int i = 0; i < types.Count; i++)
            {
                QuadriAttributeType type = types[i];
                QuadriBaseAttribute value;
                if ((type.ValueType == QuadriAttributeValueType.Enum || type.ValueType == QuadriAttributeValueType.Int)
                    && appendTo.Attributes.TryGetAttribute(type.Id, out value) && null != value.GetValue())
                {
                    QuadriBaseAttribute target;
                    if (!roadRef.Attributes.TryGetAttribute(type.Id, out target))
                        target = roadRef.Attributes.CreateNewAttribute(type.Id);
                    target.SetValue(value.GetValue());
                }
            }
        }

        private static QuadriLineExtentAttribute GetFirstLineExtent(QuadriFeatureItem feature)
        {
            QuadriLocationalAttributeSet locations = feature.LocationalAttributes;
            for (int i = 0; null != locations && i < locations.Count; i++)
            {
                QuadriLineExtentAttribute line = locations.GetLocationalAttributeAt(i) as QuadriLineExtentAttribute;
                if (null != line && null != line.RefLink)
                    return line;
            }
            return null;
        }

        /// <summary>
        /// True when the feature's locations may be changed: it is not read-only and, with a reference feature type
        /// given, each of its locations lies on a net element made from a feature of that type.
        /// </summary>
        public static bool CanModifyLocationalAttribute(QuadriFeatureItem feature, int? referenceFeatureTypeId)
        {
            if (feature.ReadOnly)
                return false;
            if (null == referenceFeatureTypeId)
                return true;
            nvdb.ProjectData project = feature.Project.NativeData;
            foreach (nvdb.LocationalAttributeData extent in project.Features[feature.FeatureId].LocationalAttributes)
            {
                nvdb.NetElementData netElement;
                nvdb.FeatureData reference;
                if (project.NetElements.TryGetValue(extent.NetElementId, out netElement)
                    && project.Features.TryGetValue(netElement.FeatureId, out reference)
                    && reference.FeatureTypeId != referenceFeatureTypeId.Value)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// True when the feature has locational attributes and all of them lie within a lock section.
        /// </summary>
        public static bool HasLocationalAttributesInLockSection(QuadriFeatureItem feature)
        {
            return HasLocationalAttributes(feature) && feature.IsInLockSection();
        }

        /// <summary>
        /// True when the ref link part has locational attributes and all of them lie within a lock section.
        /// </summary>
        public static bool HasLocationalAttributesInLockSection(QuadriRefLinkPart refLinkPart)
        {
            QuadriLocationalAttributeSet attributes = refLinkPart.LocationalAttributes;
            if (attributes.Count == 0)
                return false;
            for (int i = 0; i < attributes.Count; i++)
            {
                if (!attributes.GetLocationalAttributeAt(i).IsInLockSection())
                    return false;
            }
            return true;
        }

        /// <summary>
        /// True when one of the ref link's parts has locational attributes that all lie within a lock section.
        /// </summary>
        public static bool HasLocationalAttributesInLockSection(QuadriRefLink refLink)
        {
            QuadriRefLinkPartSet parts = refLink.GetRefLinkParts();
            for (int i = 0; i < parts.Count; i++)
            {
                if (HasLocationalAttributesInLockSection(parts.GetItem(i)))
                    return true;
            }
            return false;
        }

        private static bool IsEditable(QuadriRefLink refLink)
        {
            return null != refLink && refLink.IsAlive && !refLink.IsReadOnly && !refLink.IsOutside;
        }

        private static bool Allowed(string reason, bool showMessage)
        {
            if (null != reason && showMessage)
                System.Windows.Forms.MessageBox.Show(reason);
            return null == reason;
        }

        /// <summary>
        /// The kind of placement a locational attribute type makes; a list is several points when all its parts are
        /// points, else a stretch.
        /// </summary>
        public static ManagedExtentType GetExtentType(QuadriLocationalAttributeType locationalAttributeType)
        {
            switch (locationalAttributeType.ExtentType)
            {
                case QuadriExtentType.Point:
                    return ManagedExtentType.Point;
                case QuadriExtentType.Turn:
                    return ManagedExtentType.Turn;
                case QuadriExtentType.NetNode:
                    return ManagedExtentType.NetNode;
                case QuadriExtentType.List:
                    QuadriLocationalAttributeTypeSet parts = locationalAttributeType.SubLocationalAttributeTypes;
                    bool points = null != parts && parts.Count > 0;
                    for (int i = 0; points && i < parts.Count; i++)
                        points = QuadriExtentType.Point == ((QuadriLocationalAttributeType)parts.GetItem(i)).ExtentType;
                    return points ? ManagedExtentType.MultiPoint : ManagedExtentType.Line;
                default:
                    return ManagedExtentType.Line;
            }
        }

        /// <summary>
        /// The ends of the features placed on the ref link (a point extent's point, a line extent's start and end)
        /// within distance of the point, at most maxSnapCount, nearest first.
        /// </summary>
        public static List<ObjectInfo> getSnapableLocationalObjects(QuadriRefLink refLink, Point3D point, double snapDistance, int maxSnapCount)
        {
            List<ObjectInfo> found = new List<ObjectInfo>();
            findLocationalObjects(found, refLink);
            return found.Where(info => info.Position.Distance2D(point) <= snapDistance)
                .OrderBy(info => info.Position.Distance2D(point)).Take(maxSnapCount).ToList();
        }

        /// <summary>
        /// The features placed on the net node (by a node extent), when the node lies within distance of the point, at
        /// most maxSnapCount: each at the node's point.
        /// </summary>
        public static List<ObjectInfo> getSnapableLocationalObjects(QuadriNetNode node, Point3D point, double snapDistance, int maxSnapCount)
        {
            List<ObjectInfo> found = new List<ObjectInfo>();
            ValueType at = GetPoint(node);
            if (null == at || ((Point3D)at).Distance2D(point) > snapDistance)
                return found;
            QuadriFeatureSet features = node.GetAllFeatures();
            for (int i = 0; null != features && i < features.Count && found.Count < maxSnapCount; i++)
            {
                QuadriFeatureItem feature = features.GetItem(i);
                for (int j = 0; j < feature.LocationalAttributes.Count; j++)
                {
                    QuadriNetNodeExtentAttribute onNode = feature.LocationalAttributes.GetLocationalAttributeAt(j) as QuadriNetNodeExtentAttribute;
                    if (null != onNode && null != onNode.NetNode && onNode.NetNode.NetElementId == node.NetElementId)
                    {
                        found.Add(new ObjectInfo(feature, node, (Point3D)at, 0.0, feature.ToString()));
                        break;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// The ref links connected at the net node, when the node lies within distance of the point, at most
        /// maxSnapCount: each at the node's point, with where along the link the node is.
        /// </summary>
        public static List<ObjectInfo> getConnectableObjects(QuadriNetNode node, Point3D point, double snapDistance, int maxSnapCount)
        {
            ValueType at = GetPoint(node);
            if (null == at || ((Point3D)at).Distance2D(point) > snapDistance)
                return new List<ObjectInfo>();
            return GetConnectedRefLinks(node).Take(maxSnapCount)
                .Select(link => new ObjectInfo(link, node, (Point3D)at, GetNodeRelativeLength(node, link.NetElementId), link.ToString())).ToList();
        }

        /// <summary>
        /// Adds the ends of the features placed on the ref link (a point extent's point, a line extent's start and
        /// end), each with where along the link it lies.
        /// </summary>
        public static void findLocationalObjects(List<ObjectInfo> objects, QuadriRefLink refLink)
        {
            QuadriFeatureSet features = refLink.GetAllFeatures();
            for (int i = 0; null != features && i < features.Count; i++)
            {
                QuadriFeatureItem feature = features.GetItem(i);
                foreach (double position in ExtentEnds(feature.LocationalAttributes, refLink.NetElementId))
                {
                    Point3D? onLink = refLink.GetPointAt(position);
                    if (null != onLink)
                        objects.Add(new ObjectInfo(feature, refLink, onLink.Value, position, feature.ToString()));
                }
            }
        }

        /// <summary>
        /// Adds the ports of the ref link, where along it they lie.
        /// </summary>
        public static void findPorts(List<ObjectInfo> objects, QuadriRefLink refLink)
        {
            QuadriPortSet ports = refLink.Ports;
            for (int i = 0; i < ports.Count; i++)
            {
                QuadriPort port = ports.GetItem(i);
                Point3D? onLink = refLink.GetPointAt(port.Location);
                if (null != onLink)
                    objects.Add(new ObjectInfo(refLink, refLink, onLink.Value, port.Location, port.ToString()) { refPort = port, ObjectTemType = ObjectInfo.ItemType.Port });
            }
        }

        /// <summary>
        /// Where along the net element the extents of the set lying on it start and end (a point extent: its place).
        /// </summary>
        private static List<double> ExtentEnds(QuadriLocationalAttributeSet extents, int netElementId)
        {
            List<double> ends = new List<double>();
            for (int j = 0; null != extents && j < extents.Count; j++)
            {
                QuadriBaseLocationalAttribute extent = extents.GetLocationalAttributeAt(j);
                if (extent is QuadriLineExtentAttribute line && line.RefLink?.NetElementId == netElementId)
                    ends.AddRange(new[] { line.Start, line.End });
                else if (extent is QuadriPointExtentAttribute at && at.RefLink?.NetElementId == netElementId)
                    ends.Add(at.Location);
            }
            return ends;
        }

        /// <summary>
        /// The ids of the ref links the feature is placed on, each once.
        /// </summary>
        public static List<int> getAssociatedNetElement(QuadriFeatureItem feature)
        {
            return AssociatedNetElements(feature.LocationalAttributes);
        }

        /// <summary>
        /// The ids of the ref links the (detailed) ref link part is placed on, each once.
        /// </summary>
        public static List<int> getAssociatedNetElement(QuadriRefLinkPart refLinkPart)
        {
            return AssociatedNetElements(refLinkPart.LocationalAttributes);
        }

        private static List<int> AssociatedNetElements(QuadriLocationalAttributeSet extents)
        {
            List<int> ids = new List<int>();
            for (int j = 0; null != extents && j < extents.Count; j++)
            {
                QuadriBaseLocationalAttribute extent = extents.GetLocationalAttributeAt(j);
                QuadriRefLink refLink = (extent as QuadriLineExtentAttribute)?.RefLink ?? (extent as QuadriPointExtentAttribute)?.RefLink;
                if (null != refLink && !ids.Contains(refLink.NetElementId))
                    ids.Add(refLink.NetElementId);
            }
            return ids;
        }

        /// <summary>
        /// The number of line extents in the set.
        /// </summary>
        public static int CountLineExtent(QuadriLocationalAttributeSet extents)
        {
            int count = 0;
            for (int j = 0; null != extents && j < extents.Count; j++)
            {
                if (extents.GetLocationalAttributeAt(j) is QuadriLineExtentAttribute)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Whether a snap goes to a line's vertices only (else anywhere along it); off unless set.
        /// </summary>
        public static bool IsSnapToVertexOnly { get; set; }

        /// <summary>
        /// The features of the reference type (but the excepted) whose line extent on a ref link connected to the
        /// active one ends at the node joining them, where the active one is left between from and to.
        /// </summary>
        public static List<ObjectInfo> GetAppendableObjects(QuadriRefLink activeRefLink, double from, double to, List<int> exceptedFeatureIds, int? referenceFeatureTypeId)
        {
            List<ObjectInfo> found = new List<ObjectInfo>();
            QuadriPortSet ports = activeRefLink.Ports;
            for (int i = 0; i < ports.Count; i++)
            {
                QuadriPort connectedPort = ports.GetItem(i).ConnectedPort;
                QuadriNetNode node = null == connectedPort ? null : connectedPort.NetElement as QuadriNetNode;
                double at = ports.GetItem(i).Location;
                if (null == node || (at > System.Math.Min(from, to) && at < System.Math.Max(from, to)))
                    continue;
                foreach (QuadriRefLink other in GetConnectedRefLinks(node).Where(link => link.NetElementId != activeRefLink.NetElementId))
                    found.AddRange(GetAppendableObjectsAtPosition(other, GetNodeRelativeLength(node, other.NetElementId), exceptedFeatureIds, referenceFeatureTypeId));
            }
            return found;
        }

        /// <summary>
        /// The features of the reference type (but the excepted) whose line extent on the ref link starts or ends
        /// at the position.
        /// </summary>
        public static List<ObjectInfo> GetAppendableObjectsAtPosition(QuadriRefLink refLink, double position, List<int> exceptedFeatureIds, int? referenceFeatureTypeId)
        {
            List<ObjectInfo> found = new List<ObjectInfo>();
            QuadriFeatureSet features = refLink.GetAllFeatures();
            for (int i = 0; null != features && i < features.Count; i++)
            {
                QuadriFeatureItem feature = features.GetItem(i);
                if (exceptedFeatureIds.Contains(feature.FeatureId) || feature.FeatureTypeId != referenceFeatureTypeId)
                    continue;
                QuadriLocationalAttributeSet extents = feature.LocationalAttributes;
                for (int j = 0; j < extents.Count; j++)
                {
                    QuadriLineExtentAttribute line = extents.GetLocationalAttributeAt(j) as QuadriLineExtentAttribute;
                    Point3D? onLink = refLink.GetPointAt(position);
                    if (null != line && line.RefLink?.NetElementId == refLink.NetElementId && null != onLink
                        && (System.Math.Abs(line.Start - position) < 1e-9 || System.Math.Abs(line.End - position) < 1e-9))
                        found.Add(new ObjectInfo(feature, refLink, onLink.Value, position, feature.ToString()));
                }
            }
            return found;
        }

        /// <summary>
        /// The net nodes connected to the ref link within distance of the point, with where along the link they are
        /// connected, at most maxSnapCount, nearest first.
        /// </summary>
        public static List<ObjectInfo> getConnectableObjects(QuadriRefLink refLink, Point3D point, double snapDistance, int maxSnapCount)
        {
            List<ObjectInfo> found = new List<ObjectInfo>();
            QuadriPortSet ports = refLink.Ports;
            for (int i = 0; i < ports.Count; i++)
            {
                QuadriPort connectedPort = ports.GetItem(i).ConnectedPort;
                QuadriNetNode node = null == connectedPort ? null : connectedPort.NetElement as QuadriNetNode;
                ValueType nodePoint = null == node ? null : GetPoint(node);
                if (null != nodePoint && ((Point3D)nodePoint).Distance2D(point) <= snapDistance)
                    found.Add(new ObjectInfo(node, refLink, (Point3D)nodePoint, ports.GetItem(i).Location, node.ToString()));
            }
            return found.OrderBy(info => info.Position.Distance2D(point)).Take(maxSnapCount).ToList();
        }

        /// <summary>
        /// The objects gathered (by ref link) that lie, in plan, within distance of (x, y), nearest first.
        /// </summary>
        public static List<ObjectInfo> findSnapableObjectsAtPoint(Dictionary<int, List<ObjectInfo>> snapableObjects, double x, double y, double distance)
        {
            Point3D point = new Point3D(x, y, 0.0);
            return snapableObjects.Values.SelectMany(objects => objects)
                .Where(info => info.Position.Distance2D(point) <= distance)
                .OrderBy(info => info.Position.Distance2D(point)).ToList();
        }

        /// <summary>
        /// True when the two ref links may be connected (see <see cref="CanConnectRefLinks"/>) at the point: both
        /// pass, in plan, within distance of it.
        /// </summary>
        public static bool CanConnectAtPosition(QuadriRefLink refLink, QuadriRefLink otherRefLink, Point3D point, double distance)
        {
            return CanConnectRefLinks(refLink, otherRefLink) && DistanceToLink(refLink, point) <= distance && DistanceToLink(otherRefLink, point) <= distance;
        }

        private static double DistanceToLink(QuadriRefLink refLink, Point3D point)
        {
            Point3D? nearest = refLink.GetPointAt(GetRelativePosition(refLink, point));
            return null == nearest ? double.MaxValue : nearest.Value.Distance2D(point);
        }

        /// <summary>
        /// True when the point lies on a part of the ref link, not at either end of it, and the link can be edited.
        /// </summary>
        public static bool CanSplitRefLinkPart(QuadriRefLink refLink, ValueType point)
        {
            int index = -1, number = -1, pointIndex = -1;
            FindRefLinkPart(refLink, point, ref index, ref number, ref pointIndex);
            return number >= 0 && IsEditable(refLink) && TestSplitRefLink(GetRefLinkPart(refLink, number), point, 0.0);
        }

        /// <summary>
        /// The selected ref links picked at a point, each with the point it was picked at, in selection order.
        /// </summary>
        public static List<KeyValuePair<QuadriRefLink, Point3D>> GetSelectedRefLinkWithPositions()
        {
            return SelectManager.Instance.CurrentSelection.OfType<PointSelectedItem>()
                .Where(item => item.ObjectItem is QuadriRefLink)
                .Select(item => new KeyValuePair<QuadriRefLink, Point3D>((QuadriRefLink)item.ObjectItem, item.Point)).ToList();
        }

        /// <summary>
        /// True when the two parts of the ref link meet: one ends where the other starts.
        /// </summary>
        public static bool IsContinueRefLinkPart(QuadriRefLink refLink, int refLinkPartNumber, int otherRefLinkPartNumber)
        {
            QuadriRefLinkPart part = GetRefLinkPart(refLink, refLinkPartNumber), other = GetRefLinkPart(refLink, otherRefLinkPartNumber);
            return null != part && null != other
                && (part.EndPort.Location == other.StartPort.Location || other.EndPort.Location == part.StartPort.Location);
        }

        /// <summary>
        /// True when the two parts of the ref link can be sewn into one (see the list form), taken in their order
        /// along the link.
        /// </summary>
        public static bool CanSewRefLinkParts(QuadriRefLink refLink, int refLinkPartNumber, int otherRefLinkPartNumber, bool showMessage)
        {
            List<QuadriRefLinkPart> parts = new List<QuadriRefLinkPart> { GetRefLinkPart(refLink, refLinkPartNumber), GetRefLinkPart(refLink, otherRefLinkPartNumber) };
            return CanSewRefLinkParts(parts.OrderBy(part => part.StartPort.Location).ToList(), showMessage);
        }
    }
}
