/*
 * Final state of the delete machine. On entry it calls the machine's clearEditing, which empties
 * the command queue and forgets the selected item, so a later run starts with nothing pending.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;

namespace Cyvovo.Novapoint.Core.Network.DeleteObjectFSM
{
    internal class ExitState : FSMFinalState
    {
        #region Construction & Destruction
        public ExitState()
            : base("ExitState")
        {
        }
        #endregion

        #region Methods
        protected override void ExecuteAction(FSMStateArgs args)
        {
            Cyvovo.Novapoint.Core.Network.DeleteObjectFSM.FSM deleteObjectFSM = base.FSM as Cyvovo.Novapoint.Core.Network.DeleteObjectFSM.FSM;
            if (null != deleteObjectFSM)
            {
                deleteObjectFSM.clearEditing();
            }
        }
        #endregion
    }
}
