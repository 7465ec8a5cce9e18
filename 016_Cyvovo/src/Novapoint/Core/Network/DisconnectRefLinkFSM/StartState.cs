using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.DisconnectRefLinkFSM
{
    /// <summary>
    /// Entry state with no own action; the graph file decides what follows.
    /// </summary>
    internal class StartState : Cyvovo.Core.FSM.FSMStartState
    {
        #region Construction & Destruction
        public StartState()
            : base("DisconnectRefLink StartState")
        {
        }
        #endregion
    }
}
