/*
 * Route-creation point-picking state; it only adds a constructor, so picking works exactly as in
 * the base state.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.CreateRouteFSM
{
    public class PickPointState : Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM.PickPointState
    {
        public PickPointState()
        {
        }
    }
}
