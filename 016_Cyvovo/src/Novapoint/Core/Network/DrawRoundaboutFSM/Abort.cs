/*
 * Final state named "Abort" whose action is empty, so entering it creates nothing and shows no
 * tooltip.
 */
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.DrawRoundaboutFSM
{
    public class Abort : FSMFinalState
    {
        public Abort() : base("Abort")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
        }
    }
}
