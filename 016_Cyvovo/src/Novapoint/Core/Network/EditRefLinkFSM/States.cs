/*
 * These are the states of the reference-link editing state machine; each one does its work in
 * ExecuteAction and moves the machine on by passing an event name to Consume. StartState picks the
 * object to edit from the current selection or from the machine's existing EditItem. It then
 * builds the editable parts, draws the primary lines, stores the starting polylines and fires
 * "SelectedObject", or fires "MissingObject" if nothing was found. StoringCurrentState,
 * DoingUndoState and DoingRedoState move polyline snapshots between the undo and redo stacks and
 * rebuild PrimaryPolylines from the top undo entry. The snapping state opens a context menu whose
 * clicks move the dragger, and two flags on the machine pass click and commit information from
 * that path to EditingState.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Cyvovo.Core;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Core.Application;
using log4net;
using Cyvovo.Core.Model;
using OSG = Cyvovo.Novapoint.Core.UI.OSG;

namespace Cyvovo.Novapoint.Core.Network.EditRefLinkFSM
{
	/// <summary>
	/// Entry state: decides what to edit, fills EditRefLinkParts and switches the view into edit
	/// mode before passing control on.
	/// </summary>
	internal class StartState : FSMStartState
	{
		public StartState() : base("EditRefLink StartState")
		{
		}

        protected override unsafe void ExecuteAction(FSMStateArgs args)
        {
			FSM fsm = FSM as FSM;
            // Editing state from an earlier run is cleared before a new target is chosen.
            fsm.clearEditing();
			OSGParamArgs osgArgs = args as OSGParamArgs;
			// Without OSG arguments nothing else runs and no event is consumed.
			if (osgArgs != null)
			{
				/// Activate tooltips
				fsm.EnableToolTip(true);

				fsm.enableSelectObjectContextMenu(false);
				fsm.restoreHUDCursor();
				
				/// Retrieve editing object from parent FSM, and collect
				/// all connecting reflinkParts together.

				QuadriRefLink editRefLink = null;
				QuadriRefLinkPart editRefLinkPart = null;

                List<QuadriRefLinkPart> selectedRefLinkParts = Modeler.TopologyNetwork.Helper.GetSelectedRefLinkParts();

                // A single selected part is edited on its own only when it has an EndDate; any
                // other selection falls through to the reflink lookup below.
                if ((1 == selectedRefLinkParts.Count) && (selectedRefLinkParts[0].EndDate.HasValue))
                {
                    editRefLinkPart = selectedRefLinkParts[0];
                    fsm.EditItem = editRefLinkPart;
                }
                else
                {
                    List<QuadriRefLink> selectedRefLinks = Modeler.TopologyNetwork.Helper.GetSelectedRefLinks();

                    // A null result, as opposed to an empty list, reuses the machine's existing
                    // EditItem. A part without an EndDate is widened to its parent RefLink. An
                    // empty list leaves both targets null and ends in "MissingObject".
                    if (null != selectedRefLinks)
                    {
                        if (selectedRefLinks.Count > 0)
                        {
                            editRefLink = selectedRefLinks[0];
                            fsm.EditItem = editRefLink;
                        }
                    }
                    else
                    {
                        editRefLink = fsm.EditItem as QuadriRefLink;
                        editRefLinkPart = fsm.EditItem as QuadriRefLinkPart;

                        if (null == editRefLink)
                        {
                            if (null != editRefLinkPart)
                            {
                                if (!editRefLinkPart.EndDate.HasValue)
                                {
                                    editRefLink = editRefLinkPart.RefLink;
                                }
                            }
                        }
                    }
                }

				// A reflink takes precedence over a part; each goes to its own
				// setupEditRefLinkParts overload.
				if (null != editRefLink)
				{
					fsm.setupEditRefLinkParts(editRefLink);
				}
				else if (null != editRefLinkPart)
				{
					fsm.setupEditRefLinkParts(editRefLinkPart);
				}
				else
				{
					fsm.ShowToolTip(Cyvovo.Novapoint.Core.Network.EditRefLinkFSM.Resources.SelectRefLink);
					// Returns at once so none of the edit-mode setup below runs.
					fsm.Consume("MissingObject", null);
					return;
				}

                fsm.resetQueriedData();

				/// Check conditions for entering edit state machine and determine which
				/// reflink part is editable.
				if (fsm.EditRefLinkParts.Count > 0)
				{
				    fsm.startEditMode();
					
					/// Save osg HUD cursor and set edit specific one
					OSG.OsgHudRef osgWindow = osgArgs.HUD;
					fsm.setEditHUDCursor(osgWindow.GetHud());
					
					// The model is taken from the first part's reflink.
					fsm.EditModel = fsm.EditRefLinkParts[0].RefLink.Model;

                    /// Prepare point info
                    fsm.clearRefLinkPartPointInfo();

					/// Prepare unbroken line
					fsm.clearPrimaryEditingLines();
					
					/// Render primary, calculate the box region to set up region coordinations
					foreach (QuadriRefLinkPart editRefLinkPar in fsm.EditRefLinkParts)
					{
						// Connecting is switched on as soon as any part lacks an EndDate; this
						// loop only ever sets it to true.
						if (!editRefLinkPar.EndDate.HasValue)
						{
							fsm.EnableConnectTo = true;
						}

						fsm.updatePrimaryEditingLine(editRefLinkPar, osgArgs.MinZ, osgArgs.MaxZ);
					}

					/// Save reflink part points reference data
					fsm.collectRefLinkPartPointInfo(fsm.EditRefLinkParts);

					// Both snapshots are taken after the loop, so they hold the lines built above;
					// OriginalPolyLinesInfo keeps the starting geometry.
					fsm.PolyLinesIncompleteInfo = PolyLineDataFactory.CreateIncompletePolyLine(fsm.EditRefLinkParts[0].RefLink);
					fsm.OriginalPolyLinesInfo = fsm.PrimaryPolylines.Clone();

					fsm.renderPrimaryEditingLines();
					fsm.Consume("SelectedObject", args);
				}
			}
        }
    }

	internal class RefLinkSelectionState : FSMRegularState
	{
		public RefLinkSelectionState() : base("RefLinkSelectionState")
		{
		}
	}

	internal class StoringCurrentState : FSMRegularState
	{
		public StoringCurrentState() : base("StoringCurrentState")
		{
		}
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                // The clone, not the live PrimaryPolylines, is what goes on the undo stack.
                PolyLineInfo lines = fsm.PrimaryPolylines.Clone();

                // A new edit drops the redo history. For example, after an undo followed by a
                // fresh drag, the undone state can no longer be redone.
                fsm.clearRedoStack();
                fsm.pushUndoStack(lines);

                // Lines are redrawn only when the drawing tool holds none for the last valid
                // arguments.
                if (0 == fsm.DrawingTool.numLines(fsm.LastValidOsgArgs))
                {
                    fsm.renderPrimaryEditingLines();
                }
                
                fsm.ShowToolTip(Cyvovo.Novapoint.Core.Network.EditRefLinkFSM.Resources.MoveGripOrClickRight);                
                fsm.Consume("continue", args);
            }
        }
	}

	internal class SnappingGeometryDetectionState : FSMRegularState
	{
		public SnappingGeometryDetectionState() : base("SnappingGeometryDetectionState")
		{
		}
	}

    internal partial class SnappingQuadriObjectDetectionState : FSMRegularState
    {
        private log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(SnappingQuadriObjectDetectionState));

		public SnappingQuadriObjectDetectionState() : base("SnappingQuadriObjectDetectionState")
		{
		}

		/// <summary>
		/// Handles a click on a "snap to" entry. The ObjectInfo in the item's Tag gives the snap
		/// point for the selected dragger. The menu is hidden and "SelectedSnapObject" is consumed
		/// even when the Tag is null.
		/// </summary>
		protected void SelectedSnapToObjectMenu_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem mnuDetail = (ToolStripMenuItem)sender;

			ObjectInfo objInfo = (ObjectInfo)mnuDetail.Tag;

			FSM fsm = FSM as FSM;
			if (fsm != null)
			{
				if (objInfo != null)
				{
                    Point3D objPoint = generateSnapModelPoint(objInfo).Point;

					fsm.moveSelectedDragger(objPoint, true);
					fsm.renderPrimaryEditingLines();
				}
				fsm.SnapContextMenu.Hide();
				fsm.Consume("SelectedSnapObject", null);
			}
		}
	
		/// <summary>
		/// Hovering over a menu entry highlights the object behind it; leaving the entry clears the
		/// highlight again.
		/// </summary>
		protected void HighLightObjectsInContextMenu(object sender, EventArgs e)
		{
			ToolStripMenuItem sen = (ToolStripMenuItem)sender;

			ObjectInfo objInfo = (ObjectInfo)sen.Tag;

			FSM fsm = FSM as FSM;
			if (null != fsm && null != objInfo)
			{
				fsm.showHighLight(objInfo, false);
			}
		}

		protected void ClearHighLightObjects(object sender, EventArgs e)
		{
			FSM fsm = FSM as FSM;
			if (null != fsm)
			{
				fsm.clearHighLight();
			}
		}
		
		/// <summary>
		/// Rebuilds the menu with up to two submenus, "connect to" and "snap to". It does nothing
		/// when the machine is missing or there are no snappable objects, even if connectable
		/// objects exist.
		/// </summary>
		protected void ShowMenu(ContextMenuStrip contextMenu, Point pos, UiWindowBase activeWindow, List<ObjectInfo> snapableObjects, List<KeyValuePair<ObjectInfo, bool>> connectableObjects)
		{
			contextMenu.Hide();

			FSM fsm = FSM as FSM;
			if (null != fsm && snapableObjects.Count > 0)
			{
				contextMenu.Items.Clear();
				
				ToolStripMenuItem itemConnectTo;
				ToolStripMenuItem itemSnapTo;
				
				if (Modeler.TopologyNetwork.Helper.IsSnapToVertexOnly)
				{
					itemConnectTo = new ToolStripMenuItem(Cyvovo.Novapoint.Core.Network.EditRefLinkFSM.Resources.ConnectTo + "(" + Cyvovo.Novapoint.Core.Network.EditRefLinkFSM.Resources.NearestVertex + ")");
					itemSnapTo = new ToolStripMenuItem(Cyvovo.Novapoint.Core.Network.EditRefLinkFSM.Resources.SnapTo + "(" + Cyvovo.Novapoint.Core.Network.EditRefLinkFSM.Resources.NearestVertex + ")");
				}
				else
				{
					itemConnectTo = new ToolStripMenuItem(Cyvovo.Novapoint.Core.Network.EditRefLinkFSM.Resources.ConnectTo);
					itemSnapTo = new ToolStripMenuItem(Cyvovo.Novapoint.Core.Network.EditRefLinkFSM.Resources.SnapTo);
				}
				
				/// Create snap to item collection
				if (snapableObjects != null)
				{
					// Only consecutive entries with the same text are merged. For example, texts
					// A, A, B, A give the entries A, B, A.
					string strLastText = "";

					for (int i = 0; i < snapableObjects.Count; i++)
					{
						ObjectInfo objectInfo = snapableObjects[i];

						string strMenuString = objectInfo.ToString();
						// Snap entries get the machine's extra text appended; connect entries
						// below use the plain text.
						strMenuString += fsm.getAdditionalSnapObjectText(objectInfo);

						if (strLastText != strMenuString)
						{
							ToolStripMenuItem objectMenu = new ToolStripMenuItem(strMenuString);
							objectMenu.Tag = objectInfo;
							objectMenu.Click += new System.EventHandler(SelectedSnapToObjectMenu_Click);
							objectMenu.MouseHover += new System.EventHandler(this.HighLightObjectsInContextMenu);
							objectMenu.MouseLeave += new System.EventHandler(this.ClearHighLightObjects);

							itemSnapTo.DropDownItems.Add(objectMenu);

							strLastText = strMenuString;
						}
					}
				}
				
				/// Create connect to item collection
				if (connectableObjects != null)
				{
					string strLastText = "";

					for (int i = 0; i < connectableObjects.Count; i++)
					{
						ObjectInfo objectInfo = connectableObjects[i].Key;

						string strMenuString = objectInfo.ToString();

						if (strLastText != strMenuString)
						{
							ToolStripMenuItem objectMenu = new ToolStripMenuItem(strMenuString);
							objectMenu.Tag = objectInfo;
							objectMenu.Click += new System.EventHandler(SelectedConnectToObjectMenu_Click);
							objectMenu.MouseHover += new System.EventHandler(this.HighLightObjectsInContextMenu);
							objectMenu.MouseLeave += new System.EventHandler(this.ClearHighLightObjects);

							itemConnectTo.DropDownItems.Add(objectMenu);

							strLastText = strMenuString;
						}
					}
				}

				// The connect submenu is left out unless EnableConnectTo is set, even when
				// candidates were found.
				if (itemConnectTo.DropDownItems.Count > 0 && fsm.EnableConnectTo)
				{
					contextMenu.Items.Add(itemConnectTo);
				}
				
				if (itemSnapTo.DropDownItems.Count > 0)
				{
					contextMenu.Items.Add(itemSnapTo);
				}

				// The menu appears only if at least one submenu was added.
				if (contextMenu.Items.Count > 0 && null != activeWindow)
				{
					contextMenu.Show(activeWindow, pos);
				}
			}
		}

        /// <summary>
        /// Gathers objects within a fixed distance of 50 around the mouse. If any are found and a
        /// window is active, the menu is shown and the state returns without consuming, so a menu
        /// click moves the machine on. Otherwise the menu is hidden and "continue" is fired.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
			FSM fsm = FSM as FSM;
			if (null != fsm)
			{
				if (null != args)
				{
					OSGParamArgs osgArgs = args as OSGParamArgs;

					double distance = 50;

					/// Retrieve editing fram point
					Point3D editPoint = osgArgs.MouseWorldCoords;

					fsm.collectObjectsForSnapAndConnect(osgArgs, distance, fsm.EnableConnectTo);
					
					if (fsm.SnapObjects.Count <= 0 && fsm.ConnectObjects.Count <= 0)
					{
						fsm.SnapContextMenu.Hide();
					}
					else
					{
						UiWindowBase activeWindow =
							ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();

						if (null != activeWindow)
						{
							// The menu opens 2 pixels right of and below the cursor.
							Point pos = new Point(osgArgs.MouseScreenX + 2, osgArgs.MouseScreenY + 2);
							ShowMenu(fsm.SnapContextMenu, pos, activeWindow, fsm.SnapObjects, fsm.ConnectObjects);
							return;
						}
					}
				}
				
				fsm.Consume("continue", args);
			}
        }
    }

	internal class Mouse1PressedFromSQODState : FSMRegularState
	{
		public Mouse1PressedFromSQODState() : base("Mouse1PressedFromSQODState")
		{
		}

        protected override void ExecuteAction(FSMStateArgs args)
        {
			FSM fsm = FSM as FSM;
			if (null != fsm)
			{
				// The flag is read and reset by EditingState.
				fsm.LMousePressedFromSQODState = true;				
				fsm.Consume("continue", args);
			}
        }
	}

	internal class EditingState : FSMRegularState
	{
		public EditingState() : base("EditingState")
		{
		}

        protected override void ExecuteAction(FSMStateArgs args)
        {
			FSM fsm = FSM as FSM;
			if (null != fsm)
			{
				fsm.enableSelectObjectContextMenu(false);

				/// ALWAYS show selecting model in editing mode!!
				if (0 == fsm.DrawingTool.numLines(fsm.LastValidOsgArgs))
				{
					fsm.renderPrimaryEditingLines();
				}

				// Each flag is reset before its event is consumed, so it fires only once; if both
				// are set, "continue" and then "commit" are consumed in turn.
				if (fsm.LMousePressedFromSQODState)
				{
					fsm.LMousePressedFromSQODState = false;					
					fsm.Consume("continue", args);
				}

				if (fsm.CommittedFromSQODState)
				{
					fsm.CommittedFromSQODState = false;
					fsm.Consume("commit", args);
				}
			}
        }
	}

	internal class DoingUndoState : FSMRegularState
	{
		public DoingUndoState() : base("DoingUndoState")
		{
		}

        protected override void ExecuteAction(FSMStateArgs args)
        {
			FSM fsm = FSM as FSM;
			if (null != fsm)
			{
				/// Set the undo level
				if (fsm.countUndoStack() > 1)
				{
					/// Retrieve the last operation
					fsm.pushRedoStack(fsm.popUndoStack());

					/// Rebuild the lines
					fsm.PrimaryPolylines.Clear();
					// A clone is added so the stack entry is not shared with the live lines.
					fsm.PrimaryPolylines.AddRange(fsm.peekUndoStack().Clone());

					fsm.renderPrimaryEditingLines();
				}

				fsm.Consume("continue", args);
			}
        }
	}

	internal class DoingRedoState : FSMRegularState
	{
		public DoingRedoState() : base("DoingRedoState")
		{
		}

        protected override void ExecuteAction(FSMStateArgs args)
        {
			FSM fsm = FSM as FSM;
			if (null != fsm)
			{
				/// Is there a possibility to redo?
				if (fsm.countRedoStack() > 0)
				{
					fsm.pushUndoStack(fsm.popRedoStack());

					/// Rebuild the lines
					fsm.PrimaryPolylines.Clear();
					fsm.PrimaryPolylines.AddRange(fsm.peekUndoStack().Clone());

					fsm.renderPrimaryEditingLines();
				}

				fsm.Consume("continue", args);
			}
        }
	}

	internal class CommittingState : FSMRegularState
	{
		public CommittingState() : base("CommittingState")
		{
		}

        protected override void ExecuteAction(FSMStateArgs args)
        {
			FSM fsm = FSM as FSM;
			// The commit runs only when arguments are supplied.
			if (null != fsm && null != args)
			{
				fsm.commit();
				fsm.Consume("continue", args);				
			}
        }
	}

	internal class ExitState : FSMFinalState
	{
		public ExitState() : base("ExitState")
		{
		}

        protected override void ExecuteAction(FSMStateArgs args)
        {
			FSM fsm = FSM as FSM;
			if (null != fsm)
			{
				// Editing is cleared and the HUD cursor replaced at start-up is restored.
				fsm.clearEditing();
				fsm.restoreHUDCursor();
			}
        }
	}
    
	internal class CheckingDragState : FSMRegularState
	{
		public CheckingDragState() : base("CheckingDragState")
		{
		}
	}

	internal class ActivatingContextMenuState : FSMRegularState
	{
		public ActivatingContextMenuState() : base("ActivatingContextMenuState")
		{
		}

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                // Builds a context-menu sub-machine from the current model, item and cursor
                // position. It is then fed "Mouse3Released" with the same arguments so it acts on
                // the click that led here.
                IModel model = fsm.EditModel;
                IObjectItem item = fsm.EditItem;

                OSGParamArgs osgArgs = args as OSGParamArgs;
                if (null != osgArgs)
                {
                    Point3D world = osgArgs.MouseWorldCoords;

                    double screenX = osgArgs.MouseScreenX;
                    double screenY = osgArgs.MouseScreenY;

                    FiniteStateMachine fsmOfContextMenu = new EditRefLinkContextMenuFSM.FSM(model, item, fsm.ModifyDate, screenX, screenY, world);

                    fsm.ActivateSubFSM(fsmOfContextMenu);

                    fsmOfContextMenu.Consume("Mouse3Released", osgArgs);
                }
            }
        }
	}

	internal class WaitingForUserDragState : FSMRegularState
	{
		public WaitingForUserDragState() : base("WaitingForUserDragState")
		{
		}

        /// <summary>
        /// Does nothing; the machine waits here for the next event.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
		}
	}
}
