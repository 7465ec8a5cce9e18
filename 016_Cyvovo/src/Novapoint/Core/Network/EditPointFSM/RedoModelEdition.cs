/*
 * Redoes the last model edit through the application-wide edit manager reached via Binder.Current.
 * It does not use the owning machine, so it acts on whatever edit that manager holds next.
 */
using Cyvovo.Core;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Network.EditPointFSM;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork; 

namespace Cyvovo.Novapoint.Core.Network.EditPointFSM
{
  internal class RedoModelEdition : FSMRegularState
  {
    public RedoModelEdition() : base("RedoModelEdition"){}
    protected override void ExecuteAction(FSMStateArgs args)
    {
      Binder.Current.EditManager.Redo();
    }
  }
}
