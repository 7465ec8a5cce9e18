/*
 * Builds and runs the right-click menu of road-object editing. ExecuteAction works out what was
 * hit and stores the link and position on the machine; ShowRightClickMenu then fills the machine's
 * shared context menu. Each menu item carries its meaning in Tag: a resource string for Delete,
 * Split and Add, an ObjectInfo for append targets, and a grip id for Lock/Unlock. The click
 * handlers read that tag back to drive the locational helper, start a sub machine or change state.
 * Handlers that change the helper redraw it with the last valid OSG arguments.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.UI;
using OSGEditing;

namespace Cyvovo.Novapoint.Core.Network.EditRoadObjectFSM
{
	internal class ShowContextMenuState : FSMRegularState
	{
        public ShowContextMenuState()
			: base("ShowContextMenuState")
		{
		}

        /// <summary>
        /// Offers, beside the mouse, what can be done with the road object where it was right clicked: the grip hit
        /// is held (to lock or unlock it), the ref link hit and the place along it are kept (to add a location
        /// there), and the reference objects it can be appended to are gathered.
        /// </summary>
        protected override unsafe void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            OSGParamArgs osgArgs = args as OSGParamArgs;
            if (null == fsm || null == osgArgs)
            {
                return;
            }
            // The snap distance is scaled to the current view and is used both for the grip hit
            // test and for the search for appendable objects.
            double distance = OsgEditionHelper.getScaledSnapDistance(osgArgs);
            int activeId = fsm.Lhp.hitTestGrip(osgArgs.MouseWorldCoords, distance);
            // hitTestGrip gives 0 when no grip is close; a hit grip is activated so the menu's
            // actions work on it, and its id later decides whether Lock/Unlock is offered.
            if (0 != activeId)
            {
                fsm.Lhp.activateGrip(activeId);
            }
            int status = 0;
            // status is passed by address, which is why the method is unsafe; its value is not
            // read afterwards.
            QuadriRefLink refLink = fsm.getPickedRefLink(osgArgs, true, &status);
            List<ObjectInfo> appendableObjects = null;
            if (null != refLink)
            {
                double position = Helper.GetRelativePosition(refLink, osgArgs.MouseWorldCoords);
                // These two values feed the Add item, whose handler adds a location at this link
                // and position.
                fsm.PickedRefLinkId = refLink.NetElementId;
                fsm.RMouseUpPosition = position;
                // Without a reference feature type no appendable objects are collected, so the
                // Append submenu never appears.
                if (null != fsm.ReferenceFeatureTypeId)
                {
                    appendableObjects = fsm.collectAppendableObjects(refLink, position, distance);
                }
            }
            // The menu opens 8 pixels right of and below the cursor in screen coordinates.
            ShowRightClickMenu(fsm.ContextMenu, new Point(osgArgs.MouseScreenX + 8, osgArgs.MouseScreenY + 8),
                ApplicationBase.Instance.UI.WindowManager.FindActiveWindow(), appendableObjects, activeId);
        }

        /// <summary>
        /// Returns the entry of the item's RelativePositions closest to currentPosition. It returns
        /// 0 when Positions is null or RelativePositions is empty, and -1 when there is no tag or
        /// machine.
        /// </summary>
        protected double GetNearestItemPosition(double currentPosition, ObjectInfo appendItemTag)
        {
            FSM fsm = this.FSM as FSM;
            if (null != appendItemTag && null != fsm)
            {
                if (null == appendItemTag.Positions)
                    return 0;
                else if (0 == appendItemTag.RelativePositions.Count)
                    return 0;

                int num = appendItemTag.RelativePositions.Count - 1;
                double position = appendItemTag.RelativePositions[num];
                double distance = System.Math.Abs(currentPosition - position);
                // Scans from the last entry down and replaces only on a strictly smaller distance,
                // so a tie keeps the later entry. For 0.4 against 0.2, 0.6 and 0.9, the distances
                // are 0.5, then 0.2, then 0.2 again, so 0.6 is returned.
                for (int i = num - 1; i >= 0; i--)
                {
                    double d = System.Math.Abs(currentPosition - appendItemTag.RelativePositions[i]);
                    if (distance > d)
                    {
                        position = appendItemTag.RelativePositions[i];
                        distance = d;
                    }
                }
                return position;
            }

            return -1;
        }
        /// <summary>
        /// Handles a click on an append target. The target is highlighted, and if the helper has an
        /// active grip on an active ref link, the grip moves to the node joining the two links that
        /// lies nearest the grip. Then the road-reference helpers run on the edited item and the
        /// target.
        /// </summary>
        protected void AppendObjectsContextMenu_Click(object sender, EventArgs e)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                ObjectInfo appendItemTag = (sender as System.Windows.Forms.ToolStripItem).Tag as ObjectInfo;
                if (null != appendItemTag)
                {
                    fsm.showHighLight(appendItemTag);
                    QuadriRefLink link = appendItemTag.parentObjectItem as QuadriRefLink;
                    QuadriFeatureItem appendItem = appendItemTag.refObjectItem as QuadriFeatureItem;
                    QuadriFeatureItem editItem = fsm.EditItem as QuadriFeatureItem;

                    int nElementId = fsm.Lhp.getActiveNetElementId();
                    // The active element must resolve to a ref link in the complete net element
                    // set, otherwise nothing happens.
                    QuadriRefLink activeLink = fsm.CompleteNetElementSet.GetItemFromID(nElementId) as QuadriRefLink;
                    if (null != activeLink)
                    {
                        if (fsm.Lhp.isGripActive())
                        {
                            double activeGripPos = fsm.Lhp.getActiveGripRelativePosition();
                            List<QuadriNetNode> conns = Helper.getConnectedNetNodes(link, activeLink);
                            // When the links share no net node the grip stays where it is and only
                            // a redraw follows.
                            if (conns != null && conns.Count > 0)
                            {
                                QuadriNetNode netNodeToAppend = fsm.findNearestConnectedNode(conns, activeLink, activeGripPos);
                                double newPosition;

                                // On another link the grip goes to the chosen node's relative
                                // length along the active element; on the same link it goes to the
                                // nearest of the target's own relative positions.
                                if (link.NetElementId != nElementId)
                                {
                                    newPosition = Helper.GetNodeRelativeLength(netNodeToAppend, nElementId);
                                }
                                else
                                {
                                    newPosition = GetNearestItemPosition(activeGripPos, appendItemTag);
                                }

                                fsm.Lhp.moveActiveGrip(newPosition);

                                // Both road-reference calls run only after the grip has moved.
                                Helper.AdjustRoadRefFromMeter(editItem, appendItem);
                                Helper.CopyRoadRefAttributes(editItem, appendItem);
                            }

                            fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
                        }
                        else
                        {
                            // Reached when an active ref link exists but no grip is active; the
                            // message is logged and nothing is redrawn.
                            fsm.addProcessInfoMsg("Failed when ensure active grip.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Handles the Delete, Split and Add items by comparing the tag with the same resource
        /// strings used when the menu was built.
        /// </summary>
        protected void SelectedObjectsInContextMenu_Click(object sender, EventArgs e)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                string tag = (sender as System.Windows.Forms.ToolStripItem).Tag as string;
                if (null != tag)
                {
                    if (Resources.Delete == tag)
                    {
                        if (fsm.Lhp.isExtentActive())
                        {
                            // Read before the extent is removed.
                            bool isStartOrEndExtent = fsm.Lhp.IsActivePointExtent();

                            fsm.Lhp.removeActiveExtent();
                            fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
                            // For example, deleting the last extent when the active point was not
                            // a start or end extent consumes "nothing_left". Deleting one of
                            // several extents returns to editing with a hint to press Enter.
                            if (fsm.Lhp.countExtents() < 1)
                            {
                                if (!isStartOrEndExtent)
                                {
                                    fsm.Consume("nothing_left", null);
                                }
                                else
                                {
                                    // When the removed extent was a start or end extent, the first
                                    // locational attribute is kept for its type and all attributes
                                    // are removed. A point-locating sub machine then lets the user
                                    // place the object again.
                                    QuadriFeatureItem featureItem = fsm.EditItem as QuadriFeatureItem;
                                    if (null != featureItem && null != featureItem.LocationalAttributes && featureItem.LocationalAttributes.Count > 0)
                                    {
                                        QuadriBaseLocationalAttribute attr = featureItem.LocationalAttributes.GetLocationalAttributeAt(0);
                                        featureItem.RemoveAllLocationalAttributes();
                                        int? modelType = fsm.ReferenceFeatureTypeId;
                                        // The modify date is unboxed to QuadriDateTime; any other
                                        // boxed type throws InvalidCastException.
                                        LocatePointsObjectOnRefLinkFSM.FSM lfsm = new LocatePointsObjectOnRefLinkFSM.FSM(fsm.EditModel,
                                            fsm.EditItem, attr.LocationalAttributeType, (QuadriDateTime)(object)fsm.ModifyDate, modelType);
                                        fsm.ActivateSubFSM(lfsm);
                                        lfsm.Reset(fsm.LastValidOsgArgs);
                                    }
                                }
                            }
                            else
                            {
                                fsm.ShowToolTip(Resources.PressEnterToFinish);
                                fsm.Consume("BackToEditState", null);
                            }
                            // Returning here skips the redraw at the end, since it was already
                            // done right after the removal.
                            return;
                        }
                    }
                    else if (Resources.Split == tag)
                    {
                        int? modelType = fsm.ReferenceFeatureTypeId;
                        // The split sub machine gets the same model, item, date and reference
                        // type, and is reset with the last valid arguments.
                        SplitRoadObjectFSM.FSM splitFsm = new SplitRoadObjectFSM.FSM(fsm.EditModel, fsm.EditItem, fsm.ModifyDate, modelType);
                        fsm.ActivateSubFSM(splitFsm);
                        splitFsm.Reset(fsm.LastValidOsgArgs);
                    }
                    else if (Resources.Add == tag)
                    {
                        // Uses the link and position stored by ExecuteAction on the right click;
                        // snapable objects are then collected for the link of the helper's active
                        // element.
                        fsm.Lhp.addLocation(fsm.PickedRefLinkId, fsm.RMouseUpPosition);
                        int nElementId = fsm.Lhp.getActiveNetElementId();
                        QuadriRefLink link = fsm.CompleteNetElementSet.GetItemFromID(nElementId) as QuadriRefLink;
                        fsm.collectMoreSnapableObjects(link);
                    }
                }
                // Delete without an active extent, Split and Add all end with this redraw.
                fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
            }
        }
        /// <summary>
        /// Acts as the hover handler for append items and highlights the ObjectInfo stored in the
        /// item's tag.
        /// </summary>
        protected void HighLightObjectsInContextMenu(object sender, System.EventArgs e)
        {
            FSM fsm = this.FSM as FSM;

            ObjectInfo appendItemTag = (ObjectInfo)(sender as System.Windows.Forms.ToolStripMenuItem).Tag;
            fsm.showHighLight(appendItemTag);
        }
        /// <summary>
        /// Acts as the mouse-leave handler that removes that highlight.
        /// </summary>
        protected void ClearHighLightObjects(object sender, System.EventArgs e)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                fsm.clearHighLight();
            }
        }
        /// <summary>
        /// Rebuilds the menu from scratch on each right click, so handlers are attached only to the
        /// newly created items.
        /// </summary>
        protected void ShowRightClickMenu(System.Windows.Forms.ContextMenuStrip contextMenu, System.Drawing.Point pos, UiWindowBase activeWindow, List<ObjectInfo> appendableObjects, int activeId)
        {
            // Hidden first; when no active window is found it stays hidden.
            contextMenu.Hide();

            if (null != activeWindow)
            {
                FSM fsm = this.FSM as FSM;
                if (null != fsm)
                {
                    // Stays at the default value when the edited item is neither a road object nor
                    // a ref link part.
                    ManagedExtentType naturalExtentType = default(ManagedExtentType);
                    QuadriFeatureItem roadObject = fsm.EditItem as QuadriFeatureItem;
                    if (null != roadObject)
                    {
                        Helper.GetExtentType(ref naturalExtentType, roadObject);
                    }
                    else
                    {
                        QuadriRefLinkPart rlPart = fsm.EditItem as QuadriRefLinkPart;
                        if (null != rlPart)
                        {
                            Helper.GetExtentType(ref naturalExtentType, rlPart);
                        }
                    }

                    contextMenu.Items.Clear();

                    ManagedExtentType[] manageableExtentTypes = new ManagedExtentType[]{ ManagedExtentType.MET_Line, 
                                                                                        ManagedExtentType.MET_Point,
                                                                                        ManagedExtentType.MET_StartEndExtent,
                                                                                        ManagedExtentType.MET_Ladder,
                                                                                        ManagedExtentType.MET_Area,
                                                                                        ManagedExtentType.MET_Linear,
                                                                                        ManagedExtentType.MET_Partial};
                    bool isDeletable = (Array.IndexOf(manageableExtentTypes, naturalExtentType) >= 0)
                        || (ManagedExtentType.MET_Exit == naturalExtentType);        // to support Bicycle_path

                    bool hasObjectsSelected = (0 != activeId);
                    ///// MET_Exit      To support Bicycle_path
                    /////   Delete Exit -- Yes, Show LockUnLock Menu --No
                    hasObjectsSelected = ManagedExtentType.MET_Exit == naturalExtentType ? false : hasObjectsSelected;
                    // Delete, Split and the Append submenu all need an active extent in the
                    // helper.
                    bool hasExtentActive = fsm.Lhp.isExtentActive();

                    if (hasExtentActive)
                    {
                        if (isDeletable)
                        {
                            System.Windows.Forms.ToolStripMenuItem deleteItem = new System.Windows.Forms.ToolStripMenuItem(Resources.Delete);
                            deleteItem.Tag = Resources.Delete;
                            deleteItem.Click += new System.EventHandler(SelectedObjectsInContextMenu_Click);
                            contextMenu.Items.Add(deleteItem);
                        }

                        // Split is offered only when the helper reports all line extents as
                        // continuous.
                        if (fsm.Lhp.areAllLineExtentsContinue())
                        {
                            System.Windows.Forms.ToolStripMenuItem splitItem = new System.Windows.Forms.ToolStripMenuItem(Resources.Split);
                            splitItem.Tag = Resources.Split;
                            splitItem.Click += new System.EventHandler(SelectedObjectsInContextMenu_Click);
                            contextMenu.Items.Add(splitItem);
                        }
                    }
                    // Add needs no active extent, only a road object whose type is
                    // MET_StartEndExtent.
                    if ((null != roadObject) && naturalExtentType == ManagedExtentType.MET_StartEndExtent)
                    {
                        System.Windows.Forms.ToolStripMenuItem addItem = new System.Windows.Forms.ToolStripMenuItem(Resources.Add);
                        addItem.Tag = Resources.Add;
                        addItem.Click += new System.EventHandler(SelectedObjectsInContextMenu_Click);
                        contextMenu.Items.Add(addItem);
                    }

                    if (hasExtentActive)
                    {
                        if (null != appendableObjects && appendableObjects.Count > 0)
                        {
                            System.Windows.Forms.ToolStripMenuItem appendItems = new System.Windows.Forms.ToolStripMenuItem(Resources.AppendTo);
                            for (int idx = 0; idx < appendableObjects.Count; idx++)
                            {
                                ObjectInfo appendInfo = appendableObjects[idx];
                                // Only entries of RefObjectItemType become items, and the submenu
                                // is added only when at least one did.
                                if (ObjectInfo.ItemType.RefObjectItemType == appendInfo.ObjectTemType)
                                {
                                    System.Windows.Forms.ToolStripMenuItem appendItem = new System.Windows.Forms.ToolStripMenuItem(appendInfo.ToString());
                                    appendItem.Tag = appendInfo;
                                    appendItem.Click += new System.EventHandler(AppendObjectsContextMenu_Click);
                                    appendItem.MouseHover += new System.EventHandler(HighLightObjectsInContextMenu);
                                    appendItem.MouseLeave += new System.EventHandler(ClearHighLightObjects);
                                    appendItems.DropDownItems.Add(appendItem);
                                }
                            }
                            if (appendItems.DropDownItems.Count > 0)
                            {
                                contextMenu.Items.Add(appendItems);
                            }
                        }
                    }
                    /////// END OF Append possible objects

                    /////
                    /////     Lock and Unlock
                    /////
                    if (hasObjectsSelected)
                    {
                        contextMenu.Items.Add(new System.Windows.Forms.ToolStripSeparator());     // line separator

                        System.Windows.Forms.ToolStripMenuItem lockUnlockItem = new System.Windows.Forms.ToolStripMenuItem(Resources.LockUnlock);
                        // The grip id is stored as a boxed int, which LockUnlock casts back; the
                        // check mark shows the grip's current lock state.
                        lockUnlockItem.Tag = activeId;
                        lockUnlockItem.Checked = fsm.Lhp.GetGripLockState(activeId);
                        lockUnlockItem.Click += new System.EventHandler(LockUnlock);
                        contextMenu.Items.Add(lockUnlockItem);
                    }
                }
                // The tool tip is hidden before the menu opens at pos in the active window.
                fsm.HideToolTip();
                contextMenu.Show(activeWindow, pos);
            }
        }
        /// <summary>
        /// Toggles the lock of the grip whose id the item carries, then redraws.
        /// </summary>
        protected void LockUnlock(object sender, System.EventArgs e)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                object nodeId = (sender as System.Windows.Forms.ToolStripMenuItem).Tag;
                fsm.Lhp.ToggleGripLockUnlock((int)nodeId);
                fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
            }
        }
	}
}
