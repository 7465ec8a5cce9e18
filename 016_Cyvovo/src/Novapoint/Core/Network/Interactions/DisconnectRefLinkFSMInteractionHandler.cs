/*
 * Supplies the disconnect state machine for the disconnect controller; the base handler reads the
 * model, current reference link and date from the controller and calls the CreateFSM override here
 * with them.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions {
    using System;
    using Cyvovo.Core.FSM;
    using Cyvovo.Core.Interaction;
    using Cyvovo.Core.Model;
    
    
    public class DisconnectRefLinkFSMInteractionHandler : RefLinkEditingFSMInteractionHandlerBase {
        
        public override Type ControllerType {
            get {
                return typeof(DisconnectRefLinkInteractionController);
            }
        }
        
        protected override FiniteStateMachine CreateFSM(IModel currentModel, IObjectItem currentItem, QuadriDateTime currentDate) {
            return new Cyvovo.Novapoint.Core.Network.DisconnectRefLinkFSM.FSM(currentModel, currentItem, currentDate);
        }
    }
}

#pragma warning restore 1591
