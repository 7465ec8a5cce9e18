/*
 * Builds a tree of branches, each a matched stretch of one ref link, either from a set of root
 * links or from the main route of a query. Both build methods first create every root and register
 * it in a per-link index. They then grow each root depth-first: BuildBranches walks from the
 * parent's ports through node elements to neighbouring links and asks the RefLinkMatcher which
 * stretches of those links qualify. The index ties a link position that is reached again to its
 * existing branch, either chained as a same-depth neighbour or moved under a shallower parent,
 * instead of creating a new branch. Both build methods call Clear themselves.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks
{
    public class NetworkTree
    {
        /// <summary>
        /// Root branches in creation order; in BuildFromRoute they follow the order of the main
        /// route's sections.
        /// </summary>
        protected List<Branch> m_roots = new List<Branch>();
        /// <summary>
        /// Every branch, roots included, keyed by the NetElementId of its ref link; one link can
        /// own several branches when the matcher returns several stretches or the link is reached
        /// again.
        /// </summary>
        protected Dictionary<int, List<Branch>> m_refLink2Branch = new Dictionary<int, List<Branch>>();

        public NetworkTree()
        {
        }

        public void Clear()
        {
            m_roots.Clear();
            m_refLink2Branch.Clear();
        }

        public IReadOnlyList<Branch> Roots { get { return m_roots; } }
        /// <summary>
        /// Exposes the live index, so callers see later rebuilds and share the same lists.
        /// </summary>
        public IReadOnlyDictionary<int, List<Branch>> AllBraches { get { return m_refLink2Branch; } }

        /// <summary>
        /// One node of the tree: the stretch RelFrom..RelTo of RefLink, in the relative positions
        /// the matcher uses, where 0..1 spans the whole link.
        /// </summary>
        public class Branch
        {
            /// <summary>
            /// Position, on the parent's ref link, of the port this branch was reached from; stays
            /// 0 for roots.
            /// </summary>
            public double Location = 0;
            /// <summary>
            /// 0 for roots; AddSubBranch sets it to the parent's depth plus one.
            /// </summary>
            public int Depth = 0;
            public Cyvovo.Novapoint.Core.QuadriRefLink RefLink = null;
            public List<Branch> SubBranches = null;
            public Branch Parent = null;
            /// <summary>
            /// True when the branch is walked from RelTo toward RelFrom: a backward route section
            /// for a root, or a child entered at its RelTo end.
            /// </summary>
            public bool IsInvert = false;
            public double RelFrom = 0;
            public double RelTo = 1;

            /// <summary>
            /// Same-depth neighbour reached from this branch through a node; set only by
            /// BuildBranches.
            /// </summary>
            private Branch m_nextBranchInSameDepth = null;
            public Branch NextBranchInSameDepth { get { return m_nextBranchInSameDepth; } }
            /// <summary>
            /// Links next unless next already links onward to a branch on this branch's own ref
            /// link. Returns whether the link was made, and the caller updates IsInvert only in
            /// that case.
            /// </summary>
            public bool SetNextBrachInSameDepth(Branch next)
            {
                if (next.m_nextBranchInSameDepth == null || !next.m_nextBranchInSameDepth.RefLink.Equals(RefLink))
                {
                    m_nextBranchInSameDepth = next;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Sets Parent and Depth together with the list entry; the caller must first detach b
            /// from any previous parent, as BuildBranches does.
            /// </summary>
            public void AddSubBranch(Branch b)
            {
                if (SubBranches == null)
                    SubBranches = new List<Branch>();
                SubBranches.Add(b);
                b.Parent = this;
                b.Depth = Depth + 1;
            }
            /// <summary>
            /// Removes b from the list only; b.Parent and b.Depth are left for the caller to
            /// overwrite.
            /// </summary>
            public void RemoveSubBranch(Branch b)
            {
                if (SubBranches != null)
                    SubBranches.Remove(b);
            }

            /// <summary>
            /// Both ends are inclusive, so a port exactly at RelFrom or RelTo counts as inside.
            /// </summary>
            public bool IsInside(double pos)
            {
                return RelFrom <= pos && pos <= RelTo;
            }

            /// <summary>
            /// Clamps the given range to the branch's own range and requires an overlap of positive
            /// length. Example: on branch 0..0.5, the range 0.5..0.8 clamps to 0.5..0.5 and gives
            /// false, while 0.4..0.8 gives 0.4..0.5 and true.
            /// </summary>
            public bool IsOverlapping(double relFrom, double relTo)
            {
                if (relFrom < RelFrom)
                    relFrom = RelFrom;
                if (relTo > RelTo)
                    relTo = RelTo;
                return relFrom < relTo;
            }

            /// <summary>
            /// Scans sub-branches from indexOfStart and stops at the first one past the range. For
            /// a normal branch that is the first Location above end; for an inverted branch it is
            /// the first Location below start, because sub-branches are ordered along the walking
            /// direction. indexOfEnd is exclusive and equals Count when nothing stops the scan.
            /// Example: Locations 0.1, 0.3, 0.6, not inverted, indexOfStart 0 and end 0.4 give
            /// indexOfEnd 2 and true.
            /// </summary>
            public bool GetSubBranches(double start, double end, ref int indexOfStart, out int indexOfEnd)
            {
                // Leaves an empty result range when there are no sub-branches.
                indexOfEnd = indexOfStart - 1;
                if (SubBranches == null)
                    return false;
                bool bFound = false;
                if (IsInvert)
                {
                    for (int i = indexOfStart; i < SubBranches.Count; i++)
                    {
                        var b = SubBranches[i];
                        if (b.Location < start)
                        {
                            indexOfEnd = i;
                            bFound = true;
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = indexOfStart; i < SubBranches.Count; i++)
                    {
                        var b = SubBranches[i];
                        if (b.Location > end)
                        {
                            indexOfEnd = i;
                            bFound = true;
                            break;
                        }
                    }
                }

                if (!bFound)
                    indexOfEnd = SubBranches.Count;
                // False when the first scanned sub-branch already lies past the range, or when
                // indexOfStart is at or beyond Count.
                return indexOfStart < indexOfEnd;
            }
        }

        /// <summary>
        /// Makes one root per stretch the matcher accepts over the whole range 0..1 of each ref
        /// link in roots, then grows all roots. Items that are not ref links are skipped, and the
        /// method returns true in every case.
        /// </summary>
        public bool BuildFromRoots(Cyvovo.Novapoint.Core.QuadriNetElementSet roots, RefLinkMatcher matcher)
        {
            Clear();      
            for (int i = 0, count = roots.Count; i < count; ++i)
            {
                var refLink = roots.GetItem(i) as Cyvovo.Novapoint.Core.QuadriRefLink;
                if (refLink == null)
                    continue;
                // The base link is set before matching so that the matcher's state reflects this
                // root's link.
                matcher.SetBaseRefLink(refLink);

                var match = matcher.GetMatchSegments(refLink, 0, 1);
                if (match != null)
                {
                    foreach (var seg in match)
                    {
                        var root = new Branch() { RefLink = refLink, RelFrom = seg.RelStart, RelTo = seg.RelEnd };
                        m_roots.Add(root);
                        AddBranch(refLink.NetElementId, root);
                    }
                }
            }

            // Growing starts only after every root is indexed, so a root link reached from another
            // root is found as an existing branch rather than created again.
            foreach(var root in m_roots)
            {
                // The base is set again for each root because earlier matching left the matcher on
                // another link; it is not changed again inside the subtree.
                matcher.SetBaseRefLink(root.RefLink);
                BuildBranches(root, matcher);
            }

            return true;
        }

        /// <summary>
        /// Turns the query's location shapes into a chain of connected ref link sections. Each
        /// section is copied, so the query's shapes are not altered. Consecutive sections on the
        /// same net element are merged when the previous section's exit meets the next one's entry,
        /// with direction taken into account. The walk stops at the first section that
        /// UtilFunc.IsConnect reports as not connected to the previous one, and other shape types
        /// are ignored.
        /// </summary>
        List<Cyvovo.Novapoint.Core.QuadriLocationRefLinkSection> FindMainRoute(Cyvovo.Novapoint.Core.QuadriNetElementQuery query, Cyvovo.Novapoint.Core.QuadriNetElementSet lookupNetElement)
        {
            List<Cyvovo.Novapoint.Core.QuadriLocationRefLinkSection> result = new List<Cyvovo.Novapoint.Core.QuadriLocationRefLinkSection>();
            Cyvovo.Novapoint.Core.QuadriLocationShapeCollection shapes = query.LocationShapes;
            Cyvovo.Novapoint.Core.QuadriLocationRefLinkSection lastRlps = null;

            foreach (Cyvovo.Novapoint.Core.QuadriLocationShapeBase shp in shapes)
            {
                if (shp.ShapeType == Cyvovo.Novapoint.Core.LocationShapeType.RefLinkSection)
                {
                    bool bCanCombine = false;
                    var rlps = (Cyvovo.Novapoint.Core.QuadriLocationRefLinkSection)shp;
                    if (lastRlps != null && lastRlps.NetElementId == rlps.NetElementId)
                    {
                        // A backward section is travelled from EndPosition to StartPosition, so
                        // its exit is StartPosition and its entry is EndPosition.
                        var lastEndPos = lastRlps.Direction == Cyvovo.Novapoint.Core.QuadriDirection.Backward ? lastRlps.StartPosition : lastRlps.EndPosition;
                        var currStartPos = rlps.Direction == Cyvovo.Novapoint.Core.QuadriDirection.Backward ? rlps.EndPosition : rlps.StartPosition;

                        // Uses exact double equality. Example: forward 0.0–0.4 followed by forward
                        // 0.4–0.9 on one element become a single 0.0–0.9 section.
                        if (lastEndPos == currStartPos)
                        {
                            bCanCombine = true;
                            if (lastRlps.Direction != Cyvovo.Novapoint.Core.QuadriDirection.Backward)
                                lastRlps.EndPosition = rlps.Direction == Cyvovo.Novapoint.Core.QuadriDirection.Backward ? rlps.StartPosition : rlps.EndPosition;
                            else
                                lastRlps.StartPosition = rlps.Direction == Cyvovo.Novapoint.Core.QuadriDirection.Backward ? rlps.StartPosition : rlps.EndPosition;
                        }
                    }

                    if (!bCanCombine)
                    {
                        // The first section is always accepted.
                        bool bConnected = lastRlps == null || UtilFunc.IsConnect(lastRlps, rlps, lookupNetElement);

                        if (bConnected)
                        {
                            var newRlps = new Cyvovo.Novapoint.Core.QuadriLocationRefLinkSection()
                            {
                                NetElementId = rlps.NetElementId,
                                StartPosition = rlps.StartPosition,
                                EndPosition = rlps.EndPosition,
                                Direction = rlps.Direction
                            };
                            result.Add(newRlps);
                            // lastRlps is always the copy, so later merges change only the result
                            // list.
                            lastRlps = newRlps;
                        }
                        else
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Makes one root per main-route section that has at least one matched stretch, then grows
        /// all roots as BuildFromRoots does. Here a root covers the whole section range rather than
        /// each matched stretch, and a backward section gives an inverted root. Returns true in
        /// every case; when no net elements are found the tree stays empty.
        /// </summary>
        public bool BuildFromRoute(Cyvovo.Novapoint.Core.QuadriModel model, Cyvovo.Novapoint.Core.QuadriNetElementQuery query, RefLinkMatcher matcher)
        {
            Clear();
            var lookupNetElement = model.Project.GetNetElements(query, true);
            if (lookupNetElement.Count > 0)
            {
                Cyvovo.Novapoint.Core.QuadriLocationShapeCollection shapes = query.LocationShapes;

                var mainRoute = FindMainRoute(query, lookupNetElement);

                foreach (var rlps in mainRoute)
                {
                    var curRefLink = lookupNetElement.GetItemFromID(rlps.NetElementId) as Cyvovo.Novapoint.Core.QuadriRefLink;
                    if (curRefLink != null)
                    {
                        double reli = rlps.StartPosition;
                        double rele = rlps.EndPosition;
                        // Orders the bounds so that reli <= rele; for example, start 0.8 and end
                        // 0.3 give reli 0.3 and rele 0.8.
                        if (reli > rele)
                        {
                            reli = rele;
                            rele = rlps.StartPosition;
                        }
                        matcher.SetBaseRefLink(curRefLink);
                        var match = matcher.GetMatchSegments(curRefLink, reli, rele);
                        // A section with no matching stretch gets no root, so the roots can leave
                        // gaps along the route.
                        if (match == null || match.Count == 0)
                            continue;
                        Branch root = null;

                        if (rlps.Direction == Cyvovo.Novapoint.Core.QuadriDirection.Backward)
                            root = new Branch() { RefLink = curRefLink, IsInvert = true, RelFrom = reli, RelTo = rele };
                        else
                            root = new Branch() { RefLink = curRefLink, IsInvert = false, RelFrom = reli, RelTo = rele };
                        m_roots.Add(root);
                        AddBranch(curRefLink.NetElementId, root);
                    }
                }
            }

            // Same order as BuildFromRoots: every root is indexed before any root is grown.
            foreach (var root in m_roots)
            {
                matcher.SetBaseRefLink(root.RefLink);
                BuildBranches(root, matcher);
            }

            return true;
        }

        /// <summary>
        /// Returns the first indexed branch on the link whose range contains position, ends
        /// inclusive, or null if there is none.
        /// </summary>
        protected Branch FindExistingBranch(int refLinkId, double position)
        {
            List<Branch> list = null;
            if (m_refLink2Branch.TryGetValue(refLinkId, out list))
            {
                foreach (var b in list)
                    if (b.IsInside(position))
                        return b;
            }
            return null;
        }

        /// <summary>
        /// Creates the per-link list on first use.
        /// </summary>
        protected void AddBranch(int refLinkId, Branch b)
        {
            List<Branch> list = null;
            if (!m_refLink2Branch.TryGetValue(refLinkId, out list))
            {
                list = new List<Branch>();
                m_refLink2Branch.Add(refLinkId, list);
            }

            list.Add(b);
        }

        /// <summary>
        /// Grows parent depth-first. Ports of the parent's link are visited in ascending Location,
        /// and each port inside the parent's range that meets a node port leads, through every
        /// other port of that node, to a neighbouring ref link entered at childLoc. If childLoc is
        /// already covered, the existing branch is reused; otherwise each matched stretch of the
        /// neighbour becomes a new sub-branch. The sub-branches are then sorted and grown in turn.
        /// </summary>
        protected void BuildBranches(Branch parent, RefLinkMatcher matcher)
        {
            var pPorts = parent.RefLink.Ports;
            List<KeyValuePair<double, int>> sortedIndexes = new List<KeyValuePair<double, int>>();
            for (int i = 0; i < pPorts.Count; ++i)
            {
                var pPort = pPorts.GetItem(i);
                sortedIndexes.Add(new KeyValuePair<double, int>(pPort.Location, i));
            }

            sortedIndexes.Sort((r, l) => { return Comparer<double>.Default.Compare(r.Key, l.Key); });

            foreach (var pair in sortedIndexes)
            {
                var pPort = pPorts.GetItem(pair.Value);
                var position = pPort.Location;
                if (!parent.IsInside(position))
                    continue;
                var pConnectedPort = pPort.ConnectedPort as Cyvovo.Novapoint.Core.QuadriPort;
                // Only ports leading into a port of a node are followed.
                if (pConnectedPort == null || pConnectedPort.PortType != Cyvovo.Novapoint.Core.QuadriPortType.NodePort)
                    continue;
                var netElement = pConnectedPort.NetElement;
                var ports = netElement.Ports;
                for (int j = 0; j < ports.Count; ++j)
                {
                    var pPairPort = ports.GetItem(j);
                    // Skips the node port the walk came in through.
                    if (pPairPort.PortNumber == pConnectedPort.PortNumber)
                        continue;

                    var pPairConnectedPort = pPairPort.ConnectedPort;
                    var childRefLink = pPairConnectedPort?.NetElement as Cyvovo.Novapoint.Core.QuadriRefLink;
                    if (childRefLink == null)
                        continue;
                    var childLoc = pPairConnectedPort.Location;
                    var existingBranch = FindExistingBranch(childRefLink.NetElementId, childLoc);
                    // An existing branch at depth parent.Depth + 1 or shallower, other than the
                    // same depth, is left as it is.
                    if (existingBranch != null)
                    {
                        // At the same depth the branch is chained as a neighbour rather than
                        // moved.
                        if (parent.Depth == existingBranch.Depth)
                        {
                            if (parent.SetNextBrachInSameDepth(existingBranch))
                            {
                                // Compares the parent-side port position with the existing
                                // branch's RelTo.
                                if (position == existingBranch.RelTo)
                                    existingBranch.IsInvert = true;
                                else
                                    existingBranch.IsInvert = false;
                            }
                        }
                        else if (parent.Depth + 1 < existingBranch.Depth)
                        {
                            // A branch found deeper than the parent's child level is moved here,
                            // so it hangs at the smallest depth found so far; its Location and
                            // IsInvert follow the new entry point. AddSubBranch resets only its
                            // own Depth, not the Depth of its sub-branches.
                            if (existingBranch.Parent != null)
                                existingBranch.Parent.RemoveSubBranch(existingBranch);
                            parent.AddSubBranch(existingBranch);
                            existingBranch.Location = position;
                            existingBranch.IsInvert = childLoc == existingBranch.RelTo;
                        }
                    }
                    else
                    {
                        // The neighbour is matched over its whole range, not just near childLoc;
                        // one sub-branch is made per stretch, all sharing the same Location.
                        var match = matcher.GetMatchSegments(childRefLink, 0, 1);
                        if (match != null)
                        {
                            foreach (var seg in match)
                            {
                                // Inverted when the entry point is exactly the stretch's end; for
                                // example, entering at 1.0 into the stretch 0.3..1.0.
                                var b = new Branch() { Location = position, RefLink = childRefLink, IsInvert = childLoc == seg.RelEnd, RelFrom = seg.RelStart, RelTo = seg.RelEnd };
                                parent.AddSubBranch(b);
                                AddBranch(childRefLink.NetElementId, b);
                            }
                        }
                    }
                }
            }

            if (parent.SubBranches != null)
            {
                // Sub-branches on the same link are ordered by RelFrom, descending when the left
                // one is inverted. Sub-branches on different links are ordered by their port
                // Location, descending when the parent is inverted. This gives the order along the
                // walking direction that GetSubBranches relies on.
                parent.SubBranches.Sort((l, r) =>
                {
                    if (l.RefLink.Equals(r.RefLink))
                    {
                        if (l.IsInvert)
                            return Comparer<double>.Default.Compare(r.RelFrom, l.RelFrom);
                        else
                            return Comparer<double>.Default.Compare(l.RelFrom, r.RelFrom);
                    }
                    else
                    {
                        if (parent.IsInvert)
                            return Comparer<double>.Default.Compare(r.Location, l.Location);
                        else
                            return Comparer<double>.Default.Compare(l.Location, r.Location);
                    }
                });

                // Each sub-branch is grown in sorted order, so the recursion depth follows the
                // tree depth.
                foreach (var subBranch in parent.SubBranches)
                    BuildBranches(subBranch, matcher);
            }
        }
    }
}
