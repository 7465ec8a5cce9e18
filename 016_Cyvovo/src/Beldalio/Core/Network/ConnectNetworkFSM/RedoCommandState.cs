/*
 * Regular state whose only action, when entered, is to call Redo on the edit manager reached
 * through Binder.Current.
 */
using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.ConnectNetworkFSM
{
    internal class RedoCommandState : FSMRegularState
    {
        public RedoCommandState() : base("RedoCommandState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            Binder.Current.EditManager.Redo();
        }
    }
}
