/*
 * Controller for route creation that may start only while the road object context menu controller
 * is active and the project-based base check passes.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions {
    using Cyvovo.Core.Application;
    using Cyvovo.Core.Interaction;
    using Cyvovo.Novapoint.Core.Tools.Interactions;

    
    public class CreateRouteFSMInteractionController : ProjectBasedInteractionControllerBase {
        
        private InteractionResultDelegate resultDelegate;

        public CreateRouteFSMInteractionController(InteractionResultDelegate interactionResultDelegate) : base(interactionResultDelegate) {
            this.resultDelegate = interactionResultDelegate;
        }
        
        public override void Validate() {
            base.Validate();
        }
        
        public override bool CanActivate() {
            // Exact type match required; a missing or different active controller returns false
            // before the base check runs.
            InteractionController interactionController = ApplicationBase.Instance.InteractionManager.ActiveController;
            if ((null == interactionController)) {
                return false;
            } else if ((interactionController.GetType() != typeof(RoadObjectContextMenuInteractionController))) {
                return false;
            }
            // The base check runs last, only after the context menu test has passed.
            if (base.CanActivate()){ 
                return true;
            }
            return false;
        }
    }
}

#pragma warning restore 1591
