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
        public static QuadriLineExtentAttribute FindLineExtent(QuadriFeatureItem feature, QuadriRefLink refLink, double relPos = -1d)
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
        /// target's list of that type, a single extent fills a type the target lacks.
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
        /// The open model of the id, or the given model when none is open under that id.
        /// </summary>
        public static QuadriModel FindModelOrDefault(Guid modelId, QuadriModel defaultModel)
        {
            return (Binder.Current?.FindModel(modelId) as QuadriModel) ?? defaultModel;
        }
    }
}
