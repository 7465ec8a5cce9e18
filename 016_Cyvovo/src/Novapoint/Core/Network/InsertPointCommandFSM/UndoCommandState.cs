/*
 * Undoes the last model edit through the edit manager from Binder.Current. UndoState, by contrast,
 * only undoes the last drawing step.
 */
using Cyvovo.Core;
using Cyvovo.Core.Properties;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Network.InsertPointCommandFSM;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.InsertPointCommandFSM
{
  internal class UndoCommandState : FSMRegularState
  {
    public UndoCommandState() : base("UndoCommandState"){}
    protected override void ExecuteAction(FSMStateArgs args)
    { 
      Binder.Current.EditManager.Undo();
    }
  }
}
