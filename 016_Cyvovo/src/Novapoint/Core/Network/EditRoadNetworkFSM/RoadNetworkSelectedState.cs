/*
 * Named regular state that overrides nothing, keeping FSMRegularState's behaviour.
 */
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.EditRoadNetworkFSM
{
    class RoadNetworkSelectedState : FSMRegularState
    {
        public RoadNetworkSelectedState()
            : base("RoadNetworkSelectedState") { }
    }
}
