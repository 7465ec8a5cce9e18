/*
 * Activates, through the tool manager, the tool that a menu handler stored in SubToolToActivate;
 * with no machine or no tool it does nothing.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Core.Network.RoadObjectContextMenuFSM
{
    class InvokeToolState : FSMRegularState
    {
        public InvokeToolState()
            : base("InvokeToolState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm && null != fsm.SubToolToActivate)
            {
                ApplicationBase.Instance.ToolManager.Activate(fsm.SubToolToActivate);
            }
        }
    }
}
