/*
 * Shows a message box saying a road object cannot be placed outside the lock section, and consumes
 * "notify_finished" once it returns OK; the call blocks until the box closes.
 */
using System.Windows.Forms;
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.EditRoadObjectFSM
{
	internal class ShowNotifyingState : FSMRegularState
	{
        public ShowNotifyingState()
			: base("ShowNotifyingState")
		{
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                if (DialogResult.OK == MessageBox.Show(Resources.CannotPlaceRoadObjectOutOfLocksection))
                {
                    fsm.Consume("notify_finished", null);
                }
            }
        }
    }
}
