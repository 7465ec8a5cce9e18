/*
 * Commit step of the point-editing machine: it asks the owning machine to write its edits to the
 * model, then moves on.
 */
using Cyvovo.Core;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.EditPointFSM
{
  internal class CommittingState : FSMRegularState
  {
    public CommittingState() : base("commit"){}
      protected override void ExecuteAction(FSMStateArgs args)
      {
      FSM theFSM = FSM as FSM;    
      try {
        if (null != theFSM) {
          theFSM.UpdateModel();
        }
      }
      finally {
        // This call sits in finally so the "continue" transition fires even when UpdateModel
        // throws.
        theFSM.Consume("continue");
      }
    }
  }
}
