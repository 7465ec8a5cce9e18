/*
 * Regular state named "DragClicked" that defines no action of its own.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.DrawRoundaboutFSM
{
    public class DragClicked : FSMRegularState
    {
        public DragClicked() : base("DragClicked")
        {
        }
    }
}
