using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.LocatePointsObjectOnRefLinkFSM
{
    /// <summary>
    /// The starting state of LocatePointsObjectOnRefLinkFSM.
    /// </summary>
    public class StartState : FSMStartState
    {
        /// <summary>
        /// The constructor.
        /// </summary>
        public StartState()
            : base("StartState")
        {
        }

        /// <summary>
        /// The start state does no work of its own; the cast result is unused.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
        }
    }
}
