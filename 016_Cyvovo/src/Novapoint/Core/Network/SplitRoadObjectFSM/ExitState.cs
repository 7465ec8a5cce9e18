/*
 * Final state of the split machine: on entry it clears that machine's editing state, and it does
 * nothing when owned by another machine type.
 */
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.FSM;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.SplitRoadObjectFSM
{
    class ExitState : FSMFinalState
    {
        public ExitState()
            :
            base("ExitState")
        {
        }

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
