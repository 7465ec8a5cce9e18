using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM
{
    /// <summary>
    /// Gathers locations (a net element and a relative position, 0 to 1, on it) in a model and makes the extents
    /// they stand for into a query of ref link sections: each location a point, or, for line extents, the shortest
    /// way along the network from each location to the next.
    /// </summary>
    public class LocationalHelper
    {
        /// <summary>
        /// An extent the helper makes from its locations.
        /// </summary>
        public class Extent
        {
            /// <summary>
            /// Whether an extent is one position or a stretch between two.
            /// </summary>
            public enum ExtentType
            {
                POINT,
                LINE
            }
        }

        private readonly QuadriModel m_model;
        private readonly List<KeyValuePair<int, double>> m_locations = new List<KeyValuePair<int, double>>();

        /// <summary>
        /// A helper for locations on the net elements of <paramref name="model"/>.
        /// </summary>
        public LocationalHelper(QuadriModel model)
        {
            m_model = model;
        }

        /// <summary>
        /// True while the helper holds a location.
        /// </summary>
        public virtual bool isActive()
        {
            return m_locations.Count > 0;
        }

        /// <summary>
        /// The kind of extent the locations make.
        /// </summary>
        protected virtual Extent.ExtentType ExtentType
        {
            get { return Extent.ExtentType.POINT; }
        }

        /// <summary>
        /// Adds the location at <paramref name="position"/> (0 to 1) on the net element <paramref name="netElementId"/>.
        /// </summary>
        public void addLocation(int netElementId, double position)
        {
            m_locations.Add(new KeyValuePair<int, double>(netElementId, position));
        }

        /// <summary>
        /// A query of the ref link sections the locations stand for, or null when two following locations of a line
        /// extent are not joined by the network.
        /// </summary>
        public QuadriNetElementQuery createQuery()
        {
            QuadriNetElementQuery query = new QuadriNetElementQuery(m_model.ModelId);
            query.SelectAllLocations = false;
            QuadriNetElementSet netElements = m_model.Project.GetCompleteNetElementSet();
            if (ExtentType == Extent.ExtentType.POINT)
            {
                foreach (KeyValuePair<int, double> location in m_locations)
                    query.LocationShapes.Add(CreateSection(netElements.GetItemFromID(location.Key), location.Value, location.Value));
                return query;
            }
            for (int i = 1; i < m_locations.Count; i++)
            {
                List<QuadriLocationRefLinkSection> route = FindRoute(netElements, m_locations[i - 1], m_locations[i]);
                if (null == route)
                    return null;
                foreach (QuadriLocationRefLinkSection section in route)
                    query.LocationShapes.Add(section);
            }
            return query;
        }

        /// <summary>
        /// The sections of the shortest way (in plan length) along ref links and over the net nodes joining them, from
        /// one location to the other; null when there is none.
        /// </summary>
        private static List<QuadriLocationRefLinkSection> FindRoute(QuadriNetElementSet netElements, KeyValuePair<int, double> from, KeyValuePair<int, double> to)
        {
            QuadriNetElementItem fromLink = netElements.GetItemFromID(from.Key);
            QuadriNetElementItem toLink = netElements.GetItemFromID(to.Key);
            if (null == fromLink || null == toLink)
                return null;
            if (from.Key == to.Key)
                return new List<QuadriLocationRefLinkSection> { CreateSection(fromLink, from.Value, to.Value) };

            // Dijkstra over the net nodes: the distance to reach each, and the link and position it was entered from.
            Dictionary<int, double> distance = new Dictionary<int, double>();
            Dictionary<int, KeyValuePair<QuadriNetElementItem, double>> enteredFrom = new Dictionary<int, KeyValuePair<QuadriNetElementItem, double>>();
            Dictionary<int, int> previousNode = new Dictionary<int, int>();
            Dictionary<int, QuadriNetNode> nodes = new Dictionary<int, QuadriNetNode>();
            foreach (KeyValuePair<QuadriNetNode, double> end in GetNodes(fromLink))
            {
                double length = System.Math.Abs(end.Value - from.Value) * fromLink.Length2D;
                int id = end.Key.NetElementId;
                if (!distance.ContainsKey(id) || length < distance[id])
                {
                    distance[id] = length;
                    enteredFrom[id] = new KeyValuePair<QuadriNetElementItem, double>(fromLink, from.Value);
                    nodes[id] = end.Key;
                }
            }
            HashSet<int> done = new HashSet<int>();
            double best = double.MaxValue;
            int bestNode = -1;
            double bestPosition = 0.0;
            while (true)
            {
                int current = -1;
                foreach (KeyValuePair<int, double> entry in distance)
                {
                    if (!done.Contains(entry.Key) && (current < 0 || entry.Value < distance[current]))
                        current = entry.Key;
                }
                if (current < 0 || distance[current] >= best)
                    break;
                done.Add(current);
                foreach (QuadriRefLink link in Modeler.TopologyNetwork.Helper.GetConnectedRefLinks(nodes[current]))
                {
                    double at = Modeler.TopologyNetwork.Helper.GetNodeRelativeLength(nodes[current], link.NetElementId);
                    if (link.NetElementId == to.Key)
                    {
                        double total = distance[current] + System.Math.Abs(to.Value - at) * link.Length2D;
                        if (total < best)
                        {
                            best = total;
                            bestNode = current;
                            bestPosition = at;
                        }
                    }
                    foreach (KeyValuePair<QuadriNetNode, double> end in GetNodes(link))
                    {
                        int id = end.Key.NetElementId;
                        double length = distance[current] + System.Math.Abs(end.Value - at) * link.Length2D;
                        if (!done.Contains(id) && (!distance.ContainsKey(id) || length < distance[id]))
                        {
                            distance[id] = length;
                            enteredFrom[id] = new KeyValuePair<QuadriNetElementItem, double>(link, at);
                            previousNode[id] = current;
                            nodes[id] = end.Key;
                        }
                    }
                }
            }
            if (bestNode < 0)
                return null;

            List<QuadriLocationRefLinkSection> route = new List<QuadriLocationRefLinkSection>();
            route.Add(CreateSection(toLink, bestPosition, to.Value));
            for (int node = bestNode; ; node = previousNode[node])
            {
                KeyValuePair<QuadriNetElementItem, double> entry = enteredFrom[node];
                route.Insert(0, CreateSection(entry.Key, entry.Value, Modeler.TopologyNetwork.Helper.GetNodeRelativeLength(nodes[node], entry.Key.NetElementId)));
                if (!previousNode.ContainsKey(node))
                    break;
            }
            return route;
        }

        /// <summary>
        /// The net nodes the ref link is connected to, each with where (0 to 1) along the link it is connected.
        /// </summary>
        private static List<KeyValuePair<QuadriNetNode, double>> GetNodes(QuadriNetElementItem link)
        {
            List<KeyValuePair<QuadriNetNode, double>> nodes = new List<KeyValuePair<QuadriNetNode, double>>();
            QuadriPortSet ports = link.Ports;
            for (int i = 0; i < ports.Count; i++)
            {
                QuadriPort port = ports.GetItem(i);
                QuadriNetNode node = null == port.ConnectedPort ? null : port.ConnectedPort.NetElement as QuadriNetNode;
                if (null != node)
                    nodes.Add(new KeyValuePair<QuadriNetNode, double>(node, port.Location));
            }
            return nodes;
        }

        /// <summary>
        /// The section of the net element from <paramref name="start"/> to <paramref name="end"/>, directed forward
        /// when it runs up the element and backward when it runs down.
        /// </summary>
        private static QuadriLocationRefLinkSection CreateSection(QuadriNetElementItem netElement, double start, double end)
        {
            QuadriLocationRefLinkSection section = new QuadriLocationRefLinkSection();
            section.NetElementId = netElement.NetElementId;
            section.StartPosition = System.Math.Min(start, end);
            section.EndPosition = System.Math.Max(start, end);
            section.Direction = start <= end ? QuadriDirection.Forward : QuadriDirection.Backward;
            section.NetElementLength = netElement.Length2D;
            return section;
        }
    }
}
