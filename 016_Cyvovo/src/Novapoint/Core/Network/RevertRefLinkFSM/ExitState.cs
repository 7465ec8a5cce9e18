/*
 * On reaching the final state, clears the queued commands and the chosen item so the next run
 * starts empty.
 */
using Cyvovo.Core.Model;
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.RevertRefLinkFSM
{
    class ExitState : Cyvovo.Core.FSM.FSMFinalState
    {
        public ExitState()
            : base("ExitState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
                fsm.clearEditing();
        }
    }
}
