/*
 * Drives the interactive move of a single network node in the 3D view. States fill CurrentPoint
 * from the mouse and call UserFeedback to draw it as a blue grip. collectObjectsForSnapAndConnect
 * gathers nearby nodes, ref links and locational objects the point may snap to or connect with.
 * Node candidates are filtered by canConnectOrSnapToNode, which rejects one when
 * Helper.IsMovingPointMakeRefLinkPartAsZeroLength reports a part they share. UpdateModel writes
 * the new position in one batch of commands that stores and then restores locational positions on
 * connected ref links with negative ids. The state graph comes from EditPointFSM.gv, and
 * clearEditing resets the menu, the lists and the points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.UI;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core.Network.EditPointFSM
{
    public class FSM : Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM.FSM
    {
        private LineString3D m_Points;
        /// <summary>
        /// Created on first access through UndonePoints.
        /// </summary>
        private LineString3D m_UndonePoints;
        /// <summary>
        /// Boxed Point3D values in which null means no point; RenderPoint skips a null point and
        /// clearEditing resets CurrentPoint to null.
        /// </summary>
        private System.ValueType m_InitialPoint;
        private System.ValueType m_CurrentPoint;
        /// <summary>
        /// Created in init, then hidden and emptied in clearEditing; exposed as SnapContextMenu.
        /// </summary>
        private ContextMenuStrip m_contextMenu;
        private System.ValueType m_VertexSelected;
        /// <summary>
        /// The node being edited, taken from the edit item in the constructor. It is null if the
        /// item is not a QuadriNetNode, and then UpdateModel does nothing.
        /// </summary>
        private QuadriNetNode m_NetNode;
        /// <summary>
        /// Rebuilt by each collectObjectsForSnapAndConnect call. Every candidate goes into
        /// SnapObjects, and those that are editable and belong to the active model also go into
        /// ConnectObjects.
        /// </summary>
        private List<ObjectInfo> m_SnapObjects;
        private List<ObjectInfo> m_ConnectObjects;
        /// <summary>
        /// The mouse position of the last collectObjectsForSnapAndConnect call.
        /// </summary>
        private System.ValueType m_SnapPoint;
        /// <summary>
        /// Flags read by the states. CatchingCoordinates consumes "continue" when the first is set
        /// and then clears it. WaitingConextMenuSelection commits when the second is set, and
        /// clearHighLight skips its redraw while the second is set.
        /// </summary>
        private bool m_LMousePressedFromSQODState;
        private bool m_CommittedFromSQODState;

        /// <summary>
        /// If init throws, only the base is disposed. This skips clearEditing, which uses the menu
        /// and lists that init may not have created yet.
        /// </summary>
        public FSM(Cyvovo.Core.Model.IModel model, IObjectItem editItem, System.ValueType modifyDate)
            : base(model, editItem, modifyDate)
        {
            bool isSuccessful = false;
            try
            {
                m_NetNode = editItem as QuadriNetNode;
                init();
                isSuccessful = true;
            }
            finally
            {
                if(!isSuccessful)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Created lazily, so callers never get null.
        /// </summary>
        public LineString3D UndonePoints
        {
            get
            {
                if (null == m_UndonePoints)
                {
                    m_UndonePoints = new LineString3D();
                }
                return m_UndonePoints;
            }
        }

        public System.ValueType CurrentPoint
        {
            get { return m_CurrentPoint; }
            set { m_CurrentPoint = value; }
        }

        public System.ValueType InitialPoint
        {
            get { return m_InitialPoint; }
            set { m_InitialPoint = value; }
        }

        public QuadriNetNode NetNode
        {
            get { return m_NetNode; }
            set { m_NetNode = value; }
        }

        public System.ValueType VertexSelected
        {
            get { return m_VertexSelected; }
        }

        public ContextMenuStrip SnapContextMenu
        {
            get { return m_contextMenu; }
        }

        public List<ObjectInfo> SnapObjects
        {
            get { return m_SnapObjects; }
        }

        public List<ObjectInfo> ConnectObjects
        {
            get { return m_ConnectObjects; }
        }

        public System.ValueType SnapPoint
        {
            get { return m_SnapPoint; }
            set { m_SnapPoint = value; }
        }

        public bool LMousePressedFromSQODState
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_LMousePressedFromSQODState;}
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_LMousePressedFromSQODState = value; }
        }

        public bool CommittedFromSQODState
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_CommittedFromSQODState; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_CommittedFromSQODState = value; }
        }

        /// <summary>
        /// Redraws the current point after clearing all earlier drawing.
        /// </summary>
        public void UserFeedback()
        {
            RenderPoint(CurrentPoint, true);
        }

        public void UserFeedback([MarshalAs(UnmanagedType.U1)] bool clearAllDrawing)
        {
            RenderPoint(CurrentPoint, clearAllDrawing);
        }

        /// <summary>
        /// Does nothing for a null point. Otherwise it draws a blue point of size 4.0 and shows a
        /// grip on it, clearing older drawing first only when asked.
        /// </summary>
        public void RenderPoint(System.ValueType point, [MarshalAs(UnmanagedType.U1)] bool clearAllDrawing)
        {
            if(null != point)
            {
                if (clearAllDrawing)
                {
                    DrawingTool.clear();
                }
                Color aColor = Color.Blue;
                ulong gripID = DrawingTool.point(LastValidOsgArgs, point, 4.0, aColor, true);
                DrawingTool.showGrip(LastValidOsgArgs, gripID);

            }
        }

        /// <summary>
        /// Moves the last point of srcList to the end of dstList; for example, [a,b,c] and [x]
        /// become [a,b] and [x,c]. srcList must not be empty.
        /// </summary>
        public void MoveLastPointToOtherList(LineString3D srcList, LineString3D dstList)
        {
            Point3D lastPoint = (Point3D)srcList[srcList.Count - 1];
            srcList.RemoveAt(srcList.Count - 1);
            dstList.Add(lastPoint);
        }

        public void UpdateModel()
        {
            if (null != NetNode)
            {
                try
                {
                    // Collects only the connected ref links whose NetElementId is negative; other
                    // connected elements, and ref links with ids of zero or more, are skipped.
                    List<QuadriRefLink> refLinkAb = new List<QuadriRefLink>();
                    QuadriNetElementSet connectedNetElements = NetNode.GetConnectedNetElements();
                    for (int i = 0; i < connectedNetElements.Count; i++)
                    {
                        QuadriRefLink aRefLink = null;
                        aRefLink = connectedNetElements.GetItem(i) as QuadriRefLink;
                        if (null != aRefLink)
                        {
                            if (aRefLink.NetElementId < 0)
                            {
                                refLinkAb.Add(aRefLink);
                            }
                        }
                    }

                    // Order matters: positions on those ref links are stored before the node's
                    // geometry changes and restored after it, all in the one batch that
                    // excuteCommands runs.
                    for (int i = 0; i < refLinkAb.Count; i++)
                    {
                        addCommandToExcute(new StoreLocationalPositionsOnRefLinkCommand(refLinkAb[i]));
                    }
                    addCommandToExcute(new ApplyNetworkPointGeometryCommand(NetNode, CurrentPoint));
                    for (int i = 0; i < refLinkAb.Count; i++)
                    {
                        addCommandToExcute(new RestoreLocationalPositionsOnRefLinkCommand(refLinkAb[i]));
                    }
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
        /// Takes the first ref link of the edited node on which existingNodeAtPoint has connected
        /// parts; if there is none, the answer is true. It returns false if any part connected to
        /// both nodes is reported as becoming zero length when the node moves from its own relative
        /// length to the other node's relative length.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool canConnectOrSnapToNode(QuadriNetNode existingNodeAtPoint)
        {
            // If no ref link yields parts, bestRefLink ends as the last one tried, but the
            // following check returns before it is used.
            QuadriRefLink bestRefLink = null;
            List<int> disabledRefLinkPartNumbers = new List<int>();
            List<QuadriRefLink> refLinks = Helper.GetConnectedRefLinks(NetNode);
            for (int i = 0; i < refLinks.Count; ++i)
            {
                bestRefLink = refLinks[i];
                disabledRefLinkPartNumbers = Helper.GetConnectedRefLinkPartNumbers(existingNodeAtPoint, bestRefLink);
                if (disabledRefLinkPartNumbers.Count > 0)
                {
                    break;
                }
            }
            // This is also true when the edited node has no connected ref links, because the list
            // starts empty.
            if (disabledRefLinkPartNumbers.Count == 0)
            {
                return true;
            }
            // Parts of the same ref link that are connected to the edited node; if there are none,
            // the result is true.
            List<int> allRefLinkPartNumbers = Helper.GetConnectedRefLinkPartNumbers(NetNode, bestRefLink);
            if (allRefLinkPartNumbers.Count == 0)
            {
                return true;
            }
            // Relative positions of the two nodes along that ref link, used as the start and end
            // of the move being tested.
            double nodeRelativeLengthAtRefLink = Helper.GetNodeRelativeLength(NetNode, bestRefLink.NetElementId);
            double nodeRelativeLengthAtRefLink2 = Helper.GetNodeRelativeLength(existingNodeAtPoint, bestRefLink.NetElementId);
            QuadriRefLinkPartSet refLinkParts = bestRefLink.GetRefLinkParts();
            for (int i = 0; i < allRefLinkPartNumbers.Count; ++i)
            {
                int refLinkPartNumber = allRefLinkPartNumbers[i];
                // Only parts connected to both nodes are tested.
                if (disabledRefLinkPartNumbers.Contains(refLinkPartNumber))
                {
                    QuadriRefLinkPart part = refLinkParts.GetItemFromID(refLinkPartNumber) as QuadriRefLinkPart;
                    if(Helper.IsMovingPointMakeRefLinkPartAsZeroLength(part, nodeRelativeLengthAtRefLink, nodeRelativeLengthAtRefLink2, true))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// True when no node of targetRefLink lies within snapDistance of the connecting point;
        /// otherwise the node rule decides.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public  bool canConnectOrSnapToRefLink(QuadriRefLink targetRefLink, System.ValueType worldConnectingPoint, double snapDistance)
        {
            bool result = true;
            QuadriNetNode existingNodeAtPoint = Helper.GetConnectedNetNodeAtPoint(targetRefLink, worldConnectingPoint, snapDistance);
            if (null != existingNodeAtPoint)
            {
                result = this.canConnectOrSnapToNode(existingNodeAtPoint);
            }
            return result;
        }

        /// <summary>
        /// Returns false only for null arguments or a null mouse position. Otherwise it returns
        /// true, even when nothing was found.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool collectObjectsForSnapAndConnect(OSGParamArgs pargs, int maxObjectCount, [MarshalAs(UnmanagedType.U1)] bool includeConnectableObject)
        {
            if (null == pargs)
            {
                return false;
            }
            System.ValueType queryPoint = pargs.MouseWorldCoords;
            if (null == queryPoint)
            {
                return false;
            }
            // Each call replaces the earlier candidates: SnapPoint takes the raw mouse position
            // and both lists are emptied.
            double snapDistance = OsgEditionHelper.getScaledSnapDistance(pargs);
            SnapPoint = queryPoint;
            SnapObjects.Clear();
            ConnectObjects.Clear();
            HashSet<int> foundRefLink = new HashSet<int>();

            foreach (Cyvovo.Novapoint.Core.UI.IntersectionData data in pargs.IntersectionInfo.IntersectedFeatures)
            {
                IObjectItem selectedObject = data.ObjectItem;
                QuadriNetElementItem aNetElem = selectedObject as QuadriNetElementItem;

                // Skips objects that are not net elements, and skips the edited node itself.
                if (null == aNetElem || aNetElem.NetElementId == NetNode.NetElementId)
                {
                    continue;
                }

                QuadriNetNode existingNode = aNetElem as QuadriNetNode;
                QuadriRefLink existingRefLink = aNetElem as QuadriRefLink;
                if (null != existingNode)
                {
                    // A node is considered only if it or the edited node has an id of zero or
                    // less; two nodes with positive ids are never paired.
                    if ((NetNode.NetElementId <= 0 || existingNode.NetElementId <= 0))
                    {
                        if (canConnectOrSnapToNode(existingNode))
                        {
                            System.ValueType worldConnectingPoint = Helper.GetPoint(existingNode);
                            ObjectInfo info = new ObjectInfo(aNetElem, worldConnectingPoint, aNetElem.ToString());
                            this.SnapObjects.Add(info);
                            // A node is also offered for connection only if asked, only if it can
                            // be edited and only if it belongs to the active model.
                            if (includeConnectableObject && Helper.IsAbleToEdit(existingNode))
                            {
                                Guid anActiveModelId = ApplicationBase.DataManager.ActiveModel.ModelId;
                                if (selectedObject.Model.ModelId == anActiveModelId)
                                {
                                    this.ConnectObjects.Add(info);
                                }
                            }
                        }
                    }
                }
                else if (null != existingRefLink)
                {
                    // Nearest point on the ref link within snapDistance. It may be null: the ref
                    // link itself is then not added, but the extra objects below may still be.
                    System.ValueType worldConnectingPoint = Helper.GetNearestConnectionPoint(existingRefLink, queryPoint, snapDistance);
                    if (canConnectOrSnapToRefLink(existingRefLink, worldConnectingPoint, snapDistance))
                    {
                        if (null != worldConnectingPoint)
                        {
                            ObjectInfo info = new ObjectInfo(aNetElem, worldConnectingPoint, aNetElem.ToString());
                            this.SnapObjects.Add(info);
                            if (includeConnectableObject)
                            {
                                // A ref link already connected to the edited node is not offered
                                // for connection.
                                if (!Helper.IsConnected(existingRefLink, NetNode))
                                {
                                    if (Helper.IsAbleToEdit(existingRefLink, (Point3D)worldConnectingPoint))
                                    {
                                        Guid anActiveModelId = ApplicationBase.DataManager.ActiveModel.ModelId;
                                        if (selectedObject.Model.ModelId == anActiveModelId)
                                        {
                                            this.ConnectObjects.Add(info);
                                        }
                                    }
                                }
                            }
                        }

                        // The list is capped at maxObjectCount. Once the cap is reached the method
                        // returns at once, skipping any remaining intersected features.
                        if (SnapObjects.Count >= maxObjectCount)
                        {
                            return true;
                        }

                        // Room left in the list; for example, maxObjectCount 5 with 2 already
                        // found asks the helper for at most 3 objects.
                        int intervalBetweenSnaos = maxObjectCount - SnapObjects.Count;
                        List<ObjectInfo> NodeConnecableObjects = Helper.getConnectableObjects(existingRefLink, (Point3D)queryPoint, snapDistance, intervalBetweenSnaos);

                        if (null != NodeConnecableObjects && NodeConnecableObjects.Count > 0)
                        {
                            // Adds the returned objects in order, stopping after the last one or
                            // after maxObjectCount of them.
                            for (int i = 0; i < maxObjectCount; i++)
                            {
                                ObjectInfo nextInfo = (ObjectInfo)NodeConnecableObjects[i];
                                SnapObjects.Add(nextInfo);

                                if (i >= NodeConnecableObjects.Count-1)
                                {
                                    break;
                                }
                            }
                        }

                        if (SnapObjects.Count >= maxObjectCount)
                        {
                            return true;
                        }

                        int interval = maxObjectCount - SnapObjects.Count;
                        List<ObjectInfo> NodeSnapableObjects = Helper.getSnapableLocationalObjects(existingRefLink, (Point3D)queryPoint, snapDistance, interval);
                        if (null != NodeSnapableObjects && NodeSnapableObjects.Count > 0)
                        {
                            // Adds objects until the list is full or the helper's list runs out. A
                            // skipped entry still uses up an index.
                            for (int i = 0; SnapObjects.Count < maxObjectCount; i++)
                            {
                                ObjectInfo nextInfo = (ObjectInfo)NodeSnapableObjects[i];
                                // suppress snapping of reference objects here.
                                if(nextInfo.refObjectItem as QuadriFeatureItem == null)
                                {
                                    SnapObjects.Add(nextInfo);
                                }

                                if (i >= NodeSnapableObjects.Count -1)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        public override void OnPropertyChanged(string propName, object propValue)
        {
            if (propName == "gvFile")
            {
                base.LoadFromGv(propValue as string);
            }
        }

        /// <summary>
        /// Resets the machine for another run. It drops queued commands, hides the tooltip,
        /// re-enables the object context menu, leaves edit mode, empties the snap menu and both
        /// lists, and forgets the snap and current points. InitialPoint is kept.
        /// </summary>
        public override void clearEditing()
        {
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
        }

        /// <summary>
        /// After the base removes highlights, the current point is redrawn with all drawing
        /// cleared, unless CommittedFromSQODState is set.
        /// </summary>
        public override void clearHighLight()
        {
            base.clearHighLight();
            if (!CommittedFromSQODState)
            {
                UserFeedback();
            }
        }

        /// <summary>
        /// ensureCanActive runs first. The menu and lists are created before the gv file is loaded,
        /// because clearEditing and collectObjectsForSnapAndConnect use them without null checks.
        /// </summary>
        private void init()
        {
            ensureCanActive();
            m_CurrentPoint = null;
            m_contextMenu = new UnfilterMouseMsgContextMenu();
            m_ConnectObjects = new List<ObjectInfo>();
            m_SnapObjects = new List<ObjectInfo>();
            m_SnapPoint = null;
            m_LMousePressedFromSQODState = false;
            m_CommittedFromSQODState = false;
            EnvironmentBase app = ApplicationBase.Instance.Environment;
            string ConfigFileName = EnvironmentBase.AppPath + "\\Configuration\\FSMs\\EditPointFSM.gv";
            base.LoadFromGv(ConfigFileName);
        }
    }
}
