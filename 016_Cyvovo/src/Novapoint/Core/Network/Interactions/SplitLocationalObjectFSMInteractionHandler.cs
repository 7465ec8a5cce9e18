/*
 * Creates the split state machine for a locational object from a
 * SplitLocationalObjectInteractionController. The model, parent item, modification date and
 * reference feature type id all come from that controller. Parent and ReferenceFeatureTypeId stay
 * null and 0 unless they are set on the controller before the FSM is created.
 */
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.Network.SplitRoadObjectFSM;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
	/// <summary>
	/// InteractionManager handler wrapper for the state machine subsystem
	/// FSM creation class.
	/// </summary>
	public class SplitLocationalObjectFSMInteractionHandler : ProjectBasedFSMInteractionHandlerBase
	{
		public SplitLocationalObjectFSMInteractionHandler()
		{
		}

        public override System.Type ControllerType => typeof(SplitLocationalObjectInteractionController);

        protected override Cyvovo.Core.FSM.FiniteStateMachine CreateFSM(Cyvovo.Core.Interaction.InteractionController interactionController)
		{
			SplitLocationalObjectInteractionController ctrl = interactionController as SplitLocationalObjectInteractionController;
			return new FSM(ctrl.CurrentModel, ctrl.Parent, ctrl.ModifyDate, ctrl.ReferenceFeatureTypeId);
		}
	}
}
