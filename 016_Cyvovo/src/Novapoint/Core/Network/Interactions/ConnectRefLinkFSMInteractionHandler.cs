/*
 * Creates the connect-network state machine for the connect-reference-link command, passing the
 * controller's model, current reference link and CurrentDate as the modify date.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions {
    using System;
    using Cyvovo.Core.FSM;
    using Cyvovo.Core.Interaction;
    using Cyvovo.Core.Model;
    using Cyvovo.Novapoint.Core.Tools.Interactions;
    
    
    public class ConnectRefLinkFSMInteractionHandler : ModelBasedFSMInteractionHandlerBase {
        
        public override Type ControllerType {
            get {
                return typeof(ConnectRefLinkInteractionController);
            }
        }
        
        protected override FiniteStateMachine CreateFSM(InteractionController interactionController) {
            // Derives from the model-based base directly and unpacks the controller itself,
            // although the controller inherits the reference link editing base.
            ConnectRefLinkInteractionController controller = interactionController as ConnectRefLinkInteractionController;
            QuadriDateTime modifyDate = controller.CurrentDate;
            return new Cyvovo.Novapoint.Core.Network.ConnectNetworkFSM.FSM(controller.CurrentModel, controller.CurrentRefLink, modifyDate);
        }
    }
}

#pragma warning restore 1591
