/*
 * Queues an InsertPointToPolyLineCommand built from the machine's RefLink and PickedPoint, then
 * moves on with "continue". Earlier states must have set both values.
 */
using System;
using Cyvovo.Core;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.InsertPointCommandFSM
{
  internal class CommitCommandState : FSMRegularState
  {
    public CommitCommandState() : base("CommitCommandState") {}

    protected override void ExecuteAction(FSMStateArgs args)
    {
      FSM theFSM = FSM as FSM;
      if(null != theFSM) {
        // The casts leave the values unchanged, since both properties already have these types.
        theFSM.addCommandToExcute(new InsertPointToPolyLineCommand((QuadriRefLink)theFSM.RefLink, (ValueType)theFSM.PickedPoint));
        theFSM.Consume("continue");
      }
    }
  }
}
