/*
 * Builds the state machine that reverts a reference link. When a
 * RevertRefLinkInteractionController is started, CreateFSM reads that controller's model, ref link
 * item and modification date and passes all three to the FSM constructor.
 */
using System;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.Network.RevertRefLinkFSM;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
	public class RevertRefLinkFSMInteractionHandler : ModelBasedFSMInteractionHandlerBase
	{
		public RevertRefLinkFSMInteractionHandler()
		{
		}

		public override Type ControllerType => typeof(RevertRefLinkInteractionController);

		protected override FiniteStateMachine CreateFSM(InteractionController interactionController)
		{
			var ctrl = interactionController as RevertRefLinkInteractionController;
			return new FSM(ctrl.CurrentModel, ctrl.RefLink, ctrl.ModifyDate);
		}
	}
}
