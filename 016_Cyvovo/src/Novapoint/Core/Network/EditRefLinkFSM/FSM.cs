/*
 * Drives interactive editing of the polylines that make up the parts of one ref link in a topology
 * network, as a state machine built on the OSG editing base class. init resets the editing state
 * and loads the state graph from a .gv file, and setupEditRefLinkParts fills the list of parts to
 * edit. During editing, collectConnectedPointInfo records which ends of consecutive primary
 * polylines share a port, and the undo and redo stacks hold PolyLineInfo snapshots. commit queues
 * one command per modified polyline, plus commands for connected nodes and affected ref links,
 * runs them as one batch, then moves historical neighbour parts in a second batch. clearEditing
 * and Dispose tear the state and the native HUD and cursor references down again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Wizard;
using Cyvovo.Novapoint.Core.UI.OSG;
using log4net.Core;

namespace Cyvovo.Novapoint.Core.Network.EditRefLinkFSM
{
    public partial class FSM : OsgEditingBaseFSM.FSM
    {
        #region Fields

        /// <summary>
        /// When true, commit passes UpdateRefLinkPartAttributes as the callback of each
        /// ApplyRefLinkPartGeometryCommand; when false the callback is null, so only the geometry
        /// is applied.
        /// </summary>
        private bool m_UpdateMeasurementAttr;
        /// <summary>
        /// Parts under edit. The RefLink of element 0 is the ref link that commit and
        /// getConnectedNetNode work on. The first part added also decides m_IsEditHistorical.
        /// </summary>
        private List<QuadriRefLinkPart> m_EditRefLinkParts;
        private bool m_EnableConnectTo;
        private bool m_IsInitial;
        private ValueType m_VertexSelected;
        /// <summary>
        /// LIFO snapshots of the primary polylines, reached only through the push, pop, peek and
        /// count wrappers below.
        /// </summary>
        private readonly Stack<PolyLineInfo> m_UndoStack;
        private readonly Stack<PolyLineInfo> m_RedoStack;
        /// <summary>
        /// Reset to 0 by clearEditing.
        /// </summary>
        private int m_SelectedFeatureId;
        private ContextMenuStrip m_ContextMenu;

        /// <summary>
        /// Lets setEditHUDCursor capture the HUD's cursor only on its first call, so later calls do
        /// not overwrite the saved cursor with the edit cursor.
        /// </summary>
        private bool m_FirstTime;
        /// <summary>
        /// Cursor that restoreHUDCursor puts back. It is captured before the edit cursor is first
        /// set.
        /// </summary>
        private readonly OsgCursorRef m_PrevCursor;
        private readonly OsgCursorRef m_EditCursor;
        /// <summary>
        /// Native HUD reference set by setEditHUDCursor. restoreHUDCursor checks it with valid()
        /// before use.
        /// </summary>
        private readonly OsgHudRef m_HUD;
        // store modified RefLinkPart's geometry
        private readonly Dictionary<int, LineString3D> m_HistoricalRefLinkPartGeometryCache;

        // store connected point information for each polyline

        private readonly Dictionary<int, Dictionary<int, RefLinkPartPointInfo>> m_RefLinkPartConnectedInfo;
        private PolyLineInfo m_PolyLinesIncompleteInfo;
        /// <summary>
        /// Baseline for isConnectingPointChanged. It is indexed by the same line and point indices
        /// as PrimaryPolylines.
        /// </summary>
        private PolyLineInfo m_OriginalPolyLinesInfo;

        // Store SnapObjects and ConnectObjects for native OSG part
        private List<ObjectInfo> m_SnapObjects;
        /// <summary>
        /// Candidates for connection, each paired with a flag. Like the snap list, it is recreated
        /// in init and emptied in clearEditing.
        /// </summary>
        private List<KeyValuePair<ObjectInfo, bool>> m_ConnectObjects;

        /// <summary>
        /// Set by outside callers and reset to false in init.
        /// </summary>
        private bool m_LMousePressedFromSQODState;
        private bool m_CommittedFromSQODState;

        private double m_minimumRefLinkPartLength;
        private bool m_allowRingCurve;
        #endregion Fields

        #region properties
        /// <summary>
        /// Returns the live list, not a copy, so setupEditRefLinkParts and any caller that adds to
        /// it change the FSM's own state.
        /// </summary>
        public List<QuadriRefLinkPart> EditRefLinkParts => m_EditRefLinkParts;

        public ValueType VertexSelected => m_VertexSelected;

        public ContextMenuStrip SnapContextMenu => m_ContextMenu;

        public PolyLineInfo PolyLinesIncompleteInfo { get => m_PolyLinesIncompleteInfo; set => m_PolyLinesIncompleteInfo = value; }

        public PolyLineInfo OriginalPolyLinesInfo { get => m_OriginalPolyLinesInfo; set => m_OriginalPolyLinesInfo = value; }

        public bool EnableConnectTo { get => m_EnableConnectTo; set => m_EnableConnectTo = value; }

        // using for osg part

        public List<ObjectInfo> SnapObjects => m_SnapObjects;

        public List<KeyValuePair<ObjectInfo, bool>> ConnectObjects => m_ConnectObjects;

        public bool LMousePressedFromSQODState { get => m_LMousePressedFromSQODState; set => m_LMousePressedFromSQODState = value; }
        public bool CommittedFromSQODState { get => m_CommittedFromSQODState; set => m_CommittedFromSQODState = value; }

        public double MinimumRefLinkPartLength => m_minimumRefLinkPartLength;

        public bool AllowRingCurve => m_allowRingCurve;
        #endregion properties

        #region Properties

        public bool UpdateMeasurementAttr { get => m_UpdateMeasurementAttr; set => m_UpdateMeasurementAttr = value; }

        #endregion Properties

        /// <summary>
        /// Order matters here. ensureCanActive runs first, then every collection is recreated and
        /// the flags are reset. The dragger is enabled only when OSG arguments exist, and the state
        /// graph is loaded last.
        /// </summary>
        protected void init()
        {
            ensureCanActive();
            m_IsInitial = true;
            m_EditRefLinkParts = new List<QuadriRefLinkPart>();
            m_ContextMenu = new UnfilterMouseMsgContextMenu();
            m_ConnectObjects = new List<KeyValuePair<ObjectInfo, bool>>();
            m_SnapObjects = new List<ObjectInfo>();
            m_IsEditHistorical = false;
            m_EnableConnectTo = false;
            m_LMousePressedFromSQODState = false;
            m_CommittedFromSQODState = false;

            // Dragger calls need the last valid OSG arguments, so the call is skipped without
            // them. clearEditing uses the same guard when it disables the dragger.
            if (LastValidOsgArgs != null)
            {
                enableDragger(true);
            }
            EnvironmentBase environment = ApplicationBase.Instance.Environment;
            // The graph file path is built by joining AppPath and the fixed relative folder and
            // file name.
            string fileName = EnvironmentBase.AppPath + "\\Configuration\\FSMs\\" + "EditRefLinkFSM.gv";
            LoadFromGv(fileName);
        }

        /// <summary>
        /// Only the "gvFile" property triggers a reload of the state graph from the given path. The
        /// `as string` cast passes null for a value that is not a string. Every other property name
        /// is ignored.
        /// </summary>
        public override void OnPropertyChanged(string propName, object propValue)
        {
            if (propName == "gvFile")
            {
                LoadFromGv(propValue as string);
            }
        }

        #region using by native part
        /// <summary>
        /// Get feature id by renderPolyline index. If cannot find then return false.
        /// </summary>
        /// <param name="objectId"></param>
        /// <param name="renderPolylineIndex"></param>
        /// <returns></returns>
        public unsafe bool getObjectId(ulong* objectId, int renderPolylineIndex)
        {
            *objectId = int.MaxValue;
            // Scans PrimaryFeatureIndices linearly. Each key is a feature id and each value is a
            // render polyline index. The output is set to int.MaxValue first, so a failed search
            // leaves that value. Example: pairs (7,0),(9,1) with index 1 give objectId 9 and true;
            // index 2 gives false and int.MaxValue; an empty collection gives false at once.
            IEnumerator<KeyValuePair<ulong, ulong>> primaryFeatureEnumator = PrimaryFeatureIndices.GetEnumerator();
            if (null != primaryFeatureEnumator && primaryFeatureEnumator.MoveNext())
            {
                ulong renderLinestringIndex = (ulong)renderPolylineIndex;
                // Stops at the first pair whose value matches, so if two features share a render
                // index, the one enumerated first wins.
                while (primaryFeatureEnumator.Current.Value != renderLinestringIndex)
                {
                    if (!primaryFeatureEnumator.MoveNext())
                    {
                        return false;
                    }
                }
                // find index
                var current = primaryFeatureEnumator.Current;
                *objectId = current.Key;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stack push, pop and peek wrappers. Pop and Peek on an empty Stack throw
        /// InvalidOperationException, so callers check countUndoStack or countRedoStack first.
        /// </summary>
        public void pushUndoStack(PolyLineInfo polylines)
        {
            m_UndoStack.Push(polylines);
        }

        public PolyLineInfo popUndoStack()
        {
            return m_UndoStack.Pop();
        }

        public PolyLineInfo peekUndoStack()
        {
            return m_UndoStack.Peek();
        }

        public int countUndoStack()
        {
            return m_UndoStack.Count;
        }

        public void pushRedoStack(PolyLineInfo polylines)
        {
            m_RedoStack.Push(polylines);
        }

        public PolyLineInfo popRedoStack()
        {
            return m_RedoStack.Pop();
        }

        public PolyLineInfo peekRedoStack()
        {
            return m_RedoStack.Peek();
        }

        public int countRedoStack()
        {
            return m_RedoStack.Count;
        }

        public void clearRedoStack()
        {
            m_RedoStack.Clear();
        }

        /// <summary>
        /// Queued commands are dropped first so nothing pending can run after the reset. Then the
        /// tooltip is turned off, the object context menu is turned back on, and edit mode stops
        /// before the caches and lists are emptied.
        /// </summary>
        public override void clearEditing()
        {
            clearCommands();
            EnableToolTip(false);
            enableSelectObjectContextMenu(true);
            stopEditMode();
            m_HistoricalRefLinkPartGeometryCache.Clear();
            m_ConnectObjects.Clear();
            m_SnapObjects.Clear();
            m_EditRefLinkParts.Clear();
            m_SelectedFeatureId = 0;
            if (LastValidOsgArgs != null)
            {
                enableDragger(false);
            }
        }

        /// <summary>
        /// After the base class clears highlights, the primary editing lines are drawn again so
        /// they stay visible.
        /// </summary>
        public override void clearHighLight()
        {
            base.clearHighLight();
            renderPrimaryEditingLines();
        }

        /// <summary>
        /// Stores the HUD in m_HUD. On the first call only, the HUD's current cursor is saved into
        /// m_PrevCursor. The edit cursor is installed on every call.
        /// </summary>
        public unsafe void setEditHUDCursor(OsgHUD* hud)
        {
            m_HUD.op_Assign(hud);
            if (m_FirstTime)
            {
                // The cursor is read through m_HUD, which was assigned from hud just above.
                m_PrevCursor.op_Assign(m_HUD.op_MemberSelection()->getCursor());
            }
            m_FirstTime = false;
            hud->setCursor(getEditCursor(), OsgHUD.CursorSettings.MemberSelection);
        }

        /// <summary>
        /// Does nothing if no valid HUD was ever stored. Otherwise it puts back the cursor captured
        /// by the first setEditHUDCursor call.
        /// </summary>
        public unsafe void restoreHUDCursor()
        {
            if (m_HUD.valid())
            {
                OsgHUD* hud = m_HUD.op_MemberSelection();
                hud->setCursor(m_PrevCursor.GetCursor(), OsgHUD.CursorSettings.Valid);
            }
        }
        #endregion using by native part

        #region using by SQOD

        // Clear record.
        public void clearRefLinkPartPointInfo()
        {
            // collectConnectedPointInfo only adds or overwrites entries, so call this first to
            // drop links left over from an earlier set of polylines.
            m_RefLinkPartConnectedInfo.Clear();
        }

        /// <summary>
        /// Uses the argument only as a null guard. The connection map is always rebuilt from
        /// PrimaryPolylines.
        /// </summary>
        public void collectRefLinkPartPointInfo(QuadriRefLink refLink)
        {
            if (null != refLink)
            {
                collectConnectedPointInfo();
            }
        }

        /// <summary>
        /// Like the ref link overload: the argument only guards against null, and the data comes
        /// from PrimaryPolylines.
        /// </summary>
        public void collectRefLinkPartPointInfo(List<QuadriRefLinkPart> refLinkParts)
        {
            if (null != refLinkParts)
            {
                collectConnectedPointInfo();
            }
        }

        public void collectConnectedPointInfo()
        {
            QuadriNovapointGenericNetworkAPI.checkLicense();
            PolyLineInfo polylines = PrimaryPolylines;
            int beginLineIndex = -1;
            int endLineIndex = -1;
            int beginPointIndex = -1;
            int endPointIndex = -1;
            int currentLineIndex = -1;
            int lastLineIndex = -1;
            int nextLineIndex = -1;
            int lineIndex = 0;
            // Find the first valid line
            if (lineIndex < polylines.Count)
            {
                // Skips null or empty leading polylines to find the first usable reference line.
                // If all are empty, lineIndex reaches Count and the loop below does not run.
                do
                {
                    if (null != polylines[lineIndex] && polylines[lineIndex].Count > 0)
                    {
                        beginLineIndex = polylines[lineIndex].StartPortNumber;
                        endLineIndex = polylines[lineIndex].EndPortNumber;
                        currentLineIndex = lineIndex;
                        break;
                    }
                    ++lineIndex;
                }
                while (lineIndex < polylines.Count);
            }
            // Collect all connected point info
            for (lineIndex = lineIndex + 1; lineIndex < polylines.Count; ++lineIndex)
            {
                if (null == polylines[lineIndex] || polylines[lineIndex].Count == 0)
                {
                    continue;
                }
                beginPointIndex = polylines[lineIndex].StartPortNumber;
                endPointIndex = polylines[lineIndex].EndPortNumber;
                // The branches are tried in order and the first match wins, so at most one link is
                // recorded per neighbouring pair. The != -1 checks stop two portless ends from
                // counting as joined.
                if (beginPointIndex == beginLineIndex && beginPointIndex != -1)
                {
                    nextLineIndex = 0;
                    lastLineIndex = 0;
                }
                else if (beginPointIndex == endLineIndex && beginPointIndex != -1)
                {
                    nextLineIndex = 0;
                    lastLineIndex = -1;
                }
                else if (endPointIndex == beginLineIndex && endPointIndex != -1)
                {
                    nextLineIndex = -1;
                    lastLineIndex = 0;
                }
                else if (endPointIndex == endLineIndex && endPointIndex != -1)
                {
                    nextLineIndex = -1;
                    lastLineIndex = -1;
                }
                else
                {
                    // it's seperated in map
                    beginLineIndex = beginPointIndex;
                    endLineIndex = endPointIndex;
                    currentLineIndex = lineIndex;
                    continue;
                }
                // the points are connected
                if (!m_RefLinkPartConnectedInfo.ContainsKey(currentLineIndex))
                {
                    m_RefLinkPartConnectedInfo[currentLineIndex] = new Dictionary<int, RefLinkPartPointInfo>();
                }
                m_RefLinkPartConnectedInfo[currentLineIndex][lastLineIndex] = new RefLinkPartPointInfo(lineIndex, nextLineIndex);
                if (!m_RefLinkPartConnectedInfo.ContainsKey(lineIndex))
                {
                    m_RefLinkPartConnectedInfo[lineIndex] = new Dictionary<int, RefLinkPartPointInfo>();
                }
                m_RefLinkPartConnectedInfo[lineIndex][nextLineIndex] = new RefLinkPartPointInfo(currentLineIndex, lastLineIndex);
                //save the info
                beginLineIndex = beginPointIndex;
                endLineIndex = endPointIndex;
                currentLineIndex = lineIndex;
            }
        }

        /// <summary>
        /// Looks up the link at the start end, key 0. The outputs are the connected polyline's
        /// index and its end marker (0 start, -1 end). They are left untouched when false is
        /// returned.
        /// </summary>
        public unsafe bool getConnectedStartPointInfo(int lineIndex, int* connectedLineIndex, int* connectedPointIndex)
        {
            if (!m_RefLinkPartConnectedInfo.ContainsKey(lineIndex))
            {
                return false;
            }
            if (!m_RefLinkPartConnectedInfo[lineIndex].ContainsKey(0))
            {
                return false;
            }
            *connectedLineIndex = m_RefLinkPartConnectedInfo[lineIndex][0].RefLinkPartIndex;
            *connectedPointIndex = m_RefLinkPartConnectedInfo[lineIndex][0].PointIndex;
            return true;
        }

        /// <summary>
        /// Same as the start-point lookup, but for the end, stored under key -1.
        /// </summary>
        public unsafe bool getConnectedEndPointInfo(int lineIndex, int* connectedLineIndex, int* connectedPointIndex)
        {
            if (!m_RefLinkPartConnectedInfo.ContainsKey(lineIndex))
            {
                return false;
            }
            if (!m_RefLinkPartConnectedInfo[lineIndex].ContainsKey(-1))
            {
                return false;
            }
            *connectedLineIndex = m_RefLinkPartConnectedInfo[lineIndex][-1].RefLinkPartIndex;
            *connectedPointIndex = m_RefLinkPartConnectedInfo[lineIndex][-1].PointIndex;
            return true;
        }

        /// <summary>
        /// A null part is ignored. Only the first part added to an empty list sets
        /// m_IsEditHistorical, which is true when that part has an EndDate.
        /// </summary>
        public void setupEditRefLinkParts(QuadriRefLinkPart selectedRefLinkPart)
        {
            if (null != selectedRefLinkPart)
            {
                if (0 == EditRefLinkParts.Count)
                {
                    m_IsEditHistorical = selectedRefLinkPart.EndDate != null;
                }
                EditRefLinkParts.Add(selectedRefLinkPart);
            }
        }

        /// <summary>
        /// Appends every part of the ref link by index without clearing the list or setting
        /// m_IsEditHistorical. The dragger is enabled first when OSG arguments exist.
        /// </summary>
        public void setupEditRefLinkParts(QuadriRefLink selectedRefLink)
        {
            if (LastValidOsgArgs != null)
            {
                enableDragger(true);
            }
            if (null != selectedRefLink)
            {
                QuadriRefLinkPartSet refLinkParts = selectedRefLink.GetRefLinkParts();
                for (int i = 0; i < refLinkParts.Count; ++i)
                {
                    QuadriRefLinkPart part = refLinkParts.GetItem(i);
                    EditRefLinkParts.Add(part);
                }
            }
        }

        /// <summary>
        /// Returns the node connected at an end point of a polyline, or null. It needs parts under
        /// edit, a valid polyline index, a point below the point count, and a point flagged
        /// HasConnection. Point 0 maps to StartPortNumber and the last point to EndPortNumber; in a
        /// one-point line, index 0 takes the start port. The port is found among the edited ref
        /// link's ports. Its connected element is null when it is not a QuadriNetNode.
        /// </summary>
        public QuadriNetNode getConnectedNetNode(int polylineIndex, int pointIndex)
        {
            QuadriNetNode connectedNode = null;
            if (0 == EditRefLinkParts.Count)
            {
                return null;
            }
            QuadriRefLink editedRefLink = EditRefLinkParts[0].RefLink;
            PolyLineInfo lines = PrimaryPolylines;
            int lineCount = lines.Count;
            if (0 == lineCount || polylineIndex >= lineCount || polylineIndex < 0)
            {
                return null;
            }
            int pointCount = lines[polylineIndex].Count;
            if (pointIndex >= pointCount)
            {
                return null;
            }
            if (lines[polylineIndex][pointIndex].HasConnection)
            {
                int portNumber = -1;
                if (pointIndex == 0)
                {
                    portNumber = lines[polylineIndex].StartPortNumber;
                }
                else if (pointIndex == pointCount - 1)
                {
                    portNumber = lines[polylineIndex].EndPortNumber;
                }
                QuadriNetElementItem connectedElement = Helper.GetPort(editedRefLink.Ports, portNumber).ConnectedPort.NetElement as QuadriNetElementItem;
                connectedNode = connectedElement as QuadriNetNode; // may be null
            }
            return connectedNode;
        }

        /// <summary>
        /// Returns false for a null target or when nothing is being edited. The snap rule is
        /// checked only when the point already hangs on a different node. An unconnected point, or
        /// one already on the target node, may snap.
        /// </summary>
        public bool canSnapToNode(int polylineIndex, int pointIndex, QuadriNetNode targetNode)
        {
            if (null == targetNode)
            {
                return false;
            }
            if (0 == EditRefLinkParts.Count)
            {
                return false;
            }
            QuadriNetNode connectedNode = getConnectedNetNode(polylineIndex, pointIndex);
            if (null != connectedNode && connectedNode.NetElementId != targetNode.NetElementId)
            {
                return Helper.CanSnapNetNodeToNetNode(connectedNode, targetNode, true);
            }
            return true;
        }

        /// <summary>
        /// Both checks must pass. First, a node already at the point must be allowed onto the
        /// target ref link at the world point. Second, if the target ref link has a node within
        /// snapDistance of that point, snapping to that node must also be allowed.
        /// </summary>
        public bool canSnapToRefLink(int polylineIndex, int pointIndex, QuadriRefLink targetRefLink, ValueType worldConnectingPoint, double snapDistance)
        {
            QuadriNetNode connectedNode = getConnectedNetNode(polylineIndex, pointIndex);
            if (null != connectedNode)
            {
                if (!Helper.CanSnapNetNodeToRefLink(connectedNode, targetRefLink, worldConnectingPoint, true))
                {
                    return false;
                }
            }
            QuadriNetNode targetNode = Helper.GetConnectedNetNodeAtPoint(targetRefLink, worldConnectingPoint, snapDistance);
            bool returnResult = true;
            if (null != targetNode)
            {
                returnResult = canSnapToNode(polylineIndex, pointIndex, targetNode);
            }
            return returnResult;
        }

        /// <summary>
        /// A line or point index beyond the current polylines counts as changed (true). Otherwise
        /// it returns true when the original and current coordinates differ by IsEqualTo.
        /// </summary>
        public bool isConnectingPointChanged(int connectingLineIndex, int connectingPointIndex)
        {
            if (connectingLineIndex >= PrimaryPolylines.Count)
            {
                return true;
            }
            if (connectingPointIndex >= PrimaryPolylines[connectingLineIndex].Count)
            {
                return true;
            }
            Point3DInfo oldPos = m_OriginalPolyLinesInfo[connectingLineIndex][connectingPointIndex];
            Point3DInfo newPos = PrimaryPolylines[connectingLineIndex][connectingPointIndex];
            Point3D oldP3D = oldPos.Point;
            Point3D newP3D = newPos.Point;
            return !oldP3D.IsEqualTo(newP3D);
        }

        /// <summary>
        /// Nothing happens unless parts are being edited and primary polylines exist. Commands are
        /// queued in a fixed order and run as one batch. The order is: geometry per modified
        /// polyline, then positions stored (plus ports adjusted for a new ref link), then connected
        /// nodes moved, then positions restored. A second batch for historical neighbours follows.
        /// </summary>
        public void commit()
        {
            QuadriNovapointGenericNetworkAPI.checkLicense();
            if (EditRefLinkParts.Count > 0 && PrimaryPolylines != null)
            {
                // step 1: modify RefLinkParts
                int lineIndex = 0;
                QuadriRefLink editRefLink = EditRefLinkParts[0].RefLink;
                List<KeyValuePair<int, KeyValuePair<bool, bool>>> modifiedPointsOfParts = new List<KeyValuePair<int, KeyValuePair<bool, bool>>>();
                // Picks the per-part attribute update once, so every geometry command in this
                // commit shares it, or shares null.
                Action<QuadriRefLinkPart, double> callback = (UpdateMeasurementAttr ? UpdateRefLinkPartAttributes : (Action<QuadriRefLinkPart, double>)null);
                if (lineIndex < PrimaryPolylines.Count)
                {
                    do
                    {
                        if (PrimaryPolylines[lineIndex].IsModified)
                        {
                            int partNumber = PrimaryPolylines[lineIndex].Number;
                            // Index of the last point. In a one-point polyline it is 0, so the
                            // first and tail flags read the same point.
                            int previousPointIndex = PrimaryPolylines[lineIndex].Count - 1;
                            if (PrimaryPolylines[lineIndex].Count > 0)
                            {
                                bool firstPointModified = PrimaryPolylines[lineIndex][0].IsModified;
                                bool tailPointModified = PrimaryPolylines[lineIndex][previousPointIndex].IsModified;
                                // An end counts as connected here only if it has a connection and
                                // was also moved. Unmoved connected ends do not pull neighbouring
                                // ref links into the update.
                                bool firstPointConnected = PrimaryPolylines[lineIndex][0].HasConnection && firstPointModified;
                                bool tailPointConnected = PrimaryPolylines[lineIndex][previousPointIndex].HasConnection && tailPointModified;
                                var connectedDesc = new KeyValuePair<bool, bool>(firstPointConnected, tailPointConnected);
                                var desc = new KeyValuePair<int, KeyValuePair<bool, bool>>(partNumber, connectedDesc);
                                modifiedPointsOfParts.Add(desc);
                                LineString3D lineString3D = PrimaryPolylines[lineIndex].CreateLine();
                                addCommandToExcute(new ApplyRefLinkPartGeometryCommand(editRefLink, partNumber, lineString3D, callback));
                            }
                        }
                        ++lineIndex;
                    }
                    while (lineIndex < PrimaryPolylines.Count);
                }
                // new device
                if (0 > editRefLink.NetElementId && modifiedPointsOfParts.Count > 0)
                {
                    addCommandToExcute(new StoreLocationalPositionsOnRefLinkCommand(editRefLink));
                    addCommandToExcute(new AdjustPortPositionsCommand(editRefLink));
                }
                // adjust connected RefLinks
                // Store locational positions for affected refLinks
                var refLinks = getAffectRefLinks(editRefLink, modifiedPointsOfParts);

                foreach (var refLink in refLinks)
                {
                    addCommandToExcute(new StoreLocationalPositionsOnRefLinkCommand(refLink.Value));
                }

                // adjust connected points position
                foreach (var pointIndex in modifiedPointsOfParts)
                {
                    int partNumber = pointIndex.Key;
                    bool isFirstPointConnected = pointIndex.Value.Key;
                    bool isTailPointConnected = pointIndex.Value.Value;
                    // One node adjustment per modified part, given which of its ends moved while
                    // connected.
                    addCommandToExcute(new AdjustConnectedNodesPositionCommand(editRefLink, partNumber, isFirstPointConnected, isTailPointConnected));
                }
                
                // Update RefLink and affected RefLinks
                addCommandToExcute(new RestoreLocationalPositionsOnRefLinkCommand(editRefLink));                
                foreach (var refLink in refLinks)
                {
                    addCommandToExcute(new RestoreLocationalPositionsOnRefLinkCommand(refLink.Value));
                }
                // Runs everything queued so far, in queue order.
                excuteCommands();
                // Historical neighbours are updated in their own command batch after the main
                // batch has run.
                updateHistoricalRefLinkParts(editRefLink);
            }
        }
              
        #endregion using by SQOD

        /// <summary>
        /// Considers only port numbers above 2 and ref links with more than one part; otherwise it
        /// returns null, as it does for a null or empty port list. The result is the list of parts
        /// using that port, filtered down to historical parts (those with an EndDate) other than
        /// the current one, minus those whose ports all belong to the current part. Entries whose
        /// part cannot be found stay in the list.
        /// </summary>
        protected List<KeyValuePair<int, AttachPortPos>> getNeighborHistoricalRefLinkPartNumber(QuadriRefLink editRefLink, int currentPartNumber, int interestPortNumber)
        {
            QuadriRefLinkPartSet refLinkParts = editRefLink.GetRefLinkParts();
            if (2 < interestPortNumber && 1 < refLinkParts.Count)
            {
                var list = Helper.GetRefLinkPartNumbersUsingPort(editRefLink, interestPortNumber);
                if (null == list)
                {
                    return null;
                }
                else if (0 == list.Count)
                {
                    return null;
                }
                // reverse iterative
                for (int i = list.Count - 1; i >= 0; --i)
                {
                    var partNumberPort = list[i];
                    QuadriRefLinkPart partOfHistoricalRefLink = refLinkParts.GetItemFromID(partNumberPort.Key) as QuadriRefLinkPart;
                    if (null != partOfHistoricalRefLink)
                    {
                        if (null != partOfHistoricalRefLink.EndDate && currentPartNumber != partOfHistoricalRefLink.RefLinkPartNumber)
                        {
                            var pairInList = list[i];
                            if (isMatchStartEndPorts(editRefLink, currentPartNumber, pairInList.Key))
                            {
                                list.RemoveAt(i);
                            }
                        }
                        else
                        {
                            list.RemoveAt(i);
                        }
                    }
                }
                return list;
            }
            return null;
        }

        /// <summary>
        /// Resolves the start port of the current part and delegates. Returns null if the part
        /// number is not found.
        /// </summary>
        protected List<KeyValuePair<int, AttachPortPos>> getNeighborHistoricalRefLinkPartNumberAtStart(QuadriRefLink editRefLink, int currentPartNumber)
        {
            QuadriRefLinkPart editPart = editRefLink.GetRefLinkParts().GetItemFromID(currentPartNumber) as QuadriRefLinkPart;
            if (null == editPart)
            {
                return null;
            }
            int connectedPortnumber = editPart.StartPort.PortNumber;
            return getNeighborHistoricalRefLinkPartNumber(editRefLink, currentPartNumber, connectedPortnumber);
        }

        /// <summary>
        /// Same as the start variant, using the part's end port.
        /// </summary>
        protected List<KeyValuePair<int, AttachPortPos>> getNeighborHistoricalRefLinkPartNumberAtEnd(QuadriRefLink editRefLink, int currentPartNumber)
        {
            QuadriRefLinkPart editPart = editRefLink.GetRefLinkParts().GetItemFromID(currentPartNumber) as QuadriRefLinkPart;
            if (null == editPart)
            {
                return null;
            }
            int connectedPortnumber = editPart.EndPort.PortNumber;
            return getNeighborHistoricalRefLinkPartNumber(editRefLink, currentPartNumber, connectedPortnumber);
        }

        /// <summary>
        /// Both neighbour lookups write into one dictionary keyed by part number. Then one geometry
        /// command, with no attribute callback, is queued per entry.
        /// </summary>
        protected void addCommandMoveStartEndOfNeighborHistoricalRefLinkPartsToExcute(QuadriRefLink editRefLink, int currentPartNumber, bool updateAtStartPoint, ValueType destinationStart, bool updateAtEndPoint, ValueType destinationEnd)
        {
            var modifiedLines = new Dictionary<int, LineString3D>();
            if (updateAtStartPoint)
            {
                getModifyHistoricalNeighborPartAtStart(modifiedLines, editRefLink, currentPartNumber, destinationStart);
            }
            if (updateAtEndPoint)
            {
                getModifyHistoricalNeighborPartAtEnd(modifiedLines, editRefLink, currentPartNumber, destinationEnd);
            }
            foreach (var lineDesc in modifiedLines)
            {
                int lineNumber = lineDesc.Key;
                LineString3D lineString3D = lineDesc.Value;
                addCommandToExcute(new ApplyRefLinkPartGeometryCommand(editRefLink, lineNumber, lineString3D));
            }
        }

        /// <summary>
        /// For each modified polyline whose first or last point moved, historical neighbours are
        /// queued to follow the new end positions. The batch is executed even when nothing was
        /// queued.
        /// </summary>
        protected void updateHistoricalRefLinkParts(QuadriRefLink editRefLink)
        {
            int lineIndex = 0;
            if (lineIndex < PrimaryPolylines.Count)
            {
                do
                {
                    if (PrimaryPolylines[lineIndex].IsModified)
                    {
                        int partNumber = PrimaryPolylines[lineIndex].Number;
                        int previousPointIndex = PrimaryPolylines[lineIndex].Count - 1;
                        if (PrimaryPolylines[lineIndex].Count > 0)
                        {
                            bool firstPointModified = PrimaryPolylines[lineIndex][0].IsModified;
                            bool tailPointModified = PrimaryPolylines[lineIndex][previousPointIndex].IsModified;
                            if (firstPointModified || tailPointModified)
                            {
                                LineString3D lineString3D = PrimaryPolylines[lineIndex].CreateLine();
                                // Uses the polyline's last point index to read the tail of the
                                // created line.
                                Point3D tail = lineString3D[previousPointIndex];
                                Point3D start = lineString3D[0];
                                addCommandMoveStartEndOfNeighborHistoricalRefLinkPartsToExcute(editRefLink, partNumber, firstPointModified, start, tailPointModified, tail);
                            }
                        }
                    }
                    ++lineIndex;
                }
                while (lineIndex < PrimaryPolylines.Count);
            }
            excuteCommands();            
        }

        // Get the referlinks need to modify
        protected Dictionary<int, QuadriRefLink> getAffectRefLinks(QuadriRefLink editRefLink, List<KeyValuePair<int, KeyValuePair<bool, bool>>> modifiedPointsOfParts)
        {
            Dictionary <int, QuadriRefLink> refLinks = new Dictionary<int, QuadriRefLink>();
            foreach (var modifiedPointsOfPart in modifiedPointsOfParts)
            {
                QuadriRefLinkPart part = Helper.GetRefLinkPart(editRefLink, modifiedPointsOfPart.Key);
                bool firstPointConnected = modifiedPointsOfPart.Value.Key;
                bool tailPointConnected= modifiedPointsOfPart.Value.Value;
                if (firstPointConnected && null != part && null != part.StartPort && null != part.StartPort.ConnectedPort)
                {
                    QuadriNetElementSet connectedToStartPointNetElements = (part.StartPort.ConnectedPort.NetElement as QuadriNetNode).GetConnectedNetElements();
                    for (int i = 0; i < connectedToStartPointNetElements.Count; ++i)
                    {
                        QuadriRefLink otherRefLink = connectedToStartPointNetElements.GetItem(i) as QuadriRefLink;
                        // The negative-id filter matches the new ref link test in commit, so only
                        // such ref links get store and restore commands.
                        if (null != otherRefLink && otherRefLink.NetElementId != editRefLink.NetElementId && otherRefLink.NetElementId < 0)
                        {
                            refLinks[otherRefLink.NetElementId] = otherRefLink;
                        }
                    }
                }
                if (tailPointConnected && null != part && null != part.EndPort && null != part.EndPort.ConnectedPort)
                {
                    QuadriNetElementSet connectedToEndPointNetElements = (part.EndPort.ConnectedPort.NetElement as QuadriNetNode).GetConnectedNetElements();
                    for (int i = 0; i < connectedToEndPointNetElements.Count; ++i)
                    {
                        QuadriRefLink otherRefLink = connectedToEndPointNetElements.GetItem(i) as QuadriRefLink;
                        if (null != otherRefLink && otherRefLink.NetElementId != editRefLink.NetElementId && otherRefLink.NetElementId < 0)
                        {
                            refLinks[otherRefLink.NetElementId] = otherRefLink;
                        }
                    }
                }
            }
            return refLinks;
        }

        /// <summary>
        /// Returns true when every port of the other part is also a port of the current part, and
        /// false for a null ref link. Example: current ports (3,5) with other ports (5,3) give
        /// true; other ports (3,7) give false. If the other part has no ports the result is true. A
        /// missing current part leaves its port list empty.
        /// </summary>
        protected bool isMatchStartEndPorts(QuadriRefLink editRefLink, int currentPartNumber, int anotherPartNumber)
        {
            if (null == editRefLink)
            {
                return false;
            }
            QuadriRefLinkPartSet refLinkParts = editRefLink.GetRefLinkParts();
            QuadriRefLinkPart currentPart = refLinkParts.GetItemFromID(currentPartNumber) as QuadriRefLinkPart;
            QuadriRefLinkPart anotherPart = refLinkParts.GetItemFromID(anotherPartNumber) as QuadriRefLinkPart;
            List<int> portNumbersOfCurrentPart = new List<int>();
            if (null != currentPart)
            {
                if (null != currentPart.StartPort)
                {
                    portNumbersOfCurrentPart.Add(currentPart.StartPort.PortNumber);
                }
                if (null != currentPart.EndPort)
                {
                    portNumbersOfCurrentPart.Add(currentPart.EndPort.PortNumber);
                }
            }
            List<int> portNumbersOfAnotherPart = new List<int>();
            if (null != anotherPart.StartPort)
            {
                portNumbersOfAnotherPart.Add(anotherPart.StartPort.PortNumber);
            }
            if (null != anotherPart.EndPort)
            {
                portNumbersOfAnotherPart.Add(anotherPart.EndPort.PortNumber);
            }
            for (int i = 0; i < portNumbersOfAnotherPart.Count; ++i)
            {
                if (!portNumbersOfCurrentPart.Contains(portNumbersOfAnotherPart[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The nested finally blocks make each release step run even if an earlier one throws. The
        /// order is ReleaseResources, base disposal, the HUD, the edit cursor, then the previous
        /// cursor. On the finalizer path only the base class is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        try
                        {
                            m_HUD.Dispose();
                        }
                        finally
                        {
                            try
                            {
                                m_EditCursor.Dispose();
                            }
                            finally
                            {
                                try
                                {
                                    m_PrevCursor.Dispose();
                                }
                                finally
                                {
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Empty body. Dispose(true) still calls it first.
        /// </summary>
        public void ReleaseResources()
        {
        }
    }
}
