/*
 * Controller for splitting reference links; all of its behaviour comes from its base class.
 */
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
	public class SplitRefLinkInteractionController : RefLinkEditingInteractionControllerBase
	{
		public SplitRefLinkInteractionController() : base(false)
		{
		}
	}
}
