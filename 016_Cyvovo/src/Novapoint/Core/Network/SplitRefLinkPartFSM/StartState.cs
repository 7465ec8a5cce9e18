using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.SplitRefLinkPartFSM
{
    /// <summary>
    /// Entry state; all behaviour comes from the graph transitions.
    /// </summary>
    class StartState : FSMStartState
    {
        public StartState()
            : base("SplitRefLinkPart StartState") { }

    }
}
