/*
 * Builds the state machine behind route creation for a CreateRouteFSMInteractionController. It
 * creates a CreateRoute machine over the controller's current model, with no edit item, snapping
 * to objects turned off and a RefLinkSectionLocationHelper as its locational helper.
 */
using System;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.Network.CreateRouteFSM;
using Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
    public class CreateRouteFSMInteractionHandler : ProjectBasedFSMInteractionHandlerBase
    {
        public override Type ControllerType => typeof(CreateRouteFSMInteractionController);

        protected override Cyvovo.Core.FSM.FiniteStateMachine CreateFSM(InteractionController interactionController)
        {
            Cyvovo.Novapoint.Core.Network.CreateRouteFSM.FSM createRouteFSM;
            CreateRouteFSMInteractionController controller = interactionController as CreateRouteFSMInteractionController;
            // The modify date is the current local time.
            QuadriDateTime modifyDate = new QuadriDateTime(System.DateTime.Now);
            createRouteFSM = new Cyvovo.Novapoint.Core.Network.CreateRouteFSM.FSM(((ModelBasedInteractionControllerBase)controller).CurrentModel, (IObjectItem)null, null, modifyDate, (int?)null);
            createRouteFSM.MustSnapToObject = false;
            createRouteFSM.SnapableObjectFilter = null;
            // This helper's isActive always returns true, so while it is LHP, the machine's
            // SelectObjectState never takes its abort path; the model must be a QuadriModel for
            // the cast.
            createRouteFSM.LHP = new RefLinkSectionLocationHelper((QuadriModel)((ModelBasedInteractionControllerBase)controller).CurrentModel);
            return createRouteFSM;
        }
    }
}
