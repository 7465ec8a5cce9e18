/*
 * Route-creation exit state for object location; all behaviour comes from its base state.
 */
namespace Cyvovo.Novapoint.Core.Network.CreateRouteFSM
{
    public class ExitLocateObjectOnRefLinkState : Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM.ExitLocateObjectOnRefLinkState
    {
        public ExitLocateObjectOnRefLinkState()
        {
        }
    }
}
