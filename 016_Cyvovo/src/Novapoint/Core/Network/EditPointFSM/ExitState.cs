/*
 * Final state of the point-editing machine. On entry it has the owning machine drop its current
 * editing state through clearEditing.
 */
using Cyvovo.Core;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.EditPointFSM
{
  internal class ExitState : FSMFinalState
  {
    public ExitState() : base("ExitState"){}

    protected override void ExecuteAction(FSMStateArgs args)
    {
      FSM theFSM = FSM as FSM;
      if(null != theFSM) 
        theFSM.clearEditing();
    }
 

  }
}
