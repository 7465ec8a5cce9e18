/*
 * Checks the point the user picked on a ref link before a split. It locates the part and vertex
 * position for the point, draws the split sample, rejects points that meet a connected net node,
 * and tests the split against the minimum part length. The outcome is either "InvalidSplitPoint"
 * with a tooltip or "WaitForResponse" with IsValidSplitPoint set.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.SplitRefLinkFSM
{
    class CheckSplitPointState : FSMRegularState
    {
        public CheckSplitPointState()
            : base("CheckSplitPointState") { }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.ContextMenu.Hide();
                // -1 marks not found; FindRefLinkPart fills the three values through ref, and a
                // part index still at -1 means the point lies on no part.
                int refLinkPartIndex = -1;
                int refLinkPartNumber = -1;
                int refLinkPartPointIndex = -1;
                Helper.FindRefLinkPart(fsm.RefLink, fsm.SplitPoint, ref refLinkPartIndex, ref refLinkPartNumber, ref refLinkPartPointIndex);
                if (refLinkPartIndex <= -1)
                {
                    fsm.ShowToolTip(Resources.CannotSplitAndDragToChangePosition);
                    fsm.Consume("InvalidSplitPoint");
                    return;
                }
                else
                {
                    fsm.RefLinkPartIndex = refLinkPartIndex;
                    fsm.RefLinkPartNumber = refLinkPartNumber;
                    fsm.PointIndex = refLinkPartPointIndex;
                }

                // check if the connection point is inside a RefLinkPart and not to close to another node
                QuadriNetNode connectionNode = Helper.GetConnectedNetNodeAtPoint(fsm.RefLink, fsm.SplitPoint, 2);
                // The sample is drawn first, so it shows even when a connected node rejects the
                // point; a part number or point index of -1 makes drawing return false.
                if (fsm.drawCrossLineSplitSample(fsm.RefLink, fsm.SplitPoint, refLinkPartNumber, refLinkPartPointIndex, 10) && null == connectionNode)
                {
                    QuadriRefLinkPart splitRefLinkPart = fsm.RefLink.GetRefLinkParts().GetItemFromID(refLinkPartNumber) as QuadriRefLinkPart;
                    fsm.IsValidSplitPoint = Helper.TestSplitRefLink(splitRefLinkPart, fsm.SplitPoint, fsm.MinimumRefLinkPartLength);
                    if (!fsm.IsValidSplitPoint)
                    {
                        fsm.ShowToolTip(Resources.WarningSplittingWillGenerateInvalidGeometry);
                    }
                    // A point failing the length test still reaches the waiting state;
                    // CommittingCommandState checks the flag again.
                    fsm.Consume("WaitForResponse");
                    return;
                }
                else
                {
                    fsm.ShowToolTip(Resources.CannotSplitAndDragToChangePosition);
                    fsm.Consume("InvalidSplitPoint");
                    return;
                }
            }
        }
    }
}
