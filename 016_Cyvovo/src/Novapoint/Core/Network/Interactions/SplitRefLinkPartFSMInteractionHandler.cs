/*
 * Creates the split state machine for ref link parts. The base handler supplies the model, item
 * and date, and the minimum geometric length is read from the active
 * SplitRefLinkPartInteractionController just before the FSM is built.
 */
using System;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.Network.SplitRefLinkPartFSM;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
	/// <summary>
	/// InteractionManager handler wrapper for the state machine subsystem
	/// FSM creation class.
	/// </summary>
	public class SplitRefLinkPartFSMInteractionHandler : RefLinkEditingFSMInteractionHandlerBase
	{
		public override Type ControllerType => typeof(SplitRefLinkPartInteractionController);

		protected override FiniteStateMachine CreateFSM(IModel currentModel, IObjectItem currentItem, QuadriDateTime modifyDate)
		{
			SplitRefLinkPartInteractionController splitOperateCtrl = base.ActiveController as SplitRefLinkPartInteractionController;
			return new FSM(currentModel, currentItem, modifyDate, splitOperateCtrl.MinGeometricLength);
		}
	}
}
