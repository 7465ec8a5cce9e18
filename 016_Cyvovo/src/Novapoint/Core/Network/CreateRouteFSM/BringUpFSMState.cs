/*
 * Route-creation version of the located-object bring-up state; it adds nothing beyond what the
 * base state does.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.CreateRouteFSM
{
    public class BringUpFSMState : Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM.BringUpFSMState
    {
        public BringUpFSMState()
        {
        }
    }
}
