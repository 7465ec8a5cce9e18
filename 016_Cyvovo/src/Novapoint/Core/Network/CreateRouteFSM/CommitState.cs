/*
 * Commit step of route creation: asks the route machine to send its result. On failure it warns
 * that the extent is incomplete and fires NeedEndOfExtent; otherwise it fires ObjectsRemoved.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM;

namespace Cyvovo.Novapoint.Core.Network.CreateRouteFSM
{
    public class CommitState : Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM.CommitState
    {
        public CommitState()
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm;
            fsm = base.FSM as FSM;
            if (null != fsm)
            {
                if (!fsm.sendResult())
                {
                    // MessageBox.Show is modal, so NeedEndOfExtent fires only after the user
                    // closes the warning.
                    System.Windows.Forms.MessageBox.Show(Core.Network.Resources.ExtentInComplete);
                    fsm.Consume("NeedEndOfExtent", args);
                }
                else
                {
                    fsm.Consume("ObjectsRemoved", args);
                }
            }
        }
    }
}
