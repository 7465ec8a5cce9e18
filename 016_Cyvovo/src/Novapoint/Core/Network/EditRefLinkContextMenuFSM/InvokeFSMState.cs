/*
 * Builds and activates the sub machine for the operation picked from the menu, on the edited ref
 * link. It builds either an insert-point machine started at the active mouse coordinate or a
 * remove-point machine for the selected line number and point index. Without a usable name or sub
 * machine it sends "backToShowMenu".
 */
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Network.InsertPointCommandFSM;
using Cyvovo.Novapoint.Core.Network.RemovePointCommandFSM;

namespace Cyvovo.Novapoint.Core.Network.EditRefLinkContextMenuFSM
{
    class InvokeFSMState : FSMRegularState
    {
        public InvokeFSMState()
            : base("InvokeFSMState") { }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                if (fsm.FSMAssemblyName == null)
                {
                    fsm.Consume("backToShowMenu");
                    return;
                }

                // The edit item is either a ref link or a part of one; a part is replaced by the
                // link it belongs to.
                QuadriRefLink refLink = fsm.EditItem as QuadriRefLink;
                QuadriRefLinkPart refLinkPart = fsm.EditItem as QuadriRefLinkPart;
                if (null == refLink)
                {
                    refLink = refLinkPart.RefLink;
                }
               
                if (fsm.FSMAssemblyName == "InsertPointCommandFSM")
                {
                    fsm.SubFSM = new InsertPointCommandFSM.FSM(fsm.EditModel, refLink, fsm.ModifyDate, fsm.ActiveMouseCoord);
                }
                else if (fsm.FSMAssemblyName == "RemovePointCommandFSM")
                {
                    fsm.SubFSM = new RemovePointCommandFSM.FSM(fsm.EditModel, refLink, fsm.ModifyDate, fsm.SelectedLineNumber, fsm.SelectedPointIndex);

                }

                // An unknown name builds nothing, so SubFSM keeps its earlier value; only a null
                // SubFSM returns to the menu.
                if (fsm.SubFSM != null)
                {
                    fsm.ActivateSubFSM(fsm.SubFSM);
                }
                else
                {
                    fsm.Consume("backToShowMenu");
                }
            }
        }
    }
}
