/*
 * Entry state for picking curve-link points: it prompts the user and clears the machine's point
 * state so each run starts empty.
 */
namespace Cyvovo.Novapoint.Core.Network.DrawCurveRefLinkFSM
{
	using Cyvovo.Core.FSM;

	internal class StartState : FSMStartState
	{
		public StartState() : base("DrawCurveRefLink StartState") { }

		protected override void ExecuteAction(FSMStateArgs args)
		{
			// The cast yields null when the owning machine is another type, and then the whole
			// reset is skipped.
			var FSM = this.FSM as FSM;
			if (FSM != null)
			{
				FSM.ShowToolTip(Resources.PickPointsToCreateCurveLink);
				FSM.enableSelectObjectContextMenu(false);
				FSM.CurrentPoint = null;
				FSM.Points.Clear();
				FSM.UndonePoints.Clear();
			}
		}
	}
}
