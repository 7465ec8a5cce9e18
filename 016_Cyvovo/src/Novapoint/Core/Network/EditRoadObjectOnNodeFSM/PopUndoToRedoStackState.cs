/*
 * When the state is entered, the edit machine's locational helper undoes its last step and is
 * redrawn with the last valid view arguments. The state then fires "undo_popped"; nothing happens
 * if the owner is another machine type.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.Network.EditRoadObjectOnNodeFSM
{
    class PopUndoToRedoStackState : FSMRegularState
    {
   
        public PopUndoToRedoStackState()
            :
            base("PopUndoToRedoStackState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.Lhp.undo();
                fsm.Lhp.draw(fsm.LastValidOsgArgs,fsm.DrawingTool);
                fsm.Consume("undo_popped");
            }
        }
    }
}
