/*
 * Runs the action that a menu handler stored in ActionToInvoke; with no machine or no action it
 * does nothing.
 */
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.RoadObjectContextMenuFSM
{
    class InvokeActionState : FSMRegularState
    {
        public InvokeActionState()
            : base("InvokeActionState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm && null != fsm.ActionToInvoke)
            {
                fsm.ActionToInvoke.Execute();
            }
        }
    }
}
