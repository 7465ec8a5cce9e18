/*
 * Final state of the disconnect machine. It calls clearEditing, which empties RefLinks, turns
 * selection back on, drops queued commands and switches tooltips off, leaving the machine ready
 * for another run.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;

namespace Cyvovo.Novapoint.Core.Network.DisconnectRefLinkFSM
{
    internal class ExitDisconnectState : FSMFinalState
    {
        #region Construction & Destruction
        public ExitDisconnectState()
            : base("ExitDisconnectState")
        {
        }
        #endregion

        #region Methods
        protected override void ExecuteAction(FSMStateArgs args)
        {
            Cyvovo.Novapoint.Core.Network.DisconnectRefLinkFSM.FSM disconnectRefLinkFSM = base.FSM as Cyvovo.Novapoint.Core.Network.DisconnectRefLinkFSM.FSM;
            if (null != disconnectRefLinkFSM)
            {
                disconnectRefLinkFSM.clearEditing();
            }
        }
        #endregion
    }
}
