/*
 * Shared step for the reference link editing handlers: it unpacks the controller's model,
 * CurrentRefLink and CurrentDate and hands them to the subclass's three-argument CreateFSM, which
 * only has to construct its machine.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions {
    using Cyvovo.Core.FSM;
    using Cyvovo.Core.Interaction;
    using Cyvovo.Core.Model;
    using Cyvovo.Novapoint.Core.Tools.Interactions;
    
    
    public abstract class RefLinkEditingFSMInteractionHandlerBase : ModelBasedFSMInteractionHandlerBase {
        
        /// <summary>
        /// The item passed is the controller's CurrentRefLink.
        /// </summary>
        protected abstract FiniteStateMachine CreateFSM(IModel currentModel, IObjectItem item, QuadriDateTime modifyDate);
        
        protected override FiniteStateMachine CreateFSM(InteractionController interactionController) {
            RefLinkEditingInteractionControllerBase controller = interactionController as RefLinkEditingInteractionControllerBase;
            QuadriDateTime modifyDate = controller.CurrentDate;
            return this.CreateFSM(controller.CurrentModel, controller.CurrentRefLink, modifyDate);
        }
    }
}

#pragma warning restore 1591
