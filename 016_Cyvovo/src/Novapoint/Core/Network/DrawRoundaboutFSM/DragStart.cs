/*
 * Regular state named "DragStart" whose action is empty, so entering it changes neither the points
 * nor the preview.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.DrawRoundaboutFSM
{
    public class DragStart : FSMRegularState
    {
        public DragStart() : base("DragStart")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            
        }
    }
}
