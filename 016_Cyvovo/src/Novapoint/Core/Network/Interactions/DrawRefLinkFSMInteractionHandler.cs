/*
 * Creates the reference link drawing state machine, copying every setting of the draw controller
 * into its constructor: model, start date as creation date, topology level, geometry type, part
 * type, quality method and accuracy, detailed level, category and lane.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions {
    using System;
    using Cyvovo.Core.FSM;
    using Cyvovo.Core.Interaction;
    using Cyvovo.Novapoint.Core.Tools.Interactions;
    
    
    public class DrawRefLinkFSMInteractionHandler : ModelBasedFSMInteractionHandlerBase {
        
        public DrawRefLinkFSMInteractionHandler() {
        }
        
        public override Type ControllerType {
            get {
                return typeof(DrawRefLinkInteractionController);
            }
        }
        
        protected override FiniteStateMachine CreateFSM(InteractionController interactionController) {
            DrawRefLinkInteractionController controller = interactionController as DrawRefLinkInteractionController;
            // The controller's Validate throws when StartDate has no value.
            QuadriDateTime createDate = controller.StartDate;
            return new Cyvovo.Novapoint.Core.Network.DrawRefLinkFSM.FSM(controller.CurrentModel, createDate, controller.TopologyLevel, controller.GeometryObjectType, controller.RefLinkPartType, controller.QualityMethod, controller.QualityAccuracy, controller.DetailedLevelTypeId, controller.CategoryTypeId, controller.Lane);
        }
    }
}

#pragma warning restore 1591
