using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.ConnectNetworkFSM
{
    internal class CommitCommandState : FSMRegularState
    {
        public CommitCommandState()
            : base("CommitCommandState")
        {
        }

        /// <summary>
        /// Connects the links at the point found, as one undo step, and goes on.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null == fsm || null == fsm.ConnectingPoint)
                return;
            fsm.addCommandToExcute(new ConnectRefLinksCommand(fsm.RefLinks, (Point3D)fsm.ConnectingPoint));
            fsm.excuteCommands();
            fsm.Consume("continue", null);
        }
    }
}
