/*
 * Regular state whose action shows the prompt to press Enter to split or drag to move the point;
 * what follows comes from the graph.
 */
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.SplitRefLinkFSM
{
    class WaitForUserResponseState : FSMRegularState
    {
        public WaitForUserResponseState()
            : base("WaitForUserResponseState") { }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.ShowToolTip(Resources.EnterToSplitOrDragToChangePosition);
            }
        }
    }
}
