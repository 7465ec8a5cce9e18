/*
 * Creates the split state machine for reference links. The model, item and date come from the base
 * handler. The minimum geometric length is read from the active SplitRefLinkInteractionController,
 * so the FSM gets the length that controller holds at creation time.
 */
using System;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.Network.SplitRefLinkFSM;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
	/// <summary>
	/// InteractionManager handler wrapper for the state machine subsystem
	/// FSM creation class.
	/// </summary>
	public class SplitRefLinkFSMInteractionHandler : RefLinkEditingFSMInteractionHandlerBase
	{
		public override Type ControllerType => typeof(SplitRefLinkInteractionController);

		protected override FiniteStateMachine CreateFSM(IModel currentModel, IObjectItem currentItem, QuadriDateTime modifyDate)
		{
			SplitRefLinkInteractionController splitCtrl = base.ActiveController as SplitRefLinkInteractionController;

			return new FSM(currentModel, currentItem, modifyDate, splitCtrl.MinGeometricLength);
		}
	}
}
