/*
 * Hands editing to a new EditRoadObjectFSM sub-machine built from the locate machine's model,
 * edited item, modify date, reference feature type and locational attribute type. The sub-machine
 * is activated first and only then reset with the incoming arguments, which starts it.
 */
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Network.EditRoadObjectFSM;


namespace Cyvovo.Novapoint.Core.Network.LocatePointsObjectOnRefLinkFSM
{
    public class BringUpFSMState : FSMRegularState
    {
        public BringUpFSMState()
            : base("BringUpFSMState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                FiniteStateMachine selectionFsm;
                selectionFsm = new EditRoadObjectFSM.FSM(fsm.EditModel, fsm.EditItem, fsm.ModifyDate,fsm.ReferenceFeatureTypeId,fsm.LocationalAttributeType);
                
                fsm.ActivateSubFSM(selectionFsm);

                selectionFsm.Reset(args); // Start the sub-FSM
            }
        }
    }
}
