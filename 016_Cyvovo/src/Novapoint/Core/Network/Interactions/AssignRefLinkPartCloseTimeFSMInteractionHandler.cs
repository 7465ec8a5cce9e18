/*
 * Binds the close-time controller to the close-time-period state machine: the base handler reads
 * the model, the current reference link and the date from the controller and passes them to the
 * CreateFSM override here, which only builds the machine.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions {
    using System;
    using Cyvovo.Core.FSM;
    using Cyvovo.Core.Interaction;
    using Cyvovo.Core.Model;
    
    
    public class AssignRefLinkPartCloseTimeFSMInteractionHandler : RefLinkEditingFSMInteractionHandlerBase {
        
        public override Type ControllerType {
            get {
                return typeof(AssignRefLinkPartCloseTimeInteractionController);
            }
        }
        
        protected override FiniteStateMachine CreateFSM(IModel currentModel, IObjectItem currentItem, QuadriDateTime modifyDate) {
            return new Cyvovo.Novapoint.Core.Network.AssignCloseTimePeriodFSM.FSM(currentModel, currentItem, modifyDate);
        }
    }
}

#pragma warning restore 1591
