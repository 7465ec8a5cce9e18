/*
 * Final state of the road network machine; its action is empty, so reaching it changes nothing.
 */
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.EditRoadNetworkFSM
{
    class RoadNetworkFinalState : FSMFinalState
    {
        public RoadNetworkFinalState()
            : base("RoadNetworkFinalState") { }

        protected override void ExecuteAction(FSMStateArgs args)
        {
        }
    }
}
