/*
 * Final state: when entered, it clears the owning machine's editing, and does nothing when the
 * owner is not this namespace's FSM.
 */
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.ConnectNetworkFSM
{
    internal class ExitState : FSMFinalState
    {
        public ExitState() : base("ExitState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            var fsm = FSM as FSM;

            //clear the editing labels
            fsm?.clearEditing();
        }
    }
}
