/*
 * Creates the road object context-menu state machine for the interaction manager. CreateFSM builds
 * the FSM from the controller's model and operation date, then copies the controller's edit tool
 * and reference feature type id onto it. Those two values must therefore already be on the
 * controller when the FSM is created.
 */
using System;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.Network.RoadObjectContextMenuFSM;
using Cyvovo.Novapoint.Core.Network.Tools;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
	/// <summary>
	/// InteractionManager handler wrapper for the state machine subsystem
	/// FSM creation class.
	/// </summary>
	public class RoadObjectContextMenuFSMInteractionHandler : FSMInteractionHandlerBase
	{
		public RoadObjectContextMenuFSMInteractionHandler()
		{
		}

		public override Type ControllerType => typeof(RoadObjectContextMenuInteractionController);

		protected override FiniteStateMachine CreateFSM(InteractionController interactionController)
		{
			RoadObjectContextMenuInteractionController ctrl = interactionController as RoadObjectContextMenuInteractionController;
			FSM fsm = new FSM(ctrl.CurrentModel, ctrl.OperateDate);
			fsm.EditObjectTool = ctrl.EditObjectTool;
			fsm.ReferenceFeatureTypeId = ctrl.ReferenceFeatureTypeId;
			return fsm;
		}
	}
}
