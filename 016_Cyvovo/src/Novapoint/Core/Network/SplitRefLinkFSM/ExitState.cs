/*
 * Final state whose action calls clearEditing, resetting the split target, drawings, queued
 * commands, tooltips and the object context menu.
 */
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.SplitRefLinkFSM
{
    class ExitState : FSMFinalState
    {
        public ExitState()
            : base("ExitState") { }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.clearEditing();
            }
        }
    }
}
