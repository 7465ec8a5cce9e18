/*
 * Commits a split. A point marked invalid shows a warning and goes back with "InvalidSplitPoint".
 * Otherwise the selection is cleared, a SplitRefLinkCommand is queued and run, a finish tooltip is
 * shown, and "continue" loops back for another split.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.SplitRefLinkFSM
{
    class CommittingCommandState : FSMRegularState
    {
        public CommittingCommandState()
            : base("CommittingCommandState") { }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                // Create the command            
                if (!fsm.IsValidSplitPoint)
                {
                    fsm.ShowToolTip(Resources.WarningSplittingWillGenerateInvalidGeometry);
                    fsm.Consume("InvalidSplitPoint", args);
                    return;
                }

                SelectManager.Instance.ClearCurrentSelection();

                // SplitPoint must hold a boxed Point3D, or the unboxing cast throws.
                fsm.addCommandToExcute(new SplitRefLinkCommand(fsm.RefLink, (Point3D)fsm.SplitPoint, fsm.RefLinkPartIndex, fsm.RefLinkPartNumber, (uint)fsm.PointIndex));
                fsm.excuteCommands();
                fsm.ShowToolTip(Resources.FinishSplit);
                fsm.sleep();

                // loop back for further edit
                fsm.Consume("continue");
            }
        }
    }
}
