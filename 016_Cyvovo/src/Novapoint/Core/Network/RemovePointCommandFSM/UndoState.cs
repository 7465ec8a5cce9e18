/*
 * Undoes the last drawing step of the machine's DrawingTool with the last valid OSG args. The
 * model is left untouched.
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
  internal class UndoState : FSMRegularState
  {
    public UndoState() : base("UndoState") {}

    protected override void ExecuteAction(FSMStateArgs args)
    {
      FSM theFSM = FSM as FSM;
      if(null != theFSM) {      
        theFSM.DrawingTool.undo(theFSM.LastValidOsgArgs);
      }
    }
  }
}
