/*
 * Implements the states of the state machine that edits a road object placed on network nodes;
 * each state casts its owner to FSM and works through that machine's locational helper (Lhp), its
 * shared ContextMenu and its stored LastValidOsgArgs and DrawingTool. Menu-building states tag
 * each ToolStripMenuItem with an ObjectInfo, a QuadriNetNode, a label string or a grip ID, and the
 * click and hover handlers branch on that tag, change grips or extents, redraw and often call
 * Consume with an event name to move the machine on. MoveLineState and ReRoutingState share the
 * UnDragFilter counter: the first counts drag steps and the second reads it to tell a click from a
 * drag, then resets it to zero. CommitEditingState and ExitEditingState end editing by committing
 * the helper's changes and then clearing the item and destroying the helper.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;

using Cyvovo.Core.Math;
using Cyvovo.Core.UI;
using Cyvovo.Core.FSM;

using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Wizard;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Single = System.Single;
using Double = System.Double;
using Point = System.Drawing.Point;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.Network.EditRoadObjectOnNodeFSM
{
    #region Base state class
    /// <summary>
    /// Needed by the other snapping state classes for context menu handling
    /// </summary>
    internal abstract class  ContextMenuBaseState:  FSMRegularState
    {
        #region Constructors

        protected  ContextMenuBaseState( string name) : base( name)
        {
        }
        #endregion

        /*----------------------------  methods  ---------------------------------*/
        #region context menu events
        protected void SelectedObjectsInContextMenu_Click(object sender, EventArgs e)
        {
            // Each handler gets the owning machine by cast and does nothing when the state belongs
            // to a machine of another type.
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                // Snap-target items carry an ObjectInfo as Tag and items built by the node
                // overload of ShowMenu carry a QuadriNetNode, so a failed ObjectInfo cast sends
                // control to the node branch below.
                ObjectInfo selectedInfo = (sender as ToolStripMenuItem).Tag as ObjectInfo;
                if (null != selectedInfo)
                {
                    // Only port entries move the grip; other ObjectInfo types skip straight to
                    // closing the menu.
                    if (ObjectInfo.ItemType.Port == selectedInfo.ObjectTemType)
                    {
                        QuadriPort port = selectedInfo.refPort;
                        if (null != port)
                        {
                            // The stored relative position is measured along the port's own
                            // network element, so the grip moves only when that element is the one
                            // holding the active grip; otherwise a popup is shown and the grip
                            // stays where it is.
                            if (port.NetElement.NetElementId == fsm.Lhp.getActiveNetElementId())
                            {
                                double relativePosition = selectedInfo.RelativePosition;
                                fsm.Lhp.moveActiveGrip(relativePosition);
                            }
                            else
                            {
                                UiWindowBase activeWindow = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
                                // The popup is anchored at the active window's Right and Bottom
                                // values.
                                Point pos = new System.Drawing.Point(((Control)activeWindow).Right, ((Control)activeWindow).Bottom);
                                Help.ShowPopup((Control)activeWindow, "Snap to port mismatch RfLink ID.", pos);
                            }
                        }
                        else
                        {
                            // With no port reference the stored relative position is applied to
                            // the active element without the element check.
                            double relativePosition = selectedInfo.RelativePosition;
                            fsm.Lhp.moveActiveGrip(relativePosition);
                        }
                        // A menu click carries no scene data, so the redraw reuses the last valid
                        // OSG arguments kept by the machine.
                        fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
                    }
                }
                else
                {
                    // node snapping
                    QuadriNetNode selectedNode = (sender as ToolStripMenuItem).Tag as QuadriNetNode;
                    // Snapping to a node replaces the active extent with a new location that
                    // starts at position 0 on the node's network element.
                    fsm.Lhp.removeActiveExtent();
                    fsm.Lhp.addLocation(selectedNode.NetElementId, 0);                                     
                    fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
                    fsm.ContextMenu.Hide();

                    if (null != ApplicationBase.Instance.FsmManager.Current)
                    {
                        ApplicationBase.Instance.FsmManager.Current.Consume("SelectedObject", fsm.LastValidOsgArgs);
                    }
                }
                // Hiding the menu and sending "SelectedObject" with the stored arguments to the
                // running machine is what moves it on from the menu state.
                fsm.ContextMenu.Hide();
                if (null != ApplicationBase.Instance.FsmManager.Current)
                {
                    ApplicationBase.Instance.FsmManager.Current.Consume("SelectedObject", fsm.LastValidOsgArgs);
                }
            }
        }

        protected void HighLightObjectsInContextMenu(object sender, EventArgs e)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                // Hover highlights ports and nodes only; ObjectInfo entries of other types get no
                // highlight.
                ObjectInfo objectInfo = ((ToolStripMenuItem)sender).Tag as ObjectInfo;
                if (null != objectInfo)
                {
                    if (objectInfo.ObjectTemType == ObjectInfo.ItemType.Port)
                    {
                        fsm.showHighLight(objectInfo);
                    }
                }
                else 
                {
                    QuadriNetNode node = ((ToolStripMenuItem)sender).Tag as QuadriNetNode;
                    fsm.showHighLight( node);                    
                }
            }
        }

        /// <summary>
        /// Bound to MouseLeave so that the highlight set on hover is cleared when the pointer
        /// leaves an item.
        /// </summary>
        protected void ClearHighLightObjects(object sender, EventArgs e)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                fsm.clearHighLight();
            }
        }
        #endregion

        #region show context menu helper
        /// <summary>
        /// Hides any open menu and rebuilds it with one item per node. It rebuilds only when there
        /// is a window and at least one node. The list is not sorted, so only neighbouring entries
        /// with the same text merge: nodes labelled A, A, B, A give the items A, B, A.
        /// </summary>
        protected void ShowMenu(ContextMenuStrip contextMenu, Point pos, UiWindowBase activeWindow, 
            List<QuadriNetNode> snapableObjects)
        {
            contextMenu.Hide();
            if (null != activeWindow && snapableObjects.Count > 0)
            {
                contextMenu.Items.Clear();

                ToolStripMenuItem snabableObjectItem;
                String text = "";
                for (Int32 i = 0; i < snapableObjects.Count; ++i)
                {
                    string tmpText;
                    var objectInfo = snapableObjects[i]; 
                    tmpText = objectInfo.ToString();
                    if (text != tmpText)
                    {
                        snabableObjectItem = new ToolStripMenuItem(tmpText);
                        snabableObjectItem.Tag = objectInfo;
                        snabableObjectItem.Click += new EventHandler(this.SelectedObjectsInContextMenu_Click);
                        snabableObjectItem.MouseHover += new EventHandler(this.HighLightObjectsInContextMenu);
                        snabableObjectItem.MouseLeave += new EventHandler(this.ClearHighLightObjects);
                        contextMenu.Items.Add((ToolStripItem)snabableObjectItem);
                        text = tmpText;
                    }
                }
                // The menu is shown only when at least one item was added.
                if (contextMenu.Items.Count > 0)
                {
                    contextMenu.Show((Control)activeWindow, pos);
                }
            }
        }


        /// <summary>
        /// Puts only port entries into a single "Snap to" submenu; in nearest-vertex mode the label
        /// gets the extra suffix.
        /// </summary>
        protected void ShowMenu(ContextMenuStrip contextMenu, Point pos, UiWindowBase activeWindow, 
            List<ObjectInfo> snapableObjects)
        {
            contextMenu.Hide();
            if (null != activeWindow && snapableObjects.Count > 0)
            {
                contextMenu.Items.Clear();

                ToolStripMenuItem snabableObjectItem;
                ToolStripMenuItem Port;
                if (Helper.IsSnapToVertexOnly)
                {
                    Port = new ToolStripMenuItem(Resources.SnapTo + "(" + Resources.NearestVertex + ")");
                }
                else
                {
                   Port = new ToolStripMenuItem(Resources.SnapTo);
                }

                // Sorting by text first puts equal labels next to each other, so the text check
                // below keeps one item per label. The caller's list is reordered in place.
                ReorderSelectionSet(snapableObjects, new LikeRefLinkFirstComparer());
                String text = "";
                for (Int32 i = 0; i < snapableObjects.Count; ++i)
                {
                    var objectInfo = snapableObjects[i];
                    if (objectInfo.ObjectTemType == ObjectInfo.ItemType.Port)
                    {
                        string tmpText = objectInfo.ToString();
                        if (text != tmpText)
                        {
                            snabableObjectItem = new ToolStripMenuItem(tmpText);
                            snabableObjectItem.Tag = objectInfo;
                            snabableObjectItem.Click += new EventHandler(this.SelectedObjectsInContextMenu_Click);
                            snabableObjectItem.MouseHover += new EventHandler(this.HighLightObjectsInContextMenu);
                            snabableObjectItem.MouseLeave += new EventHandler(this.ClearHighLightObjects);
                            Port.DropDownItems.Add((ToolStripItem)snabableObjectItem);
                            text = tmpText;
                        }
                    }                    
                }
                // The submenu is added only if it got at least one port, and an empty menu is
                // never shown.
                if (Port.DropDownItems.Count > 0)
                {
                    contextMenu.Items.Add(Port);
                }

                if (contextMenu.Items.Count > 0)
                {
                    contextMenu.Show((Control)activeWindow, pos);
                }
            }
        }

        /// <summary>
        /// Rebuilds the list in the comparer's order through a SortedSet. LikeRefLinkFirstComparer
        /// never returns 0, so entries with equal text are not dropped as duplicates and the count
        /// stays the same.
        /// </summary>
        protected void ReorderSelectionSet(List<ObjectInfo> source, Comparer<ObjectInfo> comparer)
        {
            var sortedSet = new SortedSet<ObjectInfo>(comparer);
            if (null != sortedSet)
            {//prepare sorted set
                foreach (ObjectInfo info in source)
                {
                    sortedSet.Add(info);
                }
                //rearrange originalitems
                source.Clear();
                foreach (ObjectInfo info in sortedSet)
                {
                    source.Add(info);
                }
            }
        }
        #endregion
    }
    #endregion

    /* -----------------------------------------------------------
     * 3 states for dragging handling of tree topology edit handler
     * ---------------------------------------------------------*/
    #region Show snap menu state class
    internal  class  ShowSnapMenuState: ContextMenuBaseState
    {
        public ShowSnapMenuState() : base( "ShowSnapMenuState")
        {

        }
 
    }
    #endregion

    #region Move state class

    /// <summary>
    /// Represents the Dragging of a node in the tree topology edit handler
    /// </summary>
    internal  class  MovePointState: FSMRegularState
    {
        /*-----------------------  constructors  ------------------------------*/
        #region Constructors

        public MovePointState() : base( "MovePointState")
        {
        }
        #endregion

        /*----------------------------  methods  ---------------------------------*/
        #region Execute action

        protected override void ExecuteAction(FSMStateArgs args)
        {
            // Each run clears the highlight and hides the menu. It drags the active grip to the
            // mouse world point only when CanMoveNodeGrid allows it, and refreshes the tooltip in
            // either case.
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                fsm.Lhp.clearHighLight();
                OSGParamArgs osgArgs = args as OSGParamArgs;
                if (null != osgArgs)
                {
                    Cyvovo.Core.Math.Point3D pt = osgArgs.MouseWorldCoords;
                    double snapDistance = OsgEditionHelper.getScaledSnapDistance(osgArgs);
                    fsm.ContextMenu.Hide();
                    if (fsm.CanMoveNodeGrid)
                    {
                        fsm.Lhp.moveActiveGrip(pt);
                        // Redraws with the stored arguments, not with the incoming osgArgs.
                        fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
                    }
                    fsm.ShowToolTip(Resources.EditRoadObjectOnNode);
                }
            }
        }
        #endregion

    }
    #endregion

    #region Move line class
    /// <summary>
    /// Represents the Dragging of a node in the tree topology edit handler
    /// </summary>
    internal  class  MoveLineState: FSMRegularState
    {
        /*-----------------------  constructors  ------------------------------*/
        #region Constructors

        public MoveLineState() : base("MoveLineState")
        {
        }
        #endregion

        /*----------------------------  methods  ---------------------------------*/
        #region Execute action

        protected override void ExecuteAction(FSMStateArgs args)
        {
            // Each run adds one to UnDragFilter; ReRoutingState compares the total with 5 to tell
            // a drag from a click and then resets it to zero.
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                fsm.UnDragFilter += 1;
            }
        }
        #endregion

    }
    #endregion

    /* -----------------------------------------------------------
     * 
     * 3 states for active editing
     * 
     * ---------------------------------------------------------*/
    #region Actived editing state class
    /// <summary>
    /// Represents the state where editing is activated 
    /// </summary>
    internal class EditingState : FSMRegularState
    {
        /*-----------------------  constructors  ------------------------------*/
        #region Constructors

        public EditingState() : base("EditingState")
        {
        }
        #endregion
    }
    #endregion
 
    #region ShowContextMenuState
    /// <summary>
    /// Builds the right-click menu with Delete and "Append to" entries and handles their clicks.
    /// Those clicks become grip moves, extent removal, a split sub-machine or a new location.
    /// </summary>
    internal class ShowContextMenuState : FSMRegularState
    {
        /*-----------------------  constructors  ------------------------------*/
        #region Constructors

        public ShowContextMenuState() : base("ShowContextMenuState")
        {
        }
        #endregion
        #region GetNearestItemPosition
        /// <summary>
        /// Returns the stored relative position nearest to currentPosition. It returns 0 when
        /// Positions is null or RelativePositions is empty, and -1 when the tag or the machine is
        /// missing.
        /// </summary>
        protected double GetNearestItemPosition(double currentPosition, ObjectInfo appendItemTag)
        {
            FSM fsm = this.FSM as FSM;
            if (null != appendItemTag && null != fsm)
            {
                if (null == appendItemTag.Positions)
                {
                    return 0;
                }
                else
                {
                    if (0 == appendItemTag.RelativePositions.Count)
                    {
                        return 0;
                    }
                    else
                    {
                        // The scan runs from the last index down to the first, and the strict
                        // comparison keeps the later entry on a tie. Example: currentPosition 0.4
                        // with positions [0.1, 0.5, 0.3] starts at 0.3 (distance 0.1); 0.5 only
                        // ties, so 0.3 is kept; 0.1 is farther off, so the result is 0.3.
                        Int32 idx = appendItemTag.RelativePositions.Count - 1;
                        double retValue = appendItemTag.RelativePositions[idx];
                        double min = System.Math.Abs(currentPosition - retValue);
                        idx -= 1;
                        while (idx >= 0)
                        {
                            double tmpMin = System.Math.Abs(currentPosition - appendItemTag.RelativePositions[idx]);
                            if (min > tmpMin)
                            {
                                retValue = appendItemTag.RelativePositions[idx];
                                min = tmpMin;
                            }
                            idx -= 1;
                        }
                        return retValue;
                    }
                }
            }
            return -1;
        }
        #endregion
        #region Context menu event handler
        protected void AppendObjectsContextMenu_Click(object sender, EventArgs e)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                ObjectInfo appendItemTag = (sender as ToolStripItem).Tag as ObjectInfo;
                if (null != appendItemTag)
                {
                    // The chosen append target is highlighted before the grip is moved.
                    fsm.showHighLight(appendItemTag);
                    QuadriRefLink appendRefLink = appendItemTag.parentObjectItem as QuadriRefLink;
                    var appendFeatureItem = appendItemTag.refObjectItem as QuadriFeatureItem;
                    var editFeatureItem = fsm.EditItem as QuadriFeatureItem;
                    Int32 activeNetElementId = fsm.Lhp.getActiveNetElementId();
                    // The active RefLink is looked up in the complete element set by the active
                    // grip's element ID; if that item is not a RefLink, nothing is done.
                    QuadriRefLink activeRefLink = fsm.CompleteNetElementSet.GetItemFromID(activeNetElementId) as QuadriRefLink;
                    if (null != activeRefLink)
                    {
                        if (true == fsm.Lhp.isGripActive())
                        {
                            double activeGripRelativePosition = fsm.Lhp.getActiveGripRelativePosition();
                            List<QuadriNetNode> commonConnectedNodes = Helper.getConnectedNetNodes(appendRefLink, activeRefLink);
                            // With no node shared by the two links the grip is left alone and the
                            // scene is only redrawn.
                            if (null != commonConnectedNodes && commonConnectedNodes.Count > 0)
                            {
                                QuadriNetNode connectedNode = fsm.findNearestConnectedNode(commonConnectedNodes, activeRefLink, activeGripRelativePosition);
                                double targetActiveGripRelativePos;
                                // On a different link the grip jumps to the shared node's position
                                // along the active element. On the same link it jumps to the
                                // stored position nearest the grip.
                                if (appendRefLink.NetElementId != activeNetElementId)
                                {
                                    targetActiveGripRelativePos = Helper.GetNodeRelativeLength(connectedNode, activeNetElementId);
                                }
                                else
                                {
                                    targetActiveGripRelativePos = GetNearestItemPosition(activeGripRelativePosition, appendItemTag);
                                }
                                fsm.Lhp.moveActiveGrip(targetActiveGripRelativePos);
                                //handle Road Ref issue
                                Helper.AdjustRoadRefFromMeter(editFeatureItem, appendFeatureItem);
                                Helper.CopyRoadRefAttributes(editFeatureItem, appendFeatureItem);
                            }
                            fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
                        }
                        else
                        {
                            fsm.addProcessInfoMsg("Failed when ensure active grip.");
                        }
                    }
                }
            }
        }
        protected void SelectedObjectsInContextMenu_Click(object sender, EventArgs e)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                // Delete, Split and Add items carry their own label string as Tag and are told
                // apart by comparing it with the resource texts; items with an ObjectInfo tag skip
                // all branches and are only redrawn.
                String selectedItmText = (sender as ToolStripItem).Tag as string;
                ObjectInfo selectedTag = (sender as ToolStripItem).Tag as ObjectInfo;
                if (null != selectedItmText && null == selectedTag)
                {
                    if (selectedItmText == Resources.Delete)
                    {
                        // Delete acts only when an extent is active. Removing the last extent
                        // sends "nothing_left", otherwise "BackToEditState". The early returns
                        // skip the final redraw because the scene was just drawn.
                        if (fsm.Lhp.isExtentActive())
                        {
                            fsm.Lhp.removeActiveExtent();
                            fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
                            if (fsm.Lhp.countExtents() < 1)
                            {
                                fsm.Consume("nothing_left");
                                return;
                            }
                            else
                            {
                                fsm.ShowToolTip(Resources.EditRoadObjectOnNode);
                                fsm.Consume("BackToEditState");
                                return;
                            }
                        }
                    }
                    else if (selectedItmText == Resources.Split)
                    {
                        var referenceFeatureTypeId = fsm.ReferenceFeatureTypeId;
                        // The split sub-machine gets the same edit model, item, modify date and
                        // reference feature type. It is activated first and then reset with the
                        // last valid OSG arguments.
                        var splitFsm = new Cyvovo.Novapoint.Core.Network.SplitRoadObjectFSM.FSM(fsm.EditModel, fsm.EditItem, fsm.ModifyDate, referenceFeatureTypeId);
                        fsm.ActivateSubFSM(splitFsm);
                        splitFsm.Reset(fsm.LastValidOsgArgs);
                    }
                    else if (selectedItmText == Resources.Add)
                    {
                        // Add creates a location on the RefLink picked at right-click, at the
                        // mouse-up position. Further snap targets are then collected for the
                        // RefLink that is active after the add.
                        fsm.Lhp.addLocation(fsm.PickedRefLinkId, fsm.RMouseUpPosition);

                        Int32 activeNetElementId = fsm.Lhp.getActiveNetElementId();
                        QuadriRefLink activeRefLink = fsm.CompleteNetElementSet.GetItemFromID(activeNetElementId) as QuadriRefLink;

                        fsm.collectMoreSnapableObjects(activeRefLink);
                    }
                }
                fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
            }

        }
        protected void HighLightObjectsInContextMenu(object sender, EventArgs e)
        {
            FSM fsm = this.FSM as FSM;
            // The tag is cast directly; only items tagged with an ObjectInfo subscribe this
            // handler.
            ObjectInfo objectInfo = (ObjectInfo)((ToolStripMenuItem)sender).Tag;
            fsm.showHighLight(objectInfo);
        }

        protected void ClearHighLightObjects(object sender, EventArgs e)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                fsm.clearHighLight();
            }
        }
        #endregion

        #region show right click menu
        /// <summary>
        /// Rebuilds the shared context menu for the edited item and shows it at pos in the active
        /// window.
        /// </summary>
        protected void ShowRightClickMenu(ContextMenuStrip contextMenu, Point pos, UiWindowBase activeWindow, List<ObjectInfo> appendableObjects)
        {
            contextMenu.Hide();
            if (null != activeWindow)
            {
                ToolStripMenuItem addMenuItem;
                FSM fsm = this.FSM as FSM;
                if (null != fsm)
                {
                    QuadriFeatureItem rfLoc = fsm.EditItem as QuadriFeatureItem;
                    var rfLp = fsm.EditItem as QuadriRefLinkPart;
                    // The extent type is read from the edit item whether it is a feature item or a
                    // RefLink part, and stays Unknown for any other type.
                    var extentType = ManagedExtentType.Unknown;
                    if (null != rfLoc)
                    {
                        Helper.GetExtentType(ref extentType, rfLoc);
                    }
                    else if (null != rfLp)
                    {
                        Helper.GetExtentType(ref extentType, rfLp);
                    }


                    contextMenu.Items.Clear();
                    bool _isExtentActive = fsm.Lhp.isExtentActive();
                    // Delete and "Append to" appear only while an extent is active; without one
                    // the menu is cleared and shown with no items.
                    if (_isExtentActive)
                    {
                        ToolStripMenuItem deleteMenuItem = new ToolStripMenuItem(Resources.Delete);
                        // The Tag holds the label string that SelectedObjectsInContextMenu_Click
                        // compares with Resources.Delete.
                        deleteMenuItem.Tag = Resources.Delete;
                        deleteMenuItem.Click += new EventHandler(this.SelectedObjectsInContextMenu_Click);
                        contextMenu.Items.Add((ToolStripItem)deleteMenuItem);
                        if (null != appendableObjects && appendableObjects.Count > 0)
                        {
                            addMenuItem = new ToolStripMenuItem(Resources.AppendTo);
                            
                            for (Int32 i = 0; i < appendableObjects.Count; ++i)
                            {
                                var appendableObject = appendableObjects[i];
                                // Only RefLink entries become append targets, and the submenu is
                                // added only if it got at least one.
                                if (appendableObject.ObjectTemType == ObjectInfo.ItemType.RefLink)
                                {
                                    ToolStripMenuItem appendableObjectItem = new ToolStripMenuItem(appendableObject.ToString());
                                    appendableObjectItem.Tag = appendableObject;
                                    appendableObjectItem.Click += new EventHandler(this.AppendObjectsContextMenu_Click);
                                    appendableObjectItem.MouseHover += new EventHandler(this.HighLightObjectsInContextMenu);
                                    appendableObjectItem.MouseLeave += new EventHandler(this.ClearHighLightObjects);
                                    addMenuItem.DropDownItems.Add((ToolStripItem)appendableObjectItem);

                                }
                            }

                            if (addMenuItem.DropDownItems.Count > 0)
                            {
                                contextMenu.Items.Add((ToolStripItem)addMenuItem);
                            }
                        }
                    }
                }
                // The tooltip is hidden before the menu appears.
                fsm.HideToolTip();
                contextMenu.Show((Control)activeWindow, pos);
            }
        }
        #endregion
    }
    #endregion

    #region Show select grip menu state class
    /// <summary>
    /// Lets the user pick one of the helper's candidate grips from a menu; hovering over an entry
    /// previews that grip by making it active.
    /// </summary>
    internal class ShowSelectGripMenuState : FSMRegularState
    {
        /*-----------------------  constructors  ------------------------------*/
        #region Constructors

        public ShowSelectGripMenuState() : base("ShowSelectGripMenuState")
        {
        }
        #endregion

        /*---------------------------- members  ---------------------------------*/
        #region private members
        private Int32 m_waitForMouseReleased = 0;
        #endregion
        /*----------------------------  methods  ---------------------------------*/
        #region Execute action

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm && null != args)
            {
                // The counter is a field, so it persists across runs: the menu appears on every
                // second run and the count then restarts. Runs 1, 2 and 3 skip, show and skip.
                m_waitForMouseReleased += 1;
                if (m_waitForMouseReleased >= 2)
                {
                    m_waitForMouseReleased = 0;
                    OSGParamArgs osgArgs = args as OSGParamArgs;
                    // The menu opens 8 pixels right of and below the mouse screen position.
                    Point pos = new Point(osgArgs.MouseScreenX + 8, osgArgs.MouseScreenY + 8);
                    showSelectGripMenu(pos);
                }
            }
        }



        private void SelectedGripInContextMenu_Click(object sender, EventArgs e)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                // A click promotes the helper's candidate to active and sends "grip_selected".
                fsm.Lhp.makeCandidateActive();
                fsm.Consume("grip_selected");
            }
        }

        private void HighLightObjectsInContextMenu(object sender, EventArgs e)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                fsm.Lhp.clearHighLight();
                // The Tag holds the grip ID, so hovering alone changes the active grip and
                // highlights it.
                Int32 item = (Int32)((ToolStripItem)sender).Tag;
                fsm.Lhp.activateGrip(item);
                fsm.Lhp.highLightActive();
                fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
            }
        }

        private void ClearHighLightObjects(object sender, ToolStripDropDownClosedEventArgs e)
        {
            FSM fsm = this.FSM as FSM;
            // Closing for any reason other than an application focus change clears the highlight
            // and also sends "grip_selected", so dismissing the menu leaves this state too.
            if (null != fsm && ToolStripDropDownCloseReason.AppFocusChange != e.CloseReason)
            {
                fsm.Lhp.clearHighLight();
                fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
                fsm.Consume("grip_selected");
            }
        }
        private void showSelectGripMenu(Point pos)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                // The shared menu is closed and emptied, then rebuilt from the current candidate
                // grip IDs, each item labelled with its grip name.
                fsm.ContextMenu.Close();
                fsm.ContextMenu.Items.Clear();

                ToolStripMenuItem gripItem;
                UiWindowBase activeWindow = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
                ToolStripMenuItem gripMenuItems = new ToolStripMenuItem("Select grips");
                var itemIds = fsm.Lhp.getCandidateGripIDs();
                for (Int32 i = 0; i < itemIds.Count; ++i)
                {
                    Int32 itemID = itemIds[i];
                    gripItem = new ToolStripMenuItem( fsm.Lhp.getGripName( itemID));
                    gripItem.Tag = itemID;
                    gripItem.Click += new EventHandler(this.SelectedGripInContextMenu_Click);
                    gripItem.MouseHover += new EventHandler(this.HighLightObjectsInContextMenu);
                    gripMenuItems.DropDownItems.Add((ToolStripItem)gripItem);
                }
                // The Closed handler is subscribed here each time the menu is built.
                fsm.ContextMenu.Closed += new ToolStripDropDownClosedEventHandler(this.ClearHighLightObjects);
                fsm.ContextMenu.Items.Add(gripMenuItems);
                fsm.ContextMenu.Show((Control)activeWindow, pos);
            }
        }

        #endregion
    }
    #endregion

    #region Re-routing state class

    /// <summary>
    /// Re-Rounting the RoadMarking thats have been moved from original RefLink to a new RefLink
    /// </summary>
     internal class  ReRoutingState : FSMRegularState
    {
        /*-----------------------  constructors  ------------------------------*/
        #region Constructors

        public ReRoutingState() : base("ReRoutingState")
        {
        }
        #endregion

        /*----------------------------  methods  ---------------------------------*/
        #region Execute action

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)//check if FSM is not null, if so execute the snapping
            {
                // Fewer than 5 MoveLineState runs count as a click: the counter is reset and
                // "routed" is sent without any rerouting.
                if (fsm.UnDragFilter < 5)//it's just a click we don't need to reroatuing
                {
                    fsm.UnDragFilter = 0;
                    fsm.Consume("routed");
                }
                else
                {
                    fsm.UnDragFilter = 0;
                    if (null != args)//the argument mustn't be null
                    {
                        OSGParamArgs osgArgs = args as OSGParamArgs;//cast the argument from FSMStateArgse to OSGParamArgs
                        if (null != osgArgs)//cast muss be done succesfuly
                        {
                            Cyvovo.Core.Math.Point3D IntersectionPoint = osgArgs.MouseWorldCoords;
                            Int32 idTargetUpdateNetElement = 0;
                            String msg;
                            
                            if (null != osgArgs.IntersectionInfo && null != osgArgs.IntersectionInfo.IntersectedFeatures)
                            {
                                // When several RefLinks are hit, the last one in the list becomes
                                // the target; 0 means none was hit, and then no rerouting is done,
                                // though "routed" is still sent.
                                foreach (IntersectionData id in osgArgs.IntersectionInfo.IntersectedFeatures)
                                {
                                    QuadriRefLink rl = id.ObjectItem as QuadriRefLink;
                                    if(null != rl)
                                        idTargetUpdateNetElement = rl.NetElementId;
                                }

                                if (idTargetUpdateNetElement != 0)
                                {
                                    UiWindowBase activeWindow = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
                                    Point pos = new System.Drawing.Point(((Control)activeWindow).Right, ((Control)activeWindow).Bottom);
                                    Help.ShowPopup((Control)activeWindow, "Re-Routing, Please wait...", pos);
                                    // Rerouting takes the active element, the left mouse-down
                                    // position, the target element and the intersection point. Its
                                    // result picks the popup text shown after the redraw.
                                    bool isRouted = fsm.Lhp.changeRefLink(fsm.Lhp.getActiveNetElementId(), -1, fsm.LMouseDownPosition, idTargetUpdateNetElement,IntersectionPoint);
                                    fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
                                    Point pos2 = new System.Drawing.Point(((Control)activeWindow).Right, ((Control)activeWindow).Bottom);
                                    if (isRouted)
                                        msg = "New path have been created";
                                    else
                                        msg = "Cannot route via this path";
                                    Help.ShowPopup((Control)activeWindow, msg, pos2);
                                }
                            }
                        }
                    }
                    fsm.Consume("routed");//just consume this state (BackToRoutingState) to prepare the next state (to the move grid state)
                }
            }
        }                        
        #endregion
    }
    #endregion

    #region Commit editing stata class
    /// <summary>
    /// Commits the helper's edits and sends "exit" on success or "commit_failed" when the commit
    /// returns false.
    /// </summary>
    internal  class  CommitEditingState: FSMRegularState
    {
        /*-----------------------  constructors  ------------------------------*/
        #region Constructors

        public CommitEditingState() : base("CommitEditingState")
        {
        }
        #endregion

        /*----------------------------  methods  ---------------------------------*/
        #region Execute action

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                if (false == fsm.Lhp.isActive())
                {
                    fsm.Consume("exit");
                }
                if (true == fsm.Lhp.commit())
                {
                    fsm.Consume("exit");

                }
                else
                {
                    fsm.Consume("commit_failed");
                }
            }
        }
        #endregion

    }
    #endregion


    #region Show notifying state class
    /// <summary>
    /// Shows a modal message box and sends "notify_finished" only when it returns OK.
    /// </summary>
    internal class ShowNotifyingState : FSMRegularState
    {
        /*-----------------------  constructors  ------------------------------*/
        #region Constructors

        public ShowNotifyingState() : base("ShowNotifyingState")
        {
        }
        #endregion

        /*----------------------------  methods  ---------------------------------*/
        #region Execute action

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                if (System.Windows.Forms.MessageBox.Show(Resources.CannotPlaceRoadObjectOutOfLocksection) == DialogResult.OK)
                {
                    fsm.Consume("notify_finished");
                }
            }
        }
        #endregion
    }
    #endregion

    #region Exit handling of snap class
    /// <summary>
    /// Final state that clears editing, drops the edit item and then destroys the locational
    /// helper, in that order.
    /// </summary>
    internal class ExitEditingState : FSMFinalState
    {
        /*-----------------------  constructors  ------------------------------*/
        #region Constructors

        public ExitEditingState() : base("ExitEditingState")
        {
        }
        #endregion

        /*----------------------------  methods  ---------------------------------*/
        #region Execute action
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                fsm.clearEditing();
                fsm.EditItem = null;
                fsm.destroyLocationalHelper();
            }
        }
        #endregion
    }
    #endregion

}
