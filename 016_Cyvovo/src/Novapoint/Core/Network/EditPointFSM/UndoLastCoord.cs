/*
 * On entry this state only asks the owning machine to redraw its user feedback. It changes no
 * coordinates itself.
 */
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.EditPointFSM
{
  internal class UndoLastCoord : FSMRegularState
  {
    public UndoLastCoord()  : base("UndoLastCoord"){}

    protected override void ExecuteAction(FSMStateArgs args)
    {
      FSM theFSM = FSM as FSM;
      theFSM.UserFeedback();
      
    }
  }
}
