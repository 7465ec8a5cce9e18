/*
 * Sets the owning machine's LMousePressedFromSQODState flag, then passes the incoming args on
 * unchanged with a "continue" event.
 */
using Cyvovo.Core;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.EditPointFSM
{
  internal class Mouse1PressedFromSQODState : FSMRegularState
  {
    public Mouse1PressedFromSQODState() : base("Mouse1PressedFromSQODState") {}
    protected override void ExecuteAction(FSMStateArgs args)
    {
      FSM theFSM = FSM as FSM;
      if (null != theFSM)
      {
        // The flag is set before Consume so that whichever state "continue" leads to can already
        // read it.
        theFSM.LMousePressedFromSQODState = true;
        theFSM.Consume("continue", args);
      }
    }
  }
}
