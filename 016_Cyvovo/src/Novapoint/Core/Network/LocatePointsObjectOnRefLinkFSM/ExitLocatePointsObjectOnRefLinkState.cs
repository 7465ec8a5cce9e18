/*
 * Final state of the locate-points machine: on entry it clears the machine's editing state, and it
 * does nothing when owned by another machine type.
 */
using Cyvovo.Core.FSM;


namespace Cyvovo.Novapoint.Core.Network.LocatePointsObjectOnRefLinkFSM
{
    public class ExitLocatePointsObjectOnRefLinkState : FSMFinalState
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ExitLocatePointsObjectOnRefLinkState()
            :
            base("ExitLocatePointsObjectOnRefLinkState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.clearEditing();
            }
        }
    }
}
