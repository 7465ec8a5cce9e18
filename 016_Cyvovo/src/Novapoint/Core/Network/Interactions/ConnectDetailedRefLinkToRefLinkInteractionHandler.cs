/*
 * Builds the connect-detailed-link state machine from the controller's model, its
 * CurrentRefLinkPart and its CurrentDate as the modify date.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions {
    using System;
    using Cyvovo.Core.FSM;
    using Cyvovo.Core.Interaction;
    using Cyvovo.Novapoint.Core.Tools.Interactions;
    
    
    public class ConnectDetailedRefLinkToRefLinkInteractionHandler : ModelBasedFSMInteractionHandlerBase {
        
        public override Type ControllerType {
            get {
                return typeof(ConnectDetailedRefLinkToRefLinkInteractionController);
            }
        }
        
        protected override FiniteStateMachine CreateFSM(InteractionController interactionController) {
            // Relies on receiving the controller type named by ControllerType; the part passed on
            // may be null when CanActivate resolved only a link.
            ConnectDetailedRefLinkToRefLinkInteractionController controller = interactionController as ConnectDetailedRefLinkToRefLinkInteractionController;
            QuadriDateTime modifyDate = controller.CurrentDate;
            return new Cyvovo.Novapoint.Core.Network.ConnectDetailedRefLinkToRefLinkFSM.FSM(controller.CurrentModel, controller.CurrentRefLinkPart, modifyDate);
        }
    }
}

#pragma warning restore 1591
