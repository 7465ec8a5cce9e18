/*
 * Ends a grip drag by moving the road object onto another ref link when the drag was long enough
 * and was released over a link. A drag filter below 5 counts as no drag and only consumes
 * "routed". Otherwise the filter is reset, the ref link under the cursor is taken from the pick,
 * and the locational helper is asked to re-route from the original element and grip position to
 * that link at the release point. Pop-ups report the wait and the outcome, the helper's selected
 * line is cleared and redrawn, and "routed" is consumed whenever there is a machine.
 */
using System.Windows.Forms;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core.UI;
using System.Drawing;

namespace Cyvovo.Novapoint.Core.Network.EditRoadObjectFSM
{
    internal class ReRoutingState : FSMRegularState
    {
        public ReRoutingState()
            : base("ReRoutingState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                // For example, a filter of 3 routes nothing, while 5 or more attempts the
                // re-route; the filter goes back to 0 on both branches.
                if (5 > fsm.UnDragFilter)
                {
                    fsm.UnDragFilter = 0;
                    fsm.Consume("routed", null);
                }
                else
                {
                    fsm.UnDragFilter = 0;
                    if (null != args)
                    {//since the end of route operation will call this function twice and before this the global info have been cleared.
                        //so to use the data from OSGParamArg if possible.
                        UiWindowBase parentWindow = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
                        OSGParamArgs oArgs = args as Cyvovo.Novapoint.Core.UI.OSGParamArgs;
                        if (null != oArgs)
                        {
                            Point3D destWorldCoordinates = oArgs.MouseWorldCoords;

                            if (null != oArgs.IntersectionInfo && null != oArgs.IntersectionInfo.IntersectedFeatures)
                            {
                                int newRefLinkId = 0;
                                // When several ref links are hit, the last one in the list wins,
                                // and 0 stays as the mark for none.
                                foreach (var iter in oArgs.IntersectionInfo.IntersectedFeatures)
                                {
                                    QuadriRefLink rl = iter.ObjectItem as QuadriRefLink;
                                    if (null != rl)
                                    {
                                        newRefLinkId = rl.NetElementId;
                                    }
                                }
                                if (0 != newRefLinkId)
                                {
                                    // Both pop-ups are anchored at the active window's
                                    // bottom-right corner.
                                    Point pos = new Point(parentWindow.Right, parentWindow.Bottom);
                                    System.Windows.Forms.Help.ShowPopup(parentWindow, "Re-Routing, Please wait...", pos);

                                    // Uses the element and grip position held from the start of
                                    // the drag together with the mouse-down position, so these
                                    // must already be stored when this state runs.
                                    bool succeeded = fsm.Lhp.changeRefLink(fsm.OriginActiveNetElementId, fsm.OriginActiveGripRelPos,
                                        fsm.LMouseDownPosition, newRefLinkId, destWorldCoordinates);

                                    // clear highlight
                                    fsm.Lhp.SetSelectedLine(0);
                                    fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);

                                    pos = new Point(parentWindow.Right, parentWindow.Bottom);
                                    string popupInfo;
                                    if (succeeded)
                                    {
                                        popupInfo = "New path have been created";
                                    }
                                    else
                                    {
                                        popupInfo = "Cannot route via this path";
                                    }
                                    System.Windows.Forms.Help.ShowPopup(parentWindow, popupInfo, pos);
                                }
                                else
                                {
                                    // clear highlight
                                    fsm.Lhp.SetSelectedLine(0);
                                    fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
                                }
                            }
                        }
                    }
                    // Consumed even when args are missing or nothing was hit, so the machine
                    // leaves this state on every such path.
                    fsm.Consume("routed", null);
                }
            }
        }
    }
}
