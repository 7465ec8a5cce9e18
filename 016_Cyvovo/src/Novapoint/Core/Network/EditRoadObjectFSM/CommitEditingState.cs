/*
 * Commits the locational helper's edits and consumes "exit" when the commit succeeds or
 * "commit_failed" when it does not; when the helper is not active, "exit" is consumed and the
 * commit is still tried afterwards. Highlighting is switched back on in every case, even without a
 * machine.
 */
using Cyvovo.Core.FSM;
using OSGEditing;

namespace Cyvovo.Novapoint.Core.Network.EditRoadObjectFSM
{
	internal class CommitEditingState : FSMRegularState
	{
        public CommitEditingState()
            : base("CommitEditingState")
		{
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                if (!fsm.Lhp.isActive())
                {
                    fsm.Consume("exit", null);
                }
                if (fsm.Lhp.commit())
                {
                    fsm.Consume("exit", null);
                }
                else
                {
                    fsm.Consume("commit_failed", null);
                }
            }
            OsgEditionHelper.EnableHighlight(true);
        }
    }
}
