using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.Network.ConnectNetworkFSM
{
    /// <summary>
    /// Performs no action of its own and only serves as a node in the state graph.
    /// </summary>
    internal class CommitCommandState : FSMRegularState
    {
        public CommitCommandState()
            : base("CommitCommandState")
        {
        }
    }
}
