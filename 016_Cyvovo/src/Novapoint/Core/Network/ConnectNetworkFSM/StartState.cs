using Cyvovo.Core.FSM;

namespace Cyvovo.Novapoint.Core.Network.ConnectNetworkFSM
{
	internal class StartState : FSMStartState
	{
		public StartState()
			: base("ConnectNetwork StartState")
		{
        }
	}
}
