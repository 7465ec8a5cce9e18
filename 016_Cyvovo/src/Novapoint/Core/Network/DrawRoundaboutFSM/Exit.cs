/*
 * Final state named "Exit" whose empty action creates nothing and shows no tooltip.
 */
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.DrawRoundaboutFSM
{
    public class Exit : FSMFinalState
    {
        public Exit() : base("Exit")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
        }
    }
}
