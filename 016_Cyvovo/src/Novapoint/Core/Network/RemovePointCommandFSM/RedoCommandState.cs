/*
 * Redoes the last model edit through the edit manager from Binder.Current. Unlike RedoState, it
 * acts on the model rather than on the drawn feedback.
 */
using Cyvovo.Core;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Properties;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Network.RemovePointCommandFSM;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.RemovePointCommandFSM
{
  internal class RedoCommandState : FSMRegularState
  {
    public RedoCommandState() : base("RedoCommandState"){}

    protected override void ExecuteAction(FSMStateArgs args)
    {
      Binder.Current.EditManager.Redo();
    }
  }
}
