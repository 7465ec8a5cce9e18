/*
 * When the state is entered, it asks the edit machine's locational helper to release its lock and
 * then fires "undo_committed" so the definition moves on. Other machine types are ignored, and Lhp
 * must already exist.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.Network.EditRoadObjectOnNodeFSM
{
    /// <summary>
    /// The state for push undo stack.
    /// </summary>
    class PushUndoStackState : FSMRegularState
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PushUndoStackState()
            :
            base("PushUndoStackState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.Lhp.releaseLock();
                fsm.Consume("undo_committed"); 
            }
        }
    }
}
