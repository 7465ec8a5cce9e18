/*
 * Final state: its action calls the context-menu machine's Clear, hiding and emptying the menu and
 * re-enabling dragging and tooltips.
 */
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.EditRefLinkContextMenuFSM
{
    class ExitingState : FSMFinalState
    {
        public ExitingState()
            : base("ExitingState") { }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.Clear();
            }
        }
    }
}
