/*
 * Models ref link parts as a graph of RlpNode objects keyed by position and finds the route
 * between two positions with the fewest parts. GetRoute starts at the node for start, GetNext
 * enumerates paths depth-first through successors whose End is not past end, and the shortest
 * surviving path is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks
{
    class RlpNode
    {
        /// <summary>
        /// Returns a new read-only wrapper over the live successor list on each call.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<RlpNode> NextNodes { get { return new System.Collections.ObjectModel.ReadOnlyCollection<RlpNode>(m_nextNodes); } }
        /// <summary>
        /// Ignores a node that is already connected, so a repeated part adds no parallel edge.
        /// </summary>
        public void ConnectTo(RlpNode nextNode)
        {
            if (!m_nextNodes.Contains(nextNode))
                m_nextNodes.Add(nextNode);
        }

        protected List<RlpNode> m_nextNodes = new List<RlpNode>();
        public double End = 0;
        public Cyvovo.Novapoint.Core.QuadriRefLinkPart Rlp = null;
    }

    public class RefLinkNetwork
    {
        public void AddRefLinkPart(Cyvovo.Novapoint.Core.QuadriRefLinkPart rlp, double start, double end)
        {
            RlpNode startNode;
            if (!m_nodes.TryGetValue(start, out startNode))
            {
                startNode = new RlpNode();
            }
            RlpNode endNode;
            if (!m_nodes.TryGetValue(end, out endNode))
            {
                endNode = new RlpNode() { End = end, Rlp = rlp };
            }
            else
            {
                endNode.Rlp = rlp;
                endNode.End = start;
            }
            startNode.ConnectTo(endNode);
        }

        /// <summary>
        /// The first successor whose End is at most end extends currentPath in place; each further
        /// one gets its own list, which is added to posibleResults. A path that takes no successor
        /// and whose last part does not end at end is dropped from the candidates.
        /// </summary>
        private void GetNext(RlpNode startNode, double end, List<List<Cyvovo.Novapoint.Core.QuadriRefLinkPart>> posibleResults, List<Cyvovo.Novapoint.Core.QuadriRefLinkPart> currentPath)
        {
            bool bAddToCurrPath = true;
            var nextNodes = startNode.NextNodes;
            foreach (var nn in nextNodes)
            {
                var nnEnd = nn.End;
                if (nnEnd <= end)
                {
                    if (bAddToCurrPath)
                    {
                        currentPath.Add(nn.Rlp);
                        GetNext(nn, end, posibleResults, currentPath);
                        bAddToCurrPath = false;
                    }
                    else
                    {
                        List<Cyvovo.Novapoint.Core.QuadriRefLinkPart> anotherPath = new List<Cyvovo.Novapoint.Core.QuadriRefLinkPart>(currentPath);
                        posibleResults.Add(anotherPath);
                        anotherPath.Add(nn.Rlp);
                        GetNext(nn, end, posibleResults, anotherPath);
                    }
                }
            }

            if (bAddToCurrPath && (currentPath.Count == 0 || currentPath.Last().EndPort.Location != end))
                posibleResults.Remove(currentPath);
        }

        /// <summary>
        /// Returns null when start has no node or no candidate survives. On ties the earliest
        /// candidate wins, because only a strictly shorter path replaces it.
        /// </summary>
        public List<Cyvovo.Novapoint.Core.QuadriRefLinkPart> GetRoute(double start, double end)
        {
            RlpNode startNode;
            if (!m_nodes.TryGetValue(start, out startNode))
                return null;

            List<List<Cyvovo.Novapoint.Core.QuadriRefLinkPart>> posibleResults = new List<List<Cyvovo.Novapoint.Core.QuadriRefLinkPart>>();
            List<Cyvovo.Novapoint.Core.QuadriRefLinkPart> currentPath = new List<Cyvovo.Novapoint.Core.QuadriRefLinkPart>();
            posibleResults.Add(currentPath);
            GetNext(startNode, end, posibleResults, currentPath);

            currentPath = null;
            foreach(var path in posibleResults)
            {
                if (currentPath == null || currentPath.Count > path.Count)
                    currentPath = path;
            }

            return currentPath;
        }

        private Dictionary<double, RlpNode> m_nodes = new Dictionary<double, RlpNode>();
    }
}
