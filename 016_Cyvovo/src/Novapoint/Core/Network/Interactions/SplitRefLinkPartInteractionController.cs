/*
 * Controller for splitting ref link parts; all of its behaviour comes from the editing base class.
 */
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
	public class SplitRefLinkPartInteractionController : RefLinkEditingInteractionControllerBase
	{
		public SplitRefLinkPartInteractionController() : base(false)
		{
		}
	}
}
