using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.Network.SewSegmentFSM;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
	/// <summary>
	/// InteractionManager handler wrapper for the state machine subsystem
	/// FSM creation class.
	/// </summary>
	public class SewRefLinkPartFSMInteractionHandler : RefLinkEditingFSMInteractionHandlerBase
	{
		public override System.Type ControllerType => typeof(SewRefLinkPartInteractionController);

		protected override FiniteStateMachine CreateFSM(IModel currentModel, IObjectItem currentItem, QuadriDateTime modifyDate)
		{
			return new FSM(currentModel, currentItem, modifyDate);
		}
	}
}
