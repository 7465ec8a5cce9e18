/*
 * Creates the sew state machine for reference links. The base handler supplies the model, item and
 * date. The flag that allows nodes between ref link parts is read here from the active
 * SewRefLinkInteractionController, because the base CreateFSM signature does not carry it.
 */
using System;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.Network.SewRefLinkFSM;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
	/// <summary>
	/// InteractionManager handler wrapper for the state machine subsystem
	/// FSM creation class.
	/// </summary>
	public class SewRefLinkFSMInteractionHandler : RefLinkEditingFSMInteractionHandlerBase
	{
		public override Type ControllerType => typeof(SewRefLinkInteractionController);

		protected override FiniteStateMachine CreateFSM(IModel currentModel, IObjectItem currentItem, QuadriDateTime modifyDate)
		{
			var sewCtrl = ActiveController as SewRefLinkInteractionController;
			return new FSM(currentModel, currentItem, modifyDate, sewCtrl.AllowNodesBetweenRefLinkParts);
		}
	}
}
