using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.SplitRefLinkPartFSM
{
    /// <summary>
    /// Placeholder state; point catching is driven by the graph.
    /// </summary>
    class CatchingPointState : FSMRegularState
    {
        public CatchingPointState()
            : base("CatchingPointState") { }
    }
}
