/*
 * Route-creation picked-point state; all behaviour comes from the base state.
 */
namespace Cyvovo.Novapoint.Core.Network.CreateRouteFSM
{
    public class PickedPointState : Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM.PickedPointState
    {
        public PickedPointState()
        {
        }
    }
}
