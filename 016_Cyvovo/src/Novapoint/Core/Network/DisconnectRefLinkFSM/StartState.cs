using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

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

        #region Methods
        /// <summary>
        /// The links to disconnect are the selected ref links, or else the edited one; the pick then narrows them.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = base.FSM as FSM;
            if (null != fsm && 0 == fsm.RefLinks.Count)
            {
                fsm.RefLinks.AddRange(Helper.GetSelectedRefLinks());
                QuadriRefLink edited = Helper.ExtractRefLink(fsm.EditItem as Cyvovo.Core.Model.IObjectBase, true);
                if (0 == fsm.RefLinks.Count && null != edited)
                    fsm.RefLinks.Add(edited);
            }
        }
        #endregion
    }
}
