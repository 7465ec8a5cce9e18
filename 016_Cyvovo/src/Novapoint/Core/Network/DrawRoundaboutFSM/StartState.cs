using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.DrawRoundaboutFSM
{
    public class StartState : FSMStartState
    {
        public StartState() : base("StartState")
        {
        }

        /// <summary>
        /// The start state only prompts the user; picking the centre is handled by
        /// ClickCenterPoint.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM FSMInst = FSM as FSM;
            if (FSMInst != null)
            {
                FSMInst.ShowToolTip(Resources.PickToCreateRoundabout);
            }
        }
    }
}
