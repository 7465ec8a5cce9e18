/*
 * Queues a RemovePointFromPolyLineCommand for the vertex recorded in RefLink, RefLinkPartNumber
 * and PointIndex, then signals "Continue" to the owning machine.
 */
using Cyvovo.Core;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.RemovePointCommandFSM
{
  internal class CommitCommandState : FSMRegularState
  {
    public CommitCommandState() : base("CommitCommandState") {}

    protected override void ExecuteAction(FSMStateArgs args)
    {
      FSM theFSM = FSM as FSM;
      if(null != theFSM) {
        // These three values come from earlier states, with PointIndex set by removePoint.
        theFSM.addCommandToExcute(new RemovePointFromPolyLineCommand((QuadriRefLink)theFSM.RefLink, theFSM.RefLinkPartNumber, theFSM.PointIndex));
        theFSM.Consume("Continue");
      }
    }
  }
}
