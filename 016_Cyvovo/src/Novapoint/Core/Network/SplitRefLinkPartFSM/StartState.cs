using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.SplitRefLinkPartFSM
{
    /// <summary>
    /// Entry state: a machine started at a point of the edited ref link (or of a part of it) checks that point at
    /// once; otherwise it waits for a pick.
    /// </summary>
    class StartState : FSMStartState
    {
        public StartState()
            : base("SplitRefLinkPart StartState") { }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            QuadriRefLink refLink = null == fsm ? null : Helper.ExtractRefLink(fsm.EditItem as Cyvovo.Core.Model.IObjectBase, true);
            if (null != refLink && null != fsm.ActiveMouseCoord)
            {
                fsm.RefLink = refLink;
                fsm.SplitPoint = fsm.ActiveMouseCoord;
                fsm.ActiveMouseCoord = null;
                fsm.Consume("CheckSplitPoint", args);
            }
        }
    }
}
