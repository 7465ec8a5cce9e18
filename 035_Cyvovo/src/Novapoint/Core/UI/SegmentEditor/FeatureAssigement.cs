/*
 * Highlights chosen objects in a 2D graphics window, and versions network features whose reference
 * link, or part of one, has ended. A feature is closed by giving it a version end date. It is then
 * replaced by copies that start on that date and keep only the locations still on live reference
 * links. The history methods share one order: find the end date from the link's parts, mark the
 * feature with SetHistorical, then copy it with CreateNewFeature. The copy strips all locations
 * and re-adds only qualifying ones, or attaches the copy to given segment spans.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Cyvovo.Novapoint.Core.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using VIA = Cyvovo.Core.Application;
using UtilFunc = Cyvovo.Beldalio.Core.UI.SegmentEditor.UtilFunc;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    /// <summary>
    /// Static helper that replaces the current selection with given objects and draws them as
    /// highlighted in a 2D window.
    /// </summary>
    internal static class HighLighter
    {
        /// <summary>
        /// Looked up by action name once, when the class is first used; it may be null, so every
        /// use checks it first.
        /// </summary>
        private static ActionBase m_showPropAction = VIA.ApplicationBase.Instance.ActionManager.Find("Novapoint.Core.UI.PropertyPresentation.PropertyView.ShowProperties");
        /// <summary>
        /// Replaces the selection with objs, then works on the view only if the selection manager
        /// reports no current selection after that call.
        /// </summary>
        public static void HightLight(ICollection<SelectedItemBase> objs)
        {
            SelectManager.Instance.MultipleItemsChosen(objs, ItemCombinationMethod.ReplaceItems);
            if (SelectManager.Instance.CurrentSelection.Count == 0)
            {
                // The property window is opened only for a single object, using that object's
                // ObjectItem.
                if (m_showPropAction != null && objs.Count == 1) // If we hightlight one object, we may open the property window of this feature.
                {
                    m_showPropAction.Execute(objs.First().ObjectItem);
                }
                UiWindowManager uiWinMgr = VIA.ApplicationBase.Instance.UI.WindowManager;
                UiWindowBase win = uiWinMgr.FindActiveWindow();
                // The active window is matched by its short type name, so any window of another
                // type, or no active window, falls back to the first window of the full Window2D
                // type name, which is also activated.
                if (win == null || !win.GetType().Name.Equals("Window2D"))
                {
                    var win2DLst = uiWinMgr.FindAllWindowsByType("Cyvovo.Novapoint.Core.UI.OSG.Window2D");
                    if (win2DLst != null && win2DLst.Count > 0)
                    {
                        win = win2DLst[0];
                        win.Activate();
                    }
                }
                if (win != null)
                {
                    var winType = win.GetType();
                    // HighlightedObjects is a non-public instance property reached by reflection;
                    // if the window type has none, nothing is highlighted or redrawn.
                    var hlPI = winType.GetProperty("HighlightedObjects", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    if (null != hlPI)
                    {
                        SelectionSet sSet = new SelectionSet();
                        sSet.Merge(objs);
                        hlPI.SetValue(win, sSet);
                        ((GraphicalWindow)win).RenderManager.SetSelectedObjects(new ReadOnlySelectionSet(sSet));
                        ((GraphicalWindow)win).RedrawWindow();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks features and reference links as historical and builds the follow-up feature versions
    /// that replace them.
    /// </summary>
    public class Historical
    {
        public static bool IsHistorical(QuadriRefLink refLink)
        {
            DateTime endDate;
            return IsHistorical(refLink, out endDate);
        }

        /// <summary>
        /// A link counts as historical only when every part has an end date; endDate becomes the
        /// latest one. Example: parts ending on day 3 and day 7 give true and day 7, while one open
        /// part gives false. A link with no parts gives true with DateTime.MinValue.
        /// </summary>
        public static bool IsHistorical(QuadriRefLink refLink, out DateTime endDate)
        {
            endDate = DateTime.MinValue;
            QuadriRefLinkPartSet refLinkParts = refLink.GetRefLinkParts();
            for (int i = 0; i < refLinkParts.Count; i++)
            {
                QuadriRefLinkPart refLinkPart = refLinkParts.GetItem(i);
                // An open part ends the check at once, so endDate may hold a partial maximum when
                // false is returned.
                if (refLinkPart.EndDate == null)
                {
                    return false;
                }
                if (endDate < refLinkPart.EndDate)
                {
                    endDate = (DateTime)refLinkPart.EndDate;
                }
            }
            return true;
        }

        public static bool IsHistorical(QuadriFeatureItem f)
        {
            return f.VersionEndDate != null;
        }

        public static void SetHistorical(QuadriFeatureItem f, DateTime endDate)
        {
            f.VersionEndDate = endDate;
        }

        /// <summary>
        /// A null or empty type filter returns every feature on the link unfiltered; otherwise only
        /// features whose FeatureTypeId is in the filter are copied into a new set.
        /// </summary>
        private QuadriFeatureSet FindConnectedFeature(QuadriRefLink historicalRefLink, HashSet<int> selectedFTypeId)
        {
            QuadriFeatureSet connectedFS = historicalRefLink.GetAllFeatures();
            if (selectedFTypeId == null || selectedFTypeId.Count == 0 || connectedFS.Count == 0)
            {
                return connectedFS;
            }
            QuadriFeatureSet feaSet = connectedFS.Project.GetEmptyFeatureSet();
            for (int i = 0; i < connectedFS.Count; i++)
            {
                var f = connectedFS.GetItem(i);

                if (selectedFTypeId.Contains(f.FeatureTypeId))
                {
                    feaSet.AddItem(f);
                }
            }
            return feaSet;
        }

        /// <summary>
        /// Closes every selected feature on the link with endDate and creates its follow-up
        /// versions, all inside one BeginUpdate/EndUpdate bracket; the finally block ends the
        /// update even if an edit throws.
        /// </summary>
        public void PutFeatureToHistory(QuadriRefLink historicalRefLink, DateTime endDate, HashSet<int> selectedFTypeId)
        {
            var historicalFS = FindConnectedFeature(historicalRefLink, selectedFTypeId);
            QuadriFeatureSet newFS = historicalFS.Project.GetEmptyFeatureSet();
            var model = historicalFS.Model;
            try
            {
                model.BeginUpdate();
                for (int i = 0; i < historicalFS.Count; i++)
                {
                    var historicalFeature = historicalFS.GetItem(i);
                    // The end date must be set before copying, because the copy takes its start
                    // date from the source's end date.
                    SetHistorical(historicalFeature, endDate);
                    CreateNewFeature(historicalFeature, newFS, null);
                }
            }
            finally
            {
                model.EndUpdate();
            }
        }

        private void CreateNewFeature(QuadriFeatureItem historicalFeature, QuadriFeatureSet newFeatureSet, HashSet<QuadriRefLink> ignoredRefLink)
        {
            var locSet = historicalFeature.LocationalAttributes;
            CreateNewFeature(historicalFeature, newFeatureSet, locSet, ignoredRefLink);
        }

        /// <summary>
        /// Walks every locational attribute of a set; nested lists recurse through the
        /// per-attribute overload with the list's id as parentListId.
        /// </summary>
        private void CreateNewFeature(QuadriFeatureItem historicalFeature, QuadriFeatureSet newFeatureSet, QuadriBaseLocationalAttributeSet locSet, HashSet<QuadriRefLink> ignoredRefLink, int parentListId = 0)
        {
            for (int i = 0; i < locSet.Count; i++)
            {
                var loc = locSet.GetLocationalAttributeAt(i);
                CreateNewFeature(historicalFeature, newFeatureSet, loc, ignoredRefLink, parentListId);
            }
        }
        /// <summary>
        /// Produces one new feature per line extent whose link is neither ignored nor historical,
        /// so a feature on three live links yields three copies. Extent types other than list and
        /// line are skipped.
        /// </summary>
        private void CreateNewFeature(QuadriFeatureItem historicalFeature, QuadriFeatureSet newFeatureSet, QuadriBaseLocationalAttribute loc, HashSet<QuadriRefLink> ignoredRefLink, int parentListId = 0)
        {
            switch (loc.LocationalAttributeType.ExtentType)
            {
                case QuadriExtentType.List:
                    var listAtt = ((QuadriListExtentAttribute)loc).List;
                    CreateNewFeature(historicalFeature, newFeatureSet, listAtt, ignoredRefLink, loc.GetId());
                    break;
                case QuadriExtentType.Line:
                    QuadriLineExtentAttribute lineExtAtt = (QuadriLineExtentAttribute)loc;
                    QuadriRefLink refLink = lineExtAtt.RefLink;
                    if ((ignoredRefLink == null || !ignoredRefLink.Contains(refLink)) && !IsHistorical(refLink))
                    {
                        var newFeature = CreateNewFeature(newFeatureSet, historicalFeature);
                        var locNewSet = newFeature.LocationalAttributes;
                        // The copy gets only this one location, placed under the list it came from
                        // when parentListId is non-zero.
                        locNewSet.AppendLocationalAttribute(loc, parentListId);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The new version begins where the source ended, stays open, and starts with no locations,
        /// so callers add exactly the ones it should keep.
        /// </summary>
        private QuadriFeatureItem CreateNewFeature(QuadriFeatureSet fSet, QuadriFeatureItem source)
        {
            var f = fSet.CreateFeatureCopy(source, true);
            f.VersionStartDate = source.VersionEndDate;
            f.VersionEndDate = null;
            f.RemoveAllLocationalAttributes();
            return f;
        }

        /// <summary>
        /// Looks for a historical link that runs between the same two end nodes as the new link.
        /// Port 0 gives the start node and port 1 the end node, and both must be End ports or null
        /// is returned.
        /// </summary>
        private QuadriRefLink FindHistoricalRefLink(QuadriRefLink newRefLink, out DateTime endDate)
        {
            endDate = DateTime.MinValue;
            QuadriNetNode startNode = null;
            QuadriNetNode endNode = null;
            var ports = newRefLink.Ports;
            for (int i = 0; i < 2; i++)
            {
                var port = ports.GetItem(i);
                var connectedPort = port.ConnectedPort;
                if (connectedPort.PortType == QuadriPortType.End)
                {
                    if (i == 0)
                        startNode = connectedPort.NetElement as QuadriNetNode;
                    else
                        endNode = connectedPort.NetElement as QuadriNetNode;
                }
            }
            if (startNode == null || endNode == null)
            {
                return null;
            }
            // Each port of the start node leads to a link attached by a Location port. Links other
            // than the new one are checked for reaching the end node at their opposite end.
            var otherRefLinkPorts = startNode.Ports;
            for (int i=0; i< otherRefLinkPorts.Count; i++)
            {
                var otherRefLinkPort = otherRefLinkPorts.GetItem(i);
                var otherNodeConnectedPort = otherRefLinkPort.ConnectedPort;
                if (otherNodeConnectedPort.PortType == QuadriPortType.Location)
                {
                    var otherRefLink = otherNodeConnectedPort.NetElement as QuadriRefLink;
                    if (otherRefLink != null && otherRefLink.NetElementId != newRefLink.NetElementId)
                    {
                        // The opposite end is found by flipping the attach location: a link
                        // attached at 0.0 is checked at 1.0, and any other location is checked at
                        // 0.0.
                        double loc = otherNodeConnectedPort.Location == 0.0 ? 1.0 : 0.0;
                        var otherRefLinkConnectedPort = UtilFunc.FindPortAtLocation(otherRefLink.Ports, loc);
                        if (otherRefLinkConnectedPort != null && UtilFunc.IsConnectedTo(otherRefLinkConnectedPort, endNode) && IsHistorical(otherRefLink, out endDate))
                        {
                            return otherRefLink;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false when no parallel historical link exists. Otherwise the feature types found
        /// on the new link are put into history on the old link. If the new link has no features,
        /// the empty type set means no filter, so all features on the old link are closed.
        /// </summary>
        public bool PutHistoricalBaseOnNewReefLink(QuadriRefLink newRefLink)
        {
            DateTime endDate;
            var historicalRefLink = FindHistoricalRefLink(newRefLink, out endDate);
            if (historicalRefLink == null)
            {
                return false;
            }

            QuadriFeatureSet newFeaSet = newRefLink.GetAllFeatures();
            HashSet<int> ids = new HashSet<int>();
            for (int i = 0; i < newFeaSet.Count; i++)
            {
                var f = newFeaSet.GetItem(i);

                if (!ids.Contains(f.FeatureTypeId))
                    ids.Add(f.FeatureTypeId);
            }

            PutFeatureToHistory(historicalRefLink, endDate, ids);

            return true;
        }
        /// <summary>
        /// Gathers the ended parts lying wholly inside [startLoc, endLoc], asks the network for a
        /// route over them from startLoc to endLoc, and reports the latest end date along that
        /// route. The route is returned as is and may be null.
        /// </summary>
        public List<QuadriRefLinkPart> FindHistoricalRefLinkParts(QuadriRefLink modifiedRefLink, double startLoc, double endLoc, out DateTime endDate)
        {
            endDate = DateTime.MinValue;
            QuadriRefLinkPartSet partSet = modifiedRefLink.GetRefLinkParts();
            Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.RefLinkNetwork network = new Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.RefLinkNetwork();
            for (int i = 0; i < partSet.Count; i++)
            {
                var part = partSet.GetItem(i);
                var sLoc = part.StartPort.Location;
                var eLoc = part.EndPort.Location;
                if (part.EndDate != null && sLoc >= startLoc && eLoc <= endLoc)
                {
                    network.AddRefLinkPart(part, sLoc, eLoc);
                }
            }
            var path = network.GetRoute(startLoc, endLoc);
            if (path != null)
            {
                foreach(var p in path)
                {
                    if (endDate < p.EndDate)
                        endDate = (DateTime)p.EndDate;
                }
            }
            return path;
        }

        public bool PutHistorical(QuadriRefLink modifiedRefLink, QuadriRefLinkPart newRefLinkPart)
        {
            // The span to check is taken from the new part's start and end port locations.
            var start = newRefLinkPart.StartPort.Location;
            var end = newRefLinkPart.EndPort.Location;
            DateTime endDate;
            var history = FindHistoricalRefLinkParts(modifiedRefLink, start, end, out endDate);
            if (history == null)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// locType and locMemberType are passed by ref so the lookup runs once and later calls for
        /// the same feature reuse it; if no type is found, no location is added.
        /// </summary>
        private void ConnectToRefLink(QuadriLocationalAttributeSet locSet, QuadriLocationalAttributeTypeSet locTypeSet, QuadriRefLink refLink, double from, double to, ref QuadriLocationalAttributeType locType, ref QuadriLocationalAttributeType locMemberType)
        {
            if (locType == null)
                UtilFunc.FindLocationAttrType(locTypeSet, out locType, out locMemberType);
            if (locType == null) return;

            QuadriBaseLocationalAttribute loc = locSet.CreateNewLocationalAttribute(locType.Id);
            // A member type means the created attribute is a list, so the actual extent is created
            // as a member inside that list.
            if (locMemberType != null)
            {
                loc = ((QuadriListExtentAttribute)loc).List.CreateNewLocationalAttribute();
            }
            var lineExtAtt = loc as QuadriLineExtentAttribute;
            if (lineExtAtt != null)
            {
                lineExtAtt.RefLink = refLink;
                lineExtAtt.Start = from;
                lineExtAtt.End = to;
                // Line extents always get the range from..to with positive direction; point
                // extents use only from.
                lineExtAtt.Direction = QuadriDirection.Positive;
            }
            else
            {
                var pointExtAtt = loc as QuadriPointExtentAttribute;
                if (pointExtAtt != null)
                {
                    pointExtAtt.RefLink = refLink;
                    pointExtAtt.Location = from;
                }
            }
        }

        /// <summary>
        /// Every segment's link goes into the ignore set, so the final per-feature copy does not
        /// re-add locations on those links; spans there are attached explicitly by ConnectToRefLink
        /// instead.
        /// </summary>
        public void PutHistorical(QuadriFeatureSet resultSet, IEnumerable<SegmentInfor> allSegs, HashSet<int> selectedFTypeId)
        {
            HashSet<QuadriRefLink> ignoredRefLink = new HashSet<QuadriRefLink>();
            foreach(var seg in allSegs)
            {
                if (!ignoredRefLink.Contains(seg.RefLink))
                    ignoredRefLink.Add(seg.RefLink);
            }
            foreach (var curSeg in allSegs)
                PutHistorical(resultSet, allSegs, curSeg, selectedFTypeId, ignoredRefLink);
        }

        /// <summary>
        /// Only segments covering a whole link (no RefLinkPart) drive this method. Partial segments
        /// are handled as members of the run that builds merged spans.
        /// </summary>
        public void PutHistorical(QuadriFeatureSet resultSet, IEnumerable<SegmentInfor> allSegs, SegmentInfor curSeg, HashSet<int> selectedFTypeId, HashSet<QuadriRefLink> ignoredRL)
        {
            bool isPartialHistory = curSeg.RefLinkPart != null;
            if (isPartialHistory)
                return;

            var refLink = curSeg.RefLink;
            var refLinkParts = refLink.GetRefLinkParts();
            // Unlike IsHistorical, open parts are skipped here, so the date is the latest end
            // among ended parts only, or DateTime.MinValue if none has ended.
            DateTime endDate = DateTime.MinValue;
            for (int i = 0; i < refLinkParts.Count; i++)
            {
                var part = refLinkParts.GetItem(i);
                var eDate = part.EndDate;
                if (eDate != null && endDate < eDate)
                    endDate = (DateTime)eDate;
            }
            bool isFull = curSeg.RelFrom == curSeg.RelTo;

            // m_features is keyed by feature type id, which the optional filter is checked
            // against.
            foreach (var kv in curSeg.m_features)
            {
                if (selectedFTypeId != null && !selectedFTypeId.Contains(kv.Key))
                    continue;

                foreach (var f in kv.Value)
                {
                    // A feature already marked historical is skipped, so a feature shared by
                    // several segments is closed and copied only once.
                    if (f == null || IsHistorical(f))
                    {
                        continue;
                    }
                    SetHistorical(f, endDate);

                    if (isFull)
                    {
                        QuadriLocationalAttributeType locType = null;
                        QuadriLocationalAttributeType locMemberType = null;
                        foreach (var seg in allSegs)
                        {
                            if (seg.ContainFeature(f))
                            {
                                var newFeature = CreateNewFeature(resultSet, f);
                                newFeature.RemoveAllLocationalAttributes();
                                // One copy is made per segment containing the feature, each
                                // attached to the current segment's link at that segment's
                                // RelFrom.
                                ConnectToRefLink(newFeature.LocationalAttributes, f.FeatureType.LocationalAttributeTypes, curSeg.RefLink, seg.RelFrom, seg.RelFrom, ref locType, ref locMemberType);
                            }
                        }
                    }
                    else
                    {
                        // If a sequence of segement parts on the same reflink need to be deactive, we combine them in new inactive ref link parts
                        QuadriLocationalAttributeType locType = null;
                        QuadriLocationalAttributeType locMemberType = null;
                        // from = 1.0 and to = 0.0 mark an empty span; from < to holds only after a
                        // containing part segment has been merged in.
                        double from = 1.0, to = 0.0;
                        SegmentInfor lastSeg = allSegs.LastItem();
                        QuadriRefLink lastRL = null;
                        foreach (var seg in allSegs)
                        {
                            bool containsF = seg.ContainFeature(f);
                            // A link change only matters while a span is open, meaning the open
                            // span belongs to the previous link.
                            bool refLinkChanged = lastRL != null && !lastRL.Equals(seg.RefLink) && from < to;
                            if (containsF && seg.RefLinkPart != null && !refLinkChanged)
                            {
                                from = System.Math.Min(from, seg.RelFrom);
                                to = System.Math.Max(to, seg.RelTo);
                            }

                            // The open span is written out on the previous link when the run
                            // breaks: a whole-link segment, the last segment, a segment without
                            // the feature, or a new link. Example: parts RL1 0.2–0.4, RL1 0.4–0.7,
                            // RL2 0.0–0.5 and a last RL2 0.5–0.9 give copies on RL1 0.2–0.7 and
                            // RL2 0.0–0.9.
                            if ((seg.RefLinkPart == null || lastSeg == seg || !containsF || refLinkChanged)
                                && from < to)
                            {
                                var newFeature = CreateNewFeature(resultSet, f);
                                newFeature.RemoveAllLocationalAttributes();
                                ConnectToRefLink(newFeature.LocationalAttributes, f.FeatureType.LocationalAttributeTypes, lastRL, from, to, ref locType, ref locMemberType);
                                // A part segment that started a new link opens the next span at
                                // once instead of being dropped.
                                if (refLinkChanged && containsF && seg.RefLinkPart != null) {
                                    from = seg.RelFrom;
                                    to = seg.RelTo;
                                }
                                else
                                {
                                    from = 1.0;
                                    to = 0.0;
                                }
                            }
                            lastRL = seg.RefLink;
                        }
                    }

                    // Finally the feature's own line locations on other live links, outside the
                    // segments' links, are carried over into separate copies.
                    CreateNewFeature(f, resultSet, ignoredRL);
                }
            }
        }
    }
}
