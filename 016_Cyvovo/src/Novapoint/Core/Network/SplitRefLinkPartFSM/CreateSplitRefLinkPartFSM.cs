/*
 * States of the tool that splits a reference link part at a point. CheckSplitPointState finds the
 * part and point index for the machine's SplitPoint and draws a cross-line sample there. It then
 * checks that the point is allowed as a split point and that Helper.TestSplitRefLink passes with
 * the machine's minimum part length. Each failure shows a tooltip and raises "InvalidSplitPoint";
 * success raises "WaitForResponse". The committing state builds a SplitRefLinkPartCommand from the
 * part number and point index that this check stored.
 */
using System;
using System.Windows.Forms;

using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
namespace Cyvovo.Novapoint.Core.Network.SplitRefLinkPartFSM
{
	using OsgWindow		= Cyvovo.Novapoint.Core.UI.OSG.OsgWindow;
	using NetworkResMgr = Cyvovo.Novapoint.Core.Network.Resources;
    class CheckSplitPointState:FSMRegularState
    {
        public CheckSplitPointState()
            :base("CheckSplitPointState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                // The context menu is hidden at the start of every check.
                fsm.ContextMenu.Hide();
                
                // All three outputs start at -1 and are filled through ref by FindRefLinkPart.
                // minId staying at -1 or below means no part was found.
                int minId                   = -1;
                int idReflinkPart           = -1;
                int idInReflinkPart         = -1;

                Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.FindRefLinkPart(fsm.RefLink,
                                                                                      fsm.SplitPoint,
                                                                                      ref minId,
                                                                                      ref idReflinkPart, 
                                                                                      ref idInReflinkPart);
                
                if (minId <= -1)
                {
                    fsm.ShowToolTip(NetworkResMgr.CannotSplitAndDragToChangePosition);
                    fsm.Consume("InvalidSplitPoint");	
                }
                else
                {
                    // Stored before drawing and before the later checks, so they are set even when
                    // the point is rejected afterwards. The committing state reads them.
                    fsm.RefLinkPartNumber   = idReflinkPart;
                    fsm.PointIndex          = idInReflinkPart;

                    // The sample is drawn at the part and index just found. A false result is
                    // treated the same as an unusable point.
                    bool bDraw = fsm.drawCrossLineSplitSample(fsm.RefLink, fsm.SplitPoint, idReflinkPart, idInReflinkPart, 10);

                    if (bDraw)
                    {
                        // Looked up by the part id found above; it is used only by the geometry
                        // test.
                        QuadriRefLinkPart reflinkPart =
                            fsm.RefLink.GetRefLinkParts().GetItemFromID(idReflinkPart) as QuadriRefLinkPart;

                        // Check split point is not at ends of refLinkPart
                        if (!Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.CanSplitRefLinkPart(fsm.RefLink, fsm.SplitPoint))
                        {
                            fsm.ShowToolTip(NetworkResMgr.CannotSplitAndDragToChangePosition);
                            fsm.Consume("InvalidSplitPoint");
                        }
                        else if (!Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.TestSplitRefLink
                            (reflinkPart, fsm.SplitPoint, fsm.MinimumRefLinkPartLength))
                        {
                            fsm.ShowToolTip(NetworkResMgr.WarningSplittingWillGenerateInvalidGeometry);
                            fsm.Consume("InvalidSplitPoint");
                        }
                        else
                        {
                            fsm.Consume("WaitForResponse");
                        }
                    }
                    else
                    {
                        fsm.ShowToolTip(NetworkResMgr.CannotSplitAndDragToChangePosition);
                        fsm.Consume("InvalidSplitPoint");                        
                    }
                }
            }
        }
    }

    class WaitForUserResponseState	: FSMRegularState
    {
        public WaitForUserResponseState()
            :base("WaitForUserResponseState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                // Only shows the prompt. No event is raised here, so the next transition comes
                // from an event raised elsewhere.
                fsm.ShowToolTip(NetworkResMgr.EnterToSplitOrDragToChangePosition);		        
            }
        }
    }
    
    /// <summary>
    /// The state of edit split point.
    /// </summary>
    class EditSplitPointState           : FSMRegularState
    {
        public EditSplitPointState()
            :base("EditSplitPointState")
        {
        }
    }

    class ShowSnapMenuState				: FSMRegularState	
    {
        public ShowSnapMenuState()
            :base("ShowSnapMenuState")
        {
        }

        protected void SnapToNearestVertexContextMenu_Click(
            object sender,
            EventArgs e)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                // Snaps only when a nearest split point is known; otherwise the current split
                // point is kept.
                if (fsm.NearestSplitPoint != null)
                {
                    fsm.SplitPoint = fsm.NearestSplitPoint;
                }
                
                fsm.ContextMenu.Hide();
                fsm.HideToolTip();
                // "FinishEditing" goes, with LastValidOsgArgs, to the manager's current machine
                // rather than to fsm, and only when a current machine exists.
                if (null != ApplicationBase.Instance.FsmManager.Current)
                {
                    ApplicationBase.Instance.FsmManager.Current.Consume("FinishEditing", fsm.LastValidOsgArgs);
                }
            }
        }

        protected void ShowSnapMenu(
            ContextMenuStrip contextMenu,
            System.Drawing.Point pos,
            Cyvovo.Core.UI.Forms.UiWindowBase activeWindow)
        {
            // Hiding first closes the previous menu even when there is no active window and
            // nothing new is shown.
            contextMenu.Hide();
            
            if (activeWindow != null)
            {
                // The items are cleared and a fresh item with its own Click handler is added on
                // each call, so repeated calls leave one entry with one handler.
                contextMenu.Items.Clear();
                ToolStripMenuItem nearestVertexMenuItem = new ToolStripMenuItem(
                    NetworkResMgr.SnapTo + " " + NetworkResMgr.NearestVertex);
                nearestVertexMenuItem.Click += SnapToNearestVertexContextMenu_Click;
                contextMenu.Items.Add(nearestVertexMenuItem);
                contextMenu.Show(activeWindow, pos);
            }
        }
    }

    class CommittingCommandState		: FSMRegularState
    {
        public CommittingCommandState()
            :base("CommittingCommandState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                Cyvovo.Core.Selection.SelectManager.Instance.ClearCurrentSelection();
						
                // SplitPoint is cast to Point3D and PointIndex to uint. Both values must already
                // have been stored by CheckSplitPointState.
                fsm.addCommandToExcute
                    (new Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.SplitRefLinkPartCommand
                     (fsm.RefLink, 
                      (Cyvovo.Core.Math.Point3D)fsm.SplitPoint, 
                      fsm.RefLinkPartNumber,
                      (uint)fsm.PointIndex));
						
                // The command runs first, then the finish tooltip and sleep, and "continue" is
                // raised last.
                fsm.excuteCommands();
                fsm.ShowToolTip(NetworkResMgr.FinishSplit);
                fsm.sleep();
                fsm.Consume("continue");
            }
        }
    }

    class ExitState					    : FSMFinalState
    {
        public ExitState()
            :base("ExitState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                // Uses the machine's clearEditing to drop its editing data when the tool ends.
                fsm.clearEditing();
            }
        }
    }
}
