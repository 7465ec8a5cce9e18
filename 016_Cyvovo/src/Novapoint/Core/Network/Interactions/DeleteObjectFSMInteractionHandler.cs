/*
 * Builds the delete-object state machine from the controller's model, the item in CurrentItem and
 * CurrentDate. The controller's properties must be filled before the machine is created, as this
 * handler reads them unchanged.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions {
    using System;
    using Cyvovo.Core.FSM;
    using Cyvovo.Core.Interaction;
    using Cyvovo.Novapoint.Core.Tools.Interactions;

    
    public class DeleteObjectFSMInteractionHandler : ProjectBasedFSMInteractionHandlerBase {
        
        public override Type ControllerType {
            get {
                return typeof(DeleteObjectInteractionController);
            }
        }
        
        protected override FiniteStateMachine CreateFSM(InteractionController interactionController) {
            DeleteObjectInteractionController controller = interactionController as DeleteObjectInteractionController;
            QuadriDateTime date = controller.CurrentDate;
            return new Cyvovo.Novapoint.Core.Network.DeleteObjectFSM.FSM(controller.CurrentModel, controller.CurrentItem, date);
        }
    }
}

#pragma warning restore 1591
