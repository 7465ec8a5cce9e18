/*
 * When the state is entered, the edit machine's locational helper redoes its last undone step and
 * is redrawn with the last valid view arguments. The state then fires "redo_popped"; nothing
 * happens if the owner is another machine type.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.Network.EditRoadObjectOnNodeFSM
{
    class PopRedoToUndoStackState : FSMRegularState
    {
        public PopRedoToUndoStackState()
            :
            base("PopRedoToUndoStackState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.Lhp.redo();
                fsm.Lhp.draw(fsm.LastValidOsgArgs,fsm.DrawingTool);
                fsm.Consume("redo_popped");
            }
        }
    }
}
