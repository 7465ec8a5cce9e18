/*
 * Controller for sewing reference links; it holds the flag that lets the sew state machine accept
 * nodes between ref link parts. It activates only while the current FSM comes from the
 * NetworkContextMenuFSM namespace and the selected ref links pass Helper.CanSewRefLinks.
 */
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Network.NetworkContextMenuFSM;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
	public class SewRefLinkInteractionController : RefLinkEditingInteractionControllerBase
	{
		bool m_AllowNodesBetweenRefLinkParts;
		public SewRefLinkInteractionController() : base(true)
		{
		}

		public bool AllowNodesBetweenRefLinkParts
		{
			get { return m_AllowNodesBetweenRefLinkParts; }
			set { m_AllowNodesBetweenRefLinkParts = value; }
		}

		public override bool CanActivate()
		{
		    return (ApplicationBase.Instance.FsmManager.Current is FSM) && Helper.CanSewRefLinks(Helper.GetSelectedRefLinks(), false);
		}
	}
}
