/*
 * Controller for sewing ref link parts; it activates only while the NetworkContextMenuFSM state
 * machine is current and the selected parts pass Helper.CanSewRefLinkParts.
 */
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Network.NetworkContextMenuFSM;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
	public class SewRefLinkPartInteractionController : RefLinkEditingInteractionControllerBase
	{
		public SewRefLinkPartInteractionController() : base(false)
		{
		}

		public override bool CanActivate()
		{
		    return (ApplicationBase.Instance.FsmManager.Current is FSM) && Helper.CanSewRefLinkParts(Helper.GetSelectedRefLinkParts(), false);
		}
	}
}
