/*
 * Variant of the draw handler that produces the curve-drawing state machine for the curve
 * controller. It passes the same drawing settings as its parent except detailed level, category
 * and lane, which are not handed on.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions {
    using System;
    using Cyvovo.Core.FSM;
    using Cyvovo.Core.Interaction;
    using Cyvovo.Novapoint.Core.Tools.Interactions;
    
    
    public class DrawCurveRefLinkFSMInteractionHandler : DrawRefLinkFSMInteractionHandler {
        
        public DrawCurveRefLinkFSMInteractionHandler() {
        }
        
        public override Type ControllerType {
            get {
                return typeof(DrawCurveRefLinkInteractionController);
            }
        }
        
        protected override FiniteStateMachine CreateFSM(InteractionController interactionController) {
            // StartDate becomes the creation date of the drawn link.
            DrawCurveRefLinkInteractionController controller = interactionController as DrawCurveRefLinkInteractionController;
            QuadriDateTime createDate = controller.StartDate;
            return new Cyvovo.Novapoint.Core.Network.DrawCurveRefLinkFSM.FSM(controller.CurrentModel, createDate, controller.TopologyLevel, controller.GeometryObjectType, controller.RefLinkPartType, controller.QualityMethod, controller.QualityAccuracy);
        }
    }
}

#pragma warning restore 1591
