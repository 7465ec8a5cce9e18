/*
 * On entry this state only asks the owning point-editing machine to refresh its user feedback
 * display.
 */
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.EditPointFSM
{
  internal class RedoLastCoord : FSMRegularState
  {
    public RedoLastCoord() : base("RedoLastCoord") {}
    protected override void ExecuteAction(FSMStateArgs args)
    {
      FSM theFSM = FSM as FSM;
      theFSM.UserFeedback();
    }
  }
}
