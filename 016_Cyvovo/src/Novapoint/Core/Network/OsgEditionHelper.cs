/*
 * Static helpers that turn the pick results of a 3D view (lists of IntersectionData) into editing
 * decisions and selections for a topology network. They test whether connect, disconnect, sew or
 * revert commands apply, and filter hits by topology level or lock section. They also pick the
 * reference link, link part or net node under the mouse and build a station label for the mouse
 * point. Most hit scans skip hits whose NodeID counts as locational geometry and take only the
 * first hit of each NetElementId. The rest is process-wide static state: pick tolerance, tooltip,
 * highlight and selection flags, and a per-session cache of linear reference systems; HideTooltip
 * acts only on the window that the last HandleTooltip found.
 */
namespace Cyvovo.Novapoint.Core.Network
{
    /// <summary>
    /// Has only static members, so every field below is shared by all callers in the process and is
    /// not tied to any one window or document.
    /// </summary>
    public class OsgEditionHelper
    {
        /// <summary>
        /// Fixed pick tolerance in screen pixels; s_intersectionDistance starts at this value.
        /// </summary>
        public static double GetDefaultIntersectionDistance() {
            return 2.0;
        }
        /// <summary>
        /// A fixed 12.0, six times the default tolerance; nothing in this class reads it.
        /// </summary>
        public static double GetRecommendIntersectionDistance() {
            return 12.0;
        }
        /// <summary>
        /// Takes the first two reference links among the hits, in hit order, and asks the topology
        /// helper whether they can be connected; false when the list is null or empty or holds no
        /// reference link.
        /// </summary>
        public static bool HasConnectableObjects(System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> intersectedItems, System.ValueType connectingPosition, double distance) {
            if (null == intersectedItems) {
                return false;
            }
            if (0 == intersectedItems.Count) {
                return false;
            }
            // Only direct QuadriRefLink hits count here; parts and other objects on a link are
            // dropped by the cast.
            var source = new System.Collections.Generic.List<QuadriRefLink>();
            for (int i = 0; i < intersectedItems.Count; i++) {
                QuadriRefLink quadriRefLink = intersectedItems[i].ObjectItem as QuadriRefLink;
                if (null != quadriRefLink) {
                    source.Add(quadriRefLink);
                }
            }
            if (source.Count > 0) {
                QuadriRefLink quadriRefLink2 = source[0];
                QuadriRefLink quadriRefLink3 = quadriRefLink2;
                // With exactly one reference link hit, that link is passed as both arguments, so
                // the helper decides whether a link can connect to itself.
                if (source.Count > 1) {
                    quadriRefLink3 = source[1];
                }
                return Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.CanConnectRefLinks(quadriRefLink2, quadriRefLink3);
            }
            return false;
        }
        /// <summary>
        /// True as soon as one hit reference link can be disconnected at the given position within
        /// the given distance; the scan stops at that hit.
        /// </summary>
        public static bool HasDisconnectableObjects(System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> intersectedItems, System.ValueType disconnectingPosition, double distance) {
            if (null == intersectedItems) {
                return false;
            }
            if (0 == intersectedItems.Count) {
                return false;
            }
            for (int num = 0; num < intersectedItems.Count; num++) {
                QuadriRefLink quadriRefLink = intersectedItems[num].ObjectItem as QuadriRefLink;
                if (null != quadriRefLink && Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.CanDisconnectAtPosition(quadriRefLink, disconnectingPosition, distance)) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Builds the candidate list for sewing from the current reference-link selection and the
        /// hits, then lets the topology helper decide.
        /// </summary>
        public static bool HasSewableRefLinks(System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> intersectedItems) {
            if (null == intersectedItems) {
                return false;
            }
            // The selection list returned here is the one that gets extended below and passed on
            // to CanSewRefLinks.
            System.Collections.Generic.List<QuadriRefLink> list = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetSelectedRefLinks();
            // With zero or one selected link, each hit reference link with a negative NetElementId
            // that is not already listed is added. For example, one selected link plus two such
            // hits gives three candidates.
            if (list.Count <= 1) {
                for (int i = 0; i < intersectedItems.Count; i++) {
                    QuadriRefLink quadriRefLink = intersectedItems[i].ObjectItem as QuadriRefLink;
                    if (null != quadriRefLink && quadriRefLink.NetElementId < 0 && !list.Contains(quadriRefLink))
                    {
                        list.Add(quadriRefLink);
                    }
                }
            }
            else if (list.Count >= 2) {
                // With two or more selected links, the hits add nothing; they only have to touch
                // one of the selected links with a negative NetElementId, otherwise the answer is
                // false without asking the helper.
                bool found = false;
                for (int num = 0; num < intersectedItems.Count; num++) {
                    QuadriRefLink quadriRefLink2 = intersectedItems[num].ObjectItem as QuadriRefLink;
                    if (null != quadriRefLink2 && quadriRefLink2.NetElementId < 0 && list.Contains(quadriRefLink2)) {
                        found = true;
                        break;
                    }
                }
                if (!found) {
                    return false;
                }
            }
            // The second argument is always false from here.
            return Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.CanSewRefLinks(list, false);
        }
        /// <summary>
        /// Same rules as HasSewableRefLinks, applied to reference link parts and the part
        /// selection.
        /// </summary>
        public static bool HasSewableRefLinkParts(System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> intersectedItems) {
            if (null == intersectedItems) {
                return false;
            }
            System.Collections.Generic.List<QuadriRefLinkPart> list = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetSelectedRefLinkParts();
            if (list.Count <= 1) {
                for (int i = 0; i < intersectedItems.Count; i++) {
                    QuadriRefLinkPart quadriRefLinkPart = intersectedItems[i].ObjectItem as QuadriRefLinkPart;
                    // A part qualifies by the NetElementId of the reference link it belongs to,
                    // not by an id of its own.
                    if (null != quadriRefLinkPart && quadriRefLinkPart.RefLink.NetElementId < 0 && !list.Contains(quadriRefLinkPart))
                    {
                        list.Add(quadriRefLinkPart);
                    }
                }
            }
            else if (list.Count >= 2) {
                bool found = false;
                for (int num = 0; num < intersectedItems.Count; num++) {
                    QuadriRefLinkPart quadriRefLinkPart2 = intersectedItems[num].ObjectItem as QuadriRefLinkPart;
                    if (null != quadriRefLinkPart2 && quadriRefLinkPart2.RefLink.NetElementId < 0 && list.Contains(quadriRefLinkPart2)) {
                        found = true;
                        break;
                    }
                }
                if (!found) {
                    return false;
                }
            }
            return Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.CanSewRefLinkParts(list, false);
        }
        /// <summary>
        /// True at the first hit that RevertRefLinkInteractionController accepts; false for a null
        /// or empty list.
        /// </summary>
        public static bool HasRevertableRefLinks(System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> intersectedItems) {
            if (null == intersectedItems) {
                return false;
            }
            if (0 == intersectedItems.Count) {
                return false;
            }
            for (int num = 0; num < intersectedItems.Count; num++) {
                QuadriRefLink quadriRefLink = intersectedItems[num].ObjectItem as QuadriRefLink;
                // Every hit is handed over, including ones that are not reference links; for those
                // the cast gives null.
                if (Cyvovo.Novapoint.Core.Network.Interactions.RevertRefLinkInteractionController.CanActivate(quadriRefLink)) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Keeps the hits whose reference link lies on one of the given topology levels, in hit
        /// order; an empty list, never null, comes back for null input.
        /// </summary>
        public static System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> FilterItemsByTopologyLevel(System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> intersectedItems, System.Collections.Generic.HashSet<int> filterTopologyLevels) {
            System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> list = new System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData>();
            if (null == intersectedItems) {
                return list;
            }
            System.Collections.Generic.HashSet<int> hashSet = new System.Collections.Generic.HashSet<int>();
            for (int i = 0; i < intersectedItems.Count; i++) {
                Cyvovo.Novapoint.Core.UI.IntersectionData intersectionData = intersectedItems[i];
                QuadriRefLink quadriRefLink = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.ExtractRefLink(intersectionData.ObjectItem);
                // Only the first hit of each net element is looked at. Later hits on the same link
                // are dropped even when the first one is kept, so at most one hit per link
                // survives.
                if (null != quadriRefLink && !hashSet.Contains(quadriRefLink.NetElementId))
                {
                    hashSet.Add(quadriRefLink.NetElementId);
                    if (filterTopologyLevels.Contains(quadriRefLink.TopologyLevel))
                    {
                        list.Add(intersectionData);
                    }
                }
            }
            return list;
        }
        public static System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> FilterItemsInLockSection(System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> intersectedItems, System.ValueType worldPosition) {
            System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> list = new System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData>();
            if (null == intersectedItems) {
                return list;
            }
            System.Collections.Generic.HashSet<int> hashSet = new System.Collections.Generic.HashSet<int>();
            for (int i = 0; i < intersectedItems.Count; i++) {
                Cyvovo.Novapoint.Core.UI.IntersectionData intersectionData = intersectedItems[i];
                QuadriRefLink quadriRefLink = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.ExtractRefLink(intersectionData.ObjectItem);
                if (null != quadriRefLink && !hashSet.Contains(quadriRefLink.NetElementId))
                {
                    hashSet.Add(quadriRefLink.NetElementId);
                    // The same world position is passed as both ends of the range, so the test is
                    // whether that single point lies in a lock section of the link.
                    if (Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.IsInLockSection((QuadriNetElementItem)quadriRefLink, worldPosition, worldPosition))
                    {
                        list.Add(intersectionData);
                    }
                }
            }
            return list;
        }
        public static System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> FilterNetNodesInLockSection(System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> intersectedItems, System.ValueType worldPosition) {
            System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> list = new System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData>();
            if (null == intersectedItems) {
                return list;
            }
            System.Collections.Generic.HashSet<int> hashSet = new System.Collections.Generic.HashSet<int>();
            for (int i = 0; i < intersectedItems.Count; i++) {
                Cyvovo.Novapoint.Core.UI.IntersectionData intersectionData = intersectedItems[i];
                // Net nodes are taken directly from the cast, not through ExtractRefLink, and are
                // deduplicated by their own NetElementId.
                QuadriNetNode quadriNetNode = intersectionData.ObjectItem as QuadriNetNode;
                if (null != quadriNetNode && !hashSet.Contains(quadriNetNode.NetElementId))
                {
                    hashSet.Add(quadriNetNode.NetElementId);
                    if (Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.IsInLockSection((QuadriNetElementItem)quadriNetNode, worldPosition, worldPosition))
                    {
                        list.Add(intersectionData);
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Picks one reference link from the hits: the first one not on locational geometry, or
        /// failing that the first one hit, whose flag is then true. Returns false when no hit
        /// yields a reference link; reflink and the flag are left unchanged in that case.
        /// </summary>
        public static unsafe bool GetIntersectRefLink(System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> intersectedItems, ref QuadriRefLink reflink, bool* isLocationalGeometry) {
            bool result = false;
            System.Collections.Generic.List<QuadriRefLink> list = new System.Collections.Generic.List<QuadriRefLink>();
            System.Collections.Generic.List<ulong> list2 = new System.Collections.Generic.List<ulong>();
            if (null != intersectedItems) {
                for (int i = 0; i < intersectedItems.Count; i++) {
                    Cyvovo.Novapoint.Core.UI.IntersectionData intersectionData = intersectedItems[i];
                    ulong nodeID = intersectionData.NodeID;
                    QuadriRefLink quadriRefLink = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.ExtractRefLink(intersectionData.ObjectItem);
                    if (null != quadriRefLink) {
                        list.Add(quadriRefLink);
                        list2.Add(nodeID);
                        // Collection stops at the first non-locational link, so that link is
                        // always the last one listed. For example, hits with NodeIDs 1000005, 12
                        // and 40 give a list of two, and the link from NodeID 12 is returned with
                        // the flag false.
                        if (!IsLocationalGeometry((int)nodeID)) {
                            break;
                        }
                    }
                }
            }
            // This pass writes the flag for every link it checks, so the value left behind is that
            // of the link returned.
            if (list.Count > 0) {
                for (int i = 0; i < list.Count; i++) {
                    *isLocationalGeometry = IsLocationalGeometry((int)list2[i]);
                    if (!*isLocationalGeometry) {
                        reflink = list[i];
                        return true;
                    }
                }
                // Reached only when every collected link is locational geometry; the first hit
                // wins.
                reflink = list[0];
                *isLocationalGeometry = true;
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Same selection rule as GetIntersectRefLink, but only direct QuadriRefLinkPart hits
        /// count, without ExtractRefLink.
        /// </summary>
        public static unsafe bool GetIntersectRefLinkPart(System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> intersectedItems, ref QuadriRefLinkPart refLinkPart, bool* isLocationalGeometry) {
            bool result = false;
            System.Collections.Generic.List<QuadriRefLinkPart> list = new System.Collections.Generic.List<QuadriRefLinkPart>();
            System.Collections.Generic.List<ulong> list2 = new System.Collections.Generic.List<ulong>();
            if (null != intersectedItems) {
                for (int i = 0; i < intersectedItems.Count; i++) {
                    Cyvovo.Novapoint.Core.UI.IntersectionData intersectionData = intersectedItems[i];
                    ulong nodeID = intersectionData.NodeID;
                    QuadriRefLinkPart quadriRefLinkPart = intersectionData.ObjectItem as QuadriRefLinkPart;
                    if (null != quadriRefLinkPart) {
                        list.Add(quadriRefLinkPart);
                        list2.Add(nodeID);
                        if (!IsLocationalGeometry((int)nodeID)) {
                            break;
                        }
                    }
                }
            }
            if (list.Count > 0) {
                for (int i = 0; i < list.Count; i++) {
                    *isLocationalGeometry = IsLocationalGeometry((int)list2[i]);
                    if (!*isLocationalGeometry) {
                        refLinkPart = list[i];
                        return true;
                    }
                }
                refLinkPart = list[0];
                *isLocationalGeometry = true;
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Returns each distinct reference link hit outside locational geometry, in hit order;
        /// excludeHistorical is passed through to ExtractRefLink.
        /// </summary>
        public static System.Collections.Generic.List<QuadriRefLink> GetIntersectRefLinks(System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> intersectedItems, bool excludeHistorical) {
            System.Collections.Generic.List<QuadriRefLink> list = new System.Collections.Generic.List<QuadriRefLink>();
            if (null != intersectedItems) {
                System.Collections.Generic.HashSet<int> hashSet = new System.Collections.Generic.HashSet<int>();
                foreach (Cyvovo.Novapoint.Core.UI.IntersectionData current in intersectedItems) {
                    ulong nodeID = current.NodeID;
                    QuadriRefLink quadriRefLink = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.ExtractRefLink(current.ObjectItem, excludeHistorical);
                    // The id is recorded only when a link is accepted, so a locational hit on a
                    // link does not block a later normal hit on the same link.
                    if (null != quadriRefLink && !hashSet.Contains(quadriRefLink.NetElementId) && !IsLocationalGeometry((int)nodeID)) {
                        list.Add(quadriRefLink);
                        hashSet.Add(quadriRefLink.NetElementId);
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Returns each distinct net node hit outside locational geometry, in hit order; an empty
        /// list for null input.
        /// </summary>
        public static System.Collections.Generic.List<QuadriNetNode> GetIntersectNodes(System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> intersectedItems, bool excludeHistorical) {
            System.Collections.Generic.List<QuadriNetNode> list = new System.Collections.Generic.List<QuadriNetNode>();
            if (null != intersectedItems) {
                System.Collections.Generic.HashSet<int> hashSet = new System.Collections.Generic.HashSet<int>();
                foreach (Cyvovo.Novapoint.Core.UI.IntersectionData current in intersectedItems) {
                    ulong nodeID = current.NodeID;
                    QuadriNetNode quadriNetNode = current.ObjectItem as QuadriNetNode;
                    if (null != quadriNetNode) {
                        // A node counts as historical when EndDate has any value; such nodes are
                        // skipped before the duplicate check and never recorded.
                        if (excludeHistorical) {
                            System.DateTime? endDate = quadriNetNode.EndDate;
                            if (endDate.HasValue) {
                                continue;
                            }
                        }
                        if (!hashSet.Contains(quadriNetNode.NetElementId) && !IsLocationalGeometry((int)nodeID)) {
                            list.Add(quadriNetNode);
                            hashSet.Add(quadriNetNode.NetElementId);
                        }
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// The unsigned cast makes negative IDs count as locational. For example, -1 becomes
        /// 4294967295, which passes the threshold, while 999999 does not.
        /// </summary>
        /// <summary>
        /// The text of the first reference link hit (not an ended one), or empty when none is hit.
        /// </summary>
        public static string GetRoadRefInfo(System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> intersectedItems, double x, double y) {
            System.Collections.Generic.List<QuadriRefLink> refLinks = GetIntersectRefLinks(intersectedItems, true);
            return refLinks.Count > 0 ? refLinks[0].ToString() : string.Empty;
        }
        /// <summary>
        /// "label: station" of the point (x, y) on the first reference link hit: its distance in the plane from
        /// the link's start, with more decimals the closer the view (world units per pixel). Empty when no link
        /// is hit (noRoadRef: the caller found no link text).
        /// </summary>
        public static string GetStationNumberAsString(System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> intersectedItems, double scaleFactor, double x, double y, string label, bool noRoadRef) {
            System.Collections.Generic.List<QuadriRefLink> refLinks = GetIntersectRefLinks(intersectedItems, true);
            if (noRoadRef || refLinks.Count == 0) {
                return string.Empty;
            }
            // The relative position along the link is scaled by the link length. For example, 0.25
            // on a 400-unit link gives a station of 100.
            double station = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetRelativePosition(refLinks[0], new Cyvovo.Core.Math.Point3D(x, y, 0.0)) * refLinks[0].Length;
            // Decimals: 0 when the scale is 1 or more, or 0 or less; 1 for 0.1 up to 1; 2 below
            // 0.1. For example, a scale of 0.05 and station 100 give "label: 100.00", formatted
            // with the current culture.
            int decimals = scaleFactor >= 1.0 || scaleFactor <= 0.0 ? 0 : scaleFactor >= 0.1 ? 1 : 2;
            return string.Format("{0}: {1}", label, station.ToString("F" + decimals));
        }
        /// <summary>
        /// The hit on a reference link or on what lies on one (a part, with ignoreRefs only such) and its point:
        /// the first such hit with findAtFirstIntersect, else the one whose point is nearest to the given one.
        /// The key is null when there is none.
        /// </summary>
        public static System.Collections.Generic.KeyValuePair<Cyvovo.Novapoint.Core.UI.IntersectionData, Cyvovo.Core.Math.Point3D> FindNearestIntersectLinkOrPart(System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> intersectedItems, Cyvovo.Core.Math.Point3D point, bool findAtFirstIntersect, bool ignoreRefs) {
            System.Collections.Generic.KeyValuePair<Cyvovo.Novapoint.Core.UI.IntersectionData, Cyvovo.Core.Math.Point3D> found = default(System.Collections.Generic.KeyValuePair<Cyvovo.Novapoint.Core.UI.IntersectionData, Cyvovo.Core.Math.Point3D>);
            double nearest = double.MaxValue;
            foreach (Cyvovo.Novapoint.Core.UI.IntersectionData data in intersectedItems) {
                // Hits whose object yields no reference link are skipped; with ignoreRefs, direct
                // link hits are skipped too, leaving only objects that lie on a link.
                if ((ignoreRefs && data.ObjectItem is QuadriRefLink) || null == Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.ExtractRefLink(data.ObjectItem)) {
                    continue;
                }
                double dx = data.IntersectionPoint.X - point.X, dy = data.IntersectionPoint.Y - point.Y, dz = data.IntersectionPoint.Z - point.Z;
                // Squared distance in 3D is enough for comparing and avoids the square root.
                double distance = dx * dx + dy * dy + dz * dz;
                // The comparison is strict, so on equal distances the earlier hit is kept. With
                // findAtFirstIntersect the first hit to pass this test ends the search.
                if (distance < nearest) {
                    nearest = distance;
                    found = new System.Collections.Generic.KeyValuePair<Cyvovo.Novapoint.Core.UI.IntersectionData, Cyvovo.Core.Math.Point3D>(data, data.IntersectionPoint);
                    if (findAtFirstIntersect) {
                        break;
                    }
                }
            }
            return found;
        }
        /// <summary>
        /// The point hit nearest (in plan) to the given one, within the snap distance of it; the given point when no
        /// hit is that near.
        /// </summary>
        public static Cyvovo.Core.Math.Point3D FindNearestIntersectedPoint(System.Collections.Generic.List<Cyvovo.Novapoint.Core.UI.IntersectionData> intersectedItems, Cyvovo.Core.Math.Point3D point, double snapDistance) {
            // Starts from the given point and the full snap distance, so no hit farther than
            // snapDistance in plan can replace it.
            Cyvovo.Core.Math.Point3D nearest = point;
            double distance = snapDistance;
            foreach (Cyvovo.Novapoint.Core.UI.IntersectionData data in intersectedItems) {
                // Uses less-or-equal, so a hit exactly at the limit counts and a later hit at the
                // same distance replaces an earlier one. For example, with a snap distance of 2
                // and hits at 1.5 and 0.5, the second wins.
                if (data.IntersectionPoint.Distance2D(point) <= distance) {
                    distance = data.IntersectionPoint.Distance2D(point);
                    nearest = data.IntersectionPoint;
                }
            }
            return nearest;
        }
        /// <summary>
        /// Callers cast the ulong NodeID to int first, so only its low 32 bits reach this test;
        /// 1000000 counts as locational, 999999 does not.
        /// </summary>
        public static bool IsLocationalGeometry(int geometryID) {
            return (uint)geometryID >= 1000000u;
        }
        /// <summary>
        /// Requests a redraw of the OSG window rather than drawing at once.
        /// </summary>
        public static void Redraw() {
            Cyvovo.Novapoint.Core.UI.OSG.OsgWindow.RequestRedraw();
        }
        /// <summary>
        /// Matches the 15-pixel offsets that HandleTooltip(text) passes on.
        /// </summary>
        public static int GetTooltipOffset() {
            return 15;
        }
        public static void HandleTooltip(string text) {
            HandleTooltip(text, 15, 15);
        }
        /// <summary>
        /// Each call looks up the active window and stores it in ActiveWindow, which HideTooltip
        /// later uses. A window that is not an OsgWindow gets neither a show nor a hide.
        /// </summary>
        public static void HandleTooltip(string text, int offsetX, int offsetY) {
            ActiveWindow = Cyvovo.Core.Application.ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
            if (!(null != ActiveWindow))
            {
                return;
            }
            Cyvovo.Novapoint.Core.UI.OSG.OsgWindow osgWindow = ActiveWindow as Cyvovo.Novapoint.Core.UI.OSG.OsgWindow;
            if (null != osgWindow)
            {
                var tooltipHelper = new Cyvovo.Novapoint.Core.UI.OSG.OsgTooltipHelper(osgWindow.OsgRenderTarget.HUD);
                // Null or empty text, or disabled tooltips, hide any tooltip instead of showing
                // one.
                if (!(null == text) && !(text == "") && TooltipEnabled)
                {
                    tooltipHelper.ShowTooltip(text, offsetX, offsetY);
                }
                else
                {
                    HideTooltip();
                }
            }
        }
        /// <summary>
        /// Works on the window stored by the last HandleTooltip, not the window active now; before
        /// any HandleTooltip call it does nothing.
        /// </summary>
        public static void HideTooltip() {
            if (null == ActiveWindow)
            {
                return;
            }
            Cyvovo.Novapoint.Core.UI.OSG.OsgWindow osgWindow = ActiveWindow as Cyvovo.Novapoint.Core.UI.OSG.OsgWindow;
            if (null != osgWindow && null != osgWindow.OsgRenderTarget && null != osgWindow.OsgRenderTarget.HUD)
            {
                var osgTooltipHelper = new Cyvovo.Novapoint.Core.UI.OSG.OsgTooltipHelper(osgWindow.OsgRenderTarget.HUD);
                osgTooltipHelper.HideTooltip();
            }
        }
        /// <summary>
        /// Turning tooltips off hides the current one at once. Turning them on shows nothing until
        /// the next HandleTooltip call.
        /// </summary>
        public static void ToggleTooltipEnabled() {
            EnableTooltip(!TooltipEnabled);
        }
        public static void EnableTooltip(bool enable) {
            TooltipEnabled = enable;
            if (!TooltipEnabled)
            {
                HideTooltip();
            }
        }
        /// <summary>
        /// Keeps, in place and in order, only the objects that have at least one visible drawing
        /// handler in the window of the event. The caller's list instance is the one that changes.
        /// </summary>
        public static void FilterByDisplayedObjects(System.Collections.Generic.List<Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ObjectInfo> fsmSnapableObjects, Cyvovo.Core.FSM.FSMStateArgs pargs) {
            Cyvovo.Core.UI.GraphicalWindow graphicalWindow = pargs.Source as Cyvovo.Core.UI.GraphicalWindow;
            if (null == graphicalWindow)
            {
                System.Windows.Forms.Control control = pargs.Source as System.Windows.Forms.Control;
                if (null == control)
                {
                    return;
                }
                // When the event comes from a child control, its direct parent must be the
                // graphical window; if neither matches, the list is left untouched.
                graphicalWindow = (control.Parent as Cyvovo.Core.UI.GraphicalWindow);
                if (null == graphicalWindow)
                {
                    return;
                }
            }
            Cyvovo.Core.UI.ObjectRenderSystem.DrawingList drawingList = graphicalWindow.RenderManager.DrawingList;
            // The copy lets the original list be cleared and refilled while the copy is walked.
            System.Collections.Generic.List<Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ObjectInfo> list = new System.Collections.Generic.List<Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ObjectInfo>(fsmSnapableObjects);
            fsmSnapableObjects.Clear();
            foreach (Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ObjectInfo current in list) {
                System.Collections.Generic.ICollection<Cyvovo.Core.UI.ObjectRenderSystem.DrawingObjects> drawingObjects = drawingList.FindHandlersForObject(current.refObjectItem);
                if (drawingObjects == null) {
                    continue;
                }
                if (drawingObjects.Count <= 0) {
                    continue;
                }
                // One visible handler is enough; the break keeps an object from being added once
                // per visible handler.
                foreach (Cyvovo.Core.UI.ObjectRenderSystem.DrawingObjects drawingObject in drawingObjects) {
                    if (!drawingObject.Visible) {
                        continue;
                    }
                    fsmSnapableObjects.Add(current);
                    break;
                }
            }
        }
        /// <summary>
        /// Same filtering as the list overload, applied to every value list of the dictionary; keys
        /// stay, even when their list ends up empty.
        /// </summary>
        public static void FilterByDisplayedObjects(System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ObjectInfo>> fsmSnapableObjects, Cyvovo.Core.FSM.FSMStateArgs pargs) {
            Cyvovo.Core.UI.GraphicalWindow graphicalWindow = pargs.Source as Cyvovo.Core.UI.GraphicalWindow;
            if (null == graphicalWindow)
            {
                System.Windows.Forms.Control control = pargs.Source as System.Windows.Forms.Control;
                if (null == control)
                {
                    return;
                }
                graphicalWindow = (control.Parent as Cyvovo.Core.UI.GraphicalWindow);
                if (null == graphicalWindow)
                {
                    return;
                }
            }
            Cyvovo.Core.UI.ObjectRenderSystem.DrawingList drawingList = graphicalWindow.RenderManager.DrawingList;
            System.Collections.Generic.List<Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ObjectInfo> list = new System.Collections.Generic.List<Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ObjectInfo>();
            // Only the value lists change, never the dictionary itself, which keeps the foreach
            // over it valid. A single buffer list is reused for every key.
            foreach (System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ObjectInfo>> current2 in fsmSnapableObjects) {
                list.Clear();
                list.AddRange(current2.Value);
                current2.Value.Clear();
                foreach (Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ObjectInfo current in list) {
                    System.Collections.Generic.ICollection<Cyvovo.Core.UI.ObjectRenderSystem.DrawingObjects> drawingObjects = drawingList.FindHandlersForObject(current.refObjectItem);
                    if (drawingObjects == null) {
                        continue;
                    }
                    if (drawingObjects.Count <= 0) {
                        continue;
                    }
                    foreach (Cyvovo.Core.UI.ObjectRenderSystem.DrawingObjects drawingObject in drawingObjects) {
                        if (!drawingObject.Visible) {
                            continue;
                        }
                        current2.Value.Add(current);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Reinterprets the pointer returned by EnsureNetElementSetPtr as a NetElementSet pointer.
        /// </summary>
        internal unsafe static nvdb.NetElementSet* GetNvdbNetElement(QuadriRefLink quadriRefLink) {
            return (nvdb.NetElementSet*)(void*)quadriRefLink.EnsureNetElementSetPtr();
        }
        /// <summary>
        /// Returns the road-reference linear reference system of the model's project, cached by the
        /// project's SessionId.
        /// </summary>
        internal static Cyvovo.Novapoint.Core.LinearReferences.LinearReferenceSystem GetSLRS(QuadriModel model) {
            Cyvovo.Novapoint.Core.LinearReferences.LinearReferenceSystem linearReferenceSystem = null;
            if (!m_slrsIndexer.TryGetValue(model.Project.SessionId, out linearReferenceSystem)) {
                try {
                    linearReferenceSystem = Cyvovo.Novapoint.Core.LinearReferences.LinearReferenceSystemManager.MakeLinearReferenceSystem((QuadriProject)model.Project, "Nvdb.RoadReference");
                }
                catch (System.Exception) {
                    // A failed creation is stored as null below, so later calls for the same
                    // session return null without trying again.
                    linearReferenceSystem = null;
                }
                m_slrsIndexer.Add(model.Project.SessionId, linearReferenceSystem);
            }
            return linearReferenceSystem;
        }
        /// <summary>
        /// Starts off, so no tooltip is shown until EnableTooltip(true) or ToggleTooltipEnabled.
        /// </summary>
        internal static bool TooltipEnabled = false;

        /// <summary>
        /// Written by HandleTooltip and read by HideTooltip.
        /// </summary>
        internal static Cyvovo.Core.UI.Forms.UiWindowBase ActiveWindow = null;

        /// <summary>
        /// Cache for GetSLRS, keyed by project SessionId; entries are never removed here.
        /// </summary>
        internal static System.Collections.Generic.Dictionary<int, Cyvovo.Novapoint.Core.LinearReferences.LinearReferenceSystem> m_slrsIndexer = new System.Collections.Generic.Dictionary<int, Cyvovo.Novapoint.Core.LinearReferences.LinearReferenceSystem>();

        /// <summary>
        /// The pick tolerance of the 3D views, in screen pixels: how far from the mouse an object
        /// still counts as hit.
        /// </summary>
        private static double s_intersectionDistance = GetDefaultIntersectionDistance();

        public static double GetIntersectionDistance() {
            return s_intersectionDistance;
        }
        /// <summary>
        /// Stores any value as given; getScaledSnapDistance uses it from then on.
        /// </summary>
        public static void SetIntersectionDistance(double distance) {
            s_intersectionDistance = distance;
        }
        /// <summary>
        /// The pick tolerance in world units at the mouse of the event: the pixel tolerance times the
        /// view's world units per pixel there.
        /// </summary>
        public static double getScaledSnapDistance(Cyvovo.Novapoint.Core.UI.OSGParamArgs args) {
            // For example, a tolerance of 2 pixels at 0.5 world units per pixel gives a snap
            // distance of 1.0.
            return s_intersectionDistance * args.ScaleFactor;
        }

        /// <summary>
        /// The objects an editing state machine highlights in the active 3D view, in the order given.
        /// </summary>
        private static readonly System.Collections.Generic.List<Cyvovo.Core.Model.IObjectBase> s_highlighted = new System.Collections.Generic.List<Cyvovo.Core.Model.IObjectBase>();

        /// <summary>
        /// When false, UpdateHighlight sends an empty set while keeping s_highlighted intact.
        /// </summary>
        private static bool s_highlightEnabled = true;

        /// <summary>
        /// Whether a click in a 3D view selects objects, and whether the selection is highlighted;
        /// editing state machines turn both off while they take the clicks.
        /// </summary>
        public static bool SelectionEnabled { get; private set; } = true;

        public static bool SelectionHighlightEnabled { get; private set; } = true;

        /// <summary>
        /// Only stores the two flags; callers that read them act on them.
        /// </summary>
        public static void EnableSelection(bool enableSelection, bool enableHighlight) {
            SelectionEnabled = enableSelection;
            SelectionHighlightEnabled = enableHighlight;
        }
        /// <summary>
        /// Shows or hides the highlight of the objects given to HighLight; they stay listed.
        /// </summary>
        public static void EnableHighlight(bool enable) {
            s_highlightEnabled = enable;
            UpdateHighlight();
        }
        /// <summary>
        /// Removing first keeps each item listed at most once; highlighting again moves it to the
        /// end. For example, with [A, B], HighLight(A, true) gives [B, A] and HighLight(A, false)
        /// gives [B].
        /// </summary>
        public static void HighLight(Cyvovo.Core.Model.IObjectBase item, bool highlight) {
            s_highlighted.Remove(item);
            if (highlight)
            {
                s_highlighted.Add(item);
            }
            UpdateHighlight();
        }
        /// <summary>
        /// Empties the list and pushes an empty highlight to the active window.
        /// </summary>
        public static void ClearHighLight() {
            s_highlighted.Clear();
            UpdateHighlight();
        }
        /// <summary>
        /// Hands the highlighted objects to the render manager of the active graphical window.
        /// </summary>
        private static void UpdateHighlight() {
            // Null-conditional lookups make this a no-op while the application or UI is not set
            // up. When no graphical window is active, nothing is sent and the list waits for the
            // next update.
            Cyvovo.Core.UI.GraphicalWindow window = Cyvovo.Core.Application.ApplicationBase.Instance?.UI?.WindowManager?.FindActiveWindow() as Cyvovo.Core.UI.GraphicalWindow;
            if (null == window)
            {
                return;
            }
            System.Collections.Generic.List<Cyvovo.Core.Model.SelectedItemBase> items = new System.Collections.Generic.List<Cyvovo.Core.Model.SelectedItemBase>();
            if (s_highlightEnabled)
            {
                foreach (Cyvovo.Core.Model.IObjectBase item in s_highlighted)
                {
                    items.Add(new Cyvovo.Core.Model.SelectedItemBase(item));
                }
            }
            // A new read-only set is built on every call and replaces the window's highlighted
            // objects as a whole.
            window.RenderManager.SetHighlightedObjects(new Cyvovo.Core.Model.ReadOnlySelectionSet(items));
        }
    }
}
