using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.OSG;

namespace Cyvovo.Novapoint.Core.Network.EditRefLinkFSM
{
    public partial class FSM
    {
        /// <param name="minimumRefLinkPartLength">The shortest a part may become.</param>
        /// <param name="allowRingCurve">Whether a link may be edited into a ring.</param>
        /// <param name="updateMeasurementAttr">Whether a part whose line changes gets the new length as its measured one.</param>
        public FSM(IModel model, IObjectItem editItem, ValueType modifyDate, double minimumRefLinkPartLength, bool allowRingCurve, bool updateMeasurementAttr)
            : base(model, editItem, modifyDate)
        {
            m_UndoStack = new Stack<PolyLineInfo>();
            m_RedoStack = new Stack<PolyLineInfo>();
            m_PrevCursor = new OsgCursorRef();
            m_EditCursor = new OsgCursorRef();
            m_HUD = new OsgHudRef();
            m_HistoricalRefLinkPartGeometryCache = new Dictionary<int, LineString3D>();
            m_RefLinkPartConnectedInfo = new Dictionary<int, Dictionary<int, RefLinkPartPointInfo>>();
            m_FirstTime = true;
            m_minimumRefLinkPartLength = minimumRefLinkPartLength;
            m_allowRingCurve = allowRingCurve;
            m_UpdateMeasurementAttr = updateMeasurementAttr;
            bool constructed = false;
            try
            {
                init();
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Dispose(true);
                }
            }
        }

        /// <summary>
        /// The cursor the 3D view shows while a link is edited.
        /// </summary>
        private unsafe OsgCursor* getEditCursor()
        {
            return m_EditCursor.GetCursor();
        }

        /// <summary>
        /// Gives the part whose line changed the new line's length as its measured length.
        /// </summary>
        private void UpdateRefLinkPartAttributes(QuadriRefLinkPart refLinkPart, double length)
        {
            refLinkPart.Length = length;
        }

        /// <summary>
        /// Moves the grip held (the editing lines' point at <see cref="VertexSelected"/>) to the point; with
        /// <paramref name="moveConnected"/> the ends of the other lines joined there go with it.
        /// </summary>
        public void moveSelectedDragger(Point3D point, bool moveConnected)
        {
            if (null == m_VertexSelected)
            {
                return;
            }
            Point3D selected = (Point3D)m_VertexSelected;
            bool moved = false;
            foreach (LineInfo line in PrimaryPolylines)
            {
                foreach (Point3DInfo vertex in line.Where(v => v.Point.IsEqualTo(selected)))
                {
                    if (!moved || moveConnected)
                    {
                        vertex.X = point.X;
                        vertex.Y = point.Y;
                        vertex.Z = point.Z;
                        moved = true;
                    }
                }
            }
            m_VertexSelected = point;
        }

        /// <summary>
        /// Gathers the objects near the mouse the grip held can snap to (each ref link hit but the edited one, where it
        /// comes nearest, and the objects on it there) and, with <paramref name="enableConnectTo"/>, those it can be
        /// connected to (a node at that place, else the link), each with whether it is a node.
        /// </summary>
        public void collectObjectsForSnapAndConnect(OSGParamArgs osgArgs, double distance, bool enableConnectTo)
        {
            m_SnapObjects.Clear();
            m_ConnectObjects.Clear();
            Point3D point = osgArgs.MouseWorldCoords;
            HashSet<int> found = new HashSet<int>();
            foreach (IntersectionData data in osgArgs.IntersectionInfo.IntersectedFeatures)
            {
                QuadriRefLink refLink = Helper.ExtractRefLink(data.ObjectItem);
                if (null == refLink || !found.Add(refLink.NetElementId) || EditRefLinkParts.Any(part => part.RefLink.NetElementId == refLink.NetElementId))
                {
                    continue;
                }
                ValueType nearest = Helper.GetNearestConnectionPoint(refLink, point, distance);
                if (null == nearest)
                {
                    continue;
                }
                ObjectInfo onLink = new ObjectInfo(refLink, nearest, refLink.ToString());
                m_SnapObjects.Add(onLink);
                m_SnapObjects.AddRange(Helper.getConnectableObjects(refLink, point, distance, 50));
                if (enableConnectTo)
                {
                    QuadriNetNode node = Helper.GetConnectedNetNodeAtPoint(refLink, nearest, distance);
                    m_ConnectObjects.Add(null != node
                        ? new KeyValuePair<ObjectInfo, bool>(new ObjectInfo(node, Helper.GetPoint(node), node.ToString()), true)
                        : new KeyValuePair<ObjectInfo, bool>(onLink, false));
                }
            }
        }

        /// <summary>
        /// The lines of the historical parts next to the part at its start with their end there moved to the
        /// destination, added to (or changed in) the lines given by part number.
        /// </summary>
        protected void getModifyHistoricalNeighborPartAtStart(Dictionary<int, LineString3D> modifiedLines, QuadriRefLink editRefLink, int currentPartNumber, ValueType destination)
        {
            moveNeighborPartEnds(modifiedLines, editRefLink, getNeighborHistoricalRefLinkPartNumberAtStart(editRefLink, currentPartNumber), (Point3D)destination);
        }

        /// <summary>
        /// As <see cref="getModifyHistoricalNeighborPartAtStart"/>, for the historical parts next to the part at its end.
        /// </summary>
        protected void getModifyHistoricalNeighborPartAtEnd(Dictionary<int, LineString3D> modifiedLines, QuadriRefLink editRefLink, int currentPartNumber, ValueType destination)
        {
            moveNeighborPartEnds(modifiedLines, editRefLink, getNeighborHistoricalRefLinkPartNumberAtEnd(editRefLink, currentPartNumber), (Point3D)destination);
        }

        private void moveNeighborPartEnds(Dictionary<int, LineString3D> modifiedLines, QuadriRefLink editRefLink, List<KeyValuePair<int, AttachPortPos>> neighbors, Point3D destination)
        {
            foreach (KeyValuePair<int, AttachPortPos> neighbor in neighbors ?? new List<KeyValuePair<int, AttachPortPos>>())
            {
                LineString3D line;
                if (!modifiedLines.TryGetValue(neighbor.Key, out line))
                {
                    QuadriRefLinkPart part = Helper.GetRefLinkPart(editRefLink, neighbor.Key);
                    line = new LineString3D(editRefLink.GetPoints(part.StartPort.Location, part.EndPort.Location).Select(p => new Point3D(p[0], p[1], p.Length > 2 ? p[2] : 0.0)));
                    modifiedLines[neighbor.Key] = line;
                }
                line[AttachPortPos.Start == neighbor.Value ? 0 : line.Count - 1] = destination;
            }
        }
    }
}
