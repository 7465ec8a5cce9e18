/*
 * Idle state of the remove-point machine. Its action is empty, so entering it changes no data and
 * consumes no event.
 */
using Cyvovo.Core;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Network.RemovePointCommandFSM;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork; 

namespace Cyvovo.Novapoint.Core.Network.RemovePointCommandFSM
{
  internal class WaitUserPickPointState : FSMRegularState
  {
    public WaitUserPickPointState()
      : base("WaitUserPickPointState") {}

    protected override void ExecuteAction(FSMStateArgs args)
    {
    }
  }
}
