/*
 * Lets the user drag a network node along the reference links connected to it. At start the FSM
 * records the node's point, works out for each connected link the stretches of relative position
 * the node may occupy, and enters edit mode. Mouse hits are then kept only on those links, and a
 * hit is taken only when its relative position falls strictly inside a stretch. Such a hit sets
 * ReferenceRefLink and CurrentPoint, and a blue grip is drawn there. Committing queues and runs a
 * MoveConnectedNodeOnRefLinkCommand for the node, link and point. The states pass control to one
 * another through Consume and share data through the FSM's properties and two flags.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM;
using Cyvovo.Novapoint.Core.Tools;

namespace Cyvovo.Novapoint.Core.Network.MoveNodeAlongRefLinkFSM
{
    /// <summary>
    /// A stretch on a link given as start and end relative positions. GetMovableRangeOnRefLink
    /// seeds it as Start 1.0 and End 0.0, so a range that no port narrowed keeps Start greater than
    /// End and can never contain a position.
    /// </summary>
    public class MovaleRange
    {
        private double start;
        private double end;

        public double Start
        {
            get { return start; }
            set { start = value; }
        }

        public double End
        {
            get { return end; }
            set { end = value; }
        }
    }

    public class FSM : OsgEditingBaseFSM.FSM
    {
        private LineString3D m_Points;
        private LineString3D m_UndonePoints;
        /// <summary>
        /// Id of the drawn grip; init sets it to ulong.MaxValue to mean no grip exists yet, and
        /// RenderPoint replaces it on first draw.
        /// </summary>
        private ulong m_SketchPointId;

        private ValueType m_InitialPoint;
        private ValueType m_CurrentPoint;

        private ContextMenuStrip m_contextMenu;

        private ValueType m_VertexSelected;
        private QuadriNetNode m_NetNode;
        
        private QuadriRefLink m_ReferenceRefLink;
        private List<ObjectInfo> m_SnapObjects;
        private List<ObjectInfo> m_ConnectObjects ;
        /// <summary>
        /// Maps each connected link's NetElementId to its movable ranges; filled by
        /// ProvideMovableRange and emptied by clearEditing.
        /// </summary>
        private Dictionary<int, List<MovaleRange>> m_ConnectedRefLinkIDAndRange;

        private ValueType m_SnapPoint;
        /// <summary>
        /// Set by Mouse1PressedFromSQODState and consumed once by CatchingCoordinates.
        /// </summary>
        private bool m_LMousePressedFromSQODState;
        /// <summary>
        /// When true, WaitingConextMenuSelection commits and clearHighLight no longer redraws the
        /// grip.
        /// </summary>
        private bool m_CommittedFromSQODState;

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public FSM(IModel model, IObjectItem editItem, ValueType modifyDate)
            : base(model, editItem, modifyDate)
        {
            // Same guard as elsewhere: a throw from init disposes the FSM and then propagates. A
            // non-node editItem leaves NetNode null, and StartState then does nothing.
            bool ok = false;
            try
            {
                m_NetNode = editItem as QuadriNetNode;
                m_ReferenceRefLink = null;
                init();
                ok = true;
            }
            finally
            {
                if (!ok)
                    Dispose(true);
            }
        }

        /// <summary>
        /// Created on first read, so it is never null.
        /// </summary>
        public LineString3D UndonePoints
        {
            get
            {
                if (null == m_UndonePoints)
                    m_UndonePoints = new LineString3D();
                return m_UndonePoints;
            }
        }
        
        public ValueType CurrentPoint
        {
            get { return m_CurrentPoint; }
            set { m_CurrentPoint = value; }
        }

        public ValueType InitialPoint
        {
            get { return m_InitialPoint; }
            set { m_InitialPoint = value; }
        }

        public QuadriNetNode NetNode
        {
            get { return m_NetNode; }
            set { m_NetNode = value; }
        }

        public QuadriRefLink ReferenceRefLink
        {
            get { return m_ReferenceRefLink; }
            set { m_ReferenceRefLink = value; }
        }

        public Dictionary<int, List<MovaleRange>> ConnectedRefLinkIDAndRange
        {
            get { return m_ConnectedRefLinkIDAndRange; }
        }

        public ValueType VertexSelected
        {
            get { return m_VertexSelected; }
        }

        public ContextMenuStrip SnapContextMenu
        {
            get { return m_contextMenu; }
        }

        public List<ObjectInfo> SnapObjects
        {
            get
            {
                return m_SnapObjects;
            }
        }

        public List<ObjectInfo> ConnectObjects
        {
            get
            {
                return m_ConnectObjects;
            }
        }

        public ValueType SnapPoint
        {
            get { return m_SnapPoint; }
            set { m_SnapPoint = value; }
        }

        public bool LMousePressedFromSQODState
        {
            get { return m_LMousePressedFromSQODState; }
            set { m_LMousePressedFromSQODState = value; }
        }

        public bool CommittedFromSQODState
        {
            get { return m_CommittedFromSQODState; }
            set { m_CommittedFromSQODState = value; }
        }

        public void UserFeedback()
        {
            RenderPoint(CurrentPoint, true);
        }

        public void UserFeedback(bool clearAllDrawing)
        {
            RenderPoint(CurrentPoint, clearAllDrawing);
        }

        /// <summary>
        /// Does nothing for a null point. The first draw places a 0.1-sized blue grip at
        /// InitialPoint, not at point, and keeps its id. Later calls move that grip to point, and
        /// every call shows it.
        /// </summary>
        public void RenderPoint(ValueType point, bool clearAllDrawing)
        {
            if (null != point)
            {
                ulong gripId = m_SketchPointId;
                if (gripId == ulong.MaxValue)
                {
                    Color gripCol = Color.Blue;

                    m_SketchPointId = DrawingTool.point(
                        LastValidOsgArgs, m_InitialPoint, 0.1, gripCol, true);
                }
                else
                    DrawingTool.moveGrip(LastValidOsgArgs, gripId, point);
                    
                DrawingTool.showGrip(LastValidOsgArgs, m_SketchPointId);
            }
        }

        public void UpdateModel()
        {
            // Runs only when a link hit has been accepted; without one the commit leaves the model
            // unchanged. The command is queued and then run at once.
            if (null!=NetNode && null!= ReferenceRefLink)
            {
                try
                {
                    addCommandToExcute(new MoveConnectedNodeOnRefLinkCommand(NetNode, ReferenceRefLink, this.CurrentPoint));
                    excuteCommands();
                }
                finally
                {
                }
            }
        }

        public void SendInteractionResult()
        {
        }

        /// <summary>
        /// Builds the node's movable ranges on one link from the port locations of the link parts
        /// that use the node's ports. Duplicate part numbers are kept once.
        /// </summary>
        public List<MovaleRange> GetMovableRangeOnRefLink(QuadriNetNode netNode, QuadriRefLink refLink)
        {
            List<int> portNumber = Helper.GetConnectedPortNumberOnRefLink(netNode, refLink);
            List<int> refLinkPartNumbers = new List<int>();

            for (int i = 0; i < portNumber.Count; i++)
            {
                int portNum = portNumber[i];
                List<KeyValuePair<int, AttachPortPos>> refLinkPartNeumerAndPos = Helper.GetRefLinkPartNumbersUsingPort(refLink, portNum);

                for (int j = 0; j < refLinkPartNeumerAndPos.Count; j++)
                {
                    KeyValuePair<int, AttachPortPos> item = refLinkPartNeumerAndPos[j];
                    int refLinkPartNumber = item.Key;

                    if (!refLinkPartNumbers.Contains(refLinkPartNumber))
                        refLinkPartNumbers.Add(refLinkPartNumber);
                }
            }

            // Per-part ranges are used only when the node sits on both port 1 and port 2 and the
            // part count is not exactly 1. In every other case the parts merge into one range.
            // Example: parts spanning 0.0–0.4 and 0.6–1.0 give [0.0,0.4] and [0.6,1.0] in the
            // first case and [0.0,1.0] in the merged case.
            bool getAllRefLinkPrt = portNumber.Contains(1) && portNumber.Contains(2);
            List<MovaleRange> ranges = new List<MovaleRange>();

            QuadriRefLinkPartSet refLinkPartSet = refLink.GetRefLinkParts();

            // A count of 0 also takes this branch; the loop then adds nothing and the method
            // returns an empty list.
            if(getAllRefLinkPrt  && refLinkPartNumbers.Count!=1)
            {
                for (int i = 0; i < refLinkPartNumbers.Count; i++)
                {
                    int partNum = refLinkPartNumbers[i];
                    QuadriRefLinkPart refLinkPart = refLinkPartSet.GetItemFromID(partNum) as QuadriRefLinkPart;

                    // Part numbers not found in the part set are skipped.
                    if (null == refLinkPart)
                        continue;

                    MovaleRange item = new MovaleRange();
                    item.Start = 1.0;
                    item.End = 0.0;

                    // Start moves down to the part's start-port location and End moves up to its
                    // end-port location; a missing port leaves the seed value in place.
                    if (null != refLinkPart.StartPort && refLinkPart.StartPort.Location < item.Start)
                    {
                        item.Start = refLinkPart.StartPort.Location;
                    }

                    if (null != refLinkPart.EndPort && refLinkPart.EndPort.Location > item.End)
                    {
                        item.End = refLinkPart.EndPort.Location;
                    }

                    ranges.Add(item);
                }
            }
            else
            {
                MovaleRange range = new MovaleRange();
                range.Start = 1.0;
                range.End = 0.0;

                // Start becomes the lowest start-port location and End the highest end-port
                // location over all found parts. If no part is found, the single range keeps Start
                // 1.0 and End 0.0 and matches nothing.
                for (int i = 0; i < refLinkPartNumbers.Count; i++)
                {
                    int partNum = refLinkPartNumbers[i];
                    QuadriRefLinkPart refLinkPart = refLinkPartSet.GetItemFromID(partNum) as QuadriRefLinkPart;

                    if (null == refLinkPart)
                        continue;

                    if (null != refLinkPart.StartPort && refLinkPart.StartPort.Location < range.Start)
                    {
                        range.Start = refLinkPart.StartPort.Location;
                    }

                    if (null != refLinkPart.EndPort && refLinkPart.EndPort.Location > range.End)
                    {
                        range.End = refLinkPart.EndPort.Location;
                    }
                }

                ranges.Add(range);
            }

            return ranges;
        }

        /// <summary>
        /// Rebuilds the map from scratch, with one entry per connected element keyed by its
        /// NetElementId. Dictionary.Add throws if two elements share an id. Returns true when at
        /// least one link was recorded.
        /// </summary>
        public bool ProvideMovableRange(QuadriNetNode netNode)
        {
            ConnectedRefLinkIDAndRange.Clear();

            QuadriNetElementSet connectedElements = netNode.GetConnectedNetElements();

            for (int i = 0; i < connectedElements.Count; i++)
            {
                QuadriRefLink refLink = connectedElements.GetItem(i) as QuadriRefLink;

                int refLinkId = refLink.NetElementId;

                List<MovaleRange> rangeList = GetMovableRangeOnRefLink(netNode, refLink);

                ConnectedRefLinkIDAndRange.Add(refLinkId, rangeList);
            }

            return ConnectedRefLinkIDAndRange.Count>0;
        }

        /// <summary>
        /// Keeps, in input order, only the hits whose object is a reference link with an entry in
        /// the range map. Before ProvideMovableRange has run, or after clearEditing, nothing
        /// passes.
        /// </summary>
        public List<Cyvovo.Novapoint.Core.UI.IntersectionData> filterIntersectConnectedRefLinks(List<Cyvovo.Novapoint.Core.UI.IntersectionData> intersectedObject)
        {
            List<Cyvovo.Novapoint.Core.UI.IntersectionData> rfLinks = new List<Cyvovo.Novapoint.Core.UI.IntersectionData>();

            for (int i = 0; i < intersectedObject.Count; i++)
            {
                Cyvovo.Novapoint.Core.UI.IntersectionData data = intersectedObject[i];

                QuadriRefLink refLink = data.ObjectItem as QuadriRefLink;

                if (null != refLink && ConnectedRefLinkIDAndRange.ContainsKey(refLink.NetElementId))
                {
                    rfLinks.Add(data);
                }
            }

            return rfLinks;
        }

        public override void OnPropertyChanged(string propName, object propValue)
        {
            if (propName == "gvFile")
            {
                LoadFromGv(propValue as string);
            }
        }

        /// <summary>
        /// Restores the dragger, commands, tooltip, context menu and edit mode, and empties the
        /// snap and range data. Setting CurrentPoint to null lets StartState run its setup again on
        /// the next start.
        /// </summary>
        public override void clearEditing()
        {
            DecorateDragger(false);
            enableDragger(true);
            clearCommands();
            EnableToolTip(false);
            enableSelectObjectContextMenu(true);
            stopEditMode();

            m_contextMenu.Hide();
            m_contextMenu.Items.Clear();

            m_ConnectObjects.Clear();
            m_SnapObjects.Clear();
            m_SnapPoint = null;
            m_CurrentPoint = null;
            m_ConnectedRefLinkIDAndRange.Clear();
        }

        /// <summary>
        /// After the base clear, the grip is redrawn at CurrentPoint unless a commit from the
        /// snapping state has been flagged.
        /// </summary>
        public override void clearHighLight()
        {
            base.clearHighLight();

            if (!m_CommittedFromSQODState)
            {
                UserFeedback();
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void init()
        {
            // Checked before any state is built. The collections and the grip sentinel are created
            // before the graph loads, so later states and clearEditing find them non-null.
            ensureCanActive();

            m_ReferenceRefLink = null;
            m_CurrentPoint = null;
            m_contextMenu = new UnfilterMouseMsgContextMenu();

            m_ConnectObjects = new List<ObjectInfo>();
            m_SnapObjects = new List<ObjectInfo>();

            m_ConnectedRefLinkIDAndRange = new Dictionary<int, List<MovaleRange>>();
            m_SnapPoint = null;
            m_LMousePressedFromSQODState = false;
            m_CommittedFromSQODState = false;

            m_SketchPointId = ulong.MaxValue;

            String gvFile = EnvironmentBase.AppPath + "\\Configuration\\FSMs\\MoveNodeAlongRefLinkFSM.gv";

            LoadFromGv(gvFile);
        }
    }

    internal class StartState : FSMStartState
    {
        public StartState()
            : base("MoveNodeAlongRefLink StartState")
        {
        }

        /// <summary>
        /// Starts from where the node stands, with the stretches of its links it may move along.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            // The null CurrentPoint check makes the setup run once per edit session. InitialPoint
            // is what RenderPoint uses for the first grip draw.
            if (null != fsm && null != fsm.NetNode && null == fsm.CurrentPoint)
            {
                fsm.InitialPoint = fsm.CurrentPoint = Helper.GetPoint(fsm.NetNode);
                fsm.ProvideMovableRange(fsm.NetNode);
                fsm.startEditMode();
            }
        }
    }

    internal class CatchingCoordinates : FSMRegularState
    {
        public CatchingCoordinates()
            : base("CatchingFurtherCoordinates")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            Cyvovo.Novapoint.Core.Network.MoveNodeAlongRefLinkFSM.FSM fsm = FSM as Cyvovo.Novapoint.Core.Network.MoveNodeAlongRefLinkFSM.FSM;

            // Handles a press flagged by Mouse1PressedFromSQODState once: the flag is reset before
            // the event is forwarded as "continue".
            if (null != fsm && fsm.LMousePressedFromSQODState == true)
            {
                fsm.LMousePressedFromSQODState = false;
                fsm.Consume("continue", args);
            }
            fsm.ShowToolTip(Resources.EditingEnterToFinish);
        }
    };

    internal class WaitingConextMenuSelection : FSMRegularState
    {
        public WaitingConextMenuSelection()
            : base("WaitingConextMenuSelection")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            Cyvovo.Novapoint.Core.UI.OSGParamArgs osgArgs = args as Cyvovo.Novapoint.Core.UI.OSGParamArgs;
            FSM fsm = FSM as FSM;

            // Commits only for an OSG event while CommittedFromSQODState is set; otherwise it
            // waits.
            if (null != osgArgs && null != fsm && fsm.CommittedFromSQODState)
            {
                fsm.Consume("commit", args);
            }
        }
    }

    internal class IgnoreEvent : FSMRegularState
    {
        public IgnoreEvent()
            : base("IgnoreEvent")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
        }
    }
    internal class CheckingDragState : FSMRegularState
    {
        public CheckingDragState()
            : base("CheckingDragState")
        {
        }

    }

    internal class SnappingGeometryDetectionState : FSMRegularState
    {
        public SnappingGeometryDetectionState()
            : base("SnappingGeometryDetectionState")
        {
        }

    }
    internal class UpdateGeometryState : FSMRegularState
    {
        public UpdateGeometryState()
            : base("UpdateGeometryState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            Cyvovo.Novapoint.Core.Network.MoveNodeAlongRefLinkFSM.FSM fsm = FSM as Cyvovo.Novapoint.Core.Network.MoveNodeAlongRefLinkFSM.FSM;

            // Redraws the grip at the current point, then moves on; with null args it does
            // neither.
            if (null != fsm && null != args )
            {
                fsm.UserFeedback();
                fsm.Consume("continue", args);
            }
        }
    }

    internal class SnappingQuadriObjectDetectionState : FSMRegularState
    {
        public SnappingQuadriObjectDetectionState()
            : base("SnappingQuadriObjectDetectionState")
        {
        }

        /// <summary>
        /// Takes the point where the mouse hits a link connected to the node, inside a stretch the node may move
        /// along, as the node's new place on that link; elsewhere the node stays where it was.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs osgArgs = args as OSGParamArgs;
            if (null == fsm || null == osgArgs)
                return;
            // Every link that passes the filter has a key in the range map, so the lookup below
            // cannot miss.
            foreach (IntersectionData hit in fsm.filterIntersectConnectedRefLinks(osgArgs.IntersectionInfo.IntersectedFeatures))
            {
                QuadriRefLink refLink = (QuadriRefLink)hit.ObjectItem;
                double at = Helper.GetRelativePosition(refLink, hit.IntersectionPoint);
                foreach (MovaleRange range in fsm.ConnectedRefLinkIDAndRange[refLink.NetElementId])
                {
                    // The bounds are exclusive: with a range of 0.2–0.8, a position of 0.5 is
                    // taken, while 0.8 or 0.2 is rejected. The first matching hit wins, and no
                    // other hit is examined.
                    if (range.Start < at && at < range.End)
                    {
                        fsm.ReferenceRefLink = refLink;
                        fsm.CurrentPoint = hit.IntersectionPoint;
                        fsm.Consume("continue", args);
                        return;
                    }
                }
            }
        }
    }

    internal class Mouse1PressedFromSQODState : FSMRegularState
    {
        public Mouse1PressedFromSQODState()
            : base("Mouse1PressedFromSQODState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            Cyvovo.Novapoint.Core.Network.MoveNodeAlongRefLinkFSM.FSM fsm = FSM as Cyvovo.Novapoint.Core.Network.MoveNodeAlongRefLinkFSM.FSM;

            if (null != fsm)
            {
                // Records the press for CatchingCoordinates, which will forward it.
                fsm.LMousePressedFromSQODState = true;
                fsm.Consume("continue", args);
            }
        }
    }

    internal class StoringCurrentUpdateConnectingLine : FSMRegularState
    {
        public StoringCurrentUpdateConnectingLine()
            : base("StoringCurrentUpdateConnectingLine")
        {
        }
    }

    internal class CommittingState : FSMRegularState
    {
        public CommittingState()
            : base("commit")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            Cyvovo.Novapoint.Core.Network.MoveNodeAlongRefLinkFSM.FSM fsm = FSM as Cyvovo.Novapoint.Core.Network.MoveNodeAlongRefLinkFSM.FSM;
            // The finally block makes the FSM move on with "continue" even when UpdateModel
            // throws; the exception still propagates. The event carries no args.
            try
            {
                if (null != fsm)
                {
                    fsm.UpdateModel();
                }
            }
            finally
            {
                fsm.Consume("continue", null);
            }
        }
    }

    internal class RedoModelEdition : FSMRegularState
    {
        public RedoModelEdition()
            : base("RedoModelEdition")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            // Redoes and undoes through the application-wide edit manager, so they act on its
            // whole edit history, not only on this FSM's moves.
            Binder.Current.EditManager.Redo();
        }

    }

    internal class UndoModelEdition : FSMRegularState
    {
        public UndoModelEdition()
            : base("UndoModelEdition")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            Binder.Current.EditManager.Undo();
        }
    };

    internal class UndoLastCoord : FSMRegularState
    {
        public UndoLastCoord()
            : base("UndoLastCoord")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            Cyvovo.Novapoint.Core.Network.MoveNodeAlongRefLinkFSM.FSM fsm = FSM as Cyvovo.Novapoint.Core.Network.MoveNodeAlongRefLinkFSM.FSM;
            // Redraws the grip at the current point; it does not change CurrentPoint.
            fsm.UserFeedback();
        }
    };

    internal class RedoLastCoord : FSMRegularState
    {
        public RedoLastCoord()
            : base("RedoLastCoord")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            Cyvovo.Novapoint.Core.Network.MoveNodeAlongRefLinkFSM.FSM fsm = FSM as Cyvovo.Novapoint.Core.Network.MoveNodeAlongRefLinkFSM.FSM;          
            fsm.UserFeedback();
        }
    };

    internal class ExitState : FSMFinalState
    {
        public ExitState()
            : base("ExitState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            Cyvovo.Novapoint.Core.Network.MoveNodeAlongRefLinkFSM.FSM fsm = FSM as Cyvovo.Novapoint.Core.Network.MoveNodeAlongRefLinkFSM.FSM;
            if (null != fsm )
            {
                // Clears all editing state, which makes the next start run StartState's setup
                // again.
                fsm.clearEditing();
            }
        }
    }
}
