/*
 * Hides the tooltip when the context menu machine aborts; the rest of the shared state is cleared
 * later by StartState through Clear.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.RoadObjectContextMenuFSM
{
    using Cyvovo.Core.Math;
    using Cyvovo.Core.Model;

    class AbortState : Cyvovo.Core.FSM.FSMRegularState
    {
        public AbortState()
            : base("RoadObjectContextMenu Abort")
        {
        }

        override protected void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.HideToolTip();
            }
        }
    }
}
