/*
 * A state that only registers its name with the base class. It defines no action of its own, so
 * entering it runs whatever FSMRegularState does by default.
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
  internal class StoringCurrentUpdateConnectingLine : FSMRegularState
  {
    public StoringCurrentUpdateConnectingLine()
      : base("StoringCurrentUpdateConnectingLine" ) 
    {
    }
  }
}
