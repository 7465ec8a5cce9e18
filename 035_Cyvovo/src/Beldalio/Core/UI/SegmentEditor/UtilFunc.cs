using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core.UI.Grid;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core;
using log4net;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor
{
    /// <summary>
    /// Helpers the segment editor and the feature editor share: finding and changing the line
    /// extents of features on a reference link, comparing and merging features, reading cell
    /// values, and finding icons and the window to zoom in.
    /// </summary>
    public static class UtilFunc
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(UtilFunc));

        /// <summary>
        /// True for an empty cell value.
        /// </summary>
        public static bool IsNull(this object value)
        {
            return Cyvovo.Novapoint.Core.NetworkTools.Utils.Utils.IsNull(value);
        }

        /// <summary>
        /// Reads a number typed with either a comma or a point as the decimal sign.
        /// </summary>
        public static bool AnyStringToDouble(string text, out double value)
        {
            value = 0d;
            if (string.IsNullOrWhiteSpace(text))
                return false;
            return double.TryParse(text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// The locational attributes of a set, with the members of list extents in place of the lists.
        /// </summary>
        private static IEnumerable<QuadriBaseLocationalAttribute> GetExtents(QuadriLocationalAttributeSet locationalAttributes)
        {
            for (int i = 0; i < locationalAttributes.Count; i++)
            {
                QuadriBaseLocationalAttribute attribute = locationalAttributes.GetLocationalAttributeAt(i);
                QuadriListExtentAttribute list = attribute as QuadriListExtentAttribute;
                if (list == null)
                {
                    yield return attribute;
                    continue;
                }
                QuadriLocationalAttributeList members = list.List;
                for (int j = 0; j < members.Count; j++)
                    yield return members.GetLocationalAttributeAt(j);
            }
        }

        /// <summary>
        /// The first line extent of the feature on the reference link (on any link when refLink is
        /// null) that covers the relative position relPos (any extent when relPos is negative).
        /// </summary>
        public static QuadriLineExtentAttribute FindLineExtent(this QuadriFeatureItem feature, QuadriRefLink refLink = null, double relPos = -1d)
        {
            if (feature == null)
                return null;
            foreach (QuadriBaseLocationalAttribute attribute in GetExtents(feature.LocationalAttributes))
            {
                QuadriLineExtentAttribute lineExtent = attribute as QuadriLineExtentAttribute;
                if (lineExtent == null)
                    continue;
                if (refLink != null && (lineExtent.RefLink == null || lineExtent.RefLink.NetElementId != refLink.NetElementId))
                    continue;
                if (relPos >= 0d && (relPos < Math.Min(lineExtent.Start, lineExtent.End) || relPos > Math.Max(lineExtent.Start, lineExtent.End)))
                    continue;
                return lineExtent;
            }
            return null;
        }

        /// <summary>
        /// Reads the start and end of the feature's line extent on the reference link; false when
        /// the feature has none there.
        /// </summary>
        public static bool GetLineExtent(QuadriFeatureItem feature, QuadriRefLink refLink, ref double relFrom, ref double relTo)
        {
            QuadriLineExtentAttribute lineExtent = FindLineExtent(feature, refLink);
            if (lineExtent == null)
                return false;
            relFrom = lineExtent.Start;
            relTo = lineExtent.End;
            return true;
        }

        /// <summary>
        /// Cuts the feature's line extent that covers splitRelVal on the reference link at that
        /// position: the part before it is kept, or with toOther the part after it.
        /// </summary>
        public static void UpdateExtent(QuadriFeatureItem feature, QuadriRefLink refLink, double splitRelVal, bool toOther)
        {
            QuadriLineExtentAttribute lineExtent = FindLineExtent(feature, refLink, splitRelVal);
            if (lineExtent == null)
                return;
            bool ascending = lineExtent.Start <= lineExtent.End;
            if (toOther == ascending)
                lineExtent.Start = splitRelVal;
            else
                lineExtent.End = splitRelVal;
        }

        /// <summary>
        /// True when the two features hold the same values of the given attribute types (an
        /// attribute both lack counts as equal).
        /// </summary>
        public static bool IsEqual(QuadriFeatureItem first, QuadriFeatureItem second, IEnumerable<QuadriAttributeType> types)
        {
            if (first.FeatureTypeId != second.FeatureTypeId)
                return false;
            foreach (QuadriAttributeType type in types)
            {
                QuadriBaseAttribute a, b;
                bool hasA = first.Attributes.TryGetAttribute(type.Id, out a);
                bool hasB = second.Attributes.TryGetAttribute(type.Id, out b);
                if (hasA != hasB)
                    return false;
                if (hasA && !Equals(a.GetValue(), b.GetValue()))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Adds the locations of one feature to another's: the members of a list extent join the
        /// target's list of that type, a single extent fills a type the target lacks or widens the target's line
        /// extent on the same link.
        /// </summary>
        public static void AppendLocationalAttributes(QuadriLocationalAttributeSet target, QuadriLocationalAttributeSet source)
        {
            for (int i = 0; i < source.Count; i++)
            {
                QuadriBaseLocationalAttribute from = source.GetLocationalAttributeAt(i);
                int typeId = from.LocationalAttributeType.Id;
                QuadriListExtentAttribute fromList = from as QuadriListExtentAttribute;
                if (fromList != null)
                {
                    QuadriListExtentAttribute toList = (target.GetLocationalAttribute(typeId) ?? target.CreateNewLocationalAttribute(typeId)) as QuadriListExtentAttribute;
                    if (toList == null)
                        continue;
                    for (int j = 0; j < fromList.List.Count; j++)
                        CopyExtent(fromList.List.GetLocationalAttributeAt(j), toList.List.CreateNewLocationalAttribute());
                }
                else if (!target.ContainsLocationalAttribute(typeId))
                {
                    CopyExtent(from, target.CreateNewLocationalAttribute(typeId));
                }
                else
                {
                    // The target's single line extent of the type, on the same link, reaches over both stretches.
                    QuadriLineExtentAttribute fromLine = from as QuadriLineExtentAttribute;
                    QuadriLineExtentAttribute toLine = target.GetLocationalAttribute(typeId) as QuadriLineExtentAttribute;
                    if (fromLine != null && toLine != null && toLine.RefLink.Equals(fromLine.RefLink))
                    {
                        bool forward = toLine.Start <= toLine.End;
                        double low = System.Math.Min(System.Math.Min(toLine.Start, toLine.End), System.Math.Min(fromLine.Start, fromLine.End));
                        double high = System.Math.Max(System.Math.Max(toLine.Start, toLine.End), System.Math.Max(fromLine.Start, fromLine.End));
                        toLine.Start = forward ? low : high;
                        toLine.End = forward ? high : low;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the place of a line or point extent to another extent of the same kind.
        /// </summary>
        private static void CopyExtent(QuadriBaseLocationalAttribute from, QuadriBaseLocationalAttribute to)
        {
            QuadriLineExtentAttribute fromLine = from as QuadriLineExtentAttribute;
            QuadriLineExtentAttribute toLine = to as QuadriLineExtentAttribute;
            if (fromLine != null && toLine != null)
            {
                toLine.RefLink = fromLine.RefLink;
                toLine.Start = fromLine.Start;
                toLine.End = fromLine.End;
                toLine.Direction = fromLine.Direction;
                toLine.SidePosition = fromLine.SidePosition;
                return;
            }
            QuadriPointExtentAttribute fromPoint = from as QuadriPointExtentAttribute;
            QuadriPointExtentAttribute toPoint = to as QuadriPointExtentAttribute;
            if (fromPoint != null && toPoint != null)
            {
                toPoint.RefLink = fromPoint.RefLink;
                toPoint.Location = fromPoint.Location;
                toPoint.Direction = fromPoint.Direction;
                toPoint.SidePosition = fromPoint.SidePosition;
            }
        }

        /// <summary>
        /// Finds the locational attribute type a new feature of the type is placed on a link by.
        /// </summary>
        public static bool FindLocationAttrType(QuadriFeatureTypeItem featureType, out QuadriLocationalAttributeType locType, out QuadriLocationalAttributeType locMemberType)
        {
            return FindLocationAttrType(featureType.LocationalAttributeTypes, out locType, out locMemberType);
        }

        /// <summary>
        /// The first line or point extent type of the set (locMemberType null), or the first list
        /// extent type whose members are line or point extents (locMemberType their type).
        /// </summary>
        public static bool FindLocationAttrType(QuadriLocationalAttributeTypeSet types, out QuadriLocationalAttributeType locType, out QuadriLocationalAttributeType locMemberType)
        {
            locType = null;
            locMemberType = null;
            for (int i = 0; i < types.Count; i++)
            {
                QuadriLocationalAttributeType type = types[i];
                if (IsOnLink(type.ExtentType))
                {
                    locType = type;
                    return true;
                }
                if (type.ExtentType == QuadriExtentType.List && type.SubLocationalAttributeTypes.Count > 0
                    && IsOnLink(type.SubLocationalAttributeTypes[0].ExtentType))
                {
                    locType = type;
                    locMemberType = type.SubLocationalAttributeTypes[0];
                    return true;
                }
            }
            return false;
        }

        private static bool IsOnLink(QuadriExtentType extentType)
        {
            return extentType == QuadriExtentType.Line || extentType == QuadriExtentType.Point;
        }

        /// <summary>
        /// Widens the box to hold another box; a null box becomes the other.
        /// </summary>
        public static void Expand(ref BoundingBox3D box, BoundingBox3D other)
        {
            if (other == null || !other.IsValid)
                return;
            box = box == null ? new BoundingBox3D(other.MinPoint, other.MaxPoint) : box + other;
        }

        /// <summary>
        /// The active window when it can zoom, else the first open window that can; null when none can.
        /// </summary>
        public static IZoom GetActiveOrFirstOpenZoomer()
        {
            UiWindowManager windows = ApplicationBase.Instance.UI.WindowManager;
            IZoom zoomer = windows.FindActiveWindow() as IZoom;
            if (zoomer != null)
                return zoomer;
            foreach (UiWindowBase window in windows.Windows)
            {
                zoomer = window as IZoom;
                if (zoomer != null)
                    return zoomer;
            }
            return null;
        }

        /// <summary>
        /// The icon of an action (an "action:subaction" id names a sub action), or null when the
        /// action is not registered.
        /// </summary>
        public static Image GetActionIcon(string actionId, IconSize size = IconSize.Px16)
        {
            ActionBase action = ApplicationBase.Instance.ActionManager.Find(actionId);
            if (action == null || action.Icons == null)
            {
                Log.DebugFormat("No icon for action {0}", actionId);
                return null;
            }
            return action.Icons.GetBestFitIcon(size);
        }

        /// <summary>
        /// True when the grid cell is covered by a merged cell.
        /// </summary>
        public static bool IsMergedCell(DataGridViewCell cell)
        {
            return cell is MergedCell;
        }

        /// <summary>
        /// The port of a set that lies at the relative location, or null.
        /// </summary>
        public static QuadriPort FindPortAtLocation(QuadriPortSet ports, double location)
        {
            for (int i = 0; i < ports.Count; i++)
            {
                QuadriPort port = ports.GetItem(i);
                if (port.Location == location)
                    return port;
            }
            return null;
        }

        /// <summary>
        /// True when the port is connected to a port of the node.
        /// </summary>
        public static bool IsConnectedTo(QuadriPort port, QuadriNetNode node)
        {
            QuadriPort connected = port.ConnectedPort;
            return connected != null && node != null && connected.NetElement.NetElementId == node.NetElementId;
        }

        /// <summary>
        /// True when the section <paramref name="next"/> starts, in its direction, at the node where
        /// the section <paramref name="last"/> ends; the links are looked up in <paramref name="netElements"/>.
        /// </summary>
        public static bool IsConnect(QuadriLocationRefLinkSection last, QuadriLocationRefLinkSection next, QuadriNetElementSet netElements)
        {
            QuadriNetElementItem lastLink = netElements.GetItemFromID(last.NetElementId);
            QuadriNetElementItem nextLink = netElements.GetItemFromID(next.NetElementId);
            if (lastLink == null || nextLink == null)
                return false;
            QuadriPort lastPort = FindPortAtLocation(lastLink.Ports, last.Direction == QuadriDirection.Backward ? last.StartPosition : last.EndPosition);
            QuadriPort nextPort = FindPortAtLocation(nextLink.Ports, next.Direction == QuadriDirection.Backward ? next.EndPosition : next.StartPosition);
            if (lastPort == null || nextPort == null || lastPort.ConnectedPort == null)
                return false;
            return IsConnectedTo(nextPort, lastPort.ConnectedPort.NetElement as QuadriNetNode);
        }

        /// <summary>
        /// Puts a temporary marker on the reference link at the relative position <paramref name="pos"/> (telling the
        /// station there) into the model's temporary objects; the marker, or null when the link has no points.
        /// </summary>
        public static LogItemMarker SetupChainageMarker(QuadriModel model, QuadriRefLink refLink, double pos)
        {
            Point3D? point = refLink.GetPointAt(pos);
            if (!point.HasValue)
                return null;
            AlignmentWraper alignment = AlignmentCache.GetAlignment(refLink);
            LogItemMarker marker = new LogItemMarker(model, point.Value,
                alignment.ComputeStation(pos).ToString("N3", CultureInfo.CurrentCulture));
            model.TemporaryObjects.AddTemporaryObject(marker);
            return marker;
        }

        /// <summary>
        /// A selection of exactly the features of the set (each feature type picked by its instances); an empty
        /// selection without features.
        /// </summary>
        public static QuadriSelection CreateSelection(QuadriFeatureSet features)
        {
            if (features == null || features.Model == null)
                return new QuadriSelection();
            QuadriSelection selection = new QuadriSelection(features.Model.ModelId);
            Dictionary<int, List<int>> featureIdsByType = new Dictionary<int, List<int>>();
            for (int i = 0; i < features.Count; i++)
            {
                QuadriFeatureItem feature = features.GetItemFromIndex(i);
                List<int> ids;
                if (!featureIdsByType.TryGetValue(feature.FeatureTypeId, out ids))
                {
                    ids = new List<int>();
                    featureIdsByType.Add(feature.FeatureTypeId, ids);
                }
                ids.Add(feature.FeatureId);
            }
            selection.FeatureQuery.SelectAll = false;
            selection.FeatureQuery.SetFeatureInstancesByType(featureIdsByType);
            return selection;
        }

        /// <summary>
        /// The feature's first line or point location as the stations along its reference link (e.g.
        /// "12: 100.000 - 250.000"), empty when it lies on none.
        /// </summary>
        public static string FormatFirstExtent(QuadriFeatureItem feature, AlignmentCache cache)
        {
            foreach (QuadriBaseLocationalAttribute loc in feature.LocationalAttributes.GetThisAndSubLocationalAttributes())
            {
                QuadriLineExtentAttribute line = loc as QuadriLineExtentAttribute;
                if (line != null && line.RefLink != null)
                {
                    AlignmentWraper alignment = AlignmentCache.GetAlignment(line.RefLink, cache);
                    return string.Format(CultureInfo.CurrentCulture, "{0}: {1:N3} - {2:N3}", line.RefLink.NetElementId,
                        alignment.ComputeStation(line.Start), alignment.ComputeStation(line.End));
                }
                QuadriPointExtentAttribute point = loc as QuadriPointExtentAttribute;
                if (point != null && point.RefLink != null)
                {
                    AlignmentWraper alignment = AlignmentCache.GetAlignment(point.RefLink, cache);
                    return string.Format(CultureInfo.CurrentCulture, "{0}: {1:N3}", point.RefLink.NetElementId, alignment.ComputeStation(point.Location));
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// True when the NVDB network editor extension is installed beside the program (its configuration is there).
        /// </summary>
        public static bool IsNvdbExtension
        {
            get { return System.IO.File.Exists(System.IO.Path.Combine(Application.StartupPath, "Extensions", "NvdbNetworkEditor", "Configuration.xml")); }
        }

        /// <summary>
        /// True when the feature may be edited against the model server: it is not yet on the server, or it is open
        /// for correction in its project.
        /// </summary>
        public static bool CanEditServerFeature(QuadriFeatureItem feature)
        {
            if (feature.FeatureState == QuadriItemServerState.New || feature.FeatureState == QuadriItemServerState.TempInserted || feature.FeatureId <= 0)
                return true;
            List<int> open = feature.Project.FeatureIDsOpenForCorrection;
            return open != null && open.Contains(feature.FeatureId);
        }

        /// <summary>
        /// True when the flags of a net element mark it as new on the model server.
        /// </summary>
        public static bool IsNew(Dictionary<string, string> flags)
        {
            string value;
            return flags != null && flags.TryGetValue("New", out value) && bool.TrueString.Equals(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True when the flags of a net element mark it as made here and not yet sent to the model server.
        /// </summary>
        public static bool IsLocalNew(Dictionary<string, string> flags)
        {
            string value;
            return flags != null && flags.TryGetValue("LocalNew", out value) && bool.TrueString.Equals(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The id and name of every attribute type the reference link parts of the model may have, or null without
        /// a model.
        /// </summary>
        public static List<KeyValuePair<int, string>> GetRefLinkPartAttributeTypeSet(QuadriModel model)
        {
            if (model == null)
                return null;
            QuadriAttributeTypeSet types = model.Project.GetRefLinkPartAttributeTypes();
            List<KeyValuePair<int, string>> result = new List<KeyValuePair<int, string>>();
            for (int i = 0; i < types.Count; i++)
                result.Add(new KeyValuePair<int, string>(types[i].Id, types[i].Name));
            return result;
        }

        /// <summary>
        /// Zooms the plan window (the active one, or the first open one that can zoom) to the feature; the window, or
        /// null when no window can zoom or the feature has no place to show.
        /// </summary>
        public static IZoom ZoomToObjInPlanWindow(QuadriFeatureItem feature)
        {
            IZoom zoomer = GetActiveOrFirstOpenZoomer();
            BoundingBox3D box = feature.BoundingBox;
            if (zoomer == null || box == null)
                return null;
            zoomer.ZoomToExtent(box);
            return zoomer;
        }

        /// <summary>
        /// Checks the features before their edits are applied on <paramref name="date"/>: a feature's version must
        /// not end before it starts nor start after the date, and each of its line extents must lie on a reference
        /// link. Each fault is told in the log; false when there is any.
        /// </summary>
        public static bool Validate(QuadriFeatureSet features, DateTime date, Cyvovo.Core.Log.IUserLog log)
        {
            bool valid = true;
            for (int i = 0; i < features.Count; i++)
            {
                QuadriFeatureItem feature = features.GetItem(i);
                DateTime? start = feature.VersionStartDate;
                DateTime? end = feature.VersionEndDate;
                if ((start.HasValue && end.HasValue && end.Value < start.Value) || (start.HasValue && start.Value > date))
                {
                    log.Error(string.Format("{0}: the version is valid from {1} to {2}", feature, start, end));
                    valid = false;
                }
                foreach (QuadriBaseLocationalAttribute loc in feature.LocationalAttributes.GetThisAndSubLocationalAttributes())
                {
                    QuadriLineExtentAttribute line = loc as QuadriLineExtentAttribute;
                    if (line != null && line.RefLink == null)
                    {
                        log.Error(string.Format("{0}: a line location lies on no reference link", feature));
                        valid = false;
                    }
                }
            }
            return valid;
        }

        /// <summary>
        /// Makes a new version of the feature from <paramref name="startDate"/>: a copy that keeps its lasting id and
        /// starts then, while the feature's own version ends then. The copy is added to
        /// <paramref name="newFeatures"/>; a feature versioned as related to another (<paramref name="related"/>) also
        /// to <paramref name="relatedDs"/>, made when null.
        /// </summary>
        public static QuadriFeatureItem NewFeatureVersion(QuadriFeatureItem feature, bool related, DateTime startDate, ref QuadriFeatureSet relatedDs, List<QuadriFeatureItem> newFeatures)
        {
            QuadriFeatureItem version = feature.Project.GetEmptyFeatureSet().CreateFeatureCopy(feature, true);
            version.VersionStartDate = startDate;
            version.VersionEndDate = feature.VersionEndDate;
            feature.VersionEndDate = startDate;
            newFeatures.Add(version);
            if (related)
            {
                if (relatedDs == null)
                    relatedDs = feature.Project.GetEmptyFeatureSet();
                relatedDs.AddItem(version);
            }
            return version;
        }

        /// <summary>
        /// Cuts the feature's line extent on the net element at <paramref name="relPos"/>: with
        /// <paramref name="keepBefore"/> it keeps the part before the position, else the part after; the cut extent,
        /// or null when no line extent of the feature runs over the position there.
        /// </summary>
        public static QuadriBaseLocationalAttribute RelocateLocation(QuadriFeatureItem feature, int netElementId, double relPos, bool keepBefore)
        {
            foreach (QuadriBaseLocationalAttribute loc in feature.LocationalAttributes.GetThisAndSubLocationalAttributes())
            {
                QuadriLineExtentAttribute line = loc as QuadriLineExtentAttribute;
                if (line == null || line.RefLink == null || line.RefLink.NetElementId != netElementId)
                    continue;
                double from = Math.Min(line.Start, line.End);
                double to = Math.Max(line.Start, line.End);
                if (relPos <= from || to <= relPos)
                    continue;
                if (keepBefore)
                    SetRange(line, from, relPos);
                else
                    SetRange(line, relPos, to);
                return line;
            }
            return null;
        }

        /// <summary>
        /// Takes the feature off the stretches of the segments: a line extent that a segment covers wholly is
        /// removed, one it covers in part is shortened (and one it cuts in the middle becomes two).
        /// </summary>
        public static void RemoveLocationalAttr(QuadriFeatureItem feature, IEnumerable<Cyvovo.Novapoint.Core.UI.SegmentEditor.SegmentInfor> segs)
        {
            foreach (Cyvovo.Novapoint.Core.UI.SegmentEditor.SegmentInfor seg in segs)
            {
                if (seg.RefLink != null)
                    RemoveExtent(feature.LocationalAttributes, seg.RefLink.NetElementId, Math.Min(seg.RelFrom, seg.RelTo), Math.Max(seg.RelFrom, seg.RelTo));
            }
        }

        private static void RemoveExtent(QuadriBaseLocationalAttributeSet set, int netElementId, double from, double to)
        {
            for (int i = set.Count - 1; i >= 0; i--)
            {
                QuadriBaseLocationalAttribute loc = set.GetLocationalAttributeAt(i);
                QuadriListExtentAttribute list = loc as QuadriListExtentAttribute;
                if (list != null)
                {
                    RemoveExtent(list.List, netElementId, from, to);
                    continue;
                }
                QuadriLineExtentAttribute line = loc as QuadriLineExtentAttribute;
                if (line == null || line.RefLink == null || line.RefLink.NetElementId != netElementId)
                    continue;
                double start = Math.Min(line.Start, line.End);
                double end = Math.Max(line.Start, line.End);
                if (to <= start || end <= from)
                    continue;
                bool keepBefore = start < from;
                bool keepAfter = to < end;
                if (keepBefore)
                    SetRange(line, start, from);
                else if (keepAfter)
                    SetRange(line, to, end);
                if (keepBefore && keepAfter)
                {
                    QuadriLocationalAttributeList parentList = set as QuadriLocationalAttributeList;
                    QuadriLineExtentAttribute rest = (parentList != null
                        ? parentList.CreateNewLocationalAttribute()
                        : ((QuadriLocationalAttributeSet)set).CreateNewLocationalAttribute(line.GetId())) as QuadriLineExtentAttribute;
                    rest.RefLink = line.RefLink;
                    rest.Direction = line.Direction;
                    rest.SidePosition = line.SidePosition;
                    SetRange(rest, to, end);
                }
                else if (!keepBefore && !keepAfter)
                {
                    if (set is QuadriLocationalAttributeList)
                        ((QuadriLocationalAttributeList)set).DeleteLocationalAttributeAt(i);
                    else
                        ((QuadriLocationalAttributeSet)set).DeleteLocationalAttribute(line.GetId());
                }
            }
        }

        /// <summary>
        /// Sets a line extent's range, keeping the order its start and end had.
        /// </summary>
        private static void SetRange(QuadriLineExtentAttribute line, double from, double to)
        {
            if (line.Start <= line.End)
            {
                line.Start = from;
                line.End = to;
            }
            else
            {
                line.Start = to;
                line.End = from;
            }
        }

        /// <summary>
        /// Turns the feature's line extents the other way along their links. With the NVDB extension the feature's
        /// values that depend on the direction are read again, so it is added to <paramref name="featuresNeedReApply"/>.
        /// </summary>
        public static void TurnDirection(QuadriFeatureItem feature, bool isNvdbExtension, List<QuadriFeatureItem> featuresNeedReApply)
        {
            bool turned = false;
            foreach (QuadriBaseLocationalAttribute loc in feature.LocationalAttributes.GetThisAndSubLocationalAttributes())
            {
                QuadriLineExtentAttribute line = loc as QuadriLineExtentAttribute;
                if (line == null)
                    continue;
                if (line.Direction == QuadriDirection.Forward)
                    line.Direction = QuadriDirection.Backward;
                else if (line.Direction == QuadriDirection.Backward)
                    line.Direction = QuadriDirection.Forward;
                else
                    continue;
                turned = true;
            }
            if (turned && isNvdbExtension && !featuresNeedReApply.Contains(feature))
                featuresNeedReApply.Add(feature);
        }

        /// <summary>
        /// The open model of the id, or the given model when none is open under that id.
        /// </summary>
        public static QuadriModel FindModelOrDefault(Guid modelId, QuadriModel defaultModel)
        {
            return (Binder.Current?.FindModel(modelId) as QuadriModel) ?? defaultModel;
        }
    }
}
